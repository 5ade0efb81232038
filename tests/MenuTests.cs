/*
 * Drives the menu and colour-picker scenes: starting from the menu, picking colours through the
 * toggles as the host would, and checking that the picked colours are saved to colours.dat and
 * worn by the character in the City.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// The four toggles of a picker, named after the picker with 1 to 4.
    /// </summary>
    static List<Toggle> Toggles(string picker)
    {
        return Enumerable.Range(1, 4).Select(i => Find(picker + " " + i).GetComponent<Toggle>()).ToList();
    }

    static Color Shown(string name)
    {
        return Find(name).GetComponent<Image>().color;
    }

    // Clicks toggle n as the host does: it goes on, the others off, and the change event calls GetActive.
    static void Pick(string picker, int n)
    {
        List<Toggle> toggles = Toggles(picker);
        // Only the toggle at index n - 1 is left on.
        toggles.ForEach(t => t.isOn = t == toggles[n - 1]);
        Find(picker).GetComponent<ColourSelection>().GetActive();
        Wait(0.02f);
    }

    [Fact]
    public void StartLoadsTheColourPickers()
    {
        Load("Menu");
        Find("Start").GetComponent<StartGame>().StartTheGame();
        Wait(0.02f);
        Assert.Equal("Colours", Application.loadedLevelName);
    }

    [Fact]
    public void PickersShowOneRandomColourThenThePickedOne()
    {
        Load("Colours");
        // Play seeds the random numbers with 3, so the colour switched on at start is the same on
        // each run.
        Wait(0.06f);
        foreach (string picker in new[] { "Body", "Skin" })
        {
            Toggle on = Assert.Single(Toggles(picker), t => t.isOn);
            Assert.Equal(on.GetComponent<Image>().color, Shown(picker));

            // The first toggle that is off, as the 1-based number Pick expects.
            int other = Toggles(picker).FindIndex(t => !t.isOn) + 1;
            Pick(picker, other);
            Assert.Equal(Shown(picker + " " + other), Shown(picker));
        }
    }

    [Fact]
    public void StartSavesThePickedColoursAndTheCityWearsThem()
    {
        Load("Colours");
        Pick("Body", 2);
        Pick("Skin", 4);
        Color body = Shown("Body 2"), skin = Shown("Skin 4");
        Find("Skin").GetComponent<ColourSelection>().StartGame();
        Wait(0.02f);

        Assert.Equal("City", Application.loadedLevelName);
        // The saved object is read by reflection, so only its field names and float values are
        // checked.
        object saved = Saved("colours.dat");
        Assert.Equal(new[] { body.r, body.g, body.b, skin.r, skin.g, skin.b },
            new[] { "bodyColourR", "bodyColourG", "bodyColourB", "skinColourR", "skinColourG", "skinColourB" }.Select(f => (float)Field(saved, f)));

        // A further short wait lets the City's scripts apply the save before its renderers are
        // read.
        Wait(0.02f);
        Assert.Equal(body, Find("Body", "Character").GetComponent<SpriteRenderer>().color);
        Assert.Equal(skin, Find("Skin", "Character").GetComponent<SpriteRenderer>().color);
    }
}
