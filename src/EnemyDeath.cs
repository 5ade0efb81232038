using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A corpse plays a random death clip on spawn and is destroyed after 5 seconds.
/// </summary>
public class EnemyDeath : MonoBehaviour
{
	// Script to attach to trigger the end of the fall
	// Stuff for main body
	[SerializeField]
	private ParticleSystem particles;
	[SerializeField]
	private List<SpriteRenderer> sprites;

    [SerializeField]
    private List<AudioClip> audioClips; //audio clips
    private AudioSource theAudio; //play each audio on this anchor

    [SerializeField]
    private SpriteRenderer skin;
    [SerializeField]
    private SpriteRenderer body;

    void Start()
    {
        // Set audio
        theAudio = GetComponent<AudioSource>();

        // Pick a random clip index from the list
        int randInt = (int)((Random.value - 0.00001f) * audioClips.Count);
        //"audioClipA or audioClipB" will now be "audioClipList[random number selected]"
        theAudio.clip = audioClips[randInt];
        
        //Play audio
        theAudio.Play();

        // Start cooldown
        Invoke("Die", 5f);
    }

    // Method to kill body
    public void EndFall()
	{
		// Create particles
		particles.Play();
		
		// Make parts go transparent
		foreach (SpriteRenderer sprite in sprites)
		{
			sprite.color = Color.clear;
		}
	}

    /// <summary>
    /// Called by the killer right after Instantiate, so the colours match the resident that died.
    /// </summary>
    public void SetColours(Color skinColour, Color bodyColour)
    {
        skin.color = skinColour;
        body.color = bodyColour;
    }

    void Die()
    {
        Destroy(gameObject);
    }
	
}
