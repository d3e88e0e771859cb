/*
 * Runs the game from typed lines: Main sets the culture, sends Engine output to the console,
 * registers the scenes and reads saved preferences, then loads the first scene or the one named by
 * the first argument and runs one frame. Each line read after that goes to Command until input
 * ends. Command matches a line on its first word and its count of numeric arguments, then calls
 * the matching Engine input method. Click, key, touch and wait run frames; hold, release, axis and
 * tilt only set input for the frames that follow. Show prints what the last frame drew, the tagged
 * active objects and the sounds played since the previous show.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Starts the game at its first scene (or the one named) and plays it from typed commands.
public static class Program
{
    public static void Main(string[] args)
    {
        // The invariant culture makes float.TryParse read "0.5" with a dot, and makes printed
        // numbers use dots, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Print = Console.WriteLine;
        Scenes.Register();
        Engine.UsePrefsFile("playerprefs.txt");
        // FindIndex gives -1 for a name no scene has, and the check below reports that case
        // instead of loading.
        int first = args.Length > 0 ? Engine.scenes.FindIndex(s => s.name == args[0]) : 0;
        if (first < 0)
        {
            Console.WriteLine("no scene " + args[0] + "; the scenes: " + string.Join(", ", Engine.scenes.Select(s => s.name)));
            return;
        }
        Engine.Load(first);
        // One frame runs before the first command, so Start has run and the first screen has been
        // drawn before anything is typed.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                Console.WriteLine("unknown command: " + line.Trim() + " (wait S, click X Y, key NAME, hold NAME, release NAME, touch ID PHASE X Y, axis NAME VALUE, tilt PITCH YAW, show, prefs)");
    }

    // Runs one command; false when it is empty or unknown.
    static bool Command(string[] w)
    {
        // Each word after the first becomes a number, or NaN where it doesn't parse, so n has one
        // entry per argument.
        float[] n = w.Skip(1).Select(s => float.TryParse(s, out float f) ? f : float.NaN).ToArray();
        bool numbers = !n.Any(float.IsNaN);
        // The case key is the word plus the argument count: "click 10 20" gives "click/2", and a
        // blank line gives "/0", which matches no case.
        switch (w.FirstOrDefault() + "/" + n.Length)
        {
            // A NaN or negative time fails n[0] >= 0, so the line falls through to the checks
            // below and is reported as unknown.
            case "wait/1" when n[0] >= 0: Engine.Run(n[0]); return true;
            case "click/2" when numbers: Engine.Click(n[0], n[1]); return true;
            case "tilt/2" when numbers: Engine.Tilt(n[0], n[1]); return true;
            case "show/0": Show(); return true;
            case "prefs/0":
                foreach (string p in Engine.prefs)
                    Console.WriteLine(p);
                return true;
            // The phase word always leaves n[1] as NaN, so only the id and the coordinates are
            // checked: "touch 0 began 5 5" is finger 0 beginning at (5, 5).
            case "touch/4" when Enum.TryParse(w[2], true, out TouchPhase phase) && !float.IsNaN(n[0] + n[2] + n[3]):
                Engine.Touch((int)n[0], phase, n[2], n[3]);
                return true;
        }
        // A key or axis name may have a space in it, as "left shift" and "Mouse X" have.
        string name = string.Join(" ", w.Skip(1));
        switch (w.Length > 1 ? w[0] : "")
        {
            case "key": Engine.Key(name); return true;
            case "hold": Engine.Hold(name); return true;
            case "release": Engine.Release(name); return true;
        }
        // Every word between the first and the last forms the name, so "axis Mouse X 2" sets
        // "Mouse X" to 2. The length check comes first, so n[^1] exists whenever it is read.
        if (w.Length < 3 || w[0] != "axis" || float.IsNaN(n[^1]))
            return false;
        Engine.Axis(string.Join(" ", w[1..^1]), n[^1]);
        return true;
    }

    static void Show()
    {
        foreach (var (kind, text, r) in Engine.drawn)
            Console.WriteLine($"{kind} {text} {r.x:0},{r.y:0} {r.width:0}x{r.height:0}");
        foreach (GameObject go in Engine.objects.Where(o => o.tag != "Untagged" && o.activeInHierarchy))
            Console.WriteLine($"object {go.name} {go.tag} {go.transform.position}");
        foreach (var clip in Engine.played.GroupBy(c => c))
            Console.WriteLine($"sound {clip.Key} x{clip.Count()}");
        // Clearing here makes each show count only the sounds played since the one before.
        Engine.played.Clear();
    }
}
