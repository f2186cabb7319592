/*
 * Clicks spawn one copy of stars under the button's parent. Another copy is made only after that
 * one is destroyed, since a destroyed Unity object compares equal to null.
 */
using UnityEngine;
using UnityEngine.UI;

public class HappyStarButton : MonoBehaviour
{
    [SerializeField]
    private GameObject stars;

    private GameObject stars01;
    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(ButtonDown);
    }

    private void ButtonDown()
    {
        if (stars01 == null)
        {
            stars01 = Instantiate(stars, transform.parent);
        }
    }
}
