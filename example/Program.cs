// The host's part under the engine stand-in: builds each scene in code from the game's own
// components, feeds input from standard input a line at a time and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.Builders["IntroScene"] = () => new GameObject("Cutscene").AddComponent<CutsceneScripts>();
        SceneManager.Builders["PlayScene"] = Play;
        SceneManager.Builders["EndBeachScene"] = () => new GameObject("EndResult").AddComponent<EndResult>();
    }

    public static void Play()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        // QRNG first, so that its seed is in place before anything draws a random number.
        new GameObject("QRNG").AddComponent<QRNG>();
        new GameObject("Qiskit").AddComponent<Qiskit>().Arguments = "-c 2 127.0.0.1";
        Transform level = new GameObject("Level").AddComponent<MovableLevel>().transform;
        Child("Rock", level, new Vector3(8, 0, 0)).AddComponent<BoxCollider2D>().size = new Vector3(1, 4, 1);
        var spawner = Child("Spawner", level, Vector3.zero).AddComponent<EdibleSpawner>();
        ((RectTransform)spawner.transform).rect = new Rect { width = 10, height = 10 };

        // The edible template, under an inactive holder so that it never runs itself.
        var holder = new GameObject("Templates");
        holder.SetActive(false);
        GameObject edible = Child("Edible", holder.transform, Vector3.zero);
        edible.tag = "Edible";
        spawner.EdiblePrefab = edible.AddComponent<Edible>();
        edible.AddComponent<SpriteDepthScript>();
        edible.AddComponent<BoxCollider2D>();
        Body(edible.transform, false).DistributePoints = 1;

        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<CharacterMover>().Focused = true;
        player.AddComponent<KeyboardController>();
        player.AddComponent<MouseController>();
        player.AddComponent<SpriteDepthScript>();
        player.AddComponent<BoxCollider2D>();
        GameObject mouth = Child("Mouth", player.transform, new Vector3(0.5f, 0, 0));
        mouth.tag = "Mouth";
        mouth.AddComponent<Animator>();
        player.AddComponent<Eater>().MouthObject = mouth.transform;
        Body(player.transform, true);

        new GameObject("GameSession").AddComponent<GameSession>().Timer = new GameObject("Timer").AddComponent<Text>();
    }

    // A Skeleton with two parts of each kind; with defaults, the first of each kind is one.
    private static Skeleton Body(Transform owner, bool defaults)
    {
        var skeleton = Child("Skeleton", owner, Vector3.zero).AddComponent<Skeleton>();
        for (int i = 1; i <= 2; i++)
        {
            bool isDefault = defaults && i == 1;
            Part<ArmLeft>(skeleton, "ArmLeft" + i, isDefault);
            Part<ArmRight>(skeleton, "ArmRight" + i, isDefault);
            Part<LegLeft>(skeleton, "LegLeft" + i, isDefault);
            Part<LegRight>(skeleton, "LegRight" + i, isDefault);
            Part<Horn>(skeleton, "Horn" + i, isDefault);
            Part<Torso>(skeleton, "Torso" + i, isDefault);
        }
        return skeleton;
    }

    // A part is a blank sprite with an animator.
    private static void Part<T>(Skeleton skeleton, string id, bool isDefault) where T : BodyPart
    {
        GameObject part = Child(id, skeleton.transform, Vector3.zero);
        part.AddComponent<SpriteRenderer>();
        part.AddComponent<Animator>();
        T bodyPart = part.AddComponent<T>();
        bodyPart.ID = id;
        bodyPart.IsDefault = isDefault;
    }

    private static GameObject Child(string name, Transform parent, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent);
        child.transform.localPosition = localPosition;
        return child;
    }
}

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("IntroScene");
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "show")
            {
                Show();
            }
            else if (words[0] == "restart")
            {
                // As the end screen's Restart button would.
                UnityEngine.Object.FindObjectOfType<EndResult>()?.RestartGame();
            }
            else if (float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Hold(words, seconds);
            }
            else
            {
                Console.WriteLine("Unknown line: " + line);
            }
        }
    }

    // Runs that much game time with the inputs after it held; a key is down on the first frame.
    private static void Hold(string[] words, float seconds)
    {
        for (int i = 1; i < words.Length; i++)
        {
            switch (words[i])
            {
                case "left":
                case "right":
                    Input.Axes["Horizontal"] = words[i] == "left" ? -1 : 1;
                    break;
                case "up":
                case "down":
                    Input.Axes["Vertical"] = words[i] == "down" ? -1 : 1;
                    break;
                case "mouse":
                    Input.MouseButtons.Add(0);
                    Input.mousePosition = new Vector3(float.Parse(words[++i], CultureInfo.InvariantCulture), float.Parse(words[++i], CultureInfo.InvariantCulture), 0);
                    break;
                default:
                    if (Enum.TryParse(words[i], out KeyCode key))
                    {
                        Input.KeysDown.Add(key);
                    }
                    else
                    {
                        Console.WriteLine("Unknown input: " + words[i]);
                    }
                    break;
            }
        }
        Engine.Run(seconds);
        Input.Axes.Clear();
        Input.MouseButtons.Clear();
    }

    // Every active object, indented under its parent, with its position and any text; then the
    // labels of the last OnGUI.
    private static void Show()
    {
        foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null))
        {
            Show(root.transform, "");
        }
        GUILayout.Labels.ForEach(Console.WriteLine);
    }

    private static void Show(Transform t, string indent)
    {
        if (t.gameObject.activeSelf)
        {
            Console.WriteLine(indent + t.name + " " + t.position + (t.TryGetComponent(out Text text) ? " \"" + text.text + "\"" : ""));
            foreach (Transform child in t)
            {
                Show(child, indent + "  ");
            }
        }
    }
}
