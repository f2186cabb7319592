/*
 * Counts Space presses and saves the total to PlayerPrefs under "PressCount", so the next run
 * resumes from it, or from 0 if nothing was saved.
 */
using UnityEngine;

public class SaveAndLoad_Test : MonoBehaviour
{
    private int PressCount;

    void Start()
    {
        PressCount = PlayerPrefs.GetInt("PressCount");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PressCount++;
            print(PressCount);
            PlayerPrefs.SetInt("PressCount", PressCount);
        }
    }
}
