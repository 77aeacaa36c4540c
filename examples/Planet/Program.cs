// The console host: loads scene 0, or the build index given, and steps about 60 frames a second.
// The console is the screen: UI texts, Debug.Log and the audio lines appear there.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

const float frame = 1 / 60f;
// A key counts as held while the terminal repeats it, which starts after about half a second.
const double repeatGap = 0.6;
Dictionary<ConsoleKey, KeyCode> moves = new Dictionary<ConsoleKey, KeyCode>
{
    [ConsoleKey.W] = KeyCode.W, [ConsoleKey.A] = KeyCode.A, [ConsoleKey.S] = KeyCode.S, [ConsoleKey.D] = KeyCode.D,
    [ConsoleKey.UpArrow] = KeyCode.UpArrow, [ConsoleKey.DownArrow] = KeyCode.DownArrow,
    [ConsoleKey.LeftArrow] = KeyCode.LeftArrow, [ConsoleKey.RightArrow] = KeyCode.RightArrow, [ConsoleKey.Spacebar] = KeyCode.Space,
};
Dictionary<KeyCode, double> lastSeen = new Dictionary<KeyCode, double>();

PlanetScenes.Register();
PlayerPrefs.UseFile("planet.prefs");
int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
SceneManager.LoadScene(scene);
Console.WriteLine(scene == 0 ? "Keys: W/A/S/D or arrows move, Space fires, 1/2 pick the controls, R restarts, Q quits." : "Keys: Up and Down spin the wheel, Q quits.");

Stopwatch clock = Stopwatch.StartNew();
string shownMotion = "";
for (long n = 1; ; n++)
{
    while (Console.KeyAvailable)
    {
        ConsoleKey key = Console.ReadKey(true).Key;
        UI_GameplayManager ui = scene == 0 ? Singleton<UI_GameplayManager>.Instance : null;
        if (key == ConsoleKey.Q)
            return;
        if (moves.TryGetValue(key, out KeyCode code))
        {
            Input.SetKey(code, true);
            lastSeen[code] = clock.Elapsed.TotalSeconds;
        }
        else if ((key == ConsoleKey.D1 || key == ConsoleKey.D2) && ui && ui.GO_SelectControlType.activeSelf)
            ui.SelectControlType_At_Gameplay(key - ConsoleKey.D1);
        else if (key == ConsoleKey.R && ui && ui.GO_GameOverUI.activeSelf)
            Singleton<MyGameManager>.Instance.RestartGame();
    }
    foreach (KeyValuePair<KeyCode, double> seen in lastSeen.ToArray())
    {
        if (clock.Elapsed.TotalSeconds - seen.Value > repeatGap)
        {
            Input.SetKey(seen.Key, false);
            lastSeen.Remove(seen.Key);
        }
    }

    Host.Step(frame);

    if (scene == 1)
    {
        string motion = "motion amount: " + UnityEngine.Object.FindObjectOfType<Renderer>().material.GetFloat(Shader.PropertyToID("_MotionAmount")).ToString("0.00");
        if (motion != shownMotion)
            Console.WriteLine(shownMotion = motion);
    }
    Thread.Sleep(Math.Max(0, (int)(n * frame * 1000 - clock.ElapsedMilliseconds)));
}
