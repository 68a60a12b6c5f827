using System.Diagnostics;
using System.Text.RegularExpressions;
using UnityEngine;

// Each run is the host in its own process, as the game keeps static state for a whole run.
static class Game
{
    public const string Prefs = "tutorial\t1\ncolor_tutorial\t1";

    public static string Data(string prefs = "")
    {
        string data = Directory.CreateTempSubdirectory("game").FullName;
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), prefs);
        return data;
    }

    // Saved pictures made apart in time, as the works list sorts them by creation time.
    public static string Seed(string data, params string[] files)
    {
        foreach (string file in files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(data, file)));
            File.WriteAllBytes(Path.Combine(data, file), File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources/Small/1.png")));
            Thread.Sleep(20);
        }
        return data;
    }

    public static string Run(string data, string scene, string commands, string culture = "C.UTF-8")
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "host.dll"), scene, data }) start.ArgumentList.Add(arg);
        start.Environment["LC_ALL"] = culture;
        using Process host = Process.Start(start);
        host.StandardInput.Write(commands + "\nquit\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        Assert.DoesNotContain("error:", output);
        return output;
    }

    // The values a show printed for one field, in order.
    public static string[] Field(string output, string name) =>
        Regex.Matches(output, "[ ,]" + name + @"=(\(.*?\)|RGBA\(.*?\)|""[^""]*""|[^,\n]*)").Select(m => m.Groups[1].Value).ToArray();

    public static string[] Scenes(string output) => Regex.Matches(output, @"scene: (\w+)").Select(m => m.Groups[1].Value).ToArray();

    // The active flags a show printed for one path, in order.
    public static bool[] Active(string output, string path) =>
        Regex.Matches(output, "^" + Regex.Escape(path) + ": active (\\w+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value == "True").ToArray();

    public static Color Pixel(string file, int x, int y)
    {
        var texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(file));
        return texture.GetPixels()[y * texture.width + x];
    }

    public static string[] Files(string data, string folder) => Directory.Exists(Path.Combine(data, folder))
        ? Directory.GetFiles(Path.Combine(data, folder)).Select(Path.GetFileName).Order().ToArray() : Array.Empty<string>();

    public static string Pref(string data, string key) =>
        File.ReadAllLines(Path.Combine(data, "PlayerPrefs.txt")).Select(l => l.Split('\t')).FirstOrDefault(p => p[0] == key)?[1];
}
