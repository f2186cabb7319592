/*
 * Moves a popcorn piece each frame in a bouncing zigzag. Start picks a horizontal step from the x
 * range, negated for left, and a launch vertical step from the y range. When slopeJudge is on, it
 * also picks a drift: positive for up, negative for down. Update moves by these steps, with
 * AccelerateSpeed pulling the vertical step down, and relaunches when the height goes negative.
 * Past frontMove, the horizontal step and drift flip.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 左右移动方向
/// </summary>
public enum Direction
{
    left,
    right
}

/// <summary>
/// 上下漂移方向
/// </summary>
public enum Direction01
{
    up,
    down
}

public class PopcornMove : MonoBehaviour
{
    #region Variable 
    private bool startMove = true;

    [SerializeField]
    private float xMaxRange = 3;
    [SerializeField]
    private float xMinRange = 1;    
    [SerializeField]
    private float yMaxRange = 15;
    [SerializeField]
    private float yMinRange = 8;
    [SerializeField]
    private float AccelerateSpeed = 0.5f;
    [SerializeField]
    private float frontMove;
    [SerializeField]
    private bool slopeJudge = true;

    private float jumpMove;

    /// <summary>
    /// 移动方向
    /// </summary>
    public Direction direction;
    public Direction01 directionUpDown;
    private float xSpeed;
    private float ySpeed;
    private float slope;
    private float random01;
    private float random02;
    private float random03;

    private float nowFrontMove;
    #endregion
    void Start()
    {
        random01 = Random.Range(xMinRange, xMaxRange);
        random02 = Random.Range(yMinRange, yMaxRange);
        if (directionUpDown == Direction01.up) random03 = Random.Range(0f, 4f);
        if(directionUpDown == Direction01.down) random03 = Random.Range(-4f, 0f);
        if (direction == Direction.right)
        {
            xSpeed = random01;
            ySpeed = random02;
        }

        if (direction == Direction.left)
        {
            xSpeed = -random01;
            ySpeed = random02;
        }
        if(slopeJudge)slope = random03;
        else slope = 0;
    }

    void Update()
    {
        if (startMove)
        {
            nowFrontMove += xSpeed;
            jumpMove += ySpeed;
            // For example, a launch step of 10 with the default 0.5 makes the accumulated height
            // first drop below zero on frame 42. The vertical step then resets to 10.
            ySpeed -= AccelerateSpeed;
            if (jumpMove < 0) ySpeed = random02;
            transform.localPosition += new Vector3(xSpeed, ySpeed+slope, 0);
            // With frontMove left at its default of 0, the direction and slope flip every frame.
            if (Mathf.Abs( nowFrontMove ) > frontMove)
            {
                xSpeed = -xSpeed;
                nowFrontMove = 0;
                slope = -slope;


            }

        }

    }
}
