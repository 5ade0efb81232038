using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes as the host does. Each test starts with its own save folder, the same
// random numbers and no input held.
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

    // Runs frames until done, for at most the given time.
    protected static void Until(Func<bool> done, float seconds)
    {
        for (int i = 0; i < (int)(seconds / Time.deltaTime) && !done(); i++)
        {
            Application.RunFrame();
        }
    }

    protected static void Hold(string axis, float value, float seconds)
    {
        Input.SetAxis(axis, value);
        Wait(seconds);
        Input.SetAxis(axis, 0f);
    }

    protected static void Fire()
    {
        Input.PressButton("Fire1");
        Wait(0.02f);
    }

    protected static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Wait(0.02f);
    }

    // The pointer at a point of the world while the camera is at its start.
    protected static void Aim(float x, float y)
    {
        Input.mousePosition = new Vector3(400f + x * 60f, 300f + y * 60f, 0f);
    }

    protected static GameObject Find(string name, string parent = null)
    {
        return Application.objects.FirstOrDefault(o => o.name == name && (parent == null || o.transform.parent?.gameObject.name == parent));
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static int Count(string name)
    {
        return Application.objects.Count(o => o.name == name);
    }

    protected static GameObject Resident(float x)
    {
        return Application.objects.First(o => o.name == "Resident" && o.transform.position.x == x);
    }

    // The child of a resident or corpse with that name.
    protected static T Part<T>(GameObject root, string name) where T : Component
    {
        return Application.objects.First(o => o.name == name && o.transform.parent == root.transform).GetComponent<T>();
    }

    static FieldInfo FieldOf(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    protected static object Field(object target, string name)
    {
        return FieldOf(target, name).GetValue(target);
    }

    protected static void Set(object target, string name, object value)
    {
        FieldOf(target, name).SetValue(target, value);
    }

    protected static object Saved(string file)
    {
        using (FileStream stream = File.OpenRead(Application.persistentDataPath + "/" + file))
        {
            return new BinaryFormatter().Deserialize(stream);
        }
    }
}
