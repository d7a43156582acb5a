/*
 * Base class for scene tests: each test object points persistentDataPath at a new temporary
 * folder, rebuilds the scene, and deletes that folder when disposed. Helpers look up scene objects
 * by name and read fields through reflection. Output captures what the game prints while an action
 * runs. Tests run one at a time because they share the console and the scene.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host's scene afresh, with empty prefs in a folder of its own.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        // The path is set before Build, so anything the build saves or loads under it uses the
        // new, empty folder.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "city-test-" + Guid.NewGuid());
        SceneBuilder.Build();
    }

    public void Dispose()
    {
        if (Directory.Exists(Application.persistentDataPath))
            Directory.Delete(Application.persistentDataPath, true);
    }

    protected static GameObject Get(string name) { return SceneBuilder.Get(name); }
    protected static T Get<T>(string name) { return SceneBuilder.Get<T>(name); }
    /// <summary>
    /// activeSelf reads the object's own flag and ignores whether its parents are active.
    /// </summary>
    protected static bool Shown(string name) { return SceneBuilder.Get(name).activeSelf; }
    protected static Stats stats { get { return Get<Stats>("Stats"); } }

    protected static T Field<T>(object target, string name)
    {
        // Private fields are found too, but a misspelt name makes GetField return null and
        // GetValue then throws.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    protected static string Text(object target, string name) { return Field<Text>(target, name).text; }

    /// <summary>What the game prints (sounds, links, logs) while the action runs.</summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // The finally block restores the console even when the action throws, and the exception
        // still reaches the test.
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
