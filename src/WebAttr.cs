/*
 * Destroys itself DisppearTime seconds after Start; a 2D trigger with a collider tagged exactly
 * "FIsh" sends it TakenDamange with damage and increments GameController.Instance.HitCount.
 */
using UnityEngine;

public class WebAttr : MonoBehaviour
{
    //消失时间
    public float DisppearTime;
    public float damage;
    void Start()
    {
        Destroy(gameObject, DisppearTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "FIsh")
        {
            collision.SendMessage("TakenDamange",damage);
            GameController.Instance.HitCount++;
        }
    }
}
