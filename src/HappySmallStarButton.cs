/*
 * Each click shows happyStarEmotion at the scale set in the Inspector and hides it again one
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HappySmallStarButton : MonoBehaviour
{
    [SerializeField]
    private GameObject happyStarEmotion;

    [SerializeField]
    private float scales;

    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(ButtonDown);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ButtonDown()
    {
        happyStarEmotion.transform.localScale = new Vector3(scales, scales, scales);
        StartCoroutine(CloseEmotion());
    }

    /// <summary>
    /// Every click starts its own coroutine, so a second click within that second does not extend
    /// the showing; the first coroutine still sets the scale to zero on time.
    /// </summary>
    IEnumerator CloseEmotion()
    {
        yield return new WaitForSeconds(1f);
        happyStarEmotion.transform.localScale = Vector3.zero;
    }
}
