/*
 * A left click raises a counter capped at 10, a right click lowers it floored at 0, and each
 * change is printed.
 */
using UnityEngine;

public class NewTest : MonoBehaviour
{
    private int Num;
    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Num++;
            Num = Num > 10 ? 10 : Num;
            print(Num);
        }
        if (Input.GetMouseButtonDown(1))
        {
            Num--;
            Num = Num <= 0 ? 0 : Num;
            print(Num);
        }
    }
}
