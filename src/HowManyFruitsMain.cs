/*
 * Picks a random target fruit and replays its spoken prompt for whichever of three round panels is
 * active. Start fills the three audio arrays from the children of the matching parents, draws the
 * first target and stores the 5-second interval. Update counts down and plays clip whichFruit from
 * the active round's array. When the tracked panel is hidden, it moves on and shortens the next
 * wait to 3 seconds.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;//调用dll的命名空间
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using DG.Tweening;

public class HowManyFruitsMain : MonoBehaviour
{

    #region Variable
    [SerializeField]
    private Transform theFristPass;
    [SerializeField]
    private Transform theSecondPass;
    [SerializeField]
    private Transform theThirdPass;

    [SerializeField]
    private Transform fristPassParent;
    [SerializeField]
    private Transform secondPassParent;
    [SerializeField]
    private Transform thirdPassParent;

    [SerializeField]
    private AudioSource[] fristPass;
    [SerializeField]
    private AudioSource[] secondPass;
    [SerializeField]
    private AudioSource[] thirdPass;

    /// <summary>
    /// 当前关卡
    /// </summary>
    public int whichFruit;

    [SerializeField]
    private Transform[] nowPass;
    public string ScenceName = "水果知多少";
    #endregion
    private float timer = 5;
    private float timer01;
    private GameObject falseNow;

    /// <summary>
    /// 开始语音
    /// </summary>
    private void Start()
    {
        // The loop length comes from the first parent only, so the other parents and all three
        // arrays need at least that many entries.
        for (int i = 0; i < fristPassParent.childCount; i++)
        {
            fristPass[i] = fristPassParent.GetChild(i).GetComponent<AudioSource>();
            secondPass[i] = secondPassParent.GetChild(i).GetComponent<AudioSource>();
            thirdPass[i] = thirdPassParent.GetChild(i).GetComponent<AudioSource>();          
        }
        ChooseFruit();
        timer01 = timer;
    }

    private int nowPassNum;
    // Update is called once per frame
    private void Update()
    {
        // For example, once round 0 is hidden, nowPassNum becomes 1 and the next prompt plays
        // after 3 seconds instead of the stored interval.
        if(!nowPass[nowPassNum].gameObject.activeSelf)
        {
            timer = 3;
            nowPassNum++;
        }
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            timer = timer01;            
            PlayMusic();
        }


    }

    /// <summary>
    /// 选择水果
    /// </summary>
    public void ChooseFruit()
    {
        // The integer Range excludes the maximum, so the result is a valid child index from 0 to
        // childCount - 1.
        whichFruit = Random.Range(0, fristPassParent.childCount);        
    }

    private void PlayMusic()
    {
        // The panels are checked in order, and only the first active one plays.
        if (theFristPass.gameObject.activeSelf)
        {
            fristPass[whichFruit].Play();
            return;
        }
        if(theSecondPass.gameObject.activeSelf)
        {
            secondPass[whichFruit].Play();
            return;
        }
        if(theThirdPass.gameObject.activeSelf)
        {
            thirdPass[whichFruit].Play();
        }
    }
}
