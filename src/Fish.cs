using UnityEngine;

/// <summary>
/// 鱼: 被网打中时 WebAttr 发来 TakenDamange, 血量扣完就销毁
/// </summary>
public class Fish : MonoBehaviour
{
    public float hp;

    private void TakenDamange(float damage)
    {
        hp -= damage;
        if (hp <= 0)
        {
            Destroy(gameObject);
        }
    }
}
