using UnityEngine;

// serialisable - updatable in unity inspector
[System.Serializable]
public class BulletData {

    // serialise fields
    public Color[] bulletColour;
    /// <summary>
    /// The three colour arrays are read with one shared random index taken from emissionColour's
    /// length, so none may be shorter than it.
    /// </summary>
    public Color[] emissionColour;
    public Color[] deathColour;
    public float radius;
    public float speed;
    public float[] angles;
}
