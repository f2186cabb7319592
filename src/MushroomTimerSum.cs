/*
 * Counts down once per second and shows the time as four digit clones for minutes and seconds.
 * Each tick destroys the previous clones, decrements alltimer and clones TimerP's child at each
 * digit value under TimerP's parent. At zero it stops ticking, shows the finish canvas and reloads
 * gamename five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;

public class MushroomTimerSum : MonoBehaviour
{
    [SerializeField]
    private string gamename = "蘑菇守卫战";
    #region Variable
    public int alltimer = 61;

    [SerializeField]
    private Transform TimerP;
    [SerializeField]
    private Transform position0;
    [SerializeField]
    private Transform position00;
    [SerializeField]
    private Transform position000;
    [SerializeField]
    private Transform position0000;

    private Transform o1;
    private Transform o2;
    private Transform o3;
    private Transform o4;

    [SerializeField]
    private Transform finishCanve;
    #endregion

    // Use this for initialization
    private void Start()
    {
        InvokeRepeating("SubtractTimer", 0, 1f);
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// 减少计时器
    /// </summary>
    private void SubtractTimer()
    {
        // o1 is null only before the first tick, and all four clones are created together.
        if (o1 != null)
        {
            Destroy(o1.gameObject);
            Destroy(o2.gameObject);
            Destroy(o3.gameObject);
            Destroy(o4.gameObject);
        }
        // The first tick runs immediately and decrements first, so the default 61 first shows
        // 01:00.
        alltimer--;
        // For example, 75 gives 1 minute and 15 seconds, shown as the digits 0, 1, 1 and 5.
        int minutes = alltimer / 60;
        int minuteTens = minutes / 10;
        int minuteUnits = minutes % 10;

        int seconds = alltimer % 60;

        int secondTens = seconds / 10;
        int secondUnits= seconds % 10;

        o1 = Instantiate(TimerP.GetChild(minuteTens), position0.position,position0.rotation,TimerP.parent);
        o2 = Instantiate(TimerP.GetChild(minuteUnits), position00.position, position00.rotation, TimerP.parent);
        o3 = Instantiate(TimerP.GetChild(secondTens), position000.position, position000.rotation, TimerP.parent);
        o4 = Instantiate(TimerP.GetChild(secondUnits), position0000.position, position0000.rotation, TimerP.parent);

        if (alltimer == 0)
        {
            CancelInvoke("SubtractTimer");
            finishCanve.gameObject.SetActive(true);
            StartCoroutine(GameRestart());
        }
    }

    private IEnumerator GameRestart()
    {
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene(gamename);
    }
}
