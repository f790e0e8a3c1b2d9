using UnityEngine;

/// <summary>
/// The level clock on the "Clock" object. score is the stars earned: 3 within the level's target
/// time, 2 within twice it, else 1.
/// </summary>
public class Timer : MonoBehaviour
{
	[HideInInspector]
	public float guiTime;
	[HideInInspector]
	public int score;

	private bool counting;

	void Awake()
	{
		SingletonBehaviour<GUIController>.instance.timer = this;
		GameManager.OnGameStart += OnGameStart;
		GameManager.OnResumeFromContinue += OnResumeFromContinue;
	}

	void OnGameStart()
	{
		guiTime = 0;
		counting = true;
	}

	void OnResumeFromContinue()
	{
		counting = true;
	}

	void Update()
	{
		if (counting)
		{
			guiTime += Time.deltaTime;
		}
	}

	public void StopCount()
	{
		counting = false;
		int targetTime = SingletonBehaviour<GameManager>.instance.targetTimes[SingletonBehaviour<GameManager>.instance.currentLevel];
		score = guiTime <= targetTime ? 3 : guiTime <= 2 * targetTime ? 2 : 1;
	}
}
