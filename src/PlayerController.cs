using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

    // serialise fields
    [SerializeField]
    private GameObject canvas;
    [SerializeField]
    private List<SpriteRenderer> bodyParts;
    [SerializeField]
    private List<SpriteRenderer> skinParts;
    [SerializeField]
    private List<SpriteRenderer> gunParts;
    [SerializeField]
    private List<GameObject> playerDirections;
    [SerializeField]
    private GameObject leftFacing;
    [SerializeField]
    private GameObject downFacing;
    [SerializeField]
    private GameObject upFacing;
    [SerializeField]
    private GameObject rightFacing;
    [SerializeField]
    private Transform cameraTarget;
    [SerializeField]
    private Transform leftShoot;
    [SerializeField]
    private Transform downShoot;
    [SerializeField]
    private Transform upShoot;
    [SerializeField]
    private Transform rightShoot;
    [SerializeField]
    private Color bodyColour;
    [SerializeField]
    private Color skinColour;
    [SerializeField]
    private Color gunColour;
    [SerializeField]
    private CameraFollow cameraFollow;
    [SerializeField]
    private LayerMask layerMask;
    [SerializeField]
    private List<GunData> guns;
    [SerializeField]
    private GunData currentGun;
    [SerializeField]
    private Transform bulletPrefab;
    [SerializeField]
    private Text pointsText;
    [SerializeField]
    private Text healthText;
    [SerializeField]
    private Text ammoText;
    [SerializeField]
    private List<AudioClip> shootClips;
    private AudioSource theAudio;
    [SerializeField]
    private List<EnemyController> initialEnemies;
    [SerializeField]
    private List<SpawnPoint> spawnPoints;

    private int direction;
    private bool moving;
    private Animator animator;
    private int health = 100;
    private int points;
    private float timer;
    private Vector3 mousePos;
    private bool hasKilled;

    public static PlayerController playerController;

    private void Awake () {

        // Set in Awake so other scripts can reach the player from their Start. If several players
        // exist, the last one to wake wins.
        playerController = this;
    }

    private void Start () {

        // get attached audio source
        theAudio = GetComponent<AudioSource> ();

        // set initial gun
        ChangeGun (FindGun ("Hugging Machine"));

        // set canvas active
        canvas.SetActive (true);

        // access colours
        if (System.IO.File.Exists (Application.persistentDataPath + "/colours.dat")) {
            // access colour data, reading its fields without constructing the objects the file names
            var file = System.IO.File.Open (Application.persistentDataPath + "/colours.dat", System.IO.FileMode.Open);
            // A read failure is caught here, so the Close below is still reached.
            try {
                var colourInformation = System.Formats.Nrbf.NrbfDecoder.DecodeClassRecord (file);

                // assign colour information to body and skin colours
                bodyColour = new Color (colourInformation.GetSingle ("bodyColourR"), colourInformation.GetSingle ("bodyColourG"), colourInformation.GetSingle ("bodyColourB"), 1.0f);
                skinColour = new Color (colourInformation.GetSingle ("skinColourR"), colourInformation.GetSingle ("skinColourG"), colourInformation.GetSingle ("skinColourB"), 1.0f);
            } catch (System.Exception) {
                // a damaged file gives the default colours
                bodyColour = new Color (1.0f, 1.0f, 1.0f, 0.5f);
                skinColour = new Color (1.0f, 1.0f, 1.0f, 0.5f);
            }

            // close the file stream
            file.Close ();
        } else {
            bodyColour = new Color (1.0f, 1.0f, 1.0f, 0.5f);
            skinColour = new Color (1.0f, 1.0f, 1.0f, 0.5f);
        }

        // match the chosen body colours
        foreach (SpriteRenderer part in bodyParts) {
            part.color = bodyColour;
        }

        // match the chosen skin colours
        foreach (SpriteRenderer part in skinParts) {
            part.color = skinColour;
        }

        // match the gun colour
        foreach (SpriteRenderer part in gunParts) {
            part.color = gunColour;
        }

        // get a reference to the animator component
        animator = GetComponent<Animator> ();

        // set the camera target
        cameraFollow.SetTarget (cameraTarget);
    }

    private void Update () {

        // Reset each frame, so the walk animation only runs while a key is held. Horizontal and
        // vertical both apply, so a diagonal moves at about 3.54 units a second (2.5 on each
        // axis).
        moving = false;

        // move according to keyboard inputs
        if (Input.GetAxis ("Horizontal") < -0.01f) {
            // move left
            MovePosition (0);
            moving = true;
        } else if (Input.GetAxis ("Horizontal") > 0.01f) {
            // move right
            MovePosition (3);
            moving = true;
        }

        if (Input.GetAxis ("Vertical") < -0.01f) {
            // move down
            MovePosition (1);
            moving = true;
        } else if (Input.GetAxis ("Vertical") > 0.01f) {

            // move up
            MovePosition (2);
            moving = true;
        }

        // get the mouse position
        mousePos = Input.mousePosition;
        // ScreenToWorldPoint takes z as the distance from the camera.
        mousePos.z = 10.0f;
        mousePos = Camera.main.ScreenToWorldPoint (mousePos);

        // calculate x and y position of mouse in comparison to the player
        float xDist = mousePos.x - transform.parent.position.x;
        float yDist = mousePos.y - transform.parent.position.y;

        // change the camera target position
        cameraTarget.position = Vector3.Normalize (mousePos - transform.parent.position) * 2.5f + transform.parent.position;
        cameraTarget.position = new Vector3 (cameraTarget.position.x, cameraTarget.position.y, -10f);

        // set correct character orientation 
        if (xDist > 0 && xDist > Mathf.Abs (yDist)) {
            // x is greatest in positive direction
            ChangeCharacter (3);
        } else if (xDist < 0 && Mathf.Abs (xDist) > Mathf.Abs (yDist)) {
            // x is greatest in negative direction
            ChangeCharacter (0);
        } else if (yDist > 0 && yDist > Mathf.Abs (xDist)) {
            // y is greatest in positive direction
            ChangeCharacter (2);
        } else {
            // y is greatest in negative direction
            ChangeCharacter (1);
        }

        if (Input.GetButtonDown ("Fire1")) {

            // shoot according to the current gun
            FireGun ();
        }

        if (Input.GetKeyDown (KeyCode.Alpha1) || Input.GetKeyDown (KeyCode.Keypad1)) {

            // change gun
            ChangeGun (FindGun ("Hugging Machine"));
            
        } else if (Input.GetKeyDown (KeyCode.Alpha2) || Input.GetKeyDown (KeyCode.Keypad2)) {

            // change gun
            ChangeGun (FindGun ("Love Cannon"));
            
        } else if (Input.GetKeyDown (KeyCode.Alpha3) || Input.GetKeyDown (KeyCode.Keypad3)) {

            // change gun
            ChangeGun (FindGun ("Affection Grenade"));
            
        } else if (Input.GetKeyDown (KeyCode.Alpha4) || Input.GetKeyDown (KeyCode.Keypad4)) {

            // change gun
            ChangeGun (FindGun ("Empathy Shield"));
            
        } else if (Input.GetKeyDown (KeyCode.Alpha5) || Input.GetKeyDown (KeyCode.Keypad5)) {

            // change gun
            ChangeGun (FindGun ("Rainbow Relay"));
        }

        // set whether the player is animating otherwise
        animator.SetBool ("moving", moving);
    }

    /// <summary>
    /// Direction codes are shared with MovePosition and FireGun: 0 left, 1 down, 2 up, 3 right. The
    /// early return avoids re-toggling every object each frame.
    /// </summary>
    private void ChangeCharacter (int direction) {

        // set the character direction
        if (this.direction == direction) {
            // don't change the character if we are the same as current direction
            return;
        }

        // update direction
        this.direction = direction;

        // set all directions to innactive
        foreach (GameObject obj in playerDirections) {
            obj.SetActive (false);
        }

        // set requested direction active
        switch (direction) {
            case 0:
                // left
                leftFacing.SetActive (true);
                break;
            case 1:
                // down
                downFacing.SetActive (true);
                break;
            case 2:
                // up
                upFacing.SetActive (true);
                break;
            case 3:
                // right
                rightFacing.SetActive (true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each axis is checked on its own, so a blocked direction still lets the other axis move. The
    /// down probe reaches 0.5 units, the others 0.25. Speed is 2.5 units a second, independent of
    /// frame rate.
    /// </summary>
    private void MovePosition (int direction) {

        switch (direction) {
            case 0:
                // left raycast
                if (Physics2D.Raycast (transform.parent.position, new Vector2 (-1.0f, 0.0f), 0.25f, layerMask)) {
                    return;
                }

                // move left
                transform.parent.position = new Vector3 (transform.parent.position.x - Time.deltaTime * 2.5f, transform.parent.position.y, transform.parent.position.z);
                break;
            case 1:
                // down raycast
                if (Physics2D.Raycast (transform.parent.position, new Vector2 (0.0f, -1.0f), 0.5f, layerMask)) {
                    return;
                }

                // move down
                transform.parent.position = new Vector3 (transform.parent.position.x, transform.parent.position.y - Time.deltaTime * 2.5f, transform.parent.position.z);
                break;
            case 2:
                // up raycast
                if (Physics2D.Raycast (transform.parent.position, new Vector2 (0.0f, 1.0f), 0.25f, layerMask)) {
                    return;
                }

                // move up
                transform.parent.position = new Vector3 (transform.parent.position.x, transform.parent.position.y + Time.deltaTime * 2.5f, transform.parent.position.z);
                break;
            case 3:
                // right raycast
                if (Physics2D.Raycast (transform.parent.position, new Vector2 (1.0f, 0.0f), 0.25f, layerMask)) {
                    return;
                }

                // move right
                transform.parent.position = new Vector3 (transform.parent.position.x + Time.deltaTime * 2.5f, transform.parent.position.y, transform.parent.position.z);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A locked gun leaves the current gun unchanged, but the ammo text is still refreshed.
    /// </summary>
    public void ChangeGun (GunData currentGun) {

        // this gun is unlocked - change to it
        if (currentGun.unlocked) {

            // change current gun
            this.currentGun = currentGun;

            // make all guns innactive
            foreach (GunData gun in guns) {
                gun.imageUI.sprite = gun.inactiveSprite;
            }

            // make selected gun active
            currentGun.imageUI.sprite = currentGun.activeSprite;

            // match gun colour
            foreach (SpriteRenderer part in gunParts) {
                part.color = currentGun.colour;
            }
        }

        // update ammo
        UpdateAmmo ();
    }

    /// <summary>
    /// An unknown name returns a fresh locked GunData rather than null, so ChangeGun quietly does
    /// nothing.
    /// </summary>
    public GunData FindGun (string name) {

        // return requested gun
        foreach (GunData gun in guns) {
            if (gun.name == name) {
                return gun;
            }
        }

        // emergency return data
        return new GunData ();
    }

    public void FireGun () {

        // check there is gun ammo
        if (currentGun.currentAmmo > 0) {

            // play a random shoot sound
            int rand = (int) ((Random.value - 0.00001f) * shootClips.Count);
            theAudio.clip = shootClips[rand];
            theAudio.Play ();

            // calculate shoot position
            Vector3 shootPosition = new Vector3 (0.0f, 0.0f, 0.0f);
            // An unexpected direction leaves the bullets spawning at the world origin.
            switch (direction) {
                case 0:
                    // left
                    shootPosition = leftShoot.position;
                    break;
                case 1:
                    // down
                    shootPosition = downShoot.position;
                    break;
                case 2:
                    // up
                    shootPosition = upShoot.position;
                    break;
                case 3:
                    // right
                    shootPosition = rightShoot.position;
                    break;
                default:
                    break;
            }

            // calculate initial bullet direction
            Vector3 bulletDir = mousePos - transform.parent.position;

            // create gun bullets
            BulletData bullets = currentGun.bullets;
            // One bullet per angle, but only one ammo is used per shot. An empty angles array
            // spends ammo and fires nothing.
            foreach (float angle in bullets.angles) {

                // create the bullet
                Transform bullet = Instantiate (bulletPrefab, shootPosition, bulletPrefab.rotation);

                // set bullet direction
                bullet.up = bulletDir;

                // set angle
                bullet.Rotate (new Vector3 (0.0f, 0.0f, angle * 2f));

                // record direction
                Vector3 dir = bullet.up;

                // reset bullet direction
                bullet.rotation = Quaternion.identity;

                // set diirection
                int rand2 = (int) ((Random.value - 0.00001f) * bullets.emissionColour.Length);
                // The same index picks all three colours, so each bullet gets a matching set.
                bullet.GetComponent<Bullet> ().CreateBullet (dir, bullets.radius, bullets.speed, bullets.deathColour[rand2], bullets.bulletColour[rand2], bullets.emissionColour[rand2]);
            }

            // update gun ammo
            currentGun.currentAmmo--;

            // update UI
            UpdateAmmo ();
        }

    }

    public void KillEnemy (int points) {

        // update point s
        this.points += points;

        // update ui
        pointsText.text = "" + this.points;
    }

    public void TakeDamage (int damage) {

        // After a hit, further damage is ignored for 0.5 seconds.
        if (Time.time > timer) {

            // take damage
            this.health -= damage;
            // Clamping keeps health within 0..100, so negative damage heals up to 100 at most.
            this.health = Mathf.Clamp (this.health, 0, 100);

            // update UI
            healthText.text = this.health + " / 100";

            // set next allowed hit
            timer = Time.time + 0.5f;

            // player has died
            if (this.health <= 0) {
                Die ();
            }
        }

    }

    private void UpdateAmmo () {
        // update the current ammo
        ammoText.text = currentGun.currentAmmo + " / " + currentGun.maxAmmo;
    }

    private void Die () {

        // save player score
        ScoreData score = new ScoreData ();
        // The score file is written, overwriting any earlier one, before the death scene loads.
        score.score = points;

        // serialise and store score
        var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter (); // serialising c# object into binary format
        var file = System.IO.File.Create (Application.persistentDataPath + "/score.dat"); // create a new file
        binaryFormatter.Serialize (file, score);
        file.Close ();
        
        // load the death screen
        Application.LoadLevel ("DeathScreen");
    }

    public void HasKilled () {

        // Only the first call wakes the initial enemies and spawners. Later calls do nothing.
        if (!hasKilled) {
            // tell initial enemies they can wake up
            foreach (EnemyController enemy in initialEnemies) {
                enemy.Activate ();
            }

            // tell spawners they can spawn
            foreach (SpawnPoint spawner in spawnPoints) {
                spawner.Activate ();
            }

            // has killed player
            hasKilled = true;
        }

    }

    public bool GetKilled () {
        // has killed player?
        return hasKilled;
    }

    public void ReplenishAmmo () {

        // replenish the ammo of ALL guns upon collecting an ammo pickup
        foreach (GunData gun in guns) {
            // Every gun is refilled, but the text shows only the current gun's ammo.
            gun.currentAmmo = gun.maxAmmo;
        }

        // update UI
        UpdateAmmo ();
    }
}
