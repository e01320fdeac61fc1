using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: an empty world, its own data folder, the scripts' public statics at their defaults,
// the scenes as the example builds them, and no exception logged by the engine at the end.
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

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; ++i) Engine.Frame();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.errors);
    }
}
