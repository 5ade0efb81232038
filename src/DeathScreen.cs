using UnityEngine;
using UnityEngine.UI;
using System.Formats.Nrbf;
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
            // Get data, reading its fields without constructing the objects the file names
            FileStream file = File.Open(Application.persistentDataPath + "/score.dat", FileMode.Open);
            // A file in another format counts as no score
            try
            {
                ClassRecord data = NrbfDecoder.DecodeClassRecord(file);
                score = data.GetInt32("score");
            }
            catch (System.Exception)
            {
                score = 0;
            }
            file.Close();
        }
        else
        {
            score = 0;
        }

        textField.text = "You tried your best, but the city's too harsh a place for your love, however relentless it was. The crushing reality of city life sinks in, you soon go insane and get whisked away straight after the events of today to live your life in a lovely padded room and a jacket that makes you hug yourself. It's all you ever wanted! You may be locked up, but you managed to make " + score + " people's day a little brighter as a result of your rampage.";
		}
	
}
