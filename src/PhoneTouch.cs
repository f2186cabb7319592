/*
 * While touch 0 moves, this turns the object named "Arrow" about Z to point from the screen centre
 * toward the finger. It also moves "TargetCube" to where a ray from the main camera through the
 * touch hits a collider. Text fields show the touch phase, the direction and the angle.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneTouch : MonoBehaviour
{
    public Vector2 startPos;
    public Vector2 ControllObjDirection;
    Vector2 movingPos;
    float ObjAngleZ;
    private GameObject Obj;
    private GameObject followObj;
    public Text M_text;
    public Text ObjAngleZText, TouchPosText;
    string Message;
    void Start()
    {
        Obj = GameObject.Find("Arrow");
        followObj = GameObject.Find("TargetCube");
    }

    void Update()
    {
        ObjAngleZText.text = "objAngleZ=" + ObjAngleZ;
        M_text.text = "Touch:" + Message + "     " + "Indirection" + ControllObjDirection;
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            TouchPosText.text = "TouchPos" + touch.position;
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    Message = "Begun";
                    break;
                case TouchPhase.Moved:
                    Message = "Moving";
                    // Offset of the finger from the screen centre; the halves use integer
                    // division.
                    ControllObjDirection = touch.position - new Vector2(Screen.width / 2, Screen.height / 2);

                  // Vector2.Angle is unsigned, 0 to 180, so the side of the centre sets the sign:
                  // a finger straight right of centre gives 90, negated to -90, which turns the
                  // arrow clockwise to point right. At exactly the centre column neither branch
                  // runs and the old angle stays.
                  if(touch.position.x < Screen.width / 2) {
                        ObjAngleZ = Vector2.Angle(Vector2.up, ControllObjDirection);
                    }
                    if(touch.position.x > Screen.width / 2) {
                        ObjAngleZ = -Vector2.Angle(Vector2.up, ControllObjDirection);
                    }
                    PutObjFollowFinger(); 
                    Obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ObjAngleZ));
                    break;
                case TouchPhase.Ended:
                    Message = "ending";
                    break;
                default:
                    break;
            }
        }
    }

  private void PutObjFollowFinger()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);  //从摄像机发出摄像机到地面的射线
        Debug.DrawRay(ray.origin, ray.direction * 100, Color.blue);   //为了调试写的，可注释
        RaycastHit hit;               //定义碰撞到的物体
        // If the ray hits nothing, the cube stays where it was.
        if (Physics.Raycast(ray, out hit))       //射线碰撞情况
        {
            Debug.Log(hit .point);              //为了调试写的，可注释
            followObj.transform.position = hit.point; //被碰撞物体位置变为碰撞点
        }
    }
}
