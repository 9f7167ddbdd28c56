using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes as a player would: a fresh start, the host's commands, and a
/// player who taps the slice below each falling ball.
/// </summary>
public static class Play
{
    /// <summary>A fresh game in a new save folder; the game's statics as at a first launch.</summary>
    public static void Start(bool tutorialPlayed = true, int seed = 1, params string[] prefs)
    {
        foreach (var f in typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (f.FieldType == typeof(bool) && !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition) f.SetValue(null, false);
        ScoreManager.ResetData();
        Engine.echo = false;
        string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        File.WriteAllLines(Path.Combine(data, "playerprefs.txt"), tutorialPlayed ? prefs.Append("keyFirstTimeTutorial\t1") : prefs);
        Host.Start(data, seed);
    }

    public static string Cmd(string line)
    {
        var output = new StringWriter();
        Host.Run(line, output);
        return output.ToString();
    }

    public static string Show() => Cmd("show");
    public static GameObject Find(string name) => Host.Find(name);
    public static int Rubies => IStore.GetBalance("vc");
    public static bool Logged(string text) => Engine.log.Any(l => l.Contains(text));

    /// <summary>Taps the slice of the pillar under a falling object, so that it meets the slid-out slice.</summary>
    public static void SlideUnder(Transform falling)
    {
        int pillar = Array.IndexOf(GameplayScene.PillarX, GameplayScene.PillarX.OrderBy(x => Math.Abs(x - falling.position.x)).First());
        var slice = Slices(pillar).Where(s => s.transform.position.y < falling.position.y - 1f).OrderByDescending(s => s.transform.position.y).First();
        Tap(slice);
    }

    /// <summary>The line that `show` gives a ruby or boost where it is now.</summary>
    public static string Listed(string kind, Transform t) => FormattableString.Invariant($"{kind} x={t.position.x:0.00} y={t.position.y:0.00}");

    public static void Tap(Slice slice) => Cmd(FormattableString.Invariant($"tap {slice.transform.position.x} {slice.transform.position.y}"));

    /// <summary>Each component of type T on an active object.</summary>
    public static T[] Active<T>() => Engine.All.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
    public static void Wait(float seconds) => Host.Wait(seconds);
    public static void Press(string name) => Assert.Equal("", Cmd("press " + name));

    public static Slice[] Slices(int pillar) =>
        Active<Slice>().Where(s => (int)s.slicePosition == pillar).ToArray();

    public static int PillarOf(BallPosition lane) => lane == BallPosition.Left ? 0 : lane == BallPosition.Right ? 2 : 1;

    /// <summary>Taps, for each falling ball, the highest slice of its pillar a little below it.</summary>
    public static void KeepBouncing(float seconds, Func<bool> until = null)
    {
        for (float t = 0; t < seconds && (until == null || !until()); t += Host.Frame)
        {
            var ball = BallManager.instance == null ? null : BallManager.instance.ballScripts.FirstOrDefault(b => b.gameObject.activeInHierarchy && !b.isJumpingUp && !b.isToBoost);
            if (ball != null && GlobalData.isInGamePlay)
            {
                float y = ball.transform.position.y;
                var slices = Slices(PillarOf(ball.ballPosition));
                bool waiting = slices.Any(s => s.isOutSide && !s.isToRotateAndFall && s.transform.position.y < y && s.transform.position.y > y - 2.5f);
                var below = slices.Where(s => !s.isToRotateAndFall && s.transform.position.y < y - 1.5f).OrderByDescending(s => s.transform.position.y).FirstOrDefault();
                if (!waiting && below != null)
                {
                    Tap(below);
                    continue;
                }
            }
            Engine.Step(Host.Frame);
        }
    }

    /// <summary>Stops tapping until the run ends and Gameplay is back with its menu.</summary>
    public static void LoseRun()
    {
        for (int i = 0; i < 60 * 20 && (GlobalData.isInGamePlay || Engine.sceneName != "Gameplay"); i++) Engine.Step(Host.Frame);
        Wait(1f);
    }
}
