/*
 * Every frame, sets this object's UISprite to an open or closed lock image, depending on whether
 * the game manager reports the chosen mode as unlocked.
 */
using UnityEngine;


public class LockMode : MonoBehaviour
{
	public GameManager.GameModes mode;

	void OnEnable()
	{
	}

	void Update()
	{
		UISprite spr = (UISprite) gameObject.GetComponent(typeof(UISprite));
		if (SingletonBehaviour<GameManager>.instance.IsModeUnlocked (mode)) {
			spr.spriteName = "Lock-OPEN";
		}
		else {
			spr.spriteName = "Lock 1";
		}
	}
}
