/*
 * Clicking replays the glass tween, plays the breaking sound and hides the button at zero scale. A
 * coroutine restores its scale three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GlassBroken : MonoBehaviour
{

    [SerializeField]
    private GameObject Glass;

    [SerializeField]
    private AudioSource GlassBrokenMusic;
    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(GlassBrokenNow);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void GlassBrokenNow()
    {
        // DORestart rewinds first, so each click plays the whole animation again.
        Glass.GetComponent<DOTweenAnimation>().DORestart();
        GlassBrokenMusic.Play();
        transform.localScale = Vector3.zero;
        StartCoroutine(ReturnScale());
    }

    IEnumerator ReturnScale()
    {
        yield return new WaitForSeconds(3f);
        transform.localScale = Vector3.one;
    }
}
