/*
 * Drives the small standalone behaviours one at a time through the test host. These are a clamped
 * click counter, a one-second hit latch, and counters for Space presses, including one saved in
 * player prefs and read back by a later instance. It also covers a counter of pointer time and
 * clicks over UI, a touch drag that turns an arrow and moves a target, and a pointer that turns
 * towards the mouse. Each test builds only the objects the behaviour reads and checks its private
 * fields by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The small tools.
public class ToolTests : EngineTest
{
    [Fact]
    public void ClickCounterStaysBetweenZeroAndTen()
    {
        NewTest counter = Obj("Counter").AddComponent<NewTest>();
        // A left click adds 1 and a right click (button 1) subtracts 1. Twelve clicks stop at 10
        // and eleven right clicks stop at 0.
        for (int i = 0; i < 12; i++) TapAt(10, 10);
        Assert.Equal(10, Get<int>(counter, "Num"));
        for (int i = 0; i < 11; i++) TapAt(10, 10, 1);
        Assert.Equal(0, Get<int>(counter, "Num"));
    }

    [Fact]
    public void HitLatchHoldsForOneSecond()
    {
        TestInvoke latch = Obj("Latch").AddComponent<TestInvoke>();
        // A click sets the flag, which is still set after 0.9 s and cleared by 1.1 s.
        TapAt(10, 10);
        Assert.True(Get<bool>(latch, "IsHit"));
        Host.Run(0.9f);
        Assert.True(Get<bool>(latch, "IsHit"));
        Host.Run(0.2f);
        Assert.False(Get<bool>(latch, "IsHit"));
    }

    [Fact]
    public void PressCounterCountsEachSpaceAndKeepsThree()
    {
        TestWhile counter = Obj("Counter").AddComponent<TestWhile>();
        // Two presses give `Count` 2 and `a` 6.
        Press(KeyCode.Space);
        Press(KeyCode.Space);
        Assert.Equal(2, Get<int>(counter, "Count"));
        Assert.Equal(6, Get<int>(counter, "a"));
    }

    [Fact]
    public void SavedPressesAreReadBackInALaterStart()
    {
        PlayerPrefs.DeleteAll();
        Obj("Saver").AddComponent<SaveAndLoad_Test>();
        for (int i = 0; i < 3; i++) Press(KeyCode.Space);
        // The reset drops the first instance but keeps the player prefs. The new instance reads
        // the three saved presses when it starts, and its next press writes 4.
        Host.Reset();
        SaveAndLoad_Test later = Obj("Saver").AddComponent<SaveAndLoad_Test>();
        Host.Frame();
        Assert.Equal(3, Get<int>(later, "PressCount"));
        Press(KeyCode.Space);
        Assert.Equal(4, PlayerPrefs.GetInt("PressCount"));
    }

    [Fact]
    public void PointerOverUiCountsReleasesOnAndOffTheUiAndTheTime()
    {
        IspointerOverUI counter = Obj("Counter").AddComponent<IspointerOverUI>();
        string[] texts = { "HitText", "UnHitText", "TimeCountUI", "HitCountText", "AllHitUICountText", "IshitText" };
        for (int i = 0; i < texts.Length; i++) Set(counter, texts[i], SceneBuilder.UI<Text>(texts[i], null, 1800, 100 + i * 150));
        SceneBuilder.UI<Image>("Panel", null, 500, 500);
        // With the mouse resting over the panel for half a second, the over-UI count reaches 15.
        Host.MoveMouse(new Vector2(500, 500));
        Host.Run(0.5f);
        Assert.Equal(15, Get<int>(counter, "PointUICount"));
        // One click over the panel counts as a hit and two clicks outside any UI count as misses.
        // After two more seconds the time text reads 2.
        TapAt(500, 500);
        TapAt(1000, 900);
        TapAt(1000, 900);
        Host.Run(2f);
        Assert.Equal("1", counter.HitText.text);
        Assert.Equal("2", counter.UnHitText.text);
        Assert.Equal("2", counter.TimeCountUI.text);
    }

    [Fact]
    public void TouchMovesTurnTheArrowAndMoveTheTargetToTheHitPoint()
    {
        GameObject camera = Obj("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 0, -10);
        GameObject ground = Obj("Ground");
        ground.transform.localScale = new Vector3(40, 40, 1);
        ground.AddComponent<BoxCollider>();
        Transform arrow = Obj("Arrow").transform, target = Obj("TargetCube").transform;
        PhoneTouch touch = Obj("Touch").AddComponent<PhoneTouch>();
        touch.M_text = SceneBuilder.UI<Text>("M", null, 0, 0);
        touch.ObjAngleZText = SceneBuilder.UI<Text>("Angle", null, 0, 0);
        touch.TouchPosText = SceneBuilder.UI<Text>("Pos", null, 0, 0);

        // The arrow's angle follows the drag from where the touch began. A move of +500 px in x
        // gives -90°, and a move of (-500, +500) gives 45°.
        Host.Touch(new Touch { position = new Vector2(960, 540), phase = TouchPhase.Began });
        Host.Frame();
        Host.Touch(new Touch { position = new Vector2(1460, 540), phase = TouchPhase.Moved });
        Host.Frame();
        Assert.Equal(-90f, ZAngle(arrow), 3);
        // The ground box is scaled to 40 by 40 but stays 1 deep, so its front face is at z = -0.5.
        // The ray from the camera at z = -10 hits that face, and the target takes the hit point.
        Assert.Equal(new Vector3(4.62963f, 0, -0.5f), target.position);
        Host.Touch(new Touch { position = new Vector2(460, 1040), phase = TouchPhase.Moved });
        Host.Frame();
        Assert.Equal(45f, ZAngle(arrow), 3);
        Assert.Equal(new Vector3(-4.62963f, 4.62963f, -0.5f), target.position);
    }

    [Fact]
    public void PointerTurnsTowardsTheMouseOnTheCanvasPlane()
    {
        SceneBuilder.UI<Image>("Canvas", null, 0, 0);
        Transform pointer = Obj("Pointer", null, 500, 500).AddComponent<RectPointToWorld>().transform;
        // The pointer at (500, 500) turns with 0° meaning up. The mouse to its right gives -90°,
        // and the mouse down and to the left at (200, 200) gives 135°.
        Host.MoveMouse(new Vector2(800, 500));
        Host.Frame();
        Assert.Equal(-90f, ZAngle(pointer), 3);
        Host.MoveMouse(new Vector2(200, 200));
        Host.Frame();
        Assert.Equal(135f, ZAngle(pointer), 3);
    }
}
