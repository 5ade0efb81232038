/*
 * Loads the scene named in the serialised level field whenever StartTheGame is called.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

    // serialise fields
    [SerializeField]
    private string level;

    public void StartTheGame () {
        Application.LoadLevel (level);
    }

}
