/*
 * When clicked, places gold and vanish effects at the button's position under its
 * great-grandparent, adds one point through the MushroomDefenseScore singleton, then destroys the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

public class MushroomDefenseButton : MonoBehaviour
{
    #region Variable
    [SerializeField]
    private Transform gold;
    [SerializeField]
    private Transform dispear;
    #endregion

    // Use this for initialization
    private void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(ButtonDown);
    }

    private void ButtonDown()
    {
        Instantiate(gold, transform.parent.parent.parent).position = transform.position;
        Instantiate(dispear, transform.parent.parent.parent).position = transform.position;
        // The singleton is assigned in MushroomDefenseScore.Start, so it must have run before any
        // click.
        MushroomDefenseScore.singleton.MushroomDefenseScoreButtonDown();
        
        Destroy(transform.gameObject);
    }
}
