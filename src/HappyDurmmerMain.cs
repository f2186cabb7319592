/*
 * A drum button that, when clicked, turns on its matching drum light, plays the sound on its first
 * child, shows a left or right stick at the pointer and hides itself for 0.3 seconds. A 0.6 second
 * lockout, counted in Update, ignores clicks in between.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HappyDurmmerMain : MonoBehaviour
{

    [SerializeField]
    private Transform durmmerSticksp;

    [SerializeField]
    private GameObject[] durmmerSticks;

    [SerializeField]
    private GameObject[] drumLight;

    private int index;

    private bool canCliclk = true;

    private float timer = 0;
    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(ButtonDown);
    }

    // Update is called once per frame
    void Update()
    {
        // The lockout outlasts the 0.3 second wait in DrumLight, so the light and scale are
        // restored before the next click is accepted.
        if (!canCliclk)
        {
            timer += Time.deltaTime;
            if (timer >= 0.6f)
            {
                canCliclk = true;
                timer = 0f;
            }
        }

    }

    private void ButtonDown()
    {
        if (canCliclk)
        {
            canCliclk = false;
            // Sibling order picks the light, so drumLight needs an entry at this button's sibling
            // position.
            index = transform.GetSiblingIndex();

            drumLight[index].SetActive(true);
            transform.GetChild(0).GetComponent<AudioSource>().Play();

            StartCoroutine(DrumLight());

            // A pointer x below 850 pixels gets the first stick and any other x the second, so
            // durmmerSticks needs two entries.
            if (Input.mousePosition.x < 850)
            {
                GameObject dur = Instantiate(durmmerSticks[0], durmmerSticksp);
                dur.transform.position = Input.mousePosition;
                Destroy(dur, 0.3f);
            }
            else
            {
                GameObject dur = Instantiate(durmmerSticks[1], durmmerSticksp);
                dur.transform.position = Input.mousePosition;
                Destroy(dur, 0.3f);
            }

            transform.localScale = Vector3.zero;

        }
    }

    IEnumerator DrumLight()
    {

        yield return new WaitForSeconds(0.3f);
        drumLight[index].SetActive(false);
        transform.localScale = Vector3.one;
    }
}
