using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Shows the score saved in score.dat, or 0 when no file exists yet.
/// </summary>
public class DeathScreen : MonoBehaviour {

    [SerializeField]
    Text textField;

    int score;

	// Use this for initialization
	void Start () {

        // Check if score has been saved before
        if (File.Exists(Application.persistentDataPath + "/score.dat"))
        {
            // Get data
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/score.dat", FileMode.Open);
            // The cast assumes the file holds a ScoreData; a file in another format throws here
            // and leaves the stream open.
            ScoreData data = (ScoreData)binaryFormatter.Deserialize(file);
            score = data.score;
            file.Close();
        }
        else
        {
            score = 0;
        }

        textField.text = "You tried your best, but the city's too harsh a place for your love, however relentless it was. The crushing reality of city life sinks in, you soon go insane and get whisked away straight after the events of today to live your life in a lovely padded room and a jacket that makes you hug yourself. It's all you ever wanted! You may be locked up, but you managed to make " + score + " people's day a little brighter as a result of your rampage.";
		}
	
}
