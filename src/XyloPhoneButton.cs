/*
 * Each key button uses its sibling index to light up and play the child at the same position under
 * XylophoneLightP and XylophoneMusicP. It then shrinks itself to zero scale, and after 0.3 seconds
 * turns the light off and restores its scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class XyloPhoneButton : MonoBehaviour {

    [SerializeField] Transform XylophoneLightP, XylophoneMusicP;
    int index;
    // Use this for initialization
    void Start () {

        transform.GetComponent<Button>().onClick.AddListener(ButtonDown);
        
    }

    //按钮按下触发事件
    void ButtonDown()
    {
        // The index is kept in a field because the coroutine reads it again, so the order of the
        // children under both parents must match the order of the buttons.
        index = transform.GetSiblingIndex();
        XylophoneLightP.GetChild(index).gameObject.SetActive(true);
        XylophoneMusicP.GetChild(index).GetComponent<AudioSource>().Play();
        StartCoroutine(XylophoneOff());
        transform.localScale = Vector3.zero;

    }

    //特效关闭
    IEnumerator XylophoneOff()
    {
        yield return new WaitForSeconds(.3f);
        XylophoneLightP.GetChild(index).gameObject.SetActive(false);
        transform.localScale = Vector3.one;
    }
}
