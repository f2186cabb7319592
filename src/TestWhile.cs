/*
 * Each Space press adds 5 to a and, if a is at least b, counts once and subtracts b once: 5
 * becomes 3, then 8 becomes 6, so a keeps growing.
 */
using UnityEngine;

public class TestWhile : MonoBehaviour
{
    int a = 0;
     int b = 2;
    int Count;
    void Start()
    {

    }

   
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            a += 5;
          
            if (a >= b)
            {
                Count++;
                print("Count" + Count);
                a -= b;
                print(a);
            }

        }
    }
}
