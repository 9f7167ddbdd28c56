using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the four scenes, runs the frames, and turns typed commands into the
/// player's touches.
/// </summary>
public static class Host
{
    public const float Frame = 1f / 60f;
    public const string Commands = "wait SECONDS, press NAME, tap X Y, drag NAME DX, show, quit";

    public static void Start(string dataPath, int seed)
    {
        Engine.Reset(dataPath, seed);
        Engine.RegisterScene("Gameplay", GameplayScene.Create);
        Engine.RegisterScene("Purchase", OtherScenes.Purchase);
        Engine.RegisterScene("FortuneWheel", OtherScenes.FortuneWheel);
        Engine.RegisterScene("Language", OtherScenes.Language);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Gameplay");
        Engine.Step(Frame);
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f && !Engine.quitRequested; t += Frame) Engine.Step(Frame);
    }

    public static GameObject Find(string name) => Engine.All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    /// <summary>Runs one command line; returns what it prints, or null for quit.</summary>
    public static string Run(string line, TextWriter output)
    {
        var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        float F(int i) => float.Parse(parts[i], CultureInfo.InvariantCulture);
        switch (parts[0])
        {
            case "wait": Wait(F(1)); break;
            case "press":
            case "drag":
                var go = Find(parts[1]);
                if (go == null) { output.WriteLine("no active object named " + parts[1]); break; }
                if (parts[0] == "press") Engine.Click(go); else Engine.Drag(go, F(2));
                Engine.Step(Frame);
                break;
            case "tap":
                var screen = Camera.main.WorldToScreenPoint(new Vector3(F(1), F(2), 0));
                Engine.Touch(new Vector3(screen.x, screen.y, 0));
                Engine.Step(Frame);
                break;
            case "show": Show(output); break;
            case "quit": return null;
            default: output.WriteLine("commands: " + Commands); break;
        }
        return "";
    }

    /// <summary>A UI element within the 1080 x 1920 screen, the canvas centred on it.</summary>
    static bool OnScreen(Component c) =>
        !(c.transform is RectTransform) || (Math.Abs(c.transform.position.x) <= Screen.width / 2 && Math.Abs(c.transform.position.y) <= Screen.height / 2);

    public static void Show(TextWriter o)
    {
        string N(float f) => f.ToString("0.00", CultureInfo.InvariantCulture);
        o.WriteLine("scene " + Engine.sceneName);
        var live = Engine.All.Where(g => g.activeInHierarchy).ToList();
        foreach (var t in live.SelectMany(g => g.GetComponents<Text>()).Where(OnScreen)) o.WriteLine("text " + t.name + ": " + t.text);
        foreach (var b in live.SelectMany(g => g.GetComponents<Button>()).Where(b => b.enabled && OnScreen(b))) o.WriteLine("button " + b.name);
        if (Engine.sceneName == "Gameplay" && BallManager.instance != null)
        {
            var balls = BallManager.instance.ballScripts;
            for (int i = 0; i < balls.Length; i++)
                if (balls[i].gameObject.activeInHierarchy)
                    o.WriteLine("ball " + (i + 1) + " x=" + N(balls[i].transform.position.x) + " y=" + N(balls[i].transform.position.y) + " lane=" + balls[i].ballPosition);
            foreach (var s in live.SelectMany(g => g.GetComponents<Slice>()).Where(s => s.isOutSide))
                o.WriteLine("slice " + s.slicePosition + " y=" + N(s.transform.position.y));
            // A caught ruby or boost hides its Components: it is no longer there to see.
            foreach (var r in live.SelectMany(g => g.GetComponents<Ruby>()).Where(r => r.components.activeSelf)) o.WriteLine("ruby x=" + N(r.transform.position.x) + " y=" + N(r.transform.position.y));
            foreach (var b in live.SelectMany(g => g.GetComponents<Boost>()).Where(b => b.components.activeSelf)) o.WriteLine("boost x=" + N(b.transform.position.x) + " y=" + N(b.transform.position.y));
            o.WriteLine("camera y=" + N(Camera.main.transform.position.y));
        }
        o.WriteLine("--");
    }
}
