using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with its own save folder, the same random numbers and no input held.
public abstract class Play
{
    protected Play()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        UnityEngine.Random.InitState(3);
        Input.SetAxis("Horizontal", 0f);
        Input.SetAxis("Vertical", 0f);
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        Scenes.Register();
    }

    // Loads a level of the example and runs its first frame.
    protected static void Load(string level)
    {
        Application.LoadLevel(level);
        Wait(0.04f);
    }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < (int)Math.Round(seconds / Time.deltaTime); i++)
        {
            Application.RunFrame();
        }
    }

    protected static GameObject Find(string name)
    {
        return Application.objects.FirstOrDefault(o => o.name == name);
    }

    protected static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }
}
