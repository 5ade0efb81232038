using UnityEngine;

public class SpawnPoint : MonoBehaviour {

    // serialise fields
    [SerializeField]
    private Transform player;
    [SerializeField]
    private GameObject enemy;

    private float timer;
    private bool active;

    private void Start () {
        // A random first delay of 0 to 5 seconds keeps spawn points from firing together.
        timer = Random.value * 5f;
    }

    private void Update () {

        // check if there aren't too many enemies
        if (Time.time > timer && active && EnemyController.GetEnemyCount () < 500) {
            // check player isn't too close
            if (Vector3.Distance (transform.position, player.position) > 10.0f) {
                // spawn some enemies!
                SpawnEnemies ();
            }

            // regular timer
            timer = Time.time + Random.value * 2f;
        }

    }

    private void SpawnEnemies () {

        // spawn enemies
        Instantiate (enemy, transform.position, Quaternion.identity);
    }

    public void Activate () {

        active = true;
    }
}
