/*
 * Covers mushroom defence and two tune games. MushroomBoard builds one lane with spawn points
 * either side of four mushrooms and an animal template, and keeps the lane and score parts in
 * fields the two mushroom tests use; AnimalsOf finds spawned animals under the spawn points. The
 * tune tests build three sets of fifteen sounds with Tunes, add keys with a hidden lit child, and
 * PlayTheTune follows the lit key through thirteen notes to the ending and the reload.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Mushroom defence and the two tune games.
public class MushroomAndTuneTests : EngineTest
{
    /// <summary>
    /// Mushroom x positions; an animal that stopped to eat must stand at one of them.
    /// </summary>
    static readonly float[] Mushrooms = { 350, 450, 550, 650 };
    Transform board, lane, scoreP;
    MushroomDefenseScore score;

    // Board > Lane > [left spawn, right spawn, four mushrooms]; animals walk within one lane.
    void MushroomBoard()
    {
        board = Obj("Board").transform;
        lane = Obj("Lane", board).transform;
        // Spawn points at x 200 and 800 lie either side of the mushrooms at 350 to 650.
        Transform left = Obj("LeftSpawn", lane, 200, 500).transform, right = Obj("RightSpawn", lane, 800, 500).transform;
        foreach (float x in Mushrooms) Obj("Mushroom", lane, x, 500);
        GameObject animal = Prefab("Animal");
        animal.AddComponent<Button>();
        MushroomDefenseButton button = animal.AddComponent<MushroomDefenseButton>();
        Set(button, "gold", Prefab("Gold").transform);
        Set(button, "dispear", Prefab("Dispear").transform);
        // The eat sound is a child of the template, so each animal copy carries its own.
        Set(animal.AddComponent<MushroomDefenseMove>(), "eatMusic", Sound(animal.transform));
        MushroomDefenseAnimals animals = Obj("Animals").AddComponent<MushroomDefenseAnimals>();
        // Every slot on both sides holds the same template and spawn point, so any random choice
        // gives the same animal.
        Set(animals, "LeftAnimal", new[] { animal.transform, animal.transform });
        Set(animals, "RightAnimal", new[] { animal.transform, animal.transform });
        Set(animals, "leftPosition", new[] { left, left, left, left });
        Set(animals, "rightPosition", new[] { right, right, right, right });

        score = Obj("Score").AddComponent<MushroomDefenseScore>();
        scoreP = Children("ScoreDigits", null, 10);
        // Score digits are children named 0 to 9; the score is expected to put copies of them
        // under Tens and Units.
        Set(score, "scoreP", scoreP);
        Set(score, "position0", Obj("Tens").transform);
        Set(score, "position00", Obj("Units").transform);
        Set(score, "sound", Sound());
    }

    /// <summary>
    /// Animals are expected as children of the lane's first two children, the spawn points; one
    /// animal under LeftSpawn and none under RightSpawn gives a single transform.
    /// </summary>
    static Transform[] AnimalsOf(Transform lane) =>
        Enumerable.Range(0, 2).SelectMany(i => Enumerable.Range(0, lane.GetChild(i).childCount).Select(j => lane.GetChild(i).GetChild(j))).ToArray();

    [Fact]
    public void MushroomAnimalsSpawnWalkToAMushroomEatAndLeave()
    {
        MushroomBoard();
        Host.Frame();
        Transform animal = AnimalsOf(lane).Single();
        // The second animal arrives between 1.9 s and 3.3 s; by then the first stands at a
        // mushroom playing its eat sound.
        Host.Run(1.9f);
        Assert.Single(AnimalsOf(lane));
        Host.Run(1.4f);
        Assert.Equal(2, AnimalsOf(lane).Length);
        Assert.Contains(animal.position.x, Mushrooms);
        Assert.True(animal.GetComponentsInChildren<AudioSource>()[0].isPlaying);
        // Four seconds later it has left the mushroom, and five more see it destroyed.
        Host.Run(4f);
        Assert.DoesNotContain(animal.position.x, Mushrooms);
        Host.Run(5f);
        Assert.False(animal);
    }

    [Fact]
    public void MushroomTapsScoreAndTheCountdownShowsTheScoreThenReloads()
    {
        MushroomBoard();
        MushroomTimerSum timer = Obj("Timer").AddComponent<MushroomTimerSum>();
        Transform clock = Obj("Clock").transform, timerP = Children("TimerDigits", clock, 10);
        for (int i = 0; i < 10; i++)
        {
            timerP.GetChild(i).gameObject.AddComponent<Image>();
            // Each clock digit has an Image; the test expects digit i's sprite to be named i.
            timerP.GetChild(i).gameObject.AddComponent<MushroomTimerUsual>();
        }
        GameObject finish = Obj("Finish");
        finish.SetActive(false);
        MushroomDefenseFinishScore finalScore = finish.AddComponent<MushroomDefenseFinishScore>();
        Transform finalTens = Obj("FinalTens", finish.transform).transform, finalUnits = Obj("FinalUnits", finish.transform).transform;
        Set(finalScore, "scoreP", scoreP);
        Set(finalScore, "position0", finalTens);
        Set(finalScore, "position00", finalUnits);
        Set(finalScore, "music", Sound());
        Set(timer, "TimerP", timerP);
        foreach (string p in new[] { "position0", "position00", "position000", "position0000" }) Set(timer, p, Obj(p).transform);
        Set(timer, "finishCanve", finish.transform);
        Set(timer, "gamename", "Mushroom");
        // Clock's child 0 is TimerDigits, so the four shown digits are expected as children 1 to
        // 4, each name starting with its digit.
        string Clock() => string.Concat(Enumerable.Range(1, 4).Select(i => clock.GetChild(i).name[0]));

        Host.Frame();
        Assert.Equal("7", timerP.GetChild(7).GetComponent<Image>().sprite.name);
        Assert.Equal("0100", Clock());
        Host.Run(1f);
        Assert.Equal("0059", Clock());

        // One tap removes the animal and scores 1, shown as 0 and 1 copies, and leaves Gold and
        // Dispear copies under the board.
        Tap(AnimalsOf(lane)[0].gameObject);
        Assert.Empty(AnimalsOf(lane));
        Assert.Equal("0(Clone)", GameObject.Find("Tens").transform.GetChild(0).name);
        Assert.Equal("1(Clone)", GameObject.Find("Units").transform.GetChild(0).name);
        Assert.NotNull(board.Find("Gold(Clone)"));
        Assert.NotNull(board.Find("Dispear(Clone)"));

        // At 59.5 s the game still runs; at 60.5 s the clock reads 0000 and the finish shows the
        // final score 01.
        Host.Run(58.5f);
        Assert.False(finish.activeSelf);
        Host.Run(1f);
        Assert.Equal("0000", Clock());
        Assert.True(finish.activeSelf);
        Assert.Equal("0(Clone)", finalTens.GetChild(0).name);
        Assert.Equal("1(Clone)", finalUnits.GetChild(0).name);
        // Five seconds after the finish the scene named by gamename is loaded again.
        Host.Run(5f);
        Assert.Equal("Mushroom", ActiveScene);
    }

    // Taps the lit key 13 times, checking each note, then waits for the ending and the reload.
    static void PlayTheTune(Func<AudioSource[]> tune, GameObject[] keys, Func<GameObject, GameObject> button, string scene)
    {
        for (int note = 0; note < 13; note++)
        {
            // Exactly one key, judged by its child 0, is lit; tapping it must play the next note,
            // and the last tap leaves none lit.
            GameObject lit = keys.Single(k => k.transform.GetChild(0).gameObject.activeSelf);
            Tap(button(lit));
            // tune is a delegate, so MusicNow is read fresh after each tap.
            Assert.True(tune()[note].isPlaying);
            Assert.Equal(note < 12 ? 1 : 0, keys.Count(k => k.transform.GetChild(0).gameObject.activeSelf));
        }
        Host.Frame();
        // Sound 14 is the ending, heard one frame after the thirteenth note; sound 13 is not
        // checked.
        Assert.True(tune()[14].isPlaying);
        // The sounds last 0.5 s, and by 0.6 s the scene has reloaded.
        Host.Run(0.6f);
        Assert.Equal(scene, ActiveScene);
    }

    static GameObject Tunes(out GameObject[] parents)
    {
        parents = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            parents[i] = Obj("Tune" + i);
            // Fifteen 0.5 s sounds under each tune parent.
            Sounds(parents[i].transform, 15, 0.5f);
        }
        return Obj("Keys");
    }

    [Fact]
    public void NewTuneLightsAKeyPlaysThirteenNotesThenTheEndingAndReloads()
    {
        NewMusicDanceSingleton tune = Obj("Tune").AddComponent<NewMusicDanceSingleton>();
        tune.Keyboardparent = Tunes(out GameObject[] parents);
        (tune.Music1parent, tune.Music2parent, tune.Music3parent) = (parents[0], parents[1], parents[2]);
        (tune.Music1, tune.Music2, tune.Music3, tune.KeyBoard) = (new AudioSource[15], new AudioSource[15], new AudioSource[15], new GameObject[16]);
        tune.sceneName = "NewTune";
        for (int i = 0; i < 16; i++)
        {
            GameObject key = Obj("Key" + i, tune.Keyboardparent.transform, 100 + i * 100, 500);
            Obj("lit", key.transform).SetActive(false);
            // Here the key holds the lit child first and a separate myBtn button, so taps go to
            // myBtn rather than the key.
            Btn("myBtn", key.transform, 0, 0);
            key.AddComponent<NewMusicDanceButton>();
        }
        Host.Frame();
        PlayTheTune(() => tune.MusicNow, tune.KeyBoard, key => key.transform.Find("myBtn").gameObject, "NewTune");
    }

    [Fact]
    public void PianoKeyPlaysItsNoteAndBlocksRepeatsForASecond()
    {
        Transform piano = Obj("Piano").transform;
        // The pressed marker is the piano's first child and starts hidden.
        Obj("pressed", piano).SetActive(false);
        GameObject key = Btn("Key", piano, 500, 500);
        NewMusicDancesPione pione = key.AddComponent<NewMusicDancesPione>();
        AudioSource[] notes = Sounds(null, 3);
        Set(pione, "num", 2);
        Set(pione, "music", notes);
        Host.Frame();

        Tap(key);
        Assert.True(notes[2].isPlaying && Shown(piano.GetChild(0)));
        notes[2].Stop();
        Host.Run(0.5f);
        // 0.5 s after a tap a second tap is ignored; by 1.1 s the marker is hidden and taps play
        // again.
        Tap(key);
        Assert.False(notes[2].isPlaying);
        Host.Run(0.6f);
        Assert.False(Shown(piano.GetChild(0)));
        Tap(key);
        Assert.True(notes[2].isPlaying);
    }

    static MusicDancesingleton BuildTuneGame()
    {
        MusicDancesingleton tune = Obj("Tune").AddComponent<MusicDancesingleton>();
        tune.Keyboardparent = Tunes(out GameObject[] parents);
        (tune.Music1parent, tune.Music2parent, tune.Music3parent) = (parents[0], parents[1], parents[2]);
        (tune.Music1, tune.Music2, tune.Music3, tune.KeyBoard) = (new AudioSource[15], new AudioSource[15], new AudioSource[15], new GameObject[55]);
        tune.sceneName = "Tune";
        for (int i = 0; i < 55; i++)
        {
            // 55 keys in an 11 by 5 grid, 150 px apart; key 12 sits at (250, 250).
            GameObject key = Btn("Key" + i, tune.Keyboardparent.transform, 100 + i % 11 * 150, 100 + i / 11 * 150);
            Obj("lit", key.transform).SetActive(false);
            key.AddComponent<MusicDanceButton>();
        }
        Host.Frame();
        return tune;
    }

    [Fact]
    public void TuneGameWithFiftyFiveKeysPlaysThroughAndCanChooseEveryTune()
    {
        MusicDancesingleton tune = BuildTuneGame();
        PlayTheTune(() => tune.MusicNow, tune.KeyBoard, key => key, "Tune");

        var chosen = new bool[3];
        // Rebuilds the game from an empty scene under 20 seeds, repeating the constructor's setup,
        // and records which tune was picked; each of the three must come up.
        for (int seed = 0; seed < 20; seed++)
        {
            Host.Reset();
            UnityEngine.Random.InitState(seed);
            Obj("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            tune = BuildTuneGame();
            // IndexOf compares array references, so MusicNow must be Music1, Music2 or Music3
            // itself.
            chosen[Array.IndexOf(new[] { tune.Music1, tune.Music2, tune.Music3 }, tune.MusicNow)] = true;
        }
        Assert.All(chosen, Assert.True);
    }
}
