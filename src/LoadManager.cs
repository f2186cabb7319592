using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives across scene loads and returns to the scene at build index 0 when Escape is pressed.
/// </summary>
public class LoadManager : MonoBehaviour
{
    /// <summary>
    /// 当前窗口的对象名称
    /// </summary>
    private Scene scene;
        // Start is called before the first frame update
     void Start()
    {
        //获取当前的窗口将当前窗口表示为scene;
      scene  = SceneManager.GetActiveScene();
        //保证对象的全局性

        DontDestroyOnLoad(this.gameObject);
        
    }

    // Update is called once per frame
    void Update()
    {
        //如果按下ESC,并且当前场景不是MainScene场景则可以打开
        if (Input.GetKeyDown(KeyCode.Escape)&& scene.name!= "MainScene")
        {
            //执行打开背景方法
            BackStandBy();
        }
    }

    /// <summary>
    /// The name check in Update uses the scene captured in Start, not the one loaded now. This
    /// object is destroyed immediately after the load call.
    /// </summary>
    public void BackStandBy()
    {
        //返回待机场景
        SceneManager.LoadScene(0);
        //销毁自身对象
        DestroyImmediate(this.gameObject);
    }
}
