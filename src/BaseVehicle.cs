using UnityEngine;

/// <summary>
/// What every vehicle shares: stopping, sound, the return to the spawn pose after a continue, and
/// the crash into an obstacle that offers the continue.
/// </summary>
public class BaseVehicle : MonoBehaviour
{
	private Vector3 spawnPosition;
	private Quaternion spawnRotation;

	void Awake()
	{
		spawnPosition = transform.position;
		spawnRotation = transform.rotation;
	}

	public void Stop()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

	public void SoundOff()
	{
		Mute(true);
	}

	public void SoundOn()
	{
		Mute(false);
	}

	void Mute(bool mute)
	{
		foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
		{
			source.mute = mute;
		}
	}

	public void ResumeFromContinue()
	{
		transform.position = spawnPosition;
		transform.rotation = spawnRotation;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer == TagManager.obstacleLayer &&
			SingletonBehaviour<GameManager>.instance.inGame && !SingletonBehaviour<GameManager>.instance.gameEnded)
		{
			SingletonBehaviour<GameManager>.instance.ShowContinue();
		}
	}
}
