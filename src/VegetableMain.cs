/*
 * Picks one random AudioSource at Start, plays it, and replays that same source every eight
 * seconds while vegetableNum is not empty. vegetableNum maps a random slot to an index in
 * vegetableMusic. The static instance points to this component once Start has run.
 */
using UnityEngine;
using System.Collections.Generic;
public class VegetableMain : MonoBehaviour
{

    public static VegetableMain instance;
    public AudioSource[] vegetableMusic;
    public int vegetableNum01;

    public List<int> vegetableNum = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7 };
    float timer = 8.0f;
    float timer01;
    // Start is called before the first frame update
    void Start()
    {
        // timer01 keeps the initial eight-second period so the countdown can be reset to it.
        timer01 = timer;
        VegetableMusic();
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (vegetableNum.Count > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                Debug.Log("播放音乐" + timer);
                timer = timer01;
                Debug.Log("重置" + timer);
                // vegetableNum01 is not chosen again here, so the clip picked in VegetableMusic
                // repeats.
                vegetableMusic[vegetableNum[vegetableNum01]].Play();
            }
        }

    }

    public void VegetableMusic()
    {
        if (vegetableNum.Count > 0)
        {
            // The integer Random.Range excludes its maximum, so the slot falls in 0 to Count-1.
            vegetableNum01 = Random.Range(0, vegetableNum.Count);

            vegetableMusic[vegetableNum[vegetableNum01]].Play();
            timer = timer01;
        }
    }
}
