/*
 * Each frame, maps the mouse onto the plane of the object named "Canvas" in world space and turns
 * this object about Z so its up axis points at it; the sign is negated when the point is to the
 * right, because Vector3.Angle is unsigned.
 */
using UnityEngine;

public class RectPointToWorld : MonoBehaviour
{
    GameObject UGUICanvas;
    RectTransform UGUItransform;
    void Start()
    {
        UGUICanvas = GameObject.Find("Canvas");
        UGUItransform = UGUICanvas.GetComponent<RectTransform>();
    }
 
    void Update()
    {
        Vector3 worldPos;

        RectTransformUtility.ScreenPointToWorldPointInRectangle(UGUItransform, new Vector2(Input.mousePosition.x, Input.mousePosition.y), Camera.main, out worldPos);
        float angle;
        if (worldPos.x>transform.position.x )
        {
                  angle =-Vector3.Angle(Vector3.up, worldPos - transform.position);

        }
         else
        {
             angle =Vector3.Angle(Vector3.up, worldPos - transform.position);
        }
         print(angle);
        transform.localRotation = Quaternion.Euler(0, 0,angle );
    }
}
