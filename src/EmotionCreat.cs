/*
 * Every 0.4 seconds spawns one of two prefabs under emotionP at a random point just past one of
 * the four edges. It removes the copy after 12 seconds and turns it by a Z angle chosen from the
 * quadrant the point lies in.
 */
using UnityEngine;

public class EmotionCreat : MonoBehaviour
{
    [SerializeField]
    private Transform emotionP;

    [SerializeField]
    private GameObject initialEmotion01;
    [SerializeField]
    private GameObject initialEmotion02;

    void Start()
    {
        InvokeRepeating("CreatInitialEmotion", 0f, 0.4f);
    }

    private void CreatInitialEmotion()
    {
        float x = 0;
        float y = 0;
        // Values 0 and 1 pick the top or bottom edge (y at 620 or -620, x from -960 to 959); 2 and
        // 3 pick the left or right edge (x at -1020 or 1020, y from -540 to 539).
        int judge = Random.Range(0, 4);

        if (judge == 0)
        {
            x = Random.Range(-960, 960);
            y = 620;
        }
        else if (judge == 1)
        {
            x = Random.Range(-960, 960);
            y = -620;
        }
        else if (judge == 2)
        {
            x = -1020;
            y = Random.Range(-540, 540);
        }
        else if (judge == 3)
        {
            x = 1020;
            y = Random.Range(-540, 540);
        }


        Vector3 pos = new Vector3(x, y, 0);
        GameObject emotion;

        if (Random.Range(0, 2) == 0)
        {
            emotion = Instantiate(initialEmotion01, emotionP);
            Destroy(emotion, 12f);
        }
        else
        {
            emotion = Instantiate(initialEmotion02, emotionP);
            Destroy(emotion, 12f);
        }
        // Set after Instantiate as a local position, so the coordinates are in emotionP's space.
        emotion.transform.localPosition = pos;

        // If x or y is exactly 0, no quadrant branch matches and the angle stays 0.
        float angle_Z = 0;
        if (x < 0f && y > 0f)
        {
            angle_Z = Random.Range(-160, -120);
        }
        else if (x > 0 && y > 0)
        {
            angle_Z = Random.Range(-220, -250);
        }
        else if (x < 0 && y < 0)
        {
            angle_Z = Random.Range(-20, -70);
        }
        else if (x > 0 && y < 0)
        {
            angle_Z = Random.Range(20, 70);
        }

        emotion.transform.Rotate(0, 0, angle_Z);
    }
}
