using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shows the final score as two digit images copied from children of scoreP.
/// </summary>
public class MushroomDefenseFinishScore : MonoBehaviour
{
    #region Variable
    private int scoreSumf;

    [SerializeField]
    private Transform scoreP;
    [SerializeField]
    private Transform position0;
    [SerializeField]
    private Transform position00;
    [SerializeField]
    private AudioSource music;

    #endregion


    private void Start()
    {
        scoreSumf = MushroomDefenseScore.singleton.scoreSum;
        // For example, 37 gives tens 3 and units 7. A score of 100 or more
        // needs a child beyond index 9.
        int GetScore = scoreSumf / 10;
        int GetScore2 = scoreSumf % 10;
        Instantiate(scoreP.GetChild(GetScore), position0);
        Instantiate(scoreP.GetChild(GetScore2), position00);
        music.Play();
    }
}
