/*
 * Each click spawns a light copy at the button under its parent, destroys it after 1.2 seconds,
 * and plays one randomly chosen clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiscoButton : MonoBehaviour
{
    [SerializeField]
    private Transform cubeLight;

    private Transform cubeLight01;

    [SerializeField]
    private AudioSource[] discoMusic;
    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(ButtonDown);
    }

    private void ButtonDown()
    {
        cubeLight01 = Instantiate(cubeLight, transform.position, transform.rotation, transform.parent);
        Destroy(cubeLight01.gameObject, 1.2f);
        // Integer Random.Range excludes the upper bound, so a runs from 0 to 24 and discoMusic
        // needs at least 25 entries.
        int a = Random.Range(0, 25);
        discoMusic[a].Play();
    }
}
