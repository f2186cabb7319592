using UnityEngine;

/// <summary>
/// 疯狂熊猫的分数: 十位, 百位, 千位各用一组 0-9 的数字子物体显示
/// </summary>
public class CrazyPandaScores : MonoBehaviour
{
    public static CrazyPandaScores instance;

    public int tensDigit;
    public int hundrend;
    public int thousand;

    [SerializeField]
    private Transform tensDigitP;
    [SerializeField]
    private Transform hundrendP;
    [SerializeField]
    private Transform thousandP;

    void Start()
    {
        instance = this;
    }

    public void CrazyPandaScoreMove()
    {
        ShowDigit(tensDigitP, tensDigit);
        ShowDigit(hundrendP, hundrend);
        ShowDigit(thousandP, thousand);
    }

    // Only the child whose index is the digit stays shown.
    private void ShowDigit(Transform digitP, int digit)
    {
        for (int i = 0; i < digitP.childCount; i++)
        {
            digitP.GetChild(i).gameObject.SetActive(i == digit);
        }
    }
}
