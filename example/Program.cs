// The example: does the engine's part for the program. It loads the licence scene (build index 0),
// then reads one input a line (a KeyCode name, "tap NAME" or "type NAME TEXT"), runs about one
// second of frames and prints the active scene and what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

bool quit = false;
Application.quitting += () => quit = true;
SceneBuilder.Install();
SceneManager.LoadScene(0);
RunOneSecond();
for (string line; !quit && (line = Console.ReadLine()) != null;)
{
    Give(line.Trim());
    RunOneSecond();
}

void RunOneSecond()
{
    for (float t = 0; t < 1f && !quit; t += Host.DefaultDeltaTime) Host.Frame();
    Console.WriteLine("== " + SceneManager.GetActiveScene().name);
    foreach (GameObject go in Host.Objects().Where(go => go.activeInHierarchy && Shown(go.transform)))
    {
        float scale = go.transform.lossyScale.x;
        if (go.GetComponent<Text>() != null) Console.WriteLine("  " + go.name + ": " + go.GetComponent<Text>().text + (scale == 1 ? "" : " (x" + scale + ")"));
        if (go.GetComponent<InputField>() != null) Console.WriteLine("  " + go.name + ": [" + go.GetComponent<InputField>().text + "]");
    }
}

// A grid faded out by its CanvasGroup is not on the screen.
static bool Shown(Transform t) => t == null || (t.GetComponent<CanvasGroup>() == null || t.GetComponent<CanvasGroup>().alpha > 0) && Shown(t.parent);

void Give(string line)
{
    string[] words = line.Split(' ', 3);
    GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
    if (words[0] == "tap" && target != null) Host.Tap(target.transform.position);
    else if (words[0] == "type" && words.Length > 2 && target != null) target.GetComponent<InputField>().text = words[2];
    else if (Enum.TryParse(words[0], out KeyCode key)) Host.PressKey(key);
    else Console.WriteLine("?? " + line);
}
