using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs and the scripts' static state as a new run of the program
/// has it, with the example's scenes registered with the engine's loader.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        AdsManager.Instance = new AdsManager();
        MainMenu.LevelNo = 0;
        MainMenu.modes = null;
        MainMenu.ftAd = false;
        GUI1.next = GUI1.onceOnly = CameraFollw.camov = false;
        Garage.currentCar = 0;
        PlayerMovement1.gameOver = PlayerMovement1.levelCompB = PlayerMovement1.videoWatched = false;
        PlayerMovement1.IsAccelerate = PlayerMovement1.IsBrake = PlayerMovement1.NO2 = false;
        PlayerMovement.gameOver = PlayerMovement.IsAccelerate = PlayerMovement.IsBrake = PlayerMovement.NO2 = false;
        Input.acceleration = new Vector3(0, 0, 0);
        Input.axes.Clear();
        Engine.quit = false;
        Scenes.Register();
    }

    /// <summary>Loads the scene and runs its first frame, as the program does.</summary>
    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    protected static void Frames(int count)
    {
        for (int n = 0; n < count; n++)
        {
            Engine.Frame();
        }
    }

    protected static T Find<T>() where T : Component
    {
        return Engine.scene.Select(obj => obj.GetComponent<T>()).First(found => found != null);
    }

    protected static GameObject Named(string name)
    {
        return Engine.scene.First(obj => obj.name == name);
    }

    /// <summary>What the action prints to the console.</summary>
    protected static string Printed(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }
}
