/*
 * A music-game key whose child 0 marks it as the one to press. Clicking a marked key hides the
 * mark, plays the next clip of the singleton's MusicNow and advances musicNowNumber. It then marks
 * a random one of the 16 keys, which may be itself, unless the count reached 13. Clicks on
 * unmarked keys do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

public class NewMusicDanceButton : MonoBehaviour
{
    #region Variable
    [SerializeField]
    private Button myBtn;
    #endregion
    private int i;
    // Use this for initialization
    private void Start()
    {
        transform.Find("myBtn").GetComponent<Button>().onClick.AddListener(ButtonDown);
        myBtn = transform.Find("myBtn").GetComponent<Button>();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    public void ButtonDown()
    {        
        if (transform.GetChild(0).gameObject.activeSelf)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            NewMusicDanceSingleton.singleton.MusicNow[NewMusicDanceSingleton.singleton.musicNowNumber].Play();
            NewMusicDanceSingleton.singleton.musicNowNumber++;
            Debug.Log(NewMusicDanceSingleton.singleton.musicNowNumber);
            // At 13 no new key is marked, and NewMusicDanceSingleton.Update plays the ending clip.
            if (NewMusicDanceSingleton.singleton.musicNowNumber != 13)
            {
                int GetKey = Random.Range(0, 16);
                NewMusicDanceSingleton.singleton.KeyBoard[GetKey].transform.GetChild(0).gameObject.SetActive(true);
            }

        }
    }
}
