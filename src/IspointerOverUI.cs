/*
 * Counts taps or clicks that end over UI versus elsewhere and writes the counters to Text fields
 * each frame. On Android and iOS, JudgeIsHitUI raises a flag while touch 0 is over UI and clears
 * it through an Invoke 0.05 s after the touch leaves UI; a touch ending while the flag is set
 * counts as a UI hit. On other platforms the mouse button release is checked against the pointer
 * directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IspointerOverUI : MonoBehaviour {
    private int HitUICount;
    private int UnHitUICount;
    public Text HitText;
    public Text UnHitText;
    public Text TimeCountUI;
    public Text HitCountText;
    public Text AllHitUICountText;
    public Text IshitText;
    private int TimeCount;
    private float Timef;
    private int PointUICount;
    private int HitCount;
    private int AllHitUICount;

    private bool isHitOnUI;

    private void hitUI() {
        // Called only through Invoke from JudgeIsHitUI.
        isHitOnUI = false;
    }

    private void JudgeIsHitUI() {
        // Passing the fingerId makes the query about this touch rather than the mouse pointer.
        if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
            AllHitUICount++;
            isHitOnUI = true;
        }
        if (isHitOnUI) {
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
                // Clearing is delayed, so a touch that leaves UI and ends within 0.05 s still
                // counts as a UI hit.
                Invoke("hitUI", 0.05f);
            }
        }
    }
    void Update() {
        Timef += Time.deltaTime;

        // Truncated toward zero: 2.7 s shows as 2.
        TimeCount = (int)Timef;

        TimeCountUI.text = TimeCount.ToString();
        HitText.text = HitUICount.ToString();
        UnHitText.text = UnHitUICount.ToString();
        HitCountText.text = HitCount.ToString();
        AllHitUICountText.text = AllHitUICount.ToString();
        IshitText.text = "Ishit=" + isHitOnUI.ToString();


        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            // With no finger on the screen there is no touch 0 to read.
            if (Input.touchCount == 0) return;
            JudgeIsHitUI();
            // Only the frame where touch 0 ends is counted, using the flag as it stands then.
            if (Input.GetTouch(0).phase == TouchPhase.Ended && isHitOnUI == true) {
                HitUICount++;
                print("HitUICount=" + HitUICount);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended && isHitOnUI == false) {
                UnHitUICount++;
                print("UnHitUICount=" + UnHitUICount);
            }

        }
        else {
            if (Input.GetMouseButtonUp(0) && !EventSystem.current.IsPointerOverGameObject()) {
                UnHitUICount++;
                print("UnHitUICount=" + UnHitUICount);
            }
            else if (Input.GetMouseButtonUp(0) && EventSystem.current.IsPointerOverGameObject()) {
                HitUICount++;
                print("HitUICount=" + HitUICount);
            }
            // Counts every frame the mouse rests over UI, not clicks.
            if (EventSystem.current.IsPointerOverGameObject()) {
                PointUICount++;
                print(PointUICount);
            }
        }
    }
}
