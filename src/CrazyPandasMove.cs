/*
 * Turns a UI button into a one-shot scoring target. On click it picks a random left or right drift
 * and spawns a score popup under its grandparent. It then updates the shared three-digit score
 * held by CrazyPandaScores.instance, plays a sound and disables itself. The score prefab's name
 * decides both which sound Start fetches and whether sumScores adds or subtracts. Update moves the
 * object every frame once onTheMove is set, until the delayed Destroy removes the parent, and this
 * object with it, 1.5 seconds after the click.
 */
using UnityEngine;
using UnityEngine.UI;

public enum CrazyPandDirection
{
    left,
    right
}

public class CrazyPandasMove : MonoBehaviour
{
    [SerializeField]
    private GameObject score;

    private GameObject score01;

    [SerializeField]
    private float speed = 1.0f;
    [SerializeField]
    private float endPosition = 120.0f;
    [SerializeField]
    private CrazyPandDirection direction01;

    private Vector3 startPosition;
    private bool onTheMove = false;
    [SerializeField]
    private AudioSource buttonMusic;
    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
        transform.GetComponent<Button>().onClick.AddListener(ButtonDown);

        // Only the two names tested here fetch a sound by GameObject.Find; any other score prefab
        // leaves buttonMusic at its Inspector value.
        if (score.name == "加分数")
        {
            buttonMusic = GameObject.Find("得分").GetComponent<AudioSource>();
        }

        if (score.name == "减分数")
        {
            buttonMusic = GameObject.Find("扣分").GetComponent<AudioSource>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        float step = speed * Time.deltaTime;

        // The target is rebuilt from the current position every frame, so it is never reached:
        // while endPosition exceeds step, the object keeps moving step units (speed times frame
        // time) per frame for as long as it lives.
        if (onTheMove && direction01 == CrazyPandDirection.left)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x - endPosition, transform.position.y, transform.position.z), step);
            
        }
        else if(onTheMove && direction01 == CrazyPandDirection.right)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + endPosition, transform.position.y, transform.position.z), step);

        }
    }

    private void ButtonDown()
    {
        int a = Random.Range(0, 2);

        if (a == 0)
        {
            direction01 = CrazyPandDirection.left;
        }
        else
        {
            direction01 = CrazyPandDirection.right;
        }
        onTheMove = true;

        // The popup is parented to the grandparent, not the parent, so the parent's Destroy below
        // does not take it down; it gets its own 1.5 second timer.
        Transform grandparent = transform.parent.parent;

        score01 = Instantiate(score, grandparent.position, grandparent.rotation, grandparent);
        sumScores();

        Destroy(gameObject.transform.parent.gameObject, 1.5f);
        Destroy(score01, 1.5f);

        buttonMusic.Play();
        // Disabling the Button stops further clicks, so each target scores once in the 1.5 seconds
        // before it is destroyed.
        transform.GetComponent<Button>().enabled = false;


    }

    /// <summary>
    /// Treats tensDigit, hundrend and thousand as decimal digits 0 to 9 and carries or borrows
    /// between them by hand, then hands off to CrazyPandaScoreMove.
    /// </summary>
    private void sumScores()
    {
        if (score.name == "加分数")
        {
            // Example: tensDigit 9 with hundrend 2 becomes tensDigit 0 with hundrend 3; when
            // thousand is already 9 it is left unchanged.
            if (CrazyPandaScores.instance.tensDigit < 9)
            {
                CrazyPandaScores.instance.tensDigit++;
            }
            else if (CrazyPandaScores.instance.tensDigit == 9)
            {
                CrazyPandaScores.instance.tensDigit = 0;
                if (CrazyPandaScores.instance.hundrend < 9)
                {
                    CrazyPandaScores.instance.hundrend++;
                }

                else if(CrazyPandaScores.instance.hundrend == 9)
                {
                    CrazyPandaScores.instance.hundrend = 0;
                   
                        if (CrazyPandaScores.instance.thousand < 9)
                        {
                            CrazyPandaScores.instance.thousand++;

                        }
                    
                }
            }
            
            CrazyPandaScores.instance.CrazyPandaScoreMove();
        }
        if (score.name == "减分数")
        {
            // Subtraction is skipped when all three digits are zero, so the score never goes below
            // zero. Example: tens 0, hundreds 0, thousands 2 borrows to 9, 9, 1.
            if (CrazyPandaScores.instance.tensDigit != 0 || CrazyPandaScores.instance.hundrend != 0 || CrazyPandaScores.instance.thousand != 0)
            {
                if (CrazyPandaScores.instance.tensDigit > 0)
                {

                    CrazyPandaScores.instance.tensDigit--;
                }
                else if (CrazyPandaScores.instance.tensDigit == 0)
                {
                    CrazyPandaScores.instance.tensDigit = 9;
                    if (CrazyPandaScores.instance.hundrend > 0)
                    {
                        CrazyPandaScores.instance.hundrend--;
                    }

                    else if (CrazyPandaScores.instance.hundrend == 0)
                    {
                        CrazyPandaScores.instance.hundrend = 9;
                        if (CrazyPandaScores.instance.thousand > 0)
                        {
                            CrazyPandaScores.instance.thousand--;

                        }

                    }
                }
            }
            CrazyPandaScores.instance.CrazyPandaScoreMove();
        }
    }
}
