using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Starts the host as a user would, with a script of commands and a PlayerPrefs file of its own.</summary>
static class Host
{
    public const string Playing = "wait 2.5\n";
    public const string Run = Playing + "key Space\nwait 1.1\n";

    /// <summary>The path of a PlayerPrefs file that does not exist yet.</summary>
    public static string NewPrefs()
    {
        var path = Path.GetTempFileName();
        File.Delete(path);
        return path;
    }

    public static string Start(string script, string scene = null)
    {
        var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll") + (scene == null ? "" : " " + scene))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            StandardOutputEncoding = Encoding.UTF8,
        };
        psi.Environment["RUNNER_PREFS"] = NewPrefs();
        psi.Environment["RUNNER_SEED"] = "7";
        using var p = Process.Start(psi);
        p.StandardInput.Write(script);
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.DoesNotContain("Exception:", output);
        return output;
    }

    /// <summary>The values printed for a name, e.g. "player" or "Player: ... position", in order.</summary>
    public static float[][] Vectors(string output, string prefix)
    {
        return Regex.Matches(output, Regex.Escape(prefix) + @"\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)")
            .Select(m => Enumerable.Range(1, 3).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray())
            .ToArray();
    }

    /// <summary>The texts a label showed, in order.</summary>
    public static string[] Labels(string output, string name)
    {
        return Regex.Matches(output, "^label " + Regex.Escape(name) + ": (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value.TrimEnd('\r')).ToArray();
    }

    /// <summary>The lines `show &lt;object&gt;` printed for that object.</summary>
    public static string Of(string output, string name)
    {
        return string.Join("\n", output.Split('\n').Where(l => l.StartsWith(name + ":")));
    }

    public static int Count(string output, string line)
    {
        return output.Split('\n').Count(l => l.TrimEnd('\r') == line);
    }
}
