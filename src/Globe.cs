/*
 * Holds the scene name passed to the loading scene and a helper that unloads unused assets and
 * runs garbage collection before switching scenes. It switches either straight to the target or
 * through LoadingScene, with the name left in nextSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Globe
{
    public static string nextSceneName;
    /// <summary>
    /// <para>跳转场景</para>
    /// <para name="sceneName">场景名称（比如：Scenes/1）</para>
    /// <para name="isAsync">是否异步读取场景（默认是）</para>
    /// </summary>
    public static void LodingScene(string sceneName, bool isAsync = true)
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        if (isAsync)
        {
            nextSceneName = sceneName;
            SceneManager.LoadScene("LoadingScene");
        }
        else
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
