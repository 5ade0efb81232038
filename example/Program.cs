// The host's part: starts in "Menu" and turns typed commands, one a line, into the keyboard and
// mouse, running the frames that each takes.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Help = "commands: start, pick body|skin 1-4, move left|right|up|down S, mouse X Y, fire, key 1-5, wait S, show";
    static string level;

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Application.LoadLevel("Menu");
        Frames(0f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (!Run(words, words.Skip(1).Select(Number).ToArray()))
            {
                Console.WriteLine("not understood: \"" + line.Trim() + "\"; " + Help);
            }
        }
    }

    static float Number(string word)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : float.NaN;
    }

    // Runs at least one frame; a level that loads gets its first frame before the next command.
    static void Frames(float seconds)
    {
        int count = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
        for (int i = 0; i < count; i++)
        {
            Application.RunFrame();
            if (level != Application.loadedLevelName)
            {
                level = Application.loadedLevelName;
                Console.WriteLine("level: " + level);
                count = Math.Max(count, i + 2);
            }
        }
    }

    static T Find<T>() where T : Component
    {
        return Application.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static bool Run(string[] words, float[] numbers)
    {
        string command = words.Length == 0 ? "" : words[0];
        if (command == "start" && words.Length == 1)
        {
            StartGame menu = Find<StartGame>();
            ColourSelection picker = Find<ColourSelection>();
            if (menu != null)
            {
                menu.StartTheGame();
            }
            else if (picker != null)
            {
                picker.StartGame();
            }
            else
            {
                Console.WriteLine("nothing to start here");
            }
        }
        else if (command == "pick" && words.Length == 3 && (words[1] == "body" || words[1] == "skin") && numbers[1] >= 1 && numbers[1] <= 4 && numbers[1] % 1 == 0)
        {
            string name = words[1] == "body" ? "Body" : "Skin";
            GameObject picker = Application.objects.FirstOrDefault(o => o.name == name && o.GetComponent<ColourSelection>() != null);
            if (picker == null)
            {
                Console.WriteLine("no colour picker here");
            }
            else
            {
                foreach (GameObject toggle in Application.objects.Where(o => o.name.StartsWith(name + " ")))
                {
                    toggle.GetComponent<Toggle>().isOn = toggle.name == name + " " + numbers[1];
                }
                picker.GetComponent<ColourSelection>().GetActive();
            }
        }
        else if (command == "move" && words.Length == 3 && numbers[1] > 0)
        {
            int way = Array.IndexOf(new[] { "left", "right", "down", "up" }, words[1]);
            if (way < 0)
            {
                return false;
            }
            string axis = way < 2 ? "Horizontal" : "Vertical";
            Input.SetAxis(axis, way % 2 == 0 ? -1f : 1f);
            Frames(numbers[1]);
            Input.SetAxis(axis, 0f);
            return true;
        }
        else if (command == "mouse" && words.Length == 3 && !float.IsNaN(numbers[0]) && !float.IsNaN(numbers[1]))
        {
            Input.mousePosition = new Vector3(numbers[0], numbers[1], 0f);
        }
        else if (command == "fire" && words.Length == 1)
        {
            Input.PressButton("Fire1");
        }
        else if (command == "key" && words.Length == 2 && numbers[0] >= 1 && numbers[0] <= 5 && numbers[0] % 1 == 0)
        {
            Input.PressKey(KeyCode.Alpha1 + (int)numbers[0] - 1);
        }
        else if (command == "wait" && words.Length == 2 && numbers[0] >= 0)
        {
            Frames(numbers[0]);
            return true;
        }
        else if (command == "show" && words.Length == 1)
        {
            Frames(0f);
            Show();
            return true;
        }
        else
        {
            return false;
        }
        Frames(0f);
        return true;
    }

    // A line for each active object that shows a text, colour or sprite, or is a root.
    static void Show()
    {
        Console.WriteLine("level: " + Application.loadedLevelName);
        foreach (GameObject shown in Application.objects.Where(o => o.activeInHierarchy))
        {
            Text text = shown.GetComponent<Text>();
            Image image = shown.GetComponent<Image>();
            SpriteRenderer sprite = shown.GetComponent<SpriteRenderer>();
            string what = text != null ? "\"" + text.text + "\""
                : image != null ? (image.sprite != null ? "sprite " + image.sprite.name : "colour " + image.color)
                : sprite != null ? (sprite.enabled ? "colour " + sprite.color : "hidden")
                : shown.transform.parent == null ? "" : null;
            if (what != null)
            {
                Console.WriteLine("  " + shown.name + " " + shown.transform.position + " " + what);
            }
        }
    }
}
