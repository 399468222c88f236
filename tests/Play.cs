using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through its command reader, each test from a fresh scene and its own
/// save folder, and finds what the scene holds.
/// </summary>
public static class Play
{
    public static string SaveFolder;

    public static void Start(int scene)
    {
        if (SaveFolder != null)
            Directory.Delete(SaveFolder, true);
        SaveFolder = Directory.CreateTempSubdirectory().FullName;
        Application.persistentDataPath = SaveFolder;
        Game.Start(scene);
        Game.Run("wait 1");
    }

    /// <summary>Runs the command lines and returns what they printed.</summary>
    public static string Run(params string[] lines)
    {
        TextWriter console = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        try
        {
            foreach (string line in lines)
                Game.Run(line);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Holds the axis for that many frames, then lets go.</summary>
    public static string Walk(float axis, int frames) => Run("axis Horizontal " + axis, "wait " + frames, "axis Horizontal 0");

    /// <summary>Walks to x 12, where the Light enemy from x 20 comes up to fight.</summary>
    public static void MeetTheLight()
    {
        Walk(1, 60);
        Run("wait 100");
    }

    public static GameObject Player => GameObject.Find("Player");

    public static CharacterStats Stats => Player.GetComponent<CharacterStats>();

    public static T Enemy<T>(int which = 0) where T : EnemyStats => Object.FindObjectsOfType<T>(true)[which];

    public static T Find<T>(string name) where T : Object => Object.FindObjectsOfType<T>(true).First(o => o.name == name);

    public static GameObject Panel(string name) => Find<Transform>(name).gameObject;
}
