using UnityEngine;
using System.Collections;

/// <summary>
/// The camera eases towards the target plus a shake offset; with factor 5 it covers about 8% of the
/// gap per frame at 60 fps.
/// </summary>
public class CameraFollow : MonoBehaviour 
{
	// Transform variables
	[SerializeField]
	private Transform target;
	private Vector3 targetPos;
	private Vector3 extraPos;

	public static CameraFollow cameraFollow;
	
	void Start()
	{
		cameraFollow = this;
		}

	void Update()
	{
		// Create vector for target position
		targetPos = target.position + extraPos;

		// Move towards target
		transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 5f);
	}

	// Change target
	public void SetTarget(Transform target)
	{
		this.target = target;
	}
	
	// Method to shake screen
	public void ShakeScreen()
	{
		StartCoroutine(ShakeTheScreen());
	}
	
	// Coroutine to shake the screen
	IEnumerator ShakeTheScreen()
	{
		// Cycle through 20 times
		for (int i = 0; i < 20; i++)
		{
			// Shake lasts 20 frames with a random offset up to 0.5 units; z is zeroed so the
			// camera depth never changes.
			extraPos = Random.insideUnitCircle * 0.5f;
			extraPos.z = 0;
			yield return new WaitForEndOfFrame();
		}
	
		// Reset alterations
		extraPos = new Vector3(0f, 0f, 0f);
	}
}
