/*
 * Drives each one-button game the way its scene wires it: a test builds objects with the
 * EngineTest helpers, fills the scripts' fields by name with Set, runs one frame, then taps with
 * Tap and lets time pass with Host.Run to check what a tap shows, plays or spawns and when it
 * resets. EventSystem.Hit scales the hit box by lossyScale, so a button at zero scale cannot be
 * hit, and several tests read a zero scale as the button resting.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The one-button games: drums, stars, xylophone, wind chime, disco and the fish net.
public class ButtonGameTests : EngineTest
{
    /// <summary>
    /// Matches names exactly, so it counts copies by their "(Clone)" suffix and never the template
    /// itself.
    /// </summary>
    static int Count(string name) => Host.Objects().Count(go => go.name == name);

    [Fact]
    public void DrumLightsPlaysShowsTheStickForItsSideAndRestsForAMoment()
    {
        Transform drums = Obj("Drums").transform, sticks = Obj("Sticks").transform;
        GameObject[] lights = { Obj("Light0"), Obj("Light1") };
        GameObject[] stickPrefabs = { Prefab("LeftStick"), Prefab("RightStick") };
        GameObject[] drum = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            lights[i].SetActive(false);
            drum[i] = Btn("Drum" + i, drums, 400 + i * 1000, 500);
            Sound(drum[i].transform);
            // Both drums get the same sticks parent, stick templates and lights; the test expects
            // drum 0 to use entry 0 and drum 1 entry 1.
            HappyDurmmerMain main = drum[i].AddComponent<HappyDurmmerMain>();
            Set(main, "durmmerSticksp", sticks);
            Set(main, "durmmerSticks", stickPrefabs);
            Set(main, "drumLight", lights);
        }
        Host.Frame();

        Tap(drum[0]);
        Assert.True(lights[0].activeSelf && !lights[1].activeSelf);
        Assert.True(drum[0].GetComponentsInChildren<AudioSource>()[0].isPlaying);
        // Drums sits at the origin, so drum 0's local (400, 500) is also the world point where the
        // left stick copy must appear.
        Assert.Equal(new Vector3(400, 500, 0), sticks.Find("LeftStick(Clone)").position);
        Assert.Equal(Vector3.zero, drum[0].transform.localScale);
        Host.Run(0.35f);
        Assert.False(lights[0].activeSelf);
        Assert.Equal(0, sticks.childCount);
        // At 0.35 s the drum is still resting and this tap does nothing; by 0.65 s it answers
        // again.
        Tap(drum[0]);
        Assert.False(lights[0].activeSelf);
        Host.Run(0.3f);
        Tap(drum[0]);
        Assert.True(lights[0].activeSelf);
        Tap(drum[1]);
        Assert.NotNull(sticks.Find("RightStick(Clone)"));
    }

    [Fact]
    public void HappyStarSpawnsOnlyWhenNoneIsLeftAndTheSmallStarShowsTheFaceForASecond()
    {
        GameObject star = Btn("Star", Obj("Sky").transform, 500, 500);
        Set(star.AddComponent<HappyStarButton>(), "stars", Prefab("Sparkle"));
        GameObject face = Obj("Face"), small = Btn("Small", null, 1200, 500);
        face.transform.localScale = Vector3.zero;
        HappySmallStarButton smallStar = small.AddComponent<HappySmallStarButton>();
        Set(smallStar, "happyStarEmotion", face);
        Set(smallStar, "scales", 1.5f);
        Host.Frame();

        Tap(star);
        Tap(star);
        Assert.Equal(1, Count("Sparkle(Clone)"));
        // Destroy takes effect at the end of a frame, so one frame passes before the star is
        // allowed to spawn again.
        Object.Destroy(GameObject.Find("Sparkle(Clone)"));
        Host.Frame();
        Tap(star);
        Assert.Equal(1, Count("Sparkle(Clone)"));

        Tap(small);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), face.transform.localScale);
        // The face, shown at the scale given in scales, is back at zero after about a second.
        Host.Run(1.05f);
        Assert.Equal(Vector3.zero, face.transform.localScale);
    }

    [Fact]
    public void XylophoneKeyLightsAndSoundsByItsIndex()
    {
        Transform keys = Obj("Keys").transform, lights = Children("Lights", null, 3, false), music = Obj("Music").transform;
        AudioSource[] notes = Sounds(music, 3);
        for (int i = 0; i < 3; i++)
        {
            // Keys sit 300 px apart; each is expected to use the light and note with its own index
            // under the shared parents.
            XyloPhoneButton key = Btn("Key" + i, keys, 300 + i * 300, 500).AddComponent<XyloPhoneButton>();
            Set(key, "XylophoneLightP", lights);
            Set(key, "XylophoneMusicP", music);
        }
        Host.Frame();

        Tap(keys.GetChild(2).gameObject);
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => lights.GetChild(i).gameObject.activeSelf));
        Assert.Equal(new[] { false, false, true }, notes.Select(n => n.isPlaying));
        Assert.Equal(Vector3.zero, keys.GetChild(2).localScale);
        Host.Run(0.35f);
        Assert.False(lights.GetChild(2).gameObject.activeSelf);
        Assert.Equal(Vector3.one, keys.GetChild(2).localScale);
    }

    [Fact]
    public void WindChimeSwingsIgnoresTapsForFiveSecondsThenRewinds()
    {
        GameObject chime = Obj("Chime");
        Tween(chime, DOTweenAnimation.AnimationType.LocalRotate, new Vector3(0, 0, 30));
        GameObject bell = Btn("Bell", chime.transform, 500, 500);
        AudioSource sound = Sound();
        Set(bell.AddComponent<WindChimeButton>(), "windChimeMusic01", sound);
        Host.Frame();

        Tap(bell);
        Assert.True(sound.isPlaying);
        // The tween turns the chime to 30 degrees within 1.1 s; the bell turns with it, and Tap
        // follows its world position.
        Host.Run(1.1f);
        Assert.Equal(30f, ZAngle(chime.transform), 3);
        // Stopping the sound lets the next assertion tell whether this tap started it again; it
        // must not.
        sound.Stop();
        Tap(bell);
        Assert.False(sound.isPlaying);
        // 5.1 s after the first tap the chime is rewound to 0 degrees and taps work again.
        Host.Run(4f);
        Assert.Equal(0f, ZAngle(chime.transform), 3);
        Tap(bell);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void DiscoFlashesALightAtTheButtonAndPlaysOneOfTwentyFiveSounds()
    {
        GameObject button = Btn("Disco", Obj("Floor").transform, 700, 300);
        DiscoButton disco = button.AddComponent<DiscoButton>();
        AudioSource[] sounds = Sounds(null, 25);
        Set(disco, "cubeLight", Prefab("Light").transform);
        Set(disco, "discoMusic", sounds);
        Host.Frame();

        Tap(button);
        Assert.Equal(new Vector3(700, 300, 0), GameObject.Find("Light(Clone)").transform.position);
        // The seed set in the EngineTest constructor makes the random pick repeat; exactly one of
        // the 25 sources plays.
        Assert.Single(sounds, s => s.isPlaying);
        Host.Run(1.25f);
        Assert.Equal(0, Count("Light(Clone)"));
    }

    [Fact]
    public void FishNetDamagesFishCountsHitsAndDisappears()
    {
        GameController controller = Obj("Game").AddComponent<GameController>();
        WebAttr net = Obj("Net").AddComponent<WebAttr>();
        (net.DisppearTime, net.damage) = (2f, 5f);
        GameObject fish = Obj("Fish");
        fish.tag = "FIsh";
        // Damage 5 against hp 8 leaves 3 after one hit, and a second hit takes it below zero.
        fish.AddComponent<Fish>().hp = 8;
        Collider2D fishBody = fish.AddComponent<PolygonCollider2D>(), rock = Obj("Rock").AddComponent<PolygonCollider2D>();
        Host.Frame();

        // SendMessage calls the net's OnTriggerEnter2D by name, as a physics contact would.
        net.SendMessage("OnTriggerEnter2D", fishBody);
        Assert.Equal(3f, fish.GetComponent<Fish>().hp);
        net.SendMessage("OnTriggerEnter2D", rock);
        // After one fish hit and one rock hit HitCount is 1; the killing fish hit makes it 2.
        Assert.Equal(1, controller.HitCount);
        net.SendMessage("OnTriggerEnter2D", fishBody);
        // The destroyed fish only turns false after a frame; a destroyed object tests false, which
        // is what Assert.False(fish) relies on.
        Host.Frame();
        Assert.False(fish);
        Assert.Equal(2, controller.HitCount);
        // A DisppearTime of 2 s removes the net itself.
        Host.Run(2f);
        Assert.False(net);
    }
}
