using UnityEngine;

public class EmotionMove : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Moves along its own up axis at 150 units per second, so the spawn rotation sets the
        // heading.
        transform.Translate(Vector3.up * Time.deltaTime * 150f);
    }
}
