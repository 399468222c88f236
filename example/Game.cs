using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The command reader: turns one typed line into the input of one or more frames, or prints the screen.
/// </summary>
public static class Game
{
    public const float FrameTime = 1 / 50f;

    static readonly string[] Buttons = { "Jump", "Primary Ability", "Secondary Ability", "Skill 1", "Skill 2", "Skill 3", "Skill 4", "Use potion", "Spec change", "SkillTree", "Options" };

    /// <summary>Clears the engine and loads the scene of that build index.</summary>
    public static void Start(int scene)
    {
        Engine.Reset();
        EventSystem.pending = null;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        line = line.Trim();
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || line.StartsWith("#"))
            return;
        string rest = words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1) : "";
        if (Buttons.Contains(line))
        {
            Input.PressButton(line);
            Engine.Frame(FrameTime);
        }
        else if (words[0] == "key" && Enum.TryParse(rest, out KeyCode key))
        {
            Input.PressKey(key);
            Engine.Frame(FrameTime);
        }
        else if (words[0] == "axis" && words.Length == 3)
            Input.SetAxis(words[1], float.Parse(words[2]));
        else if (words[0] == "mouse" && words.Length == 3)
            Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
        else if (words[0] == "click")
        {
            // Of the buttons of that name, the one on screen is clicked.
            EventSystem.pending = Object.FindObjectsOfType<Button>(true).Where(b => b.name == rest).OrderBy(b => !b.isActiveAndEnabled).FirstOrDefault();
            if (EventSystem.pending == null)
                Console.WriteLine(rest + " can't be clicked");
            Engine.Frame(FrameTime);
        }
        else if (words[0] == "select" && words.Length == 3)
            Named<TMP_Dropdown>(words[1]).value = int.Parse(words[2]);
        else if (words[0] == "type" && words.Length == 3)
        {
            TMP_InputField field = Named<TMP_InputField>(words[1]);
            foreach (char ch in words[2])
                field.inputValidator.Validate(ref field.text, ref field.caretPosition, ch);
            Console.WriteLine(field.name + ": " + field.text);
        }
        else if (words[0] == "wait" && words.Length == 2)
            for (int i = int.Parse(words[1]); i > 0; i--)
                Engine.Frame(FrameTime);
        else if (line == "show")
            Show();
        else
            Console.WriteLine("unknown command: " + line);
    }

    static T Named<T>(string name) where T : Object => Object.FindObjectsOfType<T>(true).First(o => o.name == name);

    static T Find<T>() where T : Object => Object.FindObjectsOfType<T>(true).FirstOrDefault();

    static string Active(params GameObject[] objects) => string.Join(", ", objects.Where(o => o.activeSelf).Select(o => o.name).DefaultIfEmpty("none"));

    /// <summary>Prints what the screen shows.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        CharacterStats stats = Find<CharacterStats>();
        if (stats == null)
        {
            Console.WriteLine("dropdown sample: " + Named<TextMeshProUGUI>("Text").text);
            return;
        }
        Slider health = stats.healthBar.slider;
        Console.WriteLine($"player {stats.transform.position} facing {(stats.GetComponent<PlayerMovement>().GetRotation() ? "left" : "right")}, playing {stats.GetComponent<Animator>().current?.name ?? "idle"}, health {health.value}/{health.maxValue} colour {stats.healthBar.fill.color}");
        Spec spec = Find<Spec>();
        Console.WriteLine("spec icon " + (spec.melee.enabled ? "melee" : "ranged") + ", action bar " + Active(spec.meleeBar, spec.rangedBar));
        Console.WriteLine($"xp bar {stats.xpbar.slider.value}/{stats.xpbar.slider.maxValue}, level image {Active(stats.XP1, stats.XP2, stats.XP3, stats.XP4, stats.XP5)}");
        Healing healing = Find<Healing>();
        Console.WriteLine($"potions {Active(healing.text1, healing.text2, healing.text3, healing.text4, healing.text5)}, cooldown {healing.GrayPotionCD.fillAmount:0.00}");
        SkillTree tree = Find<SkillTree>();
        Console.WriteLine("skill points " + Active(tree.text0, tree.text1, tree.text2, tree.text3, tree.text4, tree.text5));
        Skills skills = Find<Skills>();
        Image[] fills = { skills.m1Image, skills.m2Image, skills.m3Image, skills.m4Image, skills.r1Image, skills.r2Image, skills.r3Image, skills.r4Image };
        Console.WriteLine("cooldowns " + string.Join(" ", fills.Select(f => $"{f.name.Substring(0, 2)} {f.fillAmount:0.00}")));
        GameObject[] panels = { stats.HUD, tree.gameObject, Named<Transform>("InGameMenu").gameObject, Named<Transform>("AreYouSure").gameObject, stats.gameOver, Named<Transform>("EndScreen").gameObject };
        Console.WriteLine("panels " + Active(panels.Where(panel => panel.activeInHierarchy).ToArray()));
        foreach (EnemyStats enemy in Object.FindObjectsOfType<EnemyStats>(true))
            Console.WriteLine($"enemy {enemy.name} {enemy.transform.position} health {enemy.getCurrentHealth()}/{enemy.getMaxHealth()}, speed {enemy.GetComponent<NavMeshAgent>().speed}");
        Camera camera = Camera.main;
        Console.WriteLine($"camera {camera.transform.position} field of view {camera.fieldOfView:0.00}");
        Console.WriteLine("music " + GameObject.Find("Music").GetComponent<AudioSource>().playing);
    }
}

/// <summary>
/// The scene's event system: clicks the button it was handed in its Update, after the frame's Starts,
/// as Unity's does.
/// </summary>
public class EventSystem : MonoBehaviour
{
    public static Button pending;

    void Update()
    {
        if (pending != null && !pending.Click())
            Console.WriteLine(pending.name + " can't be clicked");
        pending = null;
    }
}
