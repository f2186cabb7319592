/*
 * Plays clip num when the piano key is clicked and shows the parent's child 0 for one second with
 * the button disabled. It then hides that child and re-enables the button. Keys sharing a parent
 * share that highlight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

public class NewMusicDancesPione : MonoBehaviour
{
    #region Variable
    [SerializeField]
    private int num;

    [SerializeField]
    private AudioSource[] music;
    #endregion
    // Use this for initialization
    private void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(ButtonDown);
    }

    private void ButtonDown()
    {
        transform.parent.GetChild(0).gameObject.SetActive(true);
        transform.GetComponent<Button>().enabled = false;
        music[num].Play();
        // The coroutine is started by its string name, so the string must match the method name
        // exactly.
        StartCoroutine("ButtonDownTime");
    }

    private IEnumerator ButtonDownTime()
    {
        yield return new WaitForSeconds(1f);
        transform.parent.GetChild(0).gameObject.SetActive(false);
        transform.GetComponent<Button>().enabled = true;
    }

    // Update is called once per frame
    private void Update()
    {

    }
}
