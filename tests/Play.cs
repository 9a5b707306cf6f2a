// Shared helpers: the program's own scenes (the builders under example/) on the stand-in, frames,
// input and the captured log. Tests share static state, so they run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        // Fingers left down by an earlier test are lifted in its own scene first.
        StandInEngine.ClearInput();
        StandInEngine.Step(Scenes.FrameTime);
        Events.currentThemeSection = null;
        Events.currentSpolierSection = 0;
        LeanOrbitCamera.startTimer = false;
        Scenes.Register();
    }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Frame();
    }

    protected static void Frame(int count = 1)
    {
        for (int i = 0; i < count; i++) StandInEngine.Step(Scenes.FrameTime);
    }

    protected static GameObject Obj(string name) { return StandInEngine.Objects.First(g => g.name == name); }

    protected static bool Shown(string name) { return Obj(name).activeInHierarchy; }

    protected static string Mat(string name) { return Obj(name).GetComponent<MeshRenderer>().material?.name; }

    protected static string TextOf(string name) { return Obj(name).GetComponent<Text>().text; }

    protected static T Script<T>() { return StandInEngine.Objects.Select(g => g.GetComponent<T>()).First(c => c != null); }

    protected static BoatDefaultSettings Settings { get { return BoatDefaultSettings.settings; } }

    protected static void Touch(int id, float x, float y) { StandInEngine.SetTouch(id, new Vector2(x, y)); }

    /// <summary>Lifts the fingers, then runs a frame.</summary>
    protected static void Lift(params int[] ids)
    {
        foreach (int id in ids) StandInEngine.LiftTouch(id);
        Frame();
    }

    /// <summary>What the action logs on standard output.</summary>
    protected static string Log(Action action)
    {
        var old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(old); }
        return writer.ToString();
    }
}
