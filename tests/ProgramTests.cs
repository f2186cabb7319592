/*
 * Drives the game's start-up flow and menu end to end through the scene host: it checks the
 * licence panel, the menu's texts and keyboard navigation, the loading screen, and scene switches
 * through the `Globe` helper. It also covers the looping music and the `GlobalData` singleton.
 * Menu state lives in static fields of `GameManager`, so `OpenMenu` writes them by reflection
 * before each menu scene loads. The one test that points `XMLManager` at another config restores
 * the path afterwards, so later tests read the default file.
 */
using System.IO;
using System.Reflection;
using fenlarex.valdabex.tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The program: licence panel, menu, loading screen, scene switches, music and global data.
public class ProgramTests : EngineTest
{
    static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static float ScaleOf(string name) => GameObject.Find(name).transform.localScale.x;
    static string Active => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The four private static fields survive scene loads, so each call sets category, row and
    /// target scene and puts the column back to 0 before `MainScene` starts and reads them. Row -1
    /// is the category bar, which is why it is the default.
    /// </summary>
    static void OpenMenu(int category = 0, int row = -1, int target = -1)
    {
        foreach (var (field, value) in new[] { ("currentTypeIndex", category), ("vIndex", row), ("targetSceneIndex", target), ("hIndex", 0) })
            typeof(GameManager).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        SceneBuilder.Install();
        SceneManager.LoadScene("MainScene");
        Host.Run(0.1f);
    }

    [Fact]
    public void LicencePanelShowsTheIdCopiesPastesAndRefusesAForeignKey()
    {
        // The flag is raised by the `Application.quitting` event, so the quit button can be
        // checked without the host shutting down.
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneBuilder.Install();
        // Build index 0 is the licence scene, the same scene that Escape in a game or in the menu
        // returns to.
        SceneManager.LoadScene(0);
        Host.Run(0.5f);
        InputField keyNum = GameObject.Find("keyNum").GetComponent<InputField>();
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, GameObject.Find("machineNum").GetComponent<InputField>().text);
        Tap(GameObject.Find("btnCopy"));
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, GUIUtility.systemCopyBuffer);
        // Any text that the licence check rejects serves here; the test only needs the pasted
        // value to reach the key field unchanged.
        GUIUtility.systemCopyBuffer = "bm90IGEga2V5";
        Tap(GameObject.Find("btnPaste"));
        Assert.Equal("bm90IGEga2V5", keyNum.text);

        // A rejected key must show the message box and must not write the licence file into
        // `StreamingAssets`. After another second the app must still be on the licence scene with
        // the panel open.
        Tap(GameObject.Find("btnRigist"));
        Assert.Equal("注册码不正确,请联系工作人员获取正确的注册码", GameObject.Find("MessageBox").GetComponentsInChildren<Text>()[0].text);
        Assert.False(File.Exists(Path.Combine(Application.streamingAssetsPath, LicenseCtrl.fileName)));
        Host.Run(1f);
        Assert.Equal(SceneBuilder.LicenceScene, Active);
        Assert.True(GameObject.Find("LicensePanel").activeSelf);
        Tap(GameObject.Find("btnConfirm"));
        Assert.Null(GameObject.Find("MessageBox"));

        Tap(GameObject.Find("btnQuit"));
        Assert.True(quit);
    }

    [Fact]
    public void EncryptionRefusesAWrongOrEmptyKey()
    {
        // Encryption is deterministic: the same input and key give the same cipher text, which
        // lets a key be compared with the one worked out for the device. A wrong key, an empty
        // input or input that is not Base64 all decrypt to an empty string rather than throwing.
        string cipher = Encryption.Encrypt("device", "key A");
        Assert.Equal(cipher, Encryption.Encrypt("device", "key A"));
        Assert.Equal("device", Encryption.Decrypt(cipher, "key A"));
        Assert.Equal("", Encryption.Decrypt(cipher, "key B"));
        Assert.Equal("", Encryption.Decrypt("", "key A"));
        Assert.Equal("", Encryption.Decrypt("not base64!", "key A"));
    }

    [Fact]
    public void MenuFillsItsTextsInTheConfiguredLanguage()
    {
        // With the default config the Chinese texts are filled and the title is shown as an image.
        // The `TitleText` object is absent here, which means it is inactive, because
        // `GameObject.Find` skips inactive objects.
        OpenMenu();
        Assert.Equal("公司名称", TextOf("ComName"));
        Assert.Equal("分类6", TextOf("Category6"));
        Assert.Equal("游戏60", TextOf("Game60"));
        Assert.True(GameObject.Find("TitleImage").activeSelf);
        Assert.Null(GameObject.Find("TitleText"));

        string config = Path.GetTempFileName();
        File.WriteAllText(config, "<gameConfig><English>1</English></gameConfig>");
        XMLManager.GAME_XML_PATH = config;
        try
        {
            // The engine is reset so the next menu reads the new config, in which the `English`
            // flag swaps the title image for a title text.
            Host.Reset();
            OpenMenu();
            Assert.Equal("Kids Games", TextOf("TitleText"));
            Assert.Equal("Game 1", TextOf("Game1"));
            Assert.Null(GameObject.Find("TitleImage"));
        }
        finally
        {
            // Restored in `finally` so that a failing assertion does not leave later tests reading
            // the temporary file.
            XMLManager.GAME_XML_PATH = "../gameConfig.xml";
            File.Delete(config);
        }
    }

    [Fact]
    public void MenuEntersTheChosenGameThroughTheLoadingScreenAndShowsItChosenOnReturn()
    {
        // Two Right presses move to category 3, and two Down presses go from row -1 to row 1. The
        // last Right moves to column 1. With ten games per category in rows of five, that gives 20
        // + 5 + 1 + 1 = Game27, which is enlarged to 1.25. The category-3 grid is faded in and the
        // move bar sits under the category-3 tab.
        OpenMenu();
        Press(KeyCode.RightArrow);
        Press(KeyCode.RightArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.RightArrow);
        Host.Run(1f);
        Assert.Equal(1.25f, ScaleOf("Game27"));
        Assert.Equal(1f, GameObject.Find("Grid3").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0f, GameObject.Find("Grid1").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(GameObject.Find("Category3").transform.localPosition.x, GameObject.Find("MoveBar").transform.localPosition.x);

        // Return goes first to `LoadingScene` and then to the chosen game scene. When the menu is
        // reopened, the static selection still marks Game27 and grid 3.
        Press(KeyCode.Return);
        Assert.Equal("LoadingScene", Active);
        Host.Run(1f);
        Assert.Equal("Scenes/27", Active);

        Press(KeyCode.Escape);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        SceneManager.LoadScene("MainScene");
        Host.Run(1f);
        Assert.Equal(1.25f, ScaleOf("Game27"));
        Assert.Equal(1f, GameObject.Find("Grid3").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void MenuWrapsTheCategoriesAndClampsTheGrid()
    {
        OpenMenu();
        // Categories wrap: Left from category 1 shows grid 6, and Right from there shows grid 1
        // again.
        Press(KeyCode.LeftArrow);
        Host.Run(1f);
        Assert.Equal(1f, GameObject.Find("Grid6").GetComponent<CanvasGroup>().alpha);
        Press(KeyCode.RightArrow);
        Host.Run(1f);
        Assert.Equal(1f, GameObject.Find("Grid1").GetComponent<CanvasGroup>().alpha);

        // Rows and columns clamp instead of wrapping. Three Down presses stop at row 1 and seven
        // Right presses stop at column 4, which is Game10. Seven Left presses stop at column 0,
        // which is Game6.
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        for (int i = 0; i < 7; i++) Press(KeyCode.RightArrow);
        Host.Run(1f);
        Assert.Equal(1.25f, ScaleOf("Game10"));
        for (int i = 0; i < 7; i++) Press(KeyCode.LeftArrow);
        Host.Run(1f);
        Assert.Equal(1.25f, ScaleOf("Game6"));
        Assert.Equal(1f, ScaleOf("Game10"));

        // Two Up presses return to the category bar at row -1. Return there loads no game, and the
        // selection scale is cleared from the grid.
        Press(KeyCode.UpArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.Return);
        Host.Run(1f);
        Assert.Equal(1f, ScaleOf("Game1"));
        Assert.Equal("MainScene", Active);
        Press(KeyCode.RightArrow);
        Host.Run(1f);
        Assert.Equal(1f, GameObject.Find("Grid2").GetComponent<CanvasGroup>().alpha);
        SceneManager.LoadScene("MainScene");
        Host.Run(1f);
        Assert.Equal("公司名称", TextOf("ComName"));
    }

    [Fact]
    public void EscapeInTheMenuQuitsAndClearsThePlayerPrefs()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        // A saved value is set first so the test can show that Escape in the menu deletes the
        // player prefs as well as quitting.
        PlayerPrefs.SetInt("PressCount", 3);
        OpenMenu();
        Press(KeyCode.Escape);
        Assert.True(quit);
        Assert.Equal(0, PlayerPrefs.GetInt("PressCount"));
    }

    [Fact]
    public void LoadingScreenShowsTheProgressAndLoadsItsOwnSceneWhenNoneIsSet()
    {
        // With no next scene set, the loading screen falls back to `MainScene`. Progress starts at
        // 0% on the second frame and adds 33% per frame. The bar width grows by 8 per percent, so
        // 33% gives 264 and 66% gives 528. The scene switches on the fifth frame.
        Globe.nextSceneName = null;
        SceneBuilder.Install();
        SceneManager.LoadScene("LoadingScene");
        Host.Frame();
        Host.Frame();
        Assert.Equal("0%", TextOf("ProText"));
        Host.Frame();
        Assert.Equal("33%", TextOf("ProText"));
        Assert.Equal(264f, GameObject.Find("ProcessBar").GetComponent<RectTransform>().sizeDelta.x, 3);
        Host.Frame();
        Assert.Equal("66%", TextOf("ProText"));
        Assert.Equal(528f, GameObject.Find("ProcessBar").GetComponent<RectTransform>().sizeDelta.x, 3);
        Host.Frame();
        Assert.Equal("MainScene", Active);
    }

    [Fact]
    public void GlobeOpensTheLoadingScreenOrLoadsTheSceneAtOnce()
    {
        SceneBuilder.Install();
        // By default `LodingScene` goes through the loading screen, storing the target in
        // `nextSceneName`. Passing `false` loads the target directly on the next frame.
        Globe.LodingScene("Scenes/7");
        Host.Frame();
        Assert.Equal("LoadingScene", Active);
        Assert.Equal("Scenes/7", Globe.nextSceneName);
        Host.Run(1f);
        Assert.Equal("Scenes/7", Active);

        Globe.LodingScene("Scenes/8", false);
        Host.Frame();
        Assert.Equal("Scenes/8", Active);
    }

    [Fact]
    public void EscapeInAGameGoesBackToStandbyAndRemovesTheLoadManager()
    {
        SceneBuilder.Install();
        SceneManager.LoadScene("Scenes/3");
        Host.Run(0.5f);
        // A game scene has exactly one `LoadManager`. Escape returns to build index 0, and the
        // manager must not be carried into that scene.
        Assert.Single(Host.Objects(), go => go.name == "LoadManager");
        Press(KeyCode.Escape);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.DoesNotContain(Host.Objects(), go => go.name == "LoadManager");
    }

    [Fact]
    public void MusicLoopsQuietlyPausesResumesAndStops()
    {
        // Sets the static flag so the music starts. `SongStop` clears it again at the end of the
        // test.
        SongControl.ifPlaySong = true;
        SongControl song = Obj("Music").AddComponent<SongControl>();
        song.audioClipList.Add(AudioClip.Create("a", 1000, 1, 1000, false));
        song.audioClipList.Add(AudioClip.Create("b", 1000, 1, 1000, false));
        song.playMusicBtn = Btn("play", null, 100, 100).GetComponent<Button>();
        song.stopMusicBtn = Btn("stop", null, 100, 100).GetComponent<Button>();
        song.playMusicBtn.onClick.AddListener(song.SwapSongState);
        song.stopMusicBtn.onClick.AddListener(song.SwapSongState);
        // Each clip gets its own child `AudioSource`, looping at volume 0.1. At the start only the
        // play button is visible.
        Host.Run(3f);
        AudioSource[] sources = song.GetComponentsInChildren<AudioSource>();
        Assert.Equal(2, sources.Length);
        Assert.All(sources, s => Assert.True(s.isPlaying && s.loop && s.volume == 0.1f));
        Assert.False(song.stopMusicBtn.gameObject.activeSelf);

        // Both buttons call `SwapSongState`. The first tap pauses every source and shows the stop
        // button in place of the play button. The second tap resumes playback and swaps the
        // buttons back.
        Tap(song.playMusicBtn.gameObject);
        Assert.All(sources, s => Assert.False(s.isPlaying));
        Assert.False(song.playMusicBtn.gameObject.activeSelf);
        Tap(song.stopMusicBtn.gameObject);
        Assert.All(sources, s => Assert.True(s.isPlaying));
        Assert.True(song.playMusicBtn.gameObject.activeSelf);

        song.SongStop();
        Assert.All(sources, s => Assert.False(s.isPlaying));
        Assert.False(SongControl.ifPlaySong);
    }

    [Fact]
    public void GlobalDataIsOneInstanceKeptAcrossSceneLoads()
    {
        GlobalData data = GlobalData.Instance;
        Assert.Same(data, GlobalData.Instance);
        // A second `GlobalData` component must be removed, and the first must survive the scene
        // load. Exactly one object holding the component remains, and it is still the one returned
        // by `Instance`.
        Obj("Second").AddComponent<GlobalData>();
        SceneManager.LoadScene("Other");
        Host.Frame();
        Assert.True(data);
        Assert.Same(data, GlobalData.Instance);
        Assert.Single(Host.Objects(), go => go.GetComponent<GlobalData>() != null);
    }
}
