/*
 * Animates a popped kernel in three phases, all driven from Update: grow, wobble, then fade and
 * destroy. UpScale grows each scale axis by upScaleTimes over upScaleTime seconds, then starts the
 * wobble. TurnRotate swings z by turnRotateSpeed degrees per frame between the limits, counts each
 * swing, and after the last swing turns back to zero and sets popcornFade. PopcornFade then lowers
 * the CanvasGroup alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopcornBreak : MonoBehaviour
{
    #region Variable

    [SerializeField]
    private float upScaleTime = 0.8f;
    [SerializeField]
    private float upScaleTimes = 0.35f;
    [SerializeField]
    private int rotateTimes = 2;
    [SerializeField]
    private float turnRotateSpeed = 1;
    [SerializeField]
    private float turnRotation = 45;
    [SerializeField]
    private float popcornFadeSpeed = .1f;

    private bool upScaleActive;
    private float upScaleTime01;

    private bool turnRotateActiveLeft;
    private bool turnRotateActiveRight;
    private int rotateTimes01;

    private float nowTurnRotation;

    private bool popcornFade;
    #endregion
    // Use this for initialization
    void Start()
    {
        upScaleActive = true;
        upScaleTime01 = upScaleTime;
    }

    // Update is called once per frame
    void Update()
    {
        UpScale();
        TurnRotate();
        PopcornFade();
    }

    private void UpScale()
    {
        if (upScaleActive)
        {
            upScaleTime01 -= Time.deltaTime;
            // The per-second rate is upScaleTimes / upScaleTime, so the defaults add about 0.35
            // per axis over 0.8 s, plus up to one frame more.
            transform.localScale += new Vector3(upScaleTimes / upScaleTime * Time.deltaTime, upScaleTimes / upScaleTime * Time.deltaTime, upScaleTimes / upScaleTime * Time.deltaTime);
            if (upScaleTime01 <= 0)
            {

                upScaleActive = false;
                TurnRotateLeft();
            }
        }

    }

    private void TurnRotateLeft()
    {
        turnRotateActiveLeft = true;
    }

    private void TurnRotate()
    {
        // Until UpScale finishes, neither direction flag is set and this branch does nothing. With
        // the default rotateTimes of 2 there are three swings: to -45, to +45, then to -45.
        if (rotateTimes01 <= rotateTimes)
        {
            if (turnRotateActiveLeft)
            {
                transform.Rotate(0, 0, -turnRotateSpeed);
                nowTurnRotation -= turnRotateSpeed;
                if (nowTurnRotation <= -turnRotation)
                {
                    turnRotateActiveLeft = false;
                    turnRotateActiveRight = true;
                    rotateTimes01++;
                }
                Debug.Log("正着转");
            }
            else if (turnRotateActiveRight)
            {
                transform.Rotate(0, 0, turnRotateSpeed);
                nowTurnRotation += turnRotateSpeed;
                if (nowTurnRotation >= turnRotation)
                {
                    turnRotateActiveLeft = true;
                    turnRotateActiveRight = false;
                    rotateTimes01++;
                }
                Debug.Log("反着转");
            }
        }
        else
        {
            // After the swings, the angle steps back toward zero from whichever side it stopped
            // on, then the fade starts.
            if (nowTurnRotation > 0)
            {
                transform.Rotate(0, 0, -turnRotateSpeed);
                nowTurnRotation -= turnRotateSpeed;
                if (nowTurnRotation <= 0)
                {
                    turnRotateActiveLeft = false;
                    popcornFade = true;
                }
            }
            if (nowTurnRotation < 0)
            {
                transform.Rotate(0, 0, turnRotateSpeed);
                nowTurnRotation += turnRotateSpeed;
                if (nowTurnRotation >= 0)
                {
                    turnRotateActiveRight = false;
                    popcornFade = true;
                }
            }
        }

    }

    private void PopcornFade()
    {
        if (popcornFade)
        {
            // Alpha drops per frame, not per second, so the default 0.1 fades out in about ten
            // frames.
            GetComponent<CanvasGroup>().alpha -= popcornFadeSpeed;
        }

        // This runs every frame whether or not popcornFade is set, so a group whose alpha is
        // already 0 is destroyed immediately.
        if(GetComponent<CanvasGroup>().alpha == 0)
        {
            Destroy(gameObject);
        }
    }
}
