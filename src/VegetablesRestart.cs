/*
 * Reloads the named scene after restartGameTimer seconds in which the vegetables check passes, and
 * resets the countdown whenever it fails.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VegetablesRestart : MonoBehaviour
{
    [SerializeField] GameObject[] vegetables;
    [SerializeField] float restartGameTimer = 5;
    [SerializeField] string sceneName = "蔬菜总动员";

    bool restartGame;
    private float restartGameTimer01;
    // Start is called before the first frame update
    void Start()
    {
        restartGameTimer01 = restartGameTimer;
    }

    // Update is called once per frame
    void Update()
    {
        RestartGame();

        RestartTimer();
    }

    //判断是否重载游戏
    void RestartGame()
    {
        // restartGame ends up holding the state of the last element only. Any inactive element
        // resets the countdown to its starting value, and an empty array leaves restartGame
        // unchanged.
        foreach(GameObject go in vegetables)
        {
            if(go.activeSelf == true)
            {
                restartGame = true;
            }
            else
            {
                restartGame = false;
                restartGameTimer = restartGameTimer01;
            }
        }
    }

    //重载游戏计时器
    void RestartTimer()
    {
        if(restartGame == true)
        {
            // RestartGame runs first within the same Update, so a reset made there is already in
            // place before this subtraction.
            restartGameTimer -= Time.deltaTime;
            if(restartGameTimer <= 0)
            {
                SceneManager.LoadScene(sceneName);
                Debug.Log("重载场景");
            }
        }
    }
}
