/*
 * Holds skin and body colour lists set in the inspector and returns a random entry from either
 * one. Awake stores the instance in a static field, which enemies then read in their Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Palette : MonoBehaviour {

    public static Palette palette;

    // Skin and body tone lists
    [SerializeField]
    List<Color> skinColours;
    [SerializeField]
    List<Color> bodyColours;

    void Awake()
    {
        palette = this;
    }

    /// <summary>
    /// Random.value can be 1, so the small offset keeps the index in range: with four colours, 1
    /// gives 3.999996, which truncates to 3, and 0 gives -0.000004, which the cast truncates to 0.
    /// </summary>
    public Color GetSkin()
    {
        // Pick random colour
        int count = (int)((Random.value - 0.000001f) * skinColours.Count);

        int counter = 0;
        foreach (Color colour in skinColours)
        {
            if (counter++ == count)
            {
                return colour;
            }
        }

        // Should never be reached
        return new Color();
    }

    public Color GetBody()
    {
        // Pick random body colour
        int count = (int)((Random.value - 0.000001f) * bodyColours.Count);
        
        int counter = 0;
        foreach (Color colour in bodyColours)
        {
            if (counter++ == count)
            {
                return colour;
            }
        }

        // Should never be reached
        return new Color();
    }

}
