using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene from the PlayerPrefs a test sets up, and types commands as a user would.
static class Play
{
    public static void Launch(params object[] prefs)
    {
        File.Delete(PlayerPrefs.file);
        Host.NewScene();
        for (int i = 0; i + 1 < prefs.Length; i += 2)
        {
            if (prefs[i + 1] is int n) PlayerPrefs.SetInt((string)prefs[i], n);
            else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
        }
        Program.Start();
    }

    // A returning player at level 1 with sound on.
    public static void Returning(params object[] prefs)
    {
        var all = new object[prefs.Length + 6];
        new object[] { "Level", 1, "Coin", 10000, "SoundOnOff", "On" }.CopyTo(all, 0);
        prefs.CopyTo(all, 6);
        Launch(all);
    }

    // Types the commands and returns what the console printed.
    public static string Type(params string[] commands)
    {
        var printed = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(printed);
        try
        {
            foreach (string c in commands) Program.Command(c);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return printed.ToString();
    }

    public static T Get<T>(string name) where T : class { return Object(name).GetComponent<T>(); }

    public static GameObject Object(string name)
    {
        for (int i = Host.scene.Count - 1; i >= 0; i--)
            if (Host.scene[i].name == name) return Host.scene[i];
        return null;
    }

    public static string Text(string label) { return Get<UILabel>(label).text; }

    public static GGameManager Manager { get { return Get<GGameManager>("GameManager"); } }

    // Starts a game and waits until the cannon has fired its first ball (5.1 s to Go, 1 s to the shot).
    public static void StartGame()
    {
        Type("click btn_start", "wait 6.5");
    }

    // Plays a game that knocks that many boxes into the nest, until the results window shows.
    public static void PlayToResults(int boxes)
    {
        StartGame();
        for (int i = 1; i <= boxes; i++) Type("hit Nest Box" + i);
        Type("wait 62");
    }

    // Knocks every box of the stage into the nest.
    public static void ClearStage(int stage)
    {
        int boxes = Get<GStage>("Stage" + stage).boxTotalCnt;
        for (int i = 1; i <= boxes; i++) Type("hit Nest Box" + i);
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected.x + ", " + expected.y + ", " + expected.z + "; was " + actual.x + ", " + actual.y + ", " + actual.z);
    }

    public static bool Visible(string name) { return Program.Find(name) != null; }
}
