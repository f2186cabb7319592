/*
 * Runs a once-per-second countdown shown as four digit slots. Each slot is a parent whose children
 * are the digit images, and only the child for the current digit is active. ChangeTime hides the
 * old digits, decrements the time list, then shows the new ones. When all digits reach zero it
 * stops the repeat, shows the finish image, plays the score image's tweens and reloads the scene
 * named by emotionName five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EmoticonRestart : MonoBehaviour
{
    /// <summary>
    /// 游戏切换场景的名称
    /// </summary>
    [SerializeField]
    private string emotionName = "表情符";

    [SerializeField]
    private GameObject ScoreImage;
    [SerializeField]
    private GameObject finishImage;

    [SerializeField]
    private Transform oneNumP;

    [SerializeField]
    private Transform twoNumP;

    [SerializeField]
    private Transform threeNumP;

    [SerializeField]
    private Transform fourNumP;

    [SerializeField]
    private Transform[] oneNum;

    [SerializeField]
    private Transform[] twoNum;

    [SerializeField]
    private Transform[] threeNum;

    [SerializeField]
    private Transform[] fourNum;

    /// <summary>
    /// Acts as mm:ss (minutes tens, minutes units, seconds tens, seconds units); the start value
    /// reads 01:01, giving 61 ticks to reach zero.
    /// </summary>
    private List<int> time = new List<int>(4) { 0, 1, 0, 1 };


    void Start()
    {

        // The loop bound comes from oneNumP alone, so the other three parents and all four arrays
        // must have at least that many entries.
        for (int i = 0; i < oneNumP.childCount; i++)
        {
            oneNum[i] = oneNumP.GetChild(i);
            twoNum[i] = twoNumP.GetChild(i);
            threeNum[i] = threeNumP.GetChild(i);
            fourNum[i] = fourNumP.GetChild(i);
        }

        ShowTime();

        InvokeRepeating("ChangeTime", 0, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ChangeTime()
    {
        DispearTime();

        // This branch is reached on the tick after the display first shows all zeros, so 00:00
        // stays visible for one second before the finish.
        if (time[0] == 0 && time[1] == 0 && time[2] == 0 && time[3] == 0)
        {
            CancelInvoke("ChangeTime");
            finishImage.SetActive(true);
            StartCoroutine(EmotionGameRestart());
            ScoreImage.GetComponent<DOTweenAnimation>().DOPlay();
            ScoreImage.GetComponent<DOTweenPath>().DOPlay();
        }
        else
        {
            // Borrowing works like a clock: time[3] wraps to 9, time[2] to 5 and time[1] to 9.
            // Example: 0,1,0,0 becomes 0,0,5,9.
            if (time[3] == 0)
            {
                time[3] = 9;

                if (time[2] == 0)
                {
                    time[2] = 5;
                    if (time[1] == 0)
                    {
                        time[1] = 9;
                        if (time[0] == 0)
                        {
                            CancelInvoke("ChangeTime");
                        }
                        else
                        {
                            time[0]--;
                        }
                    }
                    else
                    {
                        time[1]--;
                    }

                }
                else
                {
                    time[2]--;
                }
            }
            else
            {
                time[3]--;
            }
        }

        ShowTime();
    }


    private void DispearTime()
    {
        oneNum[time[0]].gameObject.SetActive(false);
        twoNum[time[1]].gameObject.SetActive(false);
        threeNum[time[2]].gameObject.SetActive(false);
        fourNum[time[3]].gameObject.SetActive(false);
    }

    private void ShowTime()
    {
        oneNum[time[0]].gameObject.SetActive(true);
        twoNum[time[1]].gameObject.SetActive(true);
        threeNum[time[2]].gameObject.SetActive(true);
        fourNum[time[3]].gameObject.SetActive(true);

    }

    IEnumerator EmotionGameRestart()
    {
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene(emotionName);
    }
}
