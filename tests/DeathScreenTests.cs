/*
 * Loads the death screen with no score file, with a BinaryFormatter file holding 7, and with plain
 * text, and checks the count its story shows; Play gives each test an empty save folder.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class DeathScreenTests : Play
{
    [Fact]
    public void ShowsTheSavedScoreOrZero()
    {
        Load("DeathScreen");
        Assert.Contains("make 0 people's day", Text("Story"));

        using (FileStream file = File.Create(Application.persistentDataPath + "/score.dat"))
        {
            new BinaryFormatter().Serialize(file, new ScoreData { score = 7 });
        }
        Load("DeathScreen");
        Assert.Contains("make 7 people's day", Text("Story"));

        // A damaged file counts as no score.
        File.WriteAllText(Application.persistentDataPath + "/score.dat", "not a score");
        Load("DeathScreen");
        Assert.Contains("make 0 people's day", Text("Story"));
    }
}
