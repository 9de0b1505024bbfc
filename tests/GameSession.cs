using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new start of the game for each test, driven by the host's typed commands, with its own
// PlayerPrefs file and its printed lines kept.
public abstract class GameSession : IDisposable
{
    protected readonly StringWriter mOutput = new StringWriter();
    protected readonly string mPrefs = Path.GetTempFileName();

    protected GameSession(string prefs)
    {
        Console.SetOut(mOutput);
        File.WriteAllText(mPrefs, prefs);
        Scenes.Start(mPrefs);
    }

    public void Dispose()
    {
        File.Delete(mPrefs);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string aCommand in commands)
        {
            Program.Run(aCommand);
        }
    }

    // the newest object on screen made from the named prefab
    protected static GameObject Shown(string name)
    {
        return Player.Shown.LastOrDefault(o => o.name == name + "(Clone)");
    }

    protected static ObjectCount Count { get { return LevelManager.instance._GameManager.GetComponent<ObjectCount>(); } }
}
