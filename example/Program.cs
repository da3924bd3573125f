/*
 * Reads commands from the console and drives a code-built scene through a frame loop that stands
 * in for the engine. Main parses the screen options, and Shell.Start clears Host, builds the Scene
 * and runs its first frame. Each input line then goes through Run and Execute, which set mouse,
 * touch or pointer-over-UI state, move a slider, let game time pass, print the hierarchy, or call
 * a public method of a scene component by reflection. One frame follows every command, so the
 * scripts' per-frame code sees the new input. A failing command prints its error and the loop goes
 * on until input ends or Application.Quit sets Host.quitRequested.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the scene: runs its frames and turns typed commands into clicks,
/// touches and time passing.
/// </summary>
public class Shell
{
    public readonly Scene scene;

    /// <summary>
    /// Private, so a Shell only comes from Start, which clears Host before the Scene registers its
    /// behaviours.
    /// </summary>
    Shell(Scene scene) => this.scene = scene;

    // Loads a new scene on a screen of this size and runs its first frame (Awake, then Start).
    public static Shell Start(bool pc, int width, int height)
    {
        // Clearing must come before new Scene: each MonoBehaviour added there registers with Host,
        // and clearing afterwards would drop the whole scene from the frame loop.
        Host.Clear();
        Screen.width = width;
        Screen.height = height;
        Static.deviceType = pc ? TypeOfDevice.PC : TypeOfDevice.Android;
        Shell shell = new Shell(new Scene());
        // Runs Awake and then Start on every behaviour the Scene constructor registered.
        Host.Frame();
        return shell;
    }

    // Runs one command, then one frame; returns what the command prints.
    public string Run(string line)
    {
        // The frame after the command lets the scripts react, and it ends with Input.EndFrame, so
        // a "mouse ... down" counts as a fresh press for this one frame only.
        string output = Execute(line.Trim());
        Host.Frame();
        return output;
    }

    string Execute(string line)
    {
        // Empty words are removed, so "mouse  10   20" gives three words; a blank line prints
        // nothing but Run still runs a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        // Invariant culture, so "0.3" parses the same in any locale; a missing word or a bad
        // number throws, and Main prints it as an error.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // Only mouse and touch commands change this flag, and it stays until the next one: "mouse
        // 5 5 ui" marks the pointer as over UI.
        if (words[0] == "mouse" || words[0] == "touch")
            EventSystem.current.pointerOverUI = words.Contains("ui");
        switch (words[0])
        {
            case "slide":
                MenuTab menu = scene.Get<MenuTab>();
                (words[1] == "zoom" ? menu.camZoomSensitivitySlider : menu.camRotationSensitivitySlider).value = Number(2);
                menu.OnValueChangedCameraSensitivity();
                return "";
            case "mouse":
                // The button is held if "down" is given, or if it was already held and "up" is
                // not: "mouse 10 20 down", then "mouse 30 40" drags, then "mouse 30 40 up"
                // releases.
                Input.SetMouse(new Vector3(Number(1), Number(2), 0f), words.Contains("down") || (Input.GetMouseButton(0) && !words.Contains("up")));
                return "";
            case "touch":
                // Words other than the command and "ui" are numbers taken in pairs: "touch 100 200
                // 300 400 ui" has 4 numbers, so 2 fingers; a lone last number is dropped, and
                // "touch" alone lifts every finger.
                int numbers = words.Count(word => word != "ui") - 1;
                Input.SetTouches(Enumerable.Range(0, numbers / 2).Select(i => new Vector2(Number(2 * i + 1), Number(2 * i + 2))).ToArray());
                return "";
            case "wait":
                Host.Wait(Number(1));
                return "";
            case "show":
                // Drops the four letters of "show"; an empty remainder prints every root.
                return Show(line.Substring(4).Trim());
        }
        // <Class>.<Method> [argument]: what a button of the scene does.
        int dot = words[0].IndexOf('.');
        // Only a "Class.Method" word whose class the Scene registered finds a target; without a
        // dot, target stays null and the command is unknown.
        Component target = dot > 0 ? scene.Get(words[0].Substring(0, dot)) : null;
        MethodInfo method = target?.GetType().GetMethod(words[0].Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public);
        if (method == null)
            return "unknown command: " + line;
        // Only the first parameter's type is read; a method without parameters is invoked with no
        // arguments.
        Type parameter = method.GetParameters().FirstOrDefault()?.ParameterType;
        // The rest of the original line, inner spaces kept, is the argument: "X.Y 3" passes 3 to
        // an int parameter, while an empty argument for an int throws and is printed.
        string argument = line.Substring(words[0].Length).Trim();
        method.Invoke(target, parameter == null ? null : new[] { parameter == typeof(string) ? argument : Convert.ChangeType(argument, parameter, CultureInfo.InvariantCulture) });
        return "";
    }

    string Show(string name)
    {
        StringBuilder text = new StringBuilder();
        if (name == "")
            scene.roots.ForEach(root => Print(root.transform, 0, text));
        else if (scene.Find(name) is GameObject found)
            Print(found.transform, 0, text);
        else
            return "no object named " + name;
        // The camera and sensitivity lines follow both the full listing and a single object.
        MainCamera camera = scene.Get<MainCamera>();
        text.AppendLine($"camera type {Static.cameraType}, main camera at {camera.mainCamera.position} turned {camera.mainCamera.eulerAngles}, offset {camera.offset}");
        text.Append(string.Format(CultureInfo.InvariantCulture, "sensitivity: rotation {0:0.###}, zoom {1:0.###}", Static.cameraRotationSensitivity, Static.cameraZoomSensitivity));
        return text.ToString();
    }

    /// <summary>
    /// Depth first, two spaces per level; "on" or "off" is the object's own flag only, and a Text's
    /// string is shown in preference to an Image's sprite.
    /// </summary>
    static void Print(Transform t, int depth, StringBuilder text)
    {
        GameObject go = t.gameObject;
        string shows = go.GetComponent<Text>() is Text label ? $" \"{label.text}\"" : go.GetComponent<Image>() is Image image ? " sprite " + image.sprite?.name : "";
        text.AppendLine($"{new string(' ', 2 * depth)}{go.name} {(go.activeSelf ? "on" : "off")} at {t.localPosition} turned {t.localEulerAngles}{shows}");
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), depth + 1, text);
    }
}

public static class Program
{
    // Options: --pc (PC mode; Android otherwise) and --screen WxH (1920x1080 by default).
    public static void Main(string[] args)
    {
        int screen = Array.IndexOf(args, "--screen");
        // "--screen 1280x720" gives width 1280 and height 720; a flag without a value throws here,
        // outside the loop's error handling.
        string[] size = (screen >= 0 ? args[screen + 1] : "1920x1080").Split('x');
        Shell shell = Shell.Start(args.Contains("--pc"), int.Parse(size[0]), int.Parse(size[1]));
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                string output = shell.Run(line);
                if (output != "")
                    Console.WriteLine(output);
            }
            catch (Exception e)
            {
                // Reflection wraps a script's exception in TargetInvocationException, so the inner
                // message is printed when there is one.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }
}
