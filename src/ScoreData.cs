using UnityEngine;

// serialisable - updatable in unity inspector
[System.Serializable]
public class ScoreData {

    // serialise fields
    public int score;
}
