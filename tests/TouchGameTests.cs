/*
 * Drives the tap and click mini-games through the test host. It covers pig placement, repeating
 * vegetable sounds and the reload of the vegetable scene, and the pandas with a three-digit score
 * that carries and borrows. It also covers the popcorn animations and star painting. The panda
 * tests share one score board built lazily by `Panda`, whose fields keep the board and its tens
 * digits for the assertions. Most tests build only the objects and serialized fields each
 * behaviour reads, then tap or run frames and check positions, counts and sounds.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

// The tap and click games.
public class TouchGameTests : EngineTest
{
    static int Count(string name) => Host.Objects().Count(go => go.name == name);

    [Fact]
    public void FarmPigsArePlacedAwayFromTheLastAndOutsideTheForbiddenArea()
    {
        FarmPigsMain farm = Obj("Farm").AddComponent<FarmPigsMain>();
        GameObject forbidden = Obj("DoNot");
        forbidden.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(0, 0), new Vector2(400, 0), new Vector2(400, 400), new Vector2(0, 400) };
        GameObject[] pigs = Enumerable.Range(0, 3).Select(i => Prefab("Pig")).ToArray();
        foreach (GameObject pig in pigs) Sound(pig.transform, 2f);
        farm.pigFamily = Obj("Family").transform;
        Set(farm, "DoNotButtonDown", forbidden);
        Set(farm, "pigs", pigs);

        // The first pig appears at the tap and plays its sound. A tap about 141 px from the last
        // pig is refused. A tap inside the 400 by 400 forbidden polygon is also refused, while a
        // tap far away adds a second pig. All pigs are gone after three seconds.
        TapAt(1000, 600);
        Transform first = farm.pigFamily.GetChild(0);
        Assert.Equal(new Vector3(1000, 600, 0), first.position);
        Assert.True(first.GetComponentsInChildren<AudioSource>()[0].isPlaying);
        TapAt(1100, 700);
        TapAt(200, 200);
        Assert.Equal(1, farm.pigFamily.childCount);
        TapAt(1500, 200);
        Assert.Equal(2, farm.pigFamily.childCount);
        Assert.False(farm.pigFamily.GetChild(1).GetComponentsInChildren<AudioSource>()[0].isPlaying);
        Host.Run(3f);
        Assert.Equal(0, farm.pigFamily.childCount);
    }

    [Fact]
    public void VegetableSoundRepeatsEveryEightSeconds()
    {
        VegetableMain main = Obj("Vegetables").AddComponent<VegetableMain>();
        main.vegetableMusic = Sounds(null, 8);
        Host.Frame();
        // `vegetableNum01` indexes `vegetableNum`, which in turn picks one of the eight sounds.
        // Only that sound plays. It has stopped by 7 s and plays again by 8.1 s.
        AudioSource chosen = main.vegetableMusic[main.vegetableNum[main.vegetableNum01]];
        Assert.Single(main.vegetableMusic, s => s.isPlaying);
        Assert.True(chosen.isPlaying);
        Host.Run(7f);
        Assert.False(chosen.isPlaying);
        Host.Run(1.1f);
        Assert.True(chosen.isPlaying);
    }

    [Fact]
    public void VegetablesReloadOnlyOnceAllHaveStayedActiveForTheirTime()
    {
        VegetablesRestart restart = Obj("Restart").AddComponent<VegetablesRestart>();
        GameObject[] vegetables = { Obj("Carrot"), Obj("Potato") };
        vegetables[0].SetActive(false);
        Set(restart, "vegetables", vegetables);
        Set(restart, "sceneName", "Vegetables");
        // A single inactive vegetable holds off the reload. Once all are active, the scene reloads
        // after more than 4.8 s but no later than 5.1 s.
        Host.Run(6f);
        Assert.NotEqual("Vegetables", ActiveScene);
        vegetables[0].SetActive(true);
        Host.Run(4.8f);
        Assert.NotEqual("Vegetables", ActiveScene);
        Host.Run(0.3f);
        Assert.Equal("Vegetables", ActiveScene);
    }

    CrazyPandaScores scores;
    Transform tens;

    /// <summary>
    /// The first call builds the shared score board: ten children per digit and the two sounds
    /// found by name. Each call adds a panda button inside a hole on a board, moving at 100 units
    /// per second.
    /// </summary>
    CrazyPandasMove Panda(string scoreName, float x)
    {
        if (scores == null)
        {
            scores = Obj("Scores").AddComponent<CrazyPandaScores>();
            tens = Children("Tens", null, 10);
            Set(scores, "tensDigitP", tens);
            Set(scores, "hundrendP", Children("Hundreds", null, 10));
            Set(scores, "thousandP", Children("Thousands", null, 10));
            Sound().name = "得分";
            Sound().name = "扣分";
        }
        GameObject panda = Btn("Panda", Obj("Hole", Obj("Board").transform).transform, x, 500);
        CrazyPandasMove move = panda.AddComponent<CrazyPandasMove>();
        Set(move, "score", Prefab(scoreName));
        Set(move, "speed", 100f);
        return move;
    }

    [Fact]
    public void CrazyPandaSlidesAwayAndAddsTenToTheScore()
    {
        CrazyPandasMove panda = Panda("加分数", 500);
        Host.Frame();
        // A hit adds 10 points, so the tens digit goes to 1 and only child 1 of the tens digits is
        // shown. The score sound plays and one score popup exists until the panda is destroyed.
        Tap(panda.gameObject);
        Assert.Equal(1, scores.tensDigit);
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 10).Where(i => tens.GetChild(i).gameObject.activeSelf));
        Assert.True(GameObject.Find("得分").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Count("加分数(Clone)"));
        Host.Run(0.5f);
        // At speed 100, half a second moves the panda about 50 units.
        Assert.InRange(Mathf.Abs(panda.transform.position.x - 500), 50f, 55f);
        Host.Run(1f);
        Assert.False(panda);
        Assert.Equal(0, Count("加分数(Clone)"));
    }

    [Fact]
    public void CrazyPandaScoreCarriesBorrowsAndNeverGoesBelowZero()
    {
        CrazyPandasMove[] pandas = { Panda("加分数", 100), Panda("减分数", 300), Panda("减分数", 500), Panda("减分数", 700) };
        Host.Frame();
        (scores.tensDigit, scores.hundrend) = (9, 9);
        // The score is 990 before the tap. A plus tap carries to 1000 as (0, 0, 1), and a minus
        // tap borrows back to 990 as (9, 9, 0). Then 100 minus 10 gives 90 as (9, 0, 0), and a
        // score of 0 stays at 0.
        Tap(pandas[0].gameObject);
        Assert.Equal((0, 0, 1), (scores.tensDigit, scores.hundrend, scores.thousand));
        Tap(pandas[1].gameObject);
        Assert.Equal((9, 9, 0), (scores.tensDigit, scores.hundrend, scores.thousand));
        Assert.True(GameObject.Find("扣分").GetComponent<AudioSource>().isPlaying);
        (scores.tensDigit, scores.hundrend) = (0, 1);
        Tap(pandas[2].gameObject);
        Assert.Equal((9, 0, 0), (scores.tensDigit, scores.hundrend, scores.thousand));
        (scores.tensDigit, scores.hundrend) = (0, 0);
        Tap(pandas[3].gameObject);
        Assert.Equal((0, 0, 0), (scores.tensDigit, scores.hundrend, scores.thousand));
    }

    [Fact]
    public void PopcornGrowsRocksSettlesFadesAndIsDestroyed()
    {
        GameObject corn = Obj("Popcorn");
        CanvasGroup group = corn.AddComponent<CanvasGroup>();
        corn.AddComponent<PopcornBreak>();
        Host.Run(0.8f);
        // About 0.8 s in, the scale has grown to about 1.35.
        Assert.InRange(corn.transform.localScale.x, 1.34f, 1.37f);
        float least = 0, most = 0, last = 0, alpha = 1;
        for (int i = 0; i < 400 && corn; i++)
        {
            (last, alpha) = (ZAngle(corn.transform), group.alpha);
            // `least` keeps the most negative angle seen, since it takes `last` only when `last`
            // is not positive and not smaller in size. `most` keeps the largest angle, so the
            // rocking spans -45° to 45°. It ends at 0° with the alpha near zero before the object
            // is destroyed.
            least = Mathf.Abs(least) > Mathf.Abs(last) || last > 0 ? least : last;
            most = last > most ? last : most;
            Host.Frame();
        }
        Assert.False(corn);
        Assert.Equal(-45f, least, 0);
        Assert.Equal(45f, most, 0);
        Assert.Equal(0f, last, 0);
        Assert.InRange(alpha, 0f, 0.2f);
    }

    [Fact]
    public void PopcornHopsSidewaysAndTurnsBackAfterFrontMove()
    {
        PopcornMove move = Obj("Popcorn").AddComponent<PopcornMove>();
        move.direction = Direction.right;
        Set(move, "xMinRange", 2f);
        Set(move, "xMaxRange", 2f);
        Set(move, "frontMove", 10f);
        // With the minimum and maximum step both 2, x grows by 2 each frame. After it passes 10
        // (`frontMove`) at 12, it turns back. Meanwhile y rises above 0.
        float[] xs = Enumerable.Range(0, 10).Select(i => { Host.Frame(); return move.transform.localPosition.x; }).ToArray();
        Assert.Equal(new float[] { 2, 4, 6, 8, 10, 12, 10, 8, 6, 4 }, xs);
        Assert.True(move.transform.localPosition.y > 0);
    }

    [Fact]
    public void StarsArePaintedAtTheClickAtMostTwiceASecondAndFade()
    {
        PaintTheStarts paint = Obj("Paint").AddComponent<PaintTheStarts>();
        Transform sky = Obj("Sky").transform;
        AudioSource[] sounds = Sounds(null, 3);
        Set(paint, "starsp", sky);
        Set(paint, "stars", Enumerable.Range(0, 8).Select(i => Prefab("Star")).ToArray());
        Set(paint, "starsMusics", sounds);
        // A star is placed at the click with one of the three sounds. A second click at once is
        // ignored. After 0.5 s a click adds a star, and by 3 s the first star is gone while the
        // second remains.
        TapAt(300, 400);
        Assert.Equal(new Vector3(300, 400, 0), sky.GetChild(0).position);
        Assert.Single(sounds, s => s.isPlaying);
        TapAt(900, 400);
        Assert.Equal(1, sky.childCount);
        Host.Run(0.5f);
        TapAt(900, 400);
        Assert.Equal(2, sky.childCount);
        Host.Run(2.5f);
        Assert.Equal(1, sky.childCount);
    }
}
