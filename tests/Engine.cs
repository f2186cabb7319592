// Test helpers: build objects as a scene holds them and drive the engine stand-in's frames.
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for every test, so the constructor below runs before each one.
/// </summary>
public abstract class EngineTest
{
    // The engine state is static: every test starts from an empty scene.
    protected EngineTest()
    {
        Host.Reset();
        // A fixed seed makes random picks, such as the disco sound or the fruit to find, repeat
        // from run to run.
        Random.InitState(7);
        // EventSystem.Process is what clicks a Button, so every scene starts with one.
        Obj("EventSystem").AddComponent<EventSystem>();
    }

    protected static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // Keeping local values means x and y are relative to parent, or world coordinates when
        // parent is null.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // A tappable UI object with a Button.
    protected static GameObject Btn(string name, Transform parent, float x, float y) => SceneBuilder.UI<Button>(name, parent, x, y).gameObject;

    // A template outside the running scene: its root is under an inactive holder.
    protected static GameObject Prefab(string name)
    {
        // Each call makes its own inactive holder, so the template is not activeInHierarchy and
        // EventSystem.Hit passes over it.
        GameObject holder = Obj("Prefabs");
        holder.SetActive(false);
        return Obj(name, holder.transform);
    }

    // A parent whose children are named 0, 1, 2 ...
    protected static Transform Children(string name, Transform parent, int count, bool active = true)
    {
        Transform t = Obj(name, parent).transform;
        for (int i = 0; i < count; i++) Obj(i.ToString(), t).SetActive(active);
        return t;
    }

    protected static AudioSource Sound(Transform parent = null, float length = 1f)
    {
        AudioSource s = Obj("sound", parent).AddComponent<AudioSource>();
        // At 1000 samples per second, length * 1000 samples make the clip last length seconds; 0.5
        // gives 500 samples.
        s.clip = AudioClip.Create("clip", (int)(length * 1000), 1, 1000, false);
        return s;
    }

    protected static AudioSource[] Sounds(Transform parent, int count, float length = 1f)
    {
        var sounds = new AudioSource[count];
        for (int i = 0; i < count; i++) sounds[i] = Sound(parent, length);
        return sounds;
    }

    protected static void Set(object target, string field, object value) => SceneBuilder.Set(target, field, value);

    /// <summary>
    /// Reads a field of any visibility, instance or static; a wrong name makes GetField return null
    /// and the call throw.
    /// </summary>
    protected static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    protected static void Tap(GameObject go)
    {
        // A frame follows each tap so its effects show before the caller asserts.
        Host.Tap(go.transform.position);
        Host.Frame();
    }

    protected static void TapAt(float x, float y, int button = 0)
    {
        // Only button 0 can click a Button, since EventSystem.Process reacts to the left button's
        // release.
        Host.Tap(new Vector2(x, y), button);
        Host.Frame();
    }

    protected static void Press(KeyCode key)
    {
        Host.PressKey(key);
        Host.Frame();
    }

    /// <summary>
    /// activeSelf ignores parents, so a child counts as shown even while a parent is hidden.
    /// </summary>
    protected static bool Shown(Transform t) => t.gameObject.activeSelf;

    protected static void Tween(GameObject go, DOTweenAnimation.AnimationType type, Vector3 endValue)
    {
        DOTweenAnimation tween = go.AddComponent<DOTweenAnimation>();
        (tween.animationType, tween.endValue) = (type, endValue);
    }

    protected static string ActiveScene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>
    /// For a turn about z alone the rotation is (0, 0, sin(a/2), cos(a/2)), so 2 * atan2(z, w) in
    /// degrees gives a back; 30 degrees gives z = sin 15 and w = cos 15.
    /// </summary>
    protected static float ZAngle(Transform t) => 2 * System.MathF.Atan2(t.rotation.z, t.rotation.w) * 180 / System.MathF.PI;
}
