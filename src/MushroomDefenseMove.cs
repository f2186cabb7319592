/*
 * Moves a spawned animal to a random x, waits, then walks it out and destroys it. The spawn
 * point's sibling index picks the exit x, and the travel distance sets speed, which is a duration
 * in seconds. Eat and FinashMove both time their steps from speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

public class MushroomDefenseMove : MonoBehaviour
{
    #region Variable

    private float targetP;
    private float speed;

    [SerializeField]
    private AudioSource eatMusic;

    [SerializeField]
    private AudioClip clip;

    #endregion

    // Use this for initialization
    private void Start()
    {
        // Spawn points 0 and 1 swap, so an animal from point 0 exits at point 1's x and the
        // reverse. Any other index exits at its own point.
        int selfX = transform.parent.GetSiblingIndex();
        if (selfX == 0) selfX = 1;
        else if (selfX == 1) selfX = 0;

        int getX = Random.Range(2, 6);
        float xp = transform.parent.parent.GetChild(getX).position.x; 

        float distance = Mathf.Abs(xp - transform.position.x);
        // For example, a distance of 800 gives a 5-second approach.
        if (distance > 1000) speed = 6;
        else if (distance > 750) speed = 5;
        else if (distance > 500) speed = 4;
        else speed = 3;

        transform.DOMoveX(xp, speed);

        targetP = transform.parent.parent.GetChild(selfX).position.x;

        StartCoroutine(Eat());
        StartCoroutine(FinashMove());
    }


    private IEnumerator Eat()
    {
        yield return new WaitForSeconds(speed);
        eatMusic.Play();
    }

    private IEnumerator FinashMove()
    {
        yield return new WaitForSeconds(speed + 2f);
        // With speed 5, the animal arrives at 5 s, leaves at 7 s, is back at 10 s and is destroyed
        // at 12 s.
        transform.DOMoveX(targetP, 8f - speed);

        Destroy(gameObject, 10f - speed);
    }
}
