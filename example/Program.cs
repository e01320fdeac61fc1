// The start: builds the scenes, loads "splash" and plays the game from typed commands, one a line,
// read from standard input. Between commands no time passes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main takes the save folder from its first argument or from a kick_game folder under the user's
/// local application data, then registers the scene builders and loads splash. Every input line
/// then goes to Command until input ends or Command returns false. Command splits a verb from its
/// argument and passes it to the engine's input, to the active buttons or to the root script. Only
/// wait runs frames. Look prints what the active scene holds.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "kick_game");
        Directory.CreateDirectory(data);
        // Set before Start, so any script loaded with the splash scene already sees this folder.
        Application.persistentDataPath = data;
        Scenes.Register();
        Engine.Start("splash");
        for (string line; (line = Console.ReadLine()) != null && Command(line);) { }
    }

    public static bool Command(string line)
    {
        // A limit of two keeps the argument whole, inner spaces included: "click my button" gives
        // the verb click and the argument "my button".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length > 0 ? words[0] : "")
        {
            case "":
                break;
            // An argument that is not a number falls through to the usage line. The frame count is
            // rounded: 1 second runs 50 steps of 0.02 s, and 0.005 s runs none.
            case "wait" when float.TryParse(arg, out float seconds):
                for (int i = (int)Math.Round(seconds / Engine.Step); i > 0; --i) Engine.Frame();
                break;
            // Enum.TryParse is case-sensitive here, so the key must be spelled exactly as its
            // KeyCode name, such as RightArrow.
            case "press" when Enum.TryParse(arg, out KeyCode key):
                Input.PressKey(key);
                break;
            case "touch":
                Input.BeginTouch();
                break;
            case "click":
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == arg && b.interactable);
                if (button)
                {
                    button.onClick.Invoke();
                    // Ends the frame so that objects the handler destroyed and a level it asked
                    // for take effect, although no time passes.
                    Engine.EndFrame();
                }
                else Console.WriteLine(arg + " is not there to click");
                break;
            case "alert":
                GameObject root = GameObject.Find("root");
                // Nothing happens without a root object, as on the splash scene. An exception from
                // the handler is logged by Guard and does not end the command loop.
                if (root) Engine.Guard(() => root.GetComponent<RootScript>().AlertClicked(arg));
                break;
            case "look":
                Look();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: wait SECONDS | press RightArrow|UpArrow|W | touch | click NAME | alert ID | look | quit");
                break;
        }
        return true;
    }

    // What a person would see: the buttons to click, the texts, the leg and what is drawn.
    static void Look()
    {
        Console.WriteLine("buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.interactable).Select(b => b.name)));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine("text " + text.name + ": " + text.text.Replace("\n", " / "));
        GameObject leg = GameObject.Find("giant_leg");
        // Maps the 0 to 360 range onto -180 to 180: 350 degrees prints -10.0.
        if (leg) Console.WriteLine("leg angle: {0:0.0} degrees up", (leg.transform.eulerAngles.z + 180) % 360 - 180);
        GameObject camera = GameObject.Find("camera");
        if (camera) Console.WriteLine("camera at ({0:0.00}, {1:0.00})", camera.transform.position.x, camera.transform.position.y);
        foreach (Renderer seen in UnityEngine.Object.FindObjectsOfType<Renderer>())
        {
            Rigidbody2D body = seen.GetComponent<Rigidbody2D>();
            Animator animator = seen.GetComponent<Animator>();
            Console.WriteLine("{0} at ({1:0.00}, {2:0.00}){3}{4}", seen.name, seen.transform.position.x, seen.transform.position.y,
                body && !body.isKinematic ? string.Format(" moving ({0:0.00}, {1:0.00})", body.velocity.x, body.velocity.y) : "",
                animator && animator.state != "" ? " " + animator.state : "");
        }
    }
}
