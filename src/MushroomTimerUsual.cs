using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Also runs in edit mode. Each digit loads the sprite named by its sibling index from Resources,
/// so the children must be ordered 0 to 9.
/// </summary>
[ExecuteInEditMode]
public class MushroomTimerUsual : MonoBehaviour
{
    #region Variable

    #endregion

    // Use this for initialization
    private void Start()
    {
        string x = transform.GetSiblingIndex().ToString();
        transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Mushroom/Score/"+x);
    }

    // Update is called once per frame
    private void Update()
    {

    }
}
