/*
 * Checks one answer button in a fruit-picking round against the target fruit chosen by
 * HowManyFruitsMain, where the button's answer is its position among its siblings. A match shows
 * child 1 and plays the right sound. Two seconds later it either activates the next round panel
 * and draws a new fruit, or, in the last round, loads the main script's scene after two more
 * seconds. A miss shows child 0 for 1.5 seconds and then re-enables the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;//调用dll的命名空间
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using DG.Tweening;

public class HowManyFruitsButton : MonoBehaviour
{
    #region Variable
    [SerializeField]
    private Transform findScript;
    [SerializeField]
    private AudioSource rightMusic;
    [SerializeField]
    private AudioSource falseMusic;

    private int getFruitNum;
    private int pictureNum;
    #endregion

    // Use this for initialization
    private void Start()
    {
        // GetPictureNum is added first so both indices are refreshed before JudgePicture compares
        // them on the same click.
        transform.GetComponent<Button>().onClick.AddListener(GetPictureNum);
        transform.GetComponent<Button>().onClick.AddListener(JudgePicture);
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void GetPictureNum()
    {
        getFruitNum = findScript.GetComponent<HowManyFruitsMain>().whichFruit;
        // Reordering the buttons under their parent changes which fruit each one stands for.
        pictureNum = transform.GetSiblingIndex();
    }

    /// <summary>
    /// 水果判断
    /// </summary>
    public void JudgePicture()
    {
        if(pictureNum == getFruitNum)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            StartCoroutine(NextPass());
            rightMusic.Play();
            // Only the wrong-answer path turns the button back on, so a correct button stays
            // disabled.
            transform.GetComponent<Button>().enabled = false;
            return;
        }
        transform.GetChild(0).gameObject.SetActive(true);
        StartCoroutine(FalsePictureDisapper());
        falseMusic.Play();
        transform.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// 错误图片变灰
    /// </summary>
    /// <returns></returns>
    private IEnumerator FalsePictureDisapper()
    {
        yield return new WaitForSeconds(1.5f);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// 下一个通关
    /// </summary>
    /// <returns></returns>
    private IEnumerator NextPass()
    {
        yield return new WaitForSeconds(2);
        // The round is the parent's sibling index: for example, index 1 activates sibling 2 and
        // hides itself, while index 2 ends the game.
        int getPassNums = transform.parent.GetSiblingIndex();
        if (getPassNums < 2)
        {
            transform.parent.parent.GetChild(getPassNums + 1).gameObject.SetActive(true);
            transform.parent.gameObject.SetActive(false);
            findScript.GetComponent<HowManyFruitsMain>().ChooseFruit();

        }
        else if(getPassNums == 2)
        {
            StartCoroutine(Finsh());            
        }

    }

    /// <summary>
    /// 结束场景
    /// </summary>
    /// <returns></returns>
    private IEnumerator Finsh()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(findScript.GetComponent<HowManyFruitsMain>().ScenceName);
    }
}
