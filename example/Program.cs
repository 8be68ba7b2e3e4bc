// The host: does the engine's part for the game's scripts. It builds the scenes (Scenes.cs),
// runs frames at 60 a second of game time and takes typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Lean.Touch;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Both the default and the current culture are set to invariant, so every float parse and
        // "F2" output in the command loop uses a dot as the decimal mark, whatever the machine's
        // locale is.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // The seed is applied only when RUNNER_SEED parses as an int; if it is missing or not a
        // number, UnityEngine.Random is left unseeded.
        if (int.TryParse(Environment.GetEnvironmentVariable("RUNNER_SEED"), out int seed)) UnityEngine.Random.InitState(seed);
        Scenes.Register();
        // The first command-line argument names the starting scene; with no arguments the run
        // starts in "Loading".
        Engine.LoadScene(args.Length > 0 ? args[0] : "Loading");
        return Run(Console.In, Console.Out);
    }

    public static int Run(TextReader input, TextWriter output)
    {
        string line;
        // The quit flag is checked before each read, so once a frame requests quit, the remaining
        // input lines are never read.
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines that start with # are skipped, which lets command scripts
            // carry comments.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // Only the four exception types below are turned into a "bad command" reply; any other
            // exception leaves Run and ends the session.
            try { Command(line, output); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException)
            {
                output.WriteLine("bad command: " + line + " (" + e.Message + ")");
            }
        }
        output.WriteLine("bye");
        return 0;
    }

    static void Frames(int n)
    {
        // Stops early if a frame requests quit, so a long wait does not run frames past the end of
        // the game.
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
    }

    static void Command(string line, TextWriter output)
    {
        // Splits at the first space only, so the argument keeps its inner spaces: "set Player
        // Rolecontrol.speed 3" gives "set" and "Player Rolecontrol.speed 3".
        var parts = line.Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                // Converts seconds of game time into whole frames: at 60 frames a second, "wait
                // 0.5" gives 0.5 / (1/60) = 30 frames.
                Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime));
                break;
            case "key":
                // The key name is matched without regard to case, so "space" gives KeyCode.Space;
                // an unknown name throws ArgumentException, which is reported as a bad command.
                UnityEngine.Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Frames(1);
                break;
            case "swipe":
                Swipe(arg);
                break;
            case "tap":
                var xy = arg.Split(' ');
                var point = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                // A tap reaches both input paths, the engine click and the touch finger. The
                // release comes one frame after the press, so the finger has not moved and little
                // time has passed, and the release counts as a tap.
                Engine.Click(point);
                LeanTouch.Press(point);
                Frames(1);
                LeanTouch.Release();
                Frames(1);
                break;
            case "click":
                // Only an object that is active in the hierarchy and has a UIButtonMessage counts.
                // The lambda relies on Unity's Object-to-bool conversion, so a same-named object
                // without that component is skipped.
                var button = Engine.Objects.FirstOrDefault(o => o.name == arg && o.activeInHierarchy && o.GetComponent<UIButtonMessage>());
                var ui = button ? button.GetComponent<UIButton>() : null;
                if (!button) output.WriteLine("no button on screen: " + arg);
                else if ((ui && !(ui.enabled && ui.isEnabled)) || !button.GetComponent<UIButtonMessage>().enabled) output.WriteLine("button disabled: " + arg);
                else button.SendMessage("OnClick");
                // A frame runs even when the click failed, so game time moves on in every case.
                Frames(1);
                break;
            case "type":
                // Only the Playing scene builds the NameText label, so every other scene is
                // refused.
                if (Engine.SceneName != "Playing") output.WriteLine("no name field in " + Engine.SceneName);
                else SceneUI.inst.Nametext.text = arg;
                Frames(1);
                break;
            case "set":
                Set(arg, output);
                break;
            case "show":
                if (arg.Length > 0) ShowObject(arg, output);
                else Show(output);
                break;
            case "quit":
                UnityEngine.Application.Quit();
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    static void Swipe(string direction)
    {
        // The swipe starts at (480, 320) and is dragged 40 pixels a frame for four frames, ending
        // 160 pixels away. That is far past the 20-pixel tap distance, so the release never reads
        // as a tap.
        var start = new Vector2(480, 320);
        var d = direction switch
        {
            "left" => new Vector2(-1, 0),
            "right" => new Vector2(1, 0),
            "up" => new Vector2(0, 1),
            "down" => new Vector2(0, -1),
            _ => throw new ArgumentException("swipe left|right|up|down")
        };
        LeanTouch.Press(start);
        Frames(1);
        for (int i = 1; i <= 4; i++)
        {
            LeanTouch.Drag(new Vector2(start.x + d.x * 40 * i, start.y + d.y * 40 * i));
            Frames(1);
        }
        LeanTouch.Release();
        Frames(1);
    }

    /// <summary>The inspector: set &lt;object&gt; &lt;Component&gt;.&lt;field&gt; &lt;value&gt;.</summary>
    static void Set(string arg, TextWriter output)
    {
        // The argument splits into at most three parts: object name, Component.field, and the
        // value, which may itself contain spaces. A missing part, or a field path without a dot,
        // throws IndexOutOfRangeException and is reported as a bad command.
        var p = arg.Split(' ', 3);
        var go = Engine.Objects.FirstOrDefault(o => o.name == p[0]);
        var names = p[1].Split('.');
        // The component is looked up by its type name as a string.
        var component = go ? go.GetComponent(names[0]) : null;
        // Finds both public and non-public instance fields, but not properties.
        var field = component?.GetType().GetField(names[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (field == null)
        {
            output.WriteLine("no such field: " + p[0] + " " + p[1]);
            return;
        }
        // Convert.ChangeType handles strings for simple types, such as "3.5" for a float field.
        // Enum or struct fields throw InvalidCastException and a malformed number throws
        // FormatException; both end up as "bad command".
        field.SetValue(component, Convert.ChangeType(p[2], field.FieldType, CultureInfo.InvariantCulture));
        // Reads the field back, so the echo shows the value as it was stored after conversion.
        output.WriteLine("set " + p[0] + " " + p[1] + " = " + field.GetValue(component));
    }

    /// <summary>The screen: active labels, then where the player, camera and black water stand.</summary>
    static void Show(TextWriter output)
    {
        output.WriteLine("-- " + Engine.SceneName + " t=" + Time.time.ToString("F2"));
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var label = go.GetComponent<UILabel>();
            // A label's name is prefixed with its parent's name only when the name is used by more
            // than one object and the label has a parent. For example, the four "数量文本" labels
            // print as "磁铁/数量文本" and so on.
            bool shared = Engine.Objects.Count(o => o.name == go.name) > 1 && go.transform.parent;
            if (label) output.WriteLine("label " + (shared ? go.transform.parent.name + "/" : "") + go.name + ": " + label.text);
            var slider = go.GetComponent<UISlider>();
            if (slider) output.WriteLine("slider " + go.name + ": " + slider.value.ToString("F2"));
            var animator = go.GetComponent<Animator>();
            if (animator) output.WriteLine("animator " + go.name + ": " + animator);
        }
        foreach (var name in new[] { "Player", "Camera", "BlackWater" })
        {
            var go = Engine.Objects.FirstOrDefault(o => o.name == name);
            if (go) output.WriteLine(name.ToLowerInvariant() + ": " + go.transform.position);
        }
        // Only in the Playing scene with a Global_Controller instance: prints the black-water
        // material's _QOffset vector.
        if (Global_Controller.inst && Engine.SceneName == "Playing")
            output.WriteLine("bend: " + Global_Controller.inst.Blackwatermaterials.GetVector("_QOffset"));
    }

    static void ShowObject(string name, TextWriter output)
    {
        // Unlike click, this matches inactive objects too, and it reports their active state.
        var go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (!go)
        {
            output.WriteLine("no object: " + name);
            return;
        }
        var t = go.transform;
        output.WriteLine(name + ": active=" + go.activeInHierarchy + " position=" + t.position + " angles=" + t.localEulerAngles + " scale=" + t.localScale);
        var light = go.GetComponent<Light>();
        if (light) output.WriteLine(name + " light: intensity=" + light.intensity.ToString("F3") + " cookieSize=" + light.cookieSize.ToString("F2"));
        var panel = go.GetComponent<UIPanel>();
        if (panel) output.WriteLine(name + " alpha: " + panel.alpha.ToString("F2"));
    }
}
