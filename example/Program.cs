// The program's start: it plays the engine's part on the stand-in. It builds the two scenes, loads
// scene 0, runs one frame, then turns the typed commands on standard input into frames, touches,
// mouse input and UI clicks, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Invariant culture makes float.Parse read typed numbers with a '.' decimal point and makes
// printed vectors and colours use '.' on any machine locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
SceneManager.LoadScene(0);
// One frame right after loading gives scene 0's scripts their Start and a first Update before any
// typed command runs.
StandInEngine.Step(Scenes.FrameTime);
string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    // Blank lines and lines starting with '#' are skipped, so a command script can carry notes.
    if (line.Length == 0 || line.StartsWith("#")) continue;
    // Each command is echoed with a "> " prefix, so the output it causes can be told apart in a
    // log.
    Console.WriteLine("> " + line);
    try
    {
        // Any exception from a command is caught below, such as a bad number, a name that matches
        // no object, or a missing word, so the loop goes on with the next line.
        Commands.Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }
    catch (Exception e)
    {
        Console.WriteLine("Cannot run that command: " + e.Message);
    }
}

static class Commands
{
    public static void Run(string[] words)
    {
        // Everything after the command word, joined by single spaces. Runs of spaces inside a
        // typed name therefore collapse to one before show and count compare names.
        string rest = string.Join(' ', words.Skip(1));
        switch (words[0])
        {
            case "frame":
                // "frame" alone runs one frame. "frame 0" or a negative count runs none.
                for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--) StandInEngine.Step(Scenes.FrameTime);
                break;
            case "call":
                // Form "call Type.Method argument words". With no words after the target the
                // argument text is null.
                Call(words[1], words.Length > 2 ? string.Join(' ', words.Skip(2)) : null);
                break;
            case "touch":
                StandInEngine.SetTouch(int.Parse(words[1]), new Vector2(float.Parse(words[2]), float.Parse(words[3])));
                break;
            case "lift":
                StandInEngine.LiftTouch(int.Parse(words[1]));
                break;
            case "mouse":
                StandInEngine.SetMouseButton(words[1] == "down");
                break;
            case "axis":
                // The axis name is every word between the command and the last one, so it may hold
                // spaces: "axis Mouse X 0.5" sets axis "Mouse X" to 0.5.
                StandInEngine.SetAxis(string.Join(' ', words[1..^1]), float.Parse(words[^1]));
                break;
            case "move":
                // The name is every word before the last three, which are x, y and z: "move Main
                // Camera 0 1 40".
                Named(string.Join(' ', words[1..^3])).transform.position =
                    new Vector3(float.Parse(words[^3]), float.Parse(words[^2]), float.Parse(words[^1]));
                break;
            case "text":
                // Here the object name is one word; all the words after it become the text.
                Named(words[1]).GetComponent<Text>().text = string.Join(' ', words.Skip(2));
                break;
            case "scene":
                SceneManager.LoadScene(int.Parse(words[1]));
                break;
            case "show":
                Show(Named(rest));
                break;
            case "count":
                // Counts only active objects with exactly that name. A copy made by Instantiate
                // has "(Clone)" added to its name.
                Console.WriteLine(StandInEngine.Objects.Count(g => g.name == rest && g.activeInHierarchy));
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    static GameObject Named(string name)
    {
        // Searches inactive objects too, and returns the first in creation order. It gives null
        // when nothing matches, and the caller's next member access then throws, which the main
        // loop catches.
        return StandInEngine.Objects.FirstOrDefault(g => g.name == name);
    }

    /// <summary>
    /// A public method of a script, as a UI button or event trigger calls it: on the first active
    /// component of that script (else an inactive one), or static.
    /// </summary>
    static void Call(string target, string argument)
    {
        string[] parts = target.Split('.');
        // The type is found by its simple name in the two assemblies that hold the scripts and the
        // picker. First throws when no type has that name.
        var type = new[] { typeof(Events).Assembly, typeof(ColorPicker).Assembly }.SelectMany(a => a.GetTypes()).First(t => t.Name == parts[0]);
        var method = type.GetMethod(parts[1]);
        var components = StandInEngine.Objects.Select(g => g.GetComponent(type)).Where(c => c != null).ToList();
        // A static method gets no instance. First throws when no object carries the script, and
        // that lookup error goes to the main loop rather than the catch below.
        object instance = method.IsStatic ? null : components.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? components.First();
        var parameters = method.GetParameters();
        // At most the first parameter gets a value, converted from the argument text. An int or
        // float parameter with no text fails in parsing.
        object[] args = parameters.Length == 0 ? new object[0] : new[] { Argument(argument, parameters[0].ParameterType) };
        try
        {
            object result = method.Invoke(instance, args);
            // Only a non-void method's result is printed; a null result prints an empty line.
            if (method.ReturnType != typeof(void)) Console.WriteLine(result);
        }
        catch (TargetInvocationException e)
        {
            // Only exceptions thrown inside the called method land here. They are logged like a
            // script error in a frame. A wrong argument type makes Invoke throw ArgumentException
            // instead, which reaches the main loop.
            Debug.LogError(e.InnerException.GetType().FullName + ": " + e.InnerException.Message);
        }
    }

    /// <summary>
    /// The text is turned into the parameter's type. A GameObject is taken by name and is null when
    /// none matches. A Color is "r,g,b" or "r,g,b,a", with alpha 1 when left out, so "1,0,0" gives
    /// opaque red. Any other type gets the raw string.
    /// </summary>
    static object Argument(string text, Type type)
    {
        if (type == typeof(GameObject)) return Named(text);
        if (type == typeof(int)) return int.Parse(text);
        if (type == typeof(float)) return float.Parse(text);
        if (type == typeof(Color))
        {
            float[] c = text.Split(',').Select(float.Parse).ToArray();
            return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f);
        }
        return text;
    }

    /// <summary>
    /// Prints one line: the name, the active state, the world position and the Euler angles, then
    /// one part for each of the listed components the object has.
    /// </summary>
    static void Show(GameObject g)
    {
        var held = new List<string>
        {
            g.activeInHierarchy ? "active" : "inactive",
            "position " + g.transform.position,
            "euler " + g.transform.eulerAngles
        };
        var renderer = g.GetComponent<MeshRenderer>();
        if (renderer != null) held.Add("material " + (renderer.material != null ? renderer.material.name : "none"));
        var image = g.GetComponent<Image>();
        if (image != null) held.Add("image " + image.color + (image.overrideSprite != null ? " sprite " + image.overrideSprite.name : ""));
        var text = g.GetComponent<Text>();
        if (text != null) held.Add("text \"" + text.text + "\" " + text.color);
        var slider = g.GetComponent<Slider>();
        if (slider != null) held.Add("slider " + slider.value);
        var camera = g.GetComponent<Camera>();
        if (camera != null) held.Add("field of view " + camera.fieldOfView);
        var sprite = g.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            // The outline values are read from the sprite renderer's property block, not from its
            // material.
            var block = new MaterialPropertyBlock();
            sprite.GetPropertyBlock(block);
            held.Add("_Outline " + block.GetFloat("_Outline") + " _OutlineColor " + block.GetColor("_OutlineColor"));
        }
        Console.WriteLine(g.name + ": " + string.Join(", ", held));
    }
}
