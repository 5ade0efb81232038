using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// One colour picker: exactly one toggle is switched on at random at start, and its Image colour is
/// the picked colour.
/// </summary>
public class ColourSelection : MonoBehaviour
{

    Color currentColour;

    // Toggle list
    [SerializeField]
    List<Toggle> toggles;

    // Use this for initialization
    void Start()
    {
        // Pick random toggle to be on
        int randomToggle = (int)((Random.value - 0.0001f) * toggles.Count);

        int currentToggle = 0;
        foreach (Toggle toggle in toggles)
        {
            toggle.isOn = (currentToggle++ == randomToggle);
        }

        // Delay before action called
        Invoke("GetActive", 0.05f);
    }

    // Method to get active toggle
    public void GetActive()
    {
        foreach (Toggle toggle in toggles)
        {
            if (toggle.isOn)
            {
                currentColour = toggle.GetComponent<Image>().color;
                GetComponent<Image>().color = currentColour;
                break;
            }
        }
    }

    // Method for parent to call to get colour
    public Color GetColour() 
    {
        foreach (Toggle toggle in toggles)
        {
            if (toggle.isOn)
            {
                return toggle.GetComponent<Image>().color;
            }
        }

        // Should never reach here
        return new Color();
    }

    // Method to start game
    public void StartGame()
    {
        // Tell colour save start the game
        ColourSave.colourSave.StartGame();
    }

}
