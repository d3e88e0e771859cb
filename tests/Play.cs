/*
 * Base class for the scene tests: it rebuilds the shared static Engine for each test and gives
 * lookups over its objects, drawn items and log. Tests run one at a time because they all share
 * that Engine.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new player with the example's own scenes.
public abstract class Play
{
    protected Play()
    {
        Engine.Reset();
        Scenes.Register();
        // A fixed seed makes random choices repeat from run to run.
        Random.seed = 1;
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        // One frame is run so the first GUI pass has filled Engine.drawn.
        Engine.Frame();
    }

    /// <summary>
    /// Returns the first matching component among Engine.objects and throws when none has one.
    /// </summary>
    protected static T Find<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    protected static GameObject Named(string name) => Engine.objects.First(o => o.name == name);
    protected static bool Drew(string kind, string text) => Engine.drawn.Any(d => d.kind == kind && d.text == text);
    protected static Rect At(string kind, string text) => Engine.drawn.First(d => d.kind == kind && d.text == text).rect;
    protected static int Count(string text) => Engine.drawn.Count(d => d.text == text);
    protected static bool Logged(string text) => Engine.log.Any(l => l.Contains(text));

    protected static void Press(string style)
    {
        // Clicks the centre of the first drawn button with this style, and throws if that button
        // was not drawn.
        Rect r = At("button", style);
        Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
    }
}
