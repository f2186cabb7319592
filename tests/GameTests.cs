/*
 * Runs each game the way its scene wires the scripts: templates, digit rows for clocks and scores,
 * sounds and tweens are built and assigned by field name, then frames and time are advanced to
 * check spawns, scores, countdowns, tween end states and the reload, read through ActiveScene.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The games, each as its scene joins the scripts.
public class GameTests : EngineTest
{
    [Fact]
    public void EmoticonsSpawnAtTheEdgesMoveAndScoreWhenTapped()
    {
        Transform canvas = Obj("Canvas").transform;
        EmotionMain main = Obj("Main").AddComponent<EmotionMain>();
        // Two happy faces, named 0 and 1, live under a template holder; a tapped face is replaced
        // by a copy of one of them.
        main.emotionHappyP = Children("Happy", Prefab("HappyFaces").transform, 2);
        AudioSource music = Sound();
        // Digit rows 0 to 9; a digit counts as shown at scale one and hidden at scale zero.
        Transform unit = Children("Unit", null, 10), decade = Children("Decade", null, 10);
        Set(main, "emotionMusic", music);
        Set(main, "emotionScoreUnit", unit);
        Set(main, "emotionScoreDecade", decade);
        GameObject face = Prefab("Face");
        face.AddComponent<Button>();
        face.AddComponent<EmotionButton>();
        face.AddComponent<EmotionMove>();
        EmotionCreat creat = Obj("Creat").AddComponent<EmotionCreat>();
        Set(creat, "emotionP", canvas);
        Set(creat, "initialEmotion01", face);
        Set(creat, "initialEmotion02", face);

        Host.Frame();
        Transform spawned = canvas.GetChild(0);
        Vector3 start = spawned.localPosition;
        // The first face appears on the border of the spawn area: x at plus or minus 1020, or y at
        // plus or minus 620.
        Assert.True(Mathf.Abs(start.x) == 1020 || Mathf.Abs(start.y) == 620);
        Host.Frame();
        // One more frame moves it 5 units.
        Assert.Equal(5f, (spawned.localPosition - start).magnitude, 3);

        Vector3 at = spawned.position;
        Tap(spawned.gameObject);
        // The tapped face is destroyed, and a destroyed object tests false.
        Assert.False(spawned);
        // The replacement is a copy of face 0 or 1, placed where the tapped face was.
        Transform happy = canvas.Find("0(Clone)") ?? canvas.Find("1(Clone)");
        Assert.Equal(at, happy.position);
        Assert.Equal(1, main.emotionScore);
        // A score of 1 shows 1 in the units row and 0 in the tens row.
        Assert.Equal(Vector3.one, unit.GetChild(1).localScale);
        Assert.Equal(Vector3.zero, unit.GetChild(0).localScale);
        Assert.Equal(Vector3.one, decade.GetChild(0).localScale);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void EmoticonCountdownBorrowsThenFinishesPlaysItsTweensAndReloads()
    {
        EmoticonRestart restart = Obj("Restart").AddComponent<EmoticonRestart>();
        string[] names = { "oneNum", "twoNum", "threeNum", "fourNum" };
        Transform[] digits = names.Select(n => Children(n, null, 10, false)).ToArray();
        for (int i = 0; i < 4; i++)
        {
            // Each digit row is given both as its parent and as an empty ten-slot array.
            Set(restart, names[i] + "P", digits[i]);
            Set(restart, names[i], new Transform[10]);
        }
        GameObject finish = Obj("Finish"), score = Obj("Score");
        finish.SetActive(false);
        Tween(score, DOTweenAnimation.AnimationType.Scale, new Vector3(2, 2, 2));
        score.AddComponent<DOTweenPath>().wayPoints = new[] { new Vector3(100, 0, 0), new Vector3(100, 50, 0) };
        Set(restart, "ScoreImage", score);
        Set(restart, "finishImage", finish);
        Set(restart, "emotionName", "Emoticons");
        // Reads the one shown child of each row as a digit; Single throws if a row shows none or
        // more than one, so 0100 means one minute.
        string Clock() => string.Concat(digits.Select(d => Enumerable.Range(0, 10).Single(i => Shown(d.GetChild(i)))));

        Host.Frame();
        Assert.Equal("0100", Clock());
        Host.Run(1f);
        Assert.Equal("0059", Clock());
        Host.Run(59f);
        Assert.Equal("0000", Clock());
        Assert.False(finish.activeSelf);
        // The finish image appears a second after the clock reaches zero, not at zero.
        Host.Run(1f);
        Assert.True(finish.activeSelf);
        // Two seconds later the scale and path tweens have ended at their last values: scale 2 and
        // the final waypoint.
        Host.Run(2f);
        Assert.Equal(new Vector3(2, 2, 2), score.transform.localScale);
        Assert.Equal(new Vector3(100, 50, 0), score.transform.position);
        // Three seconds more and the scene named by emotionName is loaded again.
        Host.Run(3f);
        Assert.Equal("Emoticons", ActiveScene);
    }

    [Fact]
    public void FruitRoundsPromptMarkPicksAndReloadAfterTheThird()
    {
        HowManyFruitsMain main = Obj("Main").AddComponent<HowManyFruitsMain>();
        main.ScenceName = "Fruits";
        AudioSource right = Sound(), wrong = Sound();
        // Field names are built from these spellings, as in theFristPass, fristPassParent and
        // fristPass.
        string[] passes = { "Frist", "Second", "Third" };
        var rounds = new Transform[3];
        Transform roundsParent = Obj("Rounds").transform;
        for (int r = 0; r < 3; r++)
        {
            rounds[r] = Obj("Round" + r, roundsParent).transform;
            for (int f = 0; f < 3; f++)
            {
                GameObject fruit = Btn("Fruit" + f, rounds[r], 300 + f * 400, 500);
                // Child 0 is the wrong mark and child 1 the right mark, both hidden at first.
                Obj("wrong", fruit.transform).SetActive(false);
                Obj("right", fruit.transform).SetActive(false);
                HowManyFruitsButton button = fruit.AddComponent<HowManyFruitsButton>();
                Set(button, "findScript", main.transform);
                Set(button, "rightMusic", right);
                Set(button, "falseMusic", wrong);
            }
            // Only the first round starts visible.
            rounds[r].gameObject.SetActive(r == 0);
            Transform prompts = Obj("Prompts" + r).transform;
            Sounds(prompts, 3);
            Set(main, "the" + passes[r] + "Pass", rounds[r]);
            Set(main, passes[r].ToLower() + "PassParent", prompts);
            Set(main, passes[r].ToLower() + "Pass", new AudioSource[3]);
        }
        Set(main, "nowPass", rounds);

        // After 5.1 s the first round's prompt for whichFruit, the fruit to find, is playing.
        Host.Run(5.1f);
        Assert.True(Get<AudioSource[]>(main, "fristPass")[main.whichFruit].isPlaying);
        for (int r = 0; r < 3; r++)
        {
            // The next index around three is always a wrong fruit; whichFruit 2 gives 0.
            Transform pick = rounds[r].GetChild(main.whichFruit), other = rounds[r].GetChild((main.whichFruit + 1) % 3);
            Tap(other.gameObject);
            Assert.True(Shown(other.GetChild(0)) && wrong.isPlaying);
            // The wrong mark is gone after 1.6 s.
            Host.Run(1.6f);
            Assert.False(Shown(other.GetChild(0)));
            Tap(pick.gameObject);
            Assert.True(Shown(pick.GetChild(1)) && right.isPlaying);
            Host.Run(2.1f);
            // 2.1 s after a right pick the round hides and the next one shows.
            if (r < 2) Assert.True(!Shown(rounds[r]) && Shown(rounds[r + 1]));
        }
        // After the third round the reload comes only about two seconds later.
        Assert.NotEqual("Fruits", ActiveScene);
        Host.Run(2f);
        Assert.Equal("Fruits", ActiveScene);
    }

    [Fact]
    public void BrokenGlassRestartsItsTweenPlaysAndHidesTheButtonForThreeSeconds()
    {
        GameObject glass = Obj("Glass");
        Tween(glass, DOTweenAnimation.AnimationType.Scale, new Vector3(3, 3, 3));
        GameObject button = Btn("Button", null, 500, 500);
        GlassBroken broken = button.AddComponent<GlassBroken>();
        AudioSource sound = Sound();
        Set(broken, "Glass", glass);
        Set(broken, "GlassBrokenMusic", sound);
        Host.Frame();

        Tap(button);
        // Zero scale hides the button and, through Hit's scaled box, makes it untappable until it
        // is back at 3.1 s.
        Assert.Equal(Vector3.zero, button.transform.localScale);
        Assert.True(sound.isPlaying);
        Host.Run(1.1f);
        Assert.Equal(new Vector3(3, 3, 3), glass.transform.localScale);
        Host.Run(2f);
        Assert.Equal(Vector3.one, button.transform.localScale);
        Tap(button);
        // A second tap restarts the tween, so the glass is back near its start instead of staying
        // at 3.
        Assert.InRange(glass.transform.localScale.x, 1f, 2f);
    }
}
