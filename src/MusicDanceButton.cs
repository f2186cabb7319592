/*
 * When clicked while its first child is active, a key hides that child, plays the next clip of the
 * tune chosen by MusicDancesingleton, advances its counter and lights a random key, until 13 clips
 * have been played.
 */
using UnityEngine;
using UnityEngine.UI;
using fenlarex.valdabex.collect3d;

public class MusicDanceButton : MonoBehaviour
{
    private int i;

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
        if (transform.GetChild(0).gameObject.activeSelf)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            MusicDancesingleton.singleton.MusicNow[MusicDancesingleton.singleton.musicNowNumber].Play();
            MusicDancesingleton.singleton.musicNowNumber++;

            Debug.Log(MusicDancesingleton.singleton.musicNowNumber);

            if (MusicDancesingleton.singleton.musicNowNumber != 13)
            {
                // The int Random.Range excludes the upper bound, so this yields 0 to 54 and can
                // pick the key just pressed.
                int i = Random.Range(0, 55);
                MusicDancesingleton.singleton.KeyBoard[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }
}
