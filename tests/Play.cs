using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: an empty world, its own data folder, the scripts' public statics at their defaults,
// the scenes as the example builds them, played as the example plays them, and no exception
// logged by the engine at the end.
public abstract class Play : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play() { Console.SetOut(output); }

    protected void Launch()
    {
        SaveData.m_high_score = 0;
        SaveData.m_review = SaveData.m_review_count = SaveData.m_current_ai = SaveData.m_current_player = 0;
        SaveData.m_boot_count = SaveData.m_hipster_unlocked = 0;
        RootScript.m_auth_worked = false;
        Application.persistentDataPath = data;
        Scenes.Register();
        Engine.Start("splash");
    }

    // Past the splash to the game's first frame, the tutorial closed if it shows.
    protected void Game()
    {
        Launch();
        Frames(151);
        if (Find("tutorial_button")) Do("wait 0.5", "click tutorial_button");
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; ++i) Engine.Frame();
    }

    protected static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Frame();
    }

    // The save file's layout: a double, then seven uints.
    protected void Saved(double best, uint hipster)
    {
        using BinaryWriter file = new BinaryWriter(File.Create(Path.Combine(data, "save.data")));
        file.Write(best);
        foreach (uint value in new uint[] { 0, 0, 0, 0, 0, 0, hipster }) file.Write(value);
    }

    protected byte[] Save() => File.ReadAllBytes(Path.Combine(data, "save.data"));
    protected int Count(string seen) => output.ToString().Split(seen).Length - 1;
    protected static RootScript Root => Find("root").GetComponent<RootScript>();
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static Vector3 At(string name) => Find(name).transform.position;
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static float Leg() => (Find("giant_leg").transform.eulerAngles.z + 180) % 360 - 180;
    protected static Rigidbody2D Body(string name) => Find(name).rigidbody2D;
    protected static bool Anim(string name, string on) => Find(name).GetComponent<Animator>().GetBool(on);

    // Taps when the swinging leg is within 1.75 degrees of the angle asked for (up is positive).
    protected static void Aim(float up)
    {
        for (float before = Leg(); ; before = Leg())
        {
            Engine.Frame();
            if (Math.Abs(2 * Leg() - before - up) <= 1.75f) break;
        }
        Press(KeyCode.W);
    }

    // Runs, tapping at the centre of each red zone when fast is set, and kicks over the mat.
    protected static void RunAndKick(bool fast = false)
    {
        Press(KeyCode.RightArrow);
        foreach (float zone in fast ? UnityEngine.Object.FindObjectsOfType<TapPointScript>().Select(t => t.transform.position.x).OrderBy(x => x) : Enumerable.Empty<float>())
        {
            while (At("player").x + Body("player").velocity.x * Engine.Step / 2 < zone) Engine.Frame();
            Press(KeyCode.RightArrow);
        }
        while (At("player").x < 5.6f) Engine.Frame();
        Press(KeyCode.UpArrow);
    }

    // Moves the dogs, bears and rabbits of this round out of the opponent's way.
    protected static void NoAnimals()
    {
        foreach (MonoBehaviour animal in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is DogScript || b is BearScript || b is RabbitScript))
            animal.transform.position = new Vector3(0, 100, 0);
    }

    protected static void Land()
    {
        for (int i = 0; i < 5000 && !Find("score_button"); ++i) Engine.Frame();
    }

    // One round with no animal in the way, so its distance depends on the angle and the run alone.
    protected static float Round(float up, bool fast = false)
    {
        NoAnimals();
        Aim(up);
        RunAndKick(fast);
        Land();
        return At("ai").x - At("throw_line").x;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.errors);
    }
}
