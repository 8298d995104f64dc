using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new launch of the game over its own data folder: the engine emptied, the game's static state
// as a new process starts it, and the host's assets and scene builders registered.
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir;
    protected readonly List<int> ScenesLoaded = new List<int>();

    protected GameTest()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "drift-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("DRIFT_DATA_DIR", DataDir);
        // No test leaves the machine: unless a test starts the leaderboard server stand-in, the web leaderboard is a
        // closed port on loopback.
        Environment.SetEnvironmentVariable("DRIFT_LEADERBOARD_URL", "http://127.0.0.1:9/");
        Debug.output = TextWriter.Null;
        Relaunch();
    }

    // Quits and starts the game again over the same data folder.
    protected void Relaunch()
    {
        Application.Quit();
        Engine.Reset();
        ResetStatics(typeof(EntryPoint).Assembly);
        Galaxy.Api.GalaxyInstance.Reset();
        Rewired.ReInput.Reset();
        GameHost.Register();
        ScenesLoaded.Clear();
        SceneManager.sceneLoaded += (scene, mode) => ScenesLoaded.Add(scene.buildIndex);
    }

    protected static int ActiveScene { get { return SceneManager.GetActiveScene().buildIndex; } }

    // Starts at scene 0 and runs until the entry point has handed on to the first scene after it.
    protected void StartGame()
    {
        Assert.True(GameHost.Boot(), "still in scene 0: " + string.Join("\n", Engine.Errors));
    }

    // Whether the signed-in GOG user has the achievement.
    protected static bool Achieved(string name)
    {
        bool achieved = false;
        uint time = 0;
        Galaxy.Api.GalaxyInstance.Stats().GetAchievement(name, ref achieved, ref time);
        return achieved;
    }

    // How many times the sound effect with this clip has played.
    protected static int Played(string clip)
    {
        return AudioSingleton.instance.gameObject.GetComponentsInChildren<AudioSource>().Sum(source => source.played.Count(c => c.name == clip));
    }

    protected void AssertNoErrors()
    {
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(DataDir, true);
    }

    private static void ResetStatics(Assembly game)
    {
        foreach (Type type in game.GetTypes())
        {
            if (type.ContainsGenericParameters)
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // Reflection will not run a type initializer twice; a call from IL does.
                DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }
}
