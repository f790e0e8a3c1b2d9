/*
 * Destroys its own game object ten seconds after it starts.
 */
using UnityEngine;


public class ParticleDestroyer : MonoBehaviour
{

	void Start ()
	{
		Invoke ("DestroyMe", 10);
	}

	private void DestroyMe ()
	{
		Destroy (gameObject);
	}
}
