using UnityEngine;

public class DeathParticles : MonoBehaviour
{
	// Particle System variable
	private ParticleSystem particles;

	public void Awake()
	{
		// Get particle system
		particles = GetComponent<ParticleSystem>();
	}

	// Method to create particles
	public void CreateParticles(Color emissionColour)
	{
		// Set colour
		particles.startColor = emissionColour;

		// Play particle effect
		particles.Play();

		// Invoke destruction after lifetime finished
		Invoke("Die", 0.6f);
	}

	/// <summary>
	/// Called 0.6 seconds after play, so the effect must finish within that time or it is cut off.
	/// </summary>
	private void Die()
	{
		// Destroy game object
		Destroy(gameObject);
	}
}
