/*
 * One click replaces this button with a random copy of a child of
 * EmotionMain.singleton.emotionHappyP at the same spot and parent, adds one to the shared score
 * and redraws it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmotionButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(ButtonDown);
    }

    private void ButtonDown()
    {
        // emotionHappyP needs at least one child; the integer upper bound is exclusive, so every
        // child can be picked.
        int a = Random.Range(0, EmotionMain.singleton.emotionHappyP.childCount);
        Instantiate(EmotionMain.singleton.emotionHappyP.GetChild(a).gameObject, transform.position, transform.rotation, transform.parent);
        EmotionMain.singleton.emotionScore++;
        EmotionMain.singleton.CalculateScore();
        Destroy(gameObject, 0f);
    }
}
