// The start: a console program that does Unity's part. It builds the named scene's objects in
// code (Scenes), runs its frames at a fixed step and takes typed commands, one a line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Valratra.ThirdParties.UI;

public class Program {
    public static void Main(string[] args) {
        var host = new Host(args);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            host.Run(line);
    }
}

public class Host {
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Arguments: scene name (Game by default), --data DIR, --seed N, --remote KEY=VALUE.
    /// </summary>
    public Host(string[] args) {
        string scene = "Game", data = "zigzag-data";
        for (int i = 0; i < args.Length; i++) {
            if (args[i] == "--data")
                data = args[++i];
            else if (args[i] == "--seed")
                UnityEngine.Random.InitState(int.Parse(args[++i]));
            else if (args[i] == "--remote") {
                string[] pair = args[++i].Split('=', 2);
                RemoteSettings.SetServerValue(pair[0], pair[1]);
            } else
                scene = args[i];
        }
        Application.persistentDataPath = Directory.CreateDirectory(data).FullName;
        Engine.SceneBuilder = name => Engine.LoadScene(() => Scenes.Build(name));
        Engine.SceneBuilder(scene);
    }

    public void Run(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault()) {
            case null:
                return;
            case "wait":
                for (int frames = (int)Math.Round(float.Parse(words[1]) / FrameTime); frames > 0 && !Engine.QuitRequested; frames--)
                    Engine.Step(FrameTime);
                return;
            case "click":
                Button button = Visible<Button>().FirstOrDefault(b => b.name == words[1] && b.interactable);
                if (button == null)
                    Console.WriteLine($"no button {words[1]} to click");
                else
                    button.onClick.Invoke();
                break;
            case "tap":
                Input.Tap(new Vector3(words[1] == "left" ? Screen.width / 4f : Screen.width * 3f / 4f, Screen.height / 2f, 0f));
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "dialog":
                if (!DialogManager.Instance.Answer(words[1] == "yes"))
                    Console.WriteLine("no dialog open");
                break;
            case "screen":
                PrintScreen();
                return;
            default:
                Console.WriteLine($"unknown command: {line}");
                return;
        }
        Engine.Step(FrameTime);
    }

    /// <summary>
    /// Each drawn text and image and each button on an active object, in hierarchy order.
    /// </summary>
    private static void PrintScreen() {
        foreach (Component component in Visible<Component>()) {
            if (component is Text text && text.IsDrawn)
                Console.WriteLine($"text {text.name}: {text.text}" + (text.color == Color.white ? "" : $" {text.color}"));
            else if (component is Image image && image.IsDrawn)
                Console.WriteLine($"image {image.name}: {image.sprite?.name}");
            else if (component is Button button)
                Console.WriteLine($"button {button.name}" + (button.interactable ? "" : " (disabled)"));
        }
    }

    private static T[] Visible<T>() =>
        Engine.GameObjects.Where(go => go.transform.parent == null).SelectMany(go => go.GetComponentsInChildren<T>()).ToArray();
}
