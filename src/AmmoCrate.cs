using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A crate starts present; after each pickup it hides and returns 30 to 60 seconds later, checked
/// every frame in Update.
/// </summary>
public class AmmoCrate : MonoBehaviour
{
    // Time until crate respawns
    private float timer;
    
    // Whether crate is there or not
    private bool isPresent = true;

    // Use this for initialization
    private void Start() 
    {
        // Set timer to random value
        timer = Time.time + (Random.value * 5f);
    }

    // Method to deal with collison events
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Check if colliding with player
        if (isPresent && other.tag == "Player")
        {
            // If so, pick up crate
            PickupCrate();
        }
    }
    
    private void Update()
    {
        // Check if crate is present
        if (!isPresent)
        {
            // Start sets timer 0 to 5 seconds ahead, but it is only read once the crate has been
            // picked up, so that first value never delays anything.
            if (Time.time > timer)
            {
                // Check if enough time has elapsed to make reappear
                PutbackCrate();
            }
        }
    }
    
    // Method that disables access for 30-60s
    private void PickupCrate()
    {
        // Cleared first so a second trigger entry before the sprite hides cannot pick the crate up
        // twice.
        isPresent = false;
        
        // Reload ammo
        PlayerController.playerController.ReplenishAmmo();

        // Make crate disappear
        GetComponent<SpriteRenderer>().enabled = false;

        // Reset timer
        timer = Time.time + (Random.value * 30f) + 30f;


        // Audio for crates
        GetComponent<AudioSource>().Play();

    }
    
    // Method that reenables access
    private void PutbackCrate()
    {
        isPresent = true;
        
        // Make crate reappear
        GetComponent<SpriteRenderer>().enabled = true;
    }

}
