/*
 * Drives a keyboard game menu with two modes. In gameType mode, left and right cycle through six
 * categories; in gameList mode, the arrows move over a grid of two rows by five games inside the
 * current category. Up from the top row returns to category mode, Return loads the selected game
 * through the loading scene, and Escape quits. The indices and targetSceneIndex are static, so
 * they survive a scene load, and Start uses a remembered targetSceneIndex to reselect the last
 * game. Start also fills the menu texts from FileCSV.TxtList.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Random = UnityEngine.Random;

public enum ChooseType
{
    gameType,
    gameList
}

public class GameManager : MonoBehaviour
{
    [SerializeField]
    private ChooseType chooseType;
    /// <summary>
    /// 当前所在的第几个分类的index
    /// </summary>
    static int currentTypeIndex = 0;
    /// <summary>
    /// 预设Gameplay 的index的值
    /// </summary>

    [SerializeField]
    static int vIndex = -1;

    /// <summary>
    /// Number of the chosen game, counted from 1; 0 or less means nothing to restore.
    /// </summary>
    [SerializeField]
    static int targetSceneIndex = -1;

    [SerializeField] Transform moveObj;

    [SerializeField] Transform titleParent;

    /// <summary>
    /// hIndex is the column, 0 to 4, and vIndex the row, where -1 means the category bar.
    /// </summary>
    [SerializeField] static int hIndex = 0;

    [SerializeField] Transform allGameGrid;

    [SerializeField] List<Text> titleNameTxtList;

    [SerializeField] List<Text> gameNameTxtList;

    [SerializeField]
    private Text ComNameText;

    public GameObject titleGo;
    public Text TitleText;


    // Start is called before the first frame update
    void Start()
    {
        // Only a choice inside the grid sets this above 0, so a positive value here was left by an
        // earlier visit to this scene.
        if (targetSceneIndex > 0)
        {
            Debug.Log(targetSceneIndex);

            ChooseOldScene();
        }

        // TxtList entries 0 and 1 fill these two texts, entries from 2 the category titles and
        // entries from 8 the game names, so the list needs at least 8 plus the game-name count.
        ComNameText.text = FileCSV.TxtList[0];

        TitleText.text = FileCSV.TxtList[1];
        if (FileCSV.LanguageType == LanguageType.Chinese)
        {
            titleGo.SetActive(true );
            TitleText.gameObject.SetActive(false);
        }
        else
        {
            titleGo.SetActive(false);
            TitleText.gameObject.SetActive(true);
        }
        for (int i = 0; i < titleNameTxtList.Count; i++)
        {
            titleNameTxtList[i].text = FileCSV.TxtList[i + 2];
        }
        for (int i = 0; i < gameNameTxtList.Count; i++)
        {
            gameNameTxtList[i].text = FileCSV.TxtList[i + 8];
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {

            if (chooseType == ChooseType.gameType)
            {
                currentTypeIndex--;
                ChooseGameType(currentTypeIndex);
            }
            else
            {
                hIndex--;
                ChooseGame();
            }
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {

            if (chooseType == ChooseType.gameType)
            {
                currentTypeIndex++;
                ChooseGameType(currentTypeIndex);
            }
            else
            {
                hIndex++;
                ChooseGame();
            }
        }

        // Up and down act in both modes; from category mode, Down moves vIndex from -1 to 0 and
        // enters the grid.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            vIndex--;
            ChooseGame();
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            vIndex++;
            ChooseGame();
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (chooseType == ChooseType.gameList)
            {
                Debug.Log("进入游戏");

                LoadTargetScene(targetSceneIndex);
            }

        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("退出游戏");

            QuitGame();
        }
    }

    /// <summary>
    /// 选择从那个分类的index点击
    /// </summary>
    /// <param name="index"></param>
    public void ChooseGameType(int index)
    {
        // Wraps the category through 0 to 5: -1 becomes 5 and 6 becomes 0.
        if (currentTypeIndex < 0)
        {
            currentTypeIndex = 5;
        }
        else if (currentTypeIndex > 5)
        {
            currentTypeIndex = 0;
        }
        //画布分类的点击

        moveObj.DOLocalMoveX(titleParent.GetChild(currentTypeIndex).localPosition.x, 0.5f);
        //游戏的分类
        for (int i = 0; i < allGameGrid.childCount; i++)
        {
            if (i != currentTypeIndex)
            {
                allGameGrid.GetChild(i).GetComponent<CanvasGroup>().DOFade(0, 0.5f);
            }
            allGameGrid.GetChild(currentTypeIndex).GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        }
        // Moving to another category drops any chosen game.
        targetSceneIndex = 0;
    }

    /// <summary>
    /// 在分类内选游戏
    /// </summary>
    public void ChooseGame()
    {
        // Row -1 is the category bar: going there switches back to gameType mode, resets the
        // column and returns every game in the category to normal size.
        if (vIndex <= -1)
        {

            vIndex = -1;
            chooseType = ChooseType.gameType;
            hIndex = 0;

            Transform game = allGameGrid.GetChild(currentTypeIndex);
            for (int i = 0; i < game.childCount; i++)
            {
                game.GetChild(i).DOScale(1, 0.5f);
            }
            targetSceneIndex = 0;
        }
        else
        {
            chooseType = ChooseType.gameList;
            // Only rows 0 and 1 exist, so vIndex is capped at 1.
            if (vIndex > 1)
            {
                vIndex = 1;
            }
        }
        if (hIndex <= 0)
        {
            hIndex = 0;
        }
        else if (hIndex >= 4)
        {
            hIndex = 4;
        }

        if (chooseType == ChooseType.gameList)
        {
            Transform game = allGameGrid.GetChild(currentTypeIndex);
            for (int i = 0; i < game.childCount; i++)
            {
                if (i != (vIndex * 5) + hIndex)
                {
                    game.GetChild(i).DOScale(1f, 0.25f);
                }
                game.GetChild((vIndex * 5) + hIndex).DOScale(1.25f, 0.25f);

            }
            // Each category owns ten numbers. Example: category 2, row 1, column 3 gives 20 + 5 +
            // 3 + 1 = 29, later loaded as Scenes/29.
            targetSceneIndex = (10 * currentTypeIndex) + (vIndex * 5) + hIndex + 1;
        }
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    /// <param name="index"></param>
    public void LoadTargetScene(int index)
    {
        // Stores the path in Globe.nextSceneName and opens LoadingScene, the same hand-off as the
        // async path of Globe.LodingScene.
        Globe.nextSceneName = "Scenes/"+index ;
        SceneManager.LoadScene("LoadingScene");
    }

    ///<summary>
    /// 一次性进入上次选择的游戏
    /// </summary>
    public void ChooseOldScene()
    {
        chooseType = ChooseType.gameList;
        // Reverses the formula in ChooseGame: 29 gives g 28, category 2 and game 8, which is row
        // 1, column 3. Only these local values are used; the static index fields keep whatever
        // they held before.
        int g = targetSceneIndex - 1;
        int newTypeIndex = g / 10;//返回之前选中游戏分组组赋值给currentTypeIndex
        int newGameIndex = g % 10;//分类赋值给点击的preIndex   
        Debug.Log(newTypeIndex + "***" + newGameIndex);
        //设置分类按钮
        moveObj.DOLocalMoveX(titleParent.GetChild(newTypeIndex).localPosition.x, 0.5f);
        //设置游戏分类
        for (int i = 0; i < allGameGrid.childCount; i++)
        {
            if (i != newTypeIndex)
            {
                allGameGrid.GetChild(i).GetComponent<CanvasGroup>().DOFade(0, 0.5f);
            }
            allGameGrid.GetChild(newTypeIndex).GetComponent<CanvasGroup>().DOFade(1, 0.5f);

        }
        allGameGrid.GetChild(newTypeIndex).GetChild(newGameIndex).DOScale(1.25f, 0.25f);
    }



    /// <summary>
    /// 回到系统主界面
    /// </summary>
    public void BackStandBy()
    {

        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }

    //退出Game界面
    public void QuitGame()
    {

        Application.Quit();
        PlayerPrefs.DeleteAll();
    }
}
