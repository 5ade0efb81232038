using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A bullet flies in a fixed direction until its first trigger hit with anything not tagged Player,
/// then stays alive only until its hit sound ends.
/// </summary>
public class Bullet : MonoBehaviour
{
    // Bullet properties
    private float speed;
    private Color deathColour;
    private Vector3 target;

    [SerializeField]
    private ParticleSystem emissionParticles;
    [SerializeField]
    private Transform deathParticles;

    [SerializeField]
    List<AudioClip> audioClips; //audio clips
    private AudioSource theAudio; //play each audio on this anchor
    /// <summary>
    /// Guards against several trigger hits in one flight, which would otherwise kill several
    /// enemies and spawn several splatters.
    /// </summary>
    private bool hasCollided = false;

    // Use this for initialization
    void Start()
    {
        theAudio = GetComponent<AudioSource>();
    }

    // Method to instantiate bullet
    public void CreateBullet(Vector3 target, float radius, float speed, Color deathColour, Color bulletColour, Color emissionColour)
    {
        // Create bullet properties
        this.target = Vector3.Normalize(target);
        this.speed = speed;
        this.deathColour = deathColour;

        // Create graphics
        GetComponent<SpriteRenderer>().color = bulletColour;
        emissionParticles.startColor = emissionColour;
        emissionParticles.Play();
    }

    // Update method for movement
    void FixedUpdate()
    {
        // Translate works in local space, so the bullet's own rotation also turns its path; target
        // is normalised so speed alone sets units per second.
        transform.Translate(target * speed * Time.fixedDeltaTime);
    }

    // Method to detect collisions
    void OnTriggerEnter2D(Collider2D other)
    {
        //Against enemies
        if (other.tag != "Player" && !hasCollided){

            hasCollided = true;
            if(other.GetComponent<EnemyController>() != null)
            {
                other.GetComponent<EnemyController>().Kill();
            }

            // Create death splatter
            Transform deathSpawn = Instantiate(deathParticles, transform.position, deathParticles.rotation);
            deathSpawn.GetComponent<DeathParticles>().CreateParticles(deathColour);

            // Destroy bullet
            GetComponent<SpriteRenderer>().color = Color.clear;
            StartCoroutine(PlayExplosion());
        }
    }

    /// <summary>
    /// Subtracting a small amount from Random.value keeps the index below Count when Random.value
    /// is exactly 1; an empty clip list makes the index lookup throw.
    /// </summary>
    IEnumerator PlayExplosion()//audio
    {
        // Pick a random clip index from the list
        int randInt = (int)((Random.value - 0.000001f) * audioClips.Count);
       
        //"audioClipA or audioClipB" will now be "audioClipList[random number selected]"
        theAudio.clip = audioClips[randInt];

        //Play audio
        theAudio.Play();

        //Resumes programme after time has passed
        //basically waits for time to pass before continuing with programme
        yield return new WaitForSeconds(theAudio.clip.length + 0.01f);

        // Destroy the bullet once the sound has finished
        Destroy(this.gameObject);
    }
}
