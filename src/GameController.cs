/*
 * Each Awake overwrites the static Instance, so the latest controller to wake is the one others
 * reach.
 */
using UnityEngine;

/// <summary>
/// 捕鱼游戏: 记录网打中鱼的次数
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public int HitCount;

    void Awake()
    {
        Instance = this;
    }
}
