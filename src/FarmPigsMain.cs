/*
 * Spawns a randomly chosen, randomly scaled pig under pigFamily at a left click and removes it
 * after three seconds.
 */
using UnityEngine;

public class FarmPigsMain : MonoBehaviour
{
    [SerializeField]
    private GameObject DoNotButtonDown;

    [SerializeField]
    private Transform pigsP;

    [SerializeField]
    private GameObject[] pigs;

    private Vector3 lastPosition;

    public Transform pigFamily;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks inside a 600-pixel square centred on the last spawn are ignored; lastPosition
            // starts at the origin, so the same holds near the bottom-left corner before the first
            // pig.
            if (!(Input.mousePosition.x > lastPosition.x - 300 &&
                Input.mousePosition.x < lastPosition.x + 300 &&
                Input.mousePosition.y > lastPosition.y - 300 &&
                Input.mousePosition.y < lastPosition.y + 300))
            {
                // Clicks inside DoNotButtonDown's polygon collider are skipped, using the
                // screen-space mouse position as the test point.
                if (!DoNotButtonDown.GetComponent<PolygonCollider2D>().OverlapPoint(Input.mousePosition))
                {
                    // The integer range excludes 3, so only the first three pigs entries are used.
                    int a = Random.Range(0, 3);
                    float rSize = Random.Range(0.8f, 1.6f);

                    GameObject pig = Instantiate(pigs[a], Input.mousePosition, pigs[a].transform.rotation, pigFamily);

                    lastPosition = Input.mousePosition;

                    pig.transform.localScale *= rSize;

                    // The new pig sounds only when no AudioSource under pigFamily is already
                    // playing, so quick clicks do not stack sounds.
                    bool isPlay = false;

                    foreach (AudioSource i in pigFamily.GetComponentsInChildren<AudioSource>())
                    {
                        if (i.isPlaying)
                        {
                            isPlay = true;
                        }
                    }

                    if (!isPlay)
                    {
                        pig.transform.GetChild(0).GetComponent<AudioSource>().Play();
                    }

                    Destroy(pig, 3f);
                }
            }
        }
    }
}
