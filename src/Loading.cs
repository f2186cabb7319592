/*
 * Loading screen that starts an asynchronous scene load in Start. Every frame until the load is
 * done, it shows the progress as a percentage and widens the progress image from zero up to its
 * original width.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

    [Header("需要加载的场景名")]
    public string sceneName;
    [Header("控制的进度条图")]
    public Image processImg;
    [Header("进度文本")]
    public Text proText;
    private RectTransform rectTrnans;
    private float orgWidth;
	// Use this for initialization
	void Start () {
        rectTrnans = processImg.GetComponent<RectTransform>();
        // The original width is stored before the bar is collapsed to zero, so that later frames
        // can scale the fill against it.
        orgWidth = rectTrnans.sizeDelta.x;
        Vector2 vector = rectTrnans.sizeDelta;
        vector.x = 0;
        rectTrnans.sizeDelta = vector;
        StartCoroutine(LoadScene());
    }

    //场景加载
    IEnumerator LoadScene()
    {
        // The target set by Globe or the menu comes first; sceneName is the fallback.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(string.IsNullOrEmpty(Globe.nextSceneName) ? sceneName : Globe.nextSceneName);

        while (!asyncLoad.isDone)
        {
            // Unity's load progress stops at 0.9 until the scene activates, so dividing by 0.9
            // maps it onto 0–100: a progress of 0.45 shows 50%.
            int value = (int)(Mathf.Clamp01(asyncLoad.progress / .9f) * 100);

            proText.text = value + "%";

            Vector2 vector = rectTrnans.sizeDelta;
            // For example, 50% with orgWidth 400 gives a width of 200.
            vector.x = value * 0.01f * orgWidth;
            rectTrnans.sizeDelta = vector;
            yield return null;
        }

    }
}
