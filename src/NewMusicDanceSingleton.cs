/*
 * Holds the music game's shared state: 16 keys, three sets of 15 clips, and the randomly chosen
 * current set. Start publishes the instance, fills the arrays from the parents' children, picks a
 * set and marks one random key. Buttons play clips 0 to 12. At 13, Update plays clip 14 once and
 * reloads sceneName when it stops.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class NewMusicDanceSingleton : MonoBehaviour
{
    #region Variable
    public static NewMusicDanceSingleton singleton;
    public AudioSource[] Music1;
    public AudioSource[] Music2;
    public AudioSource[] Music3;
    public AudioSource[] MusicNow;
    public GameObject[] KeyBoard;
    public GameObject Keyboardparent;
    public GameObject Music1parent;
    public GameObject Music2parent;
    public GameObject Music3parent;

    public int Number;
    /// <summary>
    /// 当前soundnmsuice的数量
    /// </summary>
    public int musicNowNumber;

    public string sceneName = "新音随律动";


    #endregion


    // Use this for initialization
    private void Start()
    { 
        singleton = this;
        // These loops only assign into the arrays, so they must already hold 16 and 15 slots.
        for (int i = 0; i < 16; i++)
        {
            KeyBoard[i] = Keyboardparent.transform.GetChild(i).gameObject;
        }
        for (int i = 0; i < 15; i++)
        {
            Music1[i] = Music1parent.transform.GetChild(i).GetComponent<AudioSource>();
            Music2[i] = Music2parent.transform.GetChild(i).GetComponent<AudioSource>();
            Music3[i] = Music3parent.transform.GetChild(i).GetComponent<AudioSource>();            
        }
        int GetNumber = Random.Range(0, 3);
       // MusicNow shares the chosen array object, since arrays are reference types.
       if(GetNumber == 0)MusicNow = Music1;
       else if(GetNumber == 1) MusicNow = Music2;
       else if(GetNumber == 2) MusicNow = Music3;
        
        int GetKey = Random.Range(0, 16);
        KeyBoard[GetKey].transform.GetChild(0).gameObject.SetActive(true);

    }
    private bool playStop;
    // Update is called once per frame
    private void Update()
    {
        if(musicNowNumber == 13)
        {
            MusicNow[14].Play();
            // Moving past 13 keeps this block from restarting clip 14 every frame.
            musicNowNumber++;
            playStop = true;
        }
        if(playStop)
        {
           if(!MusicNow[14].isPlaying) SceneManager.LoadScene(sceneName);
        }

    }

    public void PlayMusicNow()
    {
        // Number is a separate counter from musicNowNumber and is advanced only here.
        MusicNow[Number].Play();
        Number++;
    }
}
