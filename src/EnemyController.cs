using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A resident wanders randomly until it is active and aggressive, then chases and damages the
/// player; enemyCount counts live instances across all of them.
/// </summary>
public class EnemyController : MonoBehaviour
{
	// Lists to tell where enemy should be pointing
	[SerializeField]
	private List<GameObject> enemyDirections; 			// Just a list
	[SerializeField]
	private GameObject leftFacing;						// Facing west
	[SerializeField]
	private GameObject downFacing;						// Facing south
	[SerializeField]
	private GameObject upFacing;						// Facing north
	[SerializeField]
	private GameObject rightFacing;						// Facing east

    [SerializeField]
    List<SpriteRenderer> bodyParts;
    [SerializeField]
    List<SpriteRenderer> skinParts;

	// Score and damage
	[SerializeField]
	private int points;									// How many points the killer gains
	[SerializeField]
	private int damage;									// How much damage it does

	[SerializeField]
	private float speed;
	
	// Layer mask to collide with
	[SerializeField]
	private LayerMask layerMask;

	// Corpse prefab
	[SerializeField]
	private GameObject corpse;

	[SerializeField]
	List<AudioClip> idleClips; //audio clips
	[SerializeField]
	List<AudioClip> hostileClips;
	[SerializeField]
	List<AudioClip> attackClips;
	private AudioSource theAudio; //play each audio on this anchor

	// Variables for enemy
	private int direction;
	private PlayerController player; 					// Script on player
	private Animator anim; 								// Animator component

	[SerializeField]
	private bool active;								// This is to check if body has been stumbled upon
	[SerializeField]
	private bool aggressive;							// This is whether the enemy is aggressive

	private float timer; 								// Counter
	private float attackTimer;
	private IEnumerator walk;							// The running walk, to stop it

    Color skinColour, bodyColour;

	private static int enemyCount;
	
	public static int GetEnemyCount()
	{
		return enemyCount;
		}

	void Awake()
	{
		// Get component
		anim = GetComponent<Animator>();

		// Set random timer
		timer = Random.value * 15f;
	}

	/// <summary>
	/// Overwrites the timer set in Awake, so the first timed action waits up to 150 seconds.
	/// </summary>
	void Start()
	{
		// Randomise idle growl
		timer = Time.time + (Random.value * 150f);

		// Count increase
		enemyCount++;

		// Set player variable
		player = PlayerController.playerController;

		// Check if player killed before
		if (player.GetKilled())
		{
			// Once the player has killed anyone, newly spawned residents start active.
			active = true;
		}

		// Set player variable
		player = PlayerController.playerController;

		// Set audio
		theAudio = GetComponent<AudioSource>();

		// Check if aggressive
		aggressive = (Random.value > 0.3f);

        // Set random colours
        skinColour = Palette.palette.GetSkin();
        bodyColour = Palette.palette.GetBody();

        // Colour appropriate parts
        foreach (SpriteRenderer sprite in bodyParts)
        {
            sprite.color = bodyColour;
            }
        foreach (SpriteRenderer sprite in skinParts)
        {
            sprite.color = skinColour;
            }

    }

    // Method when this enemy is killed
    public void Kill()
	{
		// Decrement enemy count
		enemyCount--;
		
		// Tell player that this one's been killed
		player.HasKilled();
		
		// Add score
		player.KillEnemy(points);
		
		// Insert corpse body
        EnemyDeath corp = Instantiate(corpse, transform.parent.position, Quaternion.identity).GetComponent<EnemyDeath>();
		
        // Set colours
        corp.SetColours(skinColour, bodyColour);

		// Shake screen
		CameraFollow.cameraFollow.ShakeScreen();

		// Kill entire body
		Destroy(transform.parent.gameObject);
	}
	
	void Update()
	{
		// Check if active
		if (active && aggressive)
		{
            // Check if can make noise
            if (Time.time > timer)
            {
                // Reset timer
                timer = Time.time + (Random.value * 150f);

                // Pick a random clip index from the list
                int randInt = (int)((Random.value - 0.00001f) * hostileClips.Count);

                //"audioClipA or audioClipB" will now be "audioClipList[random number selected]"
                theAudio.clip = hostileClips[randInt];

                //Play audio
                theAudio.Play();
            }

            // Face player
            // Work out difference
            float diffX = player.transform.parent.position.x - transform.parent.position.x;
			float diffY = player.transform.parent.position.y - transform.parent.position.y;
			
			// Check what direction is most prominent
			// Check if right is greater than positive Y and negative Y of left
			if (diffX > 0 && diffX > Mathf.Abs(diffY))
			{
				Look (3);
			}

			// Check if left is greater than positive Y and negative Y of right
			else if (diffX < 0 && Mathf.Abs(diffX) > Mathf.Abs(diffY))
			{
				Look(0);
			}

			// Check if up is greater than positive X and negative X of down
			else if (diffY > 0 && diffY > Mathf.Abs(diffX))
			{
				Look(2);
			}

			// Check if down is greater than positive X and negative X of up
			else
			{
				Look(1);
			}

			// Check if player touching
			if (Vector3.Distance(player.transform.parent.position, transform.parent.position) < 0.6f && Time.time > attackTimer)
			{
				player.TakeDamage(damage);
				attackTimer = Time.time + 0.35f;

                // An attack sound is skipped while any other clip is still playing, so growls are
                // not cut off.
                if (!theAudio.isPlaying)
                {//audio
                    
                    int randInt = (int)((Random.value - 0.00001f) * attackClips.Count);
                    theAudio.clip = attackClips[randInt];

                    theAudio.Play();
                }


            }

            // Check if colliding with object
            if (!Physics2D.Raycast(transform.position, player.transform.parent.position - transform.parent.position, 0.25f, layerMask))
			{
				// If not, move towards player
				transform.parent.Translate(Vector3.Normalize(player.transform.parent.position
					- transform.parent.position) * speed * Time.deltaTime);

				// Use moving animation
				anim.SetBool("moving", true);
				
				// Stop wandering routine
				StopCoroutine(walk);
			}
			
			else
			{
				anim.SetBool("moving", false);
			}
		}
		
		else
		{
			// Work out what to do once the timer has elapsed
			if (Time.time > timer)
			{
				// Coroutine to walk about randomly
                PickRandomDirection();
				
				// Reset timer
				timer = Time.time + (Random.value * 5f) + 2.5f;
				}
		}
	}
	
    private void PickRandomDirection()
    {
        // Get random number to work out direction
        int randomDirection = (int)((Random.value - 0.000001f) * 4);

        // Turn to face direction
        Look(randomDirection);

		// Start walking in that direction
		walk = WalkRandomly();
		StartCoroutine(walk);
    }

    // Coroutine to walk randomly
    IEnumerator WalkRandomly()
	{
        // Randomly make some noise
        int randNum = (int)((Random.value - 0.00001f) * idleClips.Count * 16);

        // If number chosen is a valid clip number, play it
        if (randNum < idleClips.Count)
        {
            theAudio.clip = idleClips[randNum];
            theAudio.Play();
        }
        
        // Number between 0.25 and 0.75
        float randomTime = (Random.value * 0.5f) + 0.25f;

        // Check direction
        anim.SetBool("moving", true);
        
        // Count time elapsed
        float i = 0;
        while (i < randomTime)
        {
            // Move in that direction
            // If statements are to stop body from clogging up.
            // Check direction below facing it.
            switch (direction)
            {
                // Each case first raycasts the way it walks, so a blocked resident stands still
                // that frame; down checks 0.5 units against 0.25 for the others.
                case 0:
                    if (Physics2D.Raycast(transform.parent.position, new Vector2(-1, 0f), 0.25f, layerMask))
                    {
                        break;
                    }
                    transform.parent.position = new Vector3(transform.parent.position.x
                                        - (Time.deltaTime * 1.5f), transform.parent.position.y, transform.parent.position.z);
                    break;
                case 1:
                    if (Physics2D.Raycast(transform.parent.position, new Vector2(0, -1f), 0.5f, layerMask))
                    {
                        break;
                    }
                    transform.parent.position = new Vector3(transform.parent.position.x, 
					    transform.parent.position.y - (Time.deltaTime * 1.5f), transform.parent.position.z);
                    break;
                case 2:
                    if (Physics2D.Raycast(transform.parent.position, new Vector2(0, 1f), 0.25f, layerMask))
                    {
                        break;
                    }
                    transform.parent.position = new Vector3(transform.parent.position.x, 
					    transform.parent.position.y + (Time.deltaTime * 1.5f), transform.parent.position.z);
                    break;
                case 3:
                    if (Physics2D.Raycast(transform.parent.position, new Vector2(1, 0f), 0.25f, layerMask))
                    {

                    }
                    else
                    {
                        transform.parent.position = new Vector3(transform.parent.position.x
					                    + (Time.deltaTime * 1.5f), transform.parent.position.y, transform.parent.position.z);
                    }
                    break;
            }

            // Wait until rest of frame is over
            yield return new WaitForEndOfFrame();

            // Add to counter
            i += Time.deltaTime;
        }

        // Make body stop moving
        anim.SetBool("moving", false);
    }

    // Method to make enemy look in a direction
    private void Look(int direction)
	{
        // Return if already facing it
        if (this.direction == direction)
        {
            return;
        }

		// Get direction
        this.direction = direction;

		// Turn off all directions
        foreach (GameObject facing in enemyDirections)
        {
            facing.SetActive(false);
        }

		// Pick specific direction
        switch (direction)
        {
            case 0:
                leftFacing.SetActive(true);
                break;
            case 1:
                downFacing.SetActive(true);
                break;
            case 2:
                upFacing.SetActive(true);
                break;
            case 3:
                rightFacing.SetActive(true);
                break;
        }
    }
	
	// Method to activate
	public void Activate()
	{
		active = true;
		}
}
