/*
 * On click, plays the parent's DOTween animation and a chime sound, then disables the button. Five
 * seconds later it rewinds the animation and enables the button again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class WindChimeButton : MonoBehaviour {

    [SerializeField]
    AudioSource windChimeMusic01;

    // Use this for initialization
    void Start () {
        transform.GetComponent<Button>().onClick.AddListener(WindChimeButtonDown);
    }

    //风铃按钮
    void WindChimeButtonDown()
    {
        transform.parent.GetComponent<DOTweenAnimation>().DOPlay();

        windChimeMusic01.Play();
        // Disabling the Button component ignores clicks while the animation is still playing.
        transform.GetComponent<Button>().enabled = false;
        StartCoroutine(WindChimeButtonDownRestart());
    }

//动画播放5秒后恢复原位
IEnumerator WindChimeButtonDownRestart()
{
yield return new WaitForSeconds(5);
transform.parent.GetComponent<DOTweenAnimation>().DORewind();
transform.GetComponent<Button>().enabled = true;
}
}
