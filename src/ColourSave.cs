/*
 * Reads the body and skin colours chosen in two ColourSelection components, writes their red,
 * green and blue channels to colours.dat under the persistent data path with BinaryFormatter, then
 * loads the start level. Start stores the instance in a static field so that
 * ColourSelection.StartGame can reach it. Alpha is not saved.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class ColourSave : MonoBehaviour
{

    [SerializeField]
    ColourSelection body;
    [SerializeField]
    ColourSelection skin;

    [SerializeField]
    string startLevel;

    Color bodyColour, skinColour;

    public static ColourSave colourSave;

    void Start()
    {
        colourSave = this;
    }

    // Method to start game
    public void StartGame()
    {
        ColourData colourData = new ColourData();

        bodyColour = body.GetColour();
        skinColour = skin.GetColour();

        colourData.bodyColourR = bodyColour.r;
        colourData.bodyColourG = bodyColour.g;
        colourData.bodyColourB = bodyColour.b;

        colourData.skinColourR = skinColour.r;
        colourData.skinColourG = skinColour.g;
        colourData.skinColourB = skinColour.b;

        Debug.Log(colourData.bodyColourR);
        Debug.Log(colourData.bodyColourG);
        Debug.Log(colourData.bodyColourB);
        Debug.Log(colourData.skinColourR);
        Debug.Log(colourData.skinColourG);
        Debug.Log(colourData.skinColourB);

        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // File.Create overwrites any earlier colours.dat, so only the latest choice is kept.
        FileStream file = File.Create(Application.persistentDataPath + "/colours.dat");
        binaryFormatter.Serialize(file, colourData);
        file.Close();


        // Start game
        Application.LoadLevel(startLevel);

    }

}

/// <summary>
/// BinaryFormatter.Serialize throws for types without the Serializable attribute, so ColourData
/// must keep it.
/// </summary>
[Serializable]
class ColourData
{
    public float bodyColourR, bodyColourG, bodyColourB;
    public float skinColourR, skinColourG, skinColourB;

}
