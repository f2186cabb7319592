/*
 * Holds only a public string field, "a" by default.
 */
using UnityEngine;

public class TestString : MonoBehaviour
{
    public string STr = "a";
    void Start()
    {
       
    }

    
    void Update()
    {
        
    }
}
