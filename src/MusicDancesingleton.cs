/*
 * Picks one of three 15-clip tunes at random, collects 55 key objects and the clips from the
 * children of their parent objects, and lights one random key. Key presses play clips 0 to 12 in
 * order through musicNowNumber. At 13, Update plays clip 14 and, once it stops, loads sceneName.
 * The arrays must already have these sizes from the Inspector, because Start assigns by index.
 */
using UnityEngine;

public class MusicDancesingleton : MonoBehaviour
{
    public static MusicDancesingleton singleton;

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
    public int musicNowNumber;
   public string sceneName = "音随律动";
    bool playStop;

    // Start is called before the first frame update
    void Start()
    {
        singleton = this;

        // KeyBoard needs at least 55 slots and Keyboardparent at least 55 children.
        for (int i = 0; i < 55; i++)
        {
            KeyBoard[i] = Keyboardparent.transform.GetChild(i).gameObject;
        }

        for (int i = 0; i < 15; i++)
        {
            Music1[i]=Music1parent.transform.GetChild(i).GetComponent<AudioSource>();
            Music2[i] = Music2parent.transform.GetChild(i).GetComponent<AudioSource>();
            Music3[i] = Music3parent.transform.GetChild(i).GetComponent<AudioSource>();
        }

        // Integer Range excludes 3, so a is 0, 1 or 2 and one branch below always runs.
        int a=Random.Range(0, 3);

        if (a==0)
        {
            // MusicNow refers to the same array as Music1, not a copy.
            MusicNow = Music1;
        }
       else if (a == 1)
        {
            MusicNow = Music2;
        }
        else if (a == 2)
        {
            MusicNow = Music3;
        }

      
        int i2 = Random.Range(0, 55);
     
        MusicDancesingleton.singleton.KeyBoard[i2].transform.GetChild(0).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (musicNowNumber==13)
        {
            MusicNow[14].Play();
            musicNowNumber++;
            playStop = true;
        }
     
        // The scene loads on the first frame the final clip is no longer playing.
        if (playStop==true&&MusicNow[14].isPlaying==false)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
        }
    }

    /// <summary>
    /// Uses its own counter Number, separate from musicNowNumber.
    /// </summary>
    public void PlayMusicNow()
    {
        MusicNow[Number].Play();
        Number++;
    }
}
