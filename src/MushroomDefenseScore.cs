/*
 * Keeps the running score and shows it as two digit objects cloned from scoreP's child at each
 * digit's value. Start publishes the instance as the static singleton and shows 00. Each scoring
 * call destroys both clones, plays a sound, increments the score and clones the new digits.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MushroomDefenseScore : MonoBehaviour
{    
    #region Variable
    public static MushroomDefenseScore singleton;
    public int scoreSum;

    [SerializeField]
    private Transform scoreP;
    [SerializeField]
    private Transform position0;
    [SerializeField]
    private Transform position00;

    private Transform score0;
    private Transform score00;

    [SerializeField]
    private AudioSource sound;
    #endregion


    private void Start()
    {
        singleton = this;
        score0 = Instantiate(scoreP.GetChild(0), position0);
        score00 = Instantiate(scoreP.GetChild(0), position00);

        score0.position = position0.position;
        score00.position = position00.position;
    }

    public void MushroomDefenseScoreButtonDown()
    {
        Destroy(score0.gameObject);
        Destroy(score00.gameObject);
        sound.Play();
        scoreSum++;
        // For example, 23 clones child 2 for the tens and child 3 for the units. A score of 100
        // would need child 10.
        int GetScore = scoreSum / 10;
        int GetScore2 = scoreSum % 10;     
        score0 = Instantiate(scoreP.GetChild(GetScore), position0);
        score00 = Instantiate(scoreP.GetChild(GetScore2), position00);
    }
}
