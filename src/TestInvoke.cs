/*
 * A left click sets IsHit and schedules HitChangde to clear it 1 second later; each click adds
 * another scheduled clear, and the flag is printed every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class TestInvoke : MonoBehaviour
{
    private bool IsHit;
    private void hit()
    {
        if (Input.GetMouseButtonDown(0))
        {
            IsHit = true;
            Invoke("HitChangde", 1);
        }
    }

    private void HitChangde()
    {
        IsHit = false;
    }
    void Start()
    {
       
    }

   
    void Update()
    {
        hit();
        print("IsHit=" + IsHit);
    }
}
