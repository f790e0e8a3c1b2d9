using System;
using UnityEngine;


public class ParticleDestroyer : MonoBehaviour
{

	public ParticleDestroyer ()
	{
	}


	void Start ()
	{
		// The whole object is destroyed ten seconds after Start.
		base.Invoke ("DestroyMe", 10);
	}

	private void DestroyMe ()
	{
		UnityEngine.Object.Destroy (base.gameObject);
	}
}
