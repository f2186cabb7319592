/*
 * On a left-click, places a random one of eight star prefabs at the cursor with a random spin,
 * plays one of three sounds and destroys the star after three seconds. canCreat and myTimer form a
 * cooldown that ignores clicks until 0.5 seconds of frame time have passed.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using UnityEngine.UI;


public class PaintTheStarts : MonoBehaviour
{
    #region Variable
    [SerializeField]
    private Transform starsp;

    [SerializeField]
    private GameObject[] stars;

    [SerializeField]
    private AudioSource[] starsMusics;

    #endregion

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private float myTimer;
    private bool canCreat = true;
    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && canCreat)
        {
            canCreat = false;
            int GetTexture = Random.Range(0, 8);
            float GetZ = Random.Range(0, 360);
            // Input.mousePosition is the screen pixel position, used here directly as the world
            // position.
            var star = Instantiate(stars[GetTexture], Input.mousePosition,stars[GetTexture].transform.rotation, starsp);
            star.transform.Rotate(0, 0, GetZ);
            int GetMusic = Random.Range(0, 3);
            starsMusics[GetMusic].Play();

            Destroy(star, 3);
        }

        if(!canCreat)
        {
            myTimer += Time.deltaTime;
            // The timer is reset to zero rather than reduced, so any time beyond 0.5 seconds is
            // dropped.
            if(myTimer >= 0.5)
            {
                canCreat = true;
                myTimer = 0;
            }
        }
    }
}
