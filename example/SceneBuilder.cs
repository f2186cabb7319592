// The example host's scenes: on each load it builds the objects that the scene's scripts look up,
// as the scene would hold them, and sets their inspector fields. The game scenes themselves are not
// written: each holds only a LoadManager.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Install has to run before the first SceneManager.LoadScene so that its sceneLoaded handler
/// builds that scene's objects. Program calls it just ahead of LoadScene(0).
/// </summary>
public static class SceneBuilder
{
    public const string LicenceScene = "LicenceScene";

    /// <summary>Sets the build list and builds each scene when it loads.</summary>
    public static void Install()
    {
        // Build indexes follow this order: LicenceScene is 0, the scene Program loads first, then
        // MainScene is 1 and LoadingScene is 2.
        Host.BuildList.AddRange(new[] { LicenceScene, "MainScene", "LoadingScene" });
        // Scenes/1 to Scenes/60 take indexes 3 to 62, and Build gives each of them only a
        // LoadManager.
        for (int i = 1; i <= 60; i++) Host.BuildList.Add("Scenes/" + i);
        // The handler ignores the load mode and builds by name on every load.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    /// <summary>Sets an inspector field, private ones too, as the scene file would.</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>A UI object of type T at a screen point, under the parent.</summary>
    public static T UI<T>(string name, Transform parent, float x, float y) where T : Component
    {
        T ui = new GameObject(name).AddComponent<T>();
        // With worldPositionStays false and the parents at the origin, the local point is also the
        // world point that Program taps, for example keyNum at (960, 550).
        ui.transform.SetParent(parent, false);
        ui.transform.localPosition = new Vector3(x, y, 0);
        return ui;
    }

    static void Build(string sceneName)
    {
        // Every scene gets its own EventSystem, which Host.Frame asks to process taps.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        if (sceneName == LicenceScene) BuildLicence();
        else if (sceneName == "MainScene") BuildMenu();
        else if (sceneName == "LoadingScene") BuildLoading();
        else new GameObject("LoadManager").AddComponent<LoadManager>();
    }

    static void BuildLicence()
    {
        Transform panel = new GameObject("LicensePanel").transform;
        UI<InputField>("machineNum", panel, 960, 700);
        UI<InputField>("keyNum", panel, 960, 550);
        string[] buttons = { "btnCopy", "btnPaste", "btnRigist", "btnQuit" };
        // The four buttons sit in a row at y 300, with x at 360, 760, 1160 and 1560.
        for (int i = 0; i < buttons.Length; i++) UI<Button>(buttons[i], panel, 360 + i * 400, 300);
        panel.gameObject.AddComponent<LicenseCtrl>().sceneName = "MainScene";
    }

    static void BuildMenu()
    {
        Transform menu = new GameObject("Menu").transform;
        Text company = UI<Text>("ComName", menu, 200, 1040);
        Image titleImage = UI<Image>("TitleImage", menu, 960, 960);
        Text title = UI<Text>("TitleText", menu, 960, 960);
        Transform titleBar = UI<Image>("TitleBar", menu, 0, 0).transform;
        Transform moveBar = UI<Image>("MoveBar", menu, 210, 800).transform;
        Transform grids = UI<Image>("AllGameGrid", menu, 0, 0).transform;
        var categoryNames = new List<Text>();
        var gameNames = new List<Text>();
        for (int i = 0; i < 6; i++)
        {
            categoryNames.Add(UI<Text>("Category" + (i + 1), titleBar, 210 + i * 300, 850));
            CanvasGroup grid = UI<CanvasGroup>("Grid" + (i + 1), grids, 0, 0);
            // Only Grid1 starts visible, and Program's Shown skips objects under a grid whose
            // alpha is 0.
            grid.alpha = i == 0 ? 1 : 0;
            // Each grid holds ten games in two rows of five, 300 apart. For i = 2 and j = 7 the
            // name is Game28, placed at (960, 300).
            for (int j = 0; j < 10; j++) gameNames.Add(UI<Text>("Game" + (i * 10 + j + 1), grid.transform, 360 + j % 5 * 300, 600 - j / 5 * 300));
        }
        GameManager manager = menu.gameObject.AddComponent<GameManager>();
        // Set looks up these private fields by name, so each string must match a GameManager field
        // exactly; an unknown name leaves GetField null and SetValue throws.
        Set(manager, "moveObj", moveBar);
        Set(manager, "titleParent", titleBar);
        Set(manager, "allGameGrid", grids);
        Set(manager, "titleNameTxtList", categoryNames);
        Set(manager, "gameNameTxtList", gameNames);
        Set(manager, "ComNameText", company);
        // titleGo and TitleText are public, so they are set directly.
        manager.titleGo = titleImage.gameObject;
        manager.TitleText = title;
    }

    static void BuildLoading()
    {
        Transform screen = new GameObject("LoadingScreen").transform;
        Loading loading = screen.gameObject.AddComponent<Loading>();
        loading.sceneName = "MainScene";
        loading.processImg = UI<Image>("ProcessBar", screen, 960, 300);
        // The bar is 800 by 20, with ProText 50 above it.
        loading.processImg.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 20);
        loading.proText = UI<Text>("ProText", screen, 960, 350);
    }
}
