using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's own scenes with its own commands, and reads what the scripts left.</summary>
public static class Play
{
    public static readonly string[] ToGallery = { "tap Play", "wait 2", "tap CarNext", "wait 2" };

    /// <summary>A fresh start in MainMenu, then the commands; returns the last output.</summary>
    public static string Start(params string[] commands)
    {
        Host.Start();
        return Run(commands);
    }

    public static string Run(params string[] commands)
    {
        string output = "";
        foreach (var command in commands)
        {
            var said = Host.Command(command);
            Assert.DoesNotContain("unknown command", said);
            output = said.Length > 0 ? said : output;
        }
        return output;
    }

    /// <summary>All wheels off the ground for the given seconds, then down again.</summary>
    public static void Fly(string seconds) { Run("wheels 0 air", "wait " + seconds, "wheels 0 ground", "wait 0.05"); }

    public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.active); }

    public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    public static string Text(string name) { return Get<GUIText>(name).text; }

    public static string Texture(string name) { return Get<GUITexture>(name).texture.name; }

    public static bool Heard(string record) { return Engine.records.Contains(record); }

    public static bool Drawn(string draw) { return Engine.draws.Any(d => d.StartsWith(draw)); }
}
