/*
 * Holds the shared score for the emotion game and draws it with two digit parents whose children
 * are the images for 0 to 9. A digit is shown by setting its child's scale to one and the rest to
 * zero. Buttons reach it through the static singleton.
 */
using UnityEngine;

public class EmotionMain : MonoBehaviour
{
    public static EmotionMain singleton;

    public Transform emotionHappyP;

    [SerializeField]
    private AudioSource emotionMusic;

    [SerializeField]
    private Transform emotionScoreUnit;
    [SerializeField]
    private Transform emotionScoreDecade;

    public int emotionScore = 0;

    public char[] emotionScoreNow;

    // Start is called before the first frame update
    void Start()
    {
        // Set in Start, not Awake, so other scripts see it only after this Start has run;
        // EmotionButton reads it only from click handlers.
        singleton = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CalculateScore()
    {

        string count = emotionScore.ToString();
        Debug.Log(count);
        emotionScoreNow = count.ToCharArray();

        for (int i = 0; i < emotionScoreUnit.childCount; i++)
        {
            emotionScoreUnit.GetChild(i).localScale = Vector3.zero;

        }
        for (int a = 0; a < emotionScoreDecade.childCount; a++)
        {
            emotionScoreDecade.GetChild(a).localScale = Vector3.zero;
        }

        // For one digit, the tens parent shows its child 0. For two digits, e.g. 37, child 3 of
        // the tens parent and child 7 of the units parent are shown. Three or more digits leave
        // every child hidden, though the sound still plays.
        if (emotionScoreNow.Length == 1)
        {
            Debug.Log(emotionScoreNow[0]);
            int a = int.Parse(emotionScoreNow[0].ToString());
            emotionScoreUnit.GetChild(a).localScale = Vector3.one;
            emotionScoreDecade.GetChild(0).localScale = Vector3.one;
        }
        else if(emotionScoreNow.Length == 2)
        {
            int a = int.Parse(emotionScoreNow[0].ToString());
            int b = int.Parse(emotionScoreNow[1].ToString());
            emotionScoreUnit.GetChild(b).localScale = Vector3.one;
            emotionScoreDecade.GetChild(a).localScale = Vector3.one;
        }

        emotionMusic.Play();
    }
}
