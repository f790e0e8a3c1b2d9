/*
 * Holds the state of the level in play and the player's saved progress. Awake sizes the progress
 * arrays from the vehicle prefab count and the level count, so both must be set before it wakes.
 * StartGame activates the current level, then starts the parking area and the vehicle in that
 * order. GameOver scores a win, saves only the selected car's arrays and raises OnGameEnd. Other
 * scripts follow play through the static events.
 */
using UnityEngine;

/// <summary>
/// Game state and saved progress. Progress arrays are indexed by car and then level.
/// </summary>
public class GameManager : SingletonBehaviour<GameManager>
{
	public enum GameModes
	{
		baby,
		fun,
		kids
	}

	public delegate void GameEvent();
	public delegate void GameEndEvent(bool win);

	public static event GameEvent OnGameStart;
	public static event GameEndEvent OnGameEnd;
	public static event GameEvent OnShowContinue;
	public static event GameEvent OnResumeFromContinue;

	public GameObject[] gameLevels;
	public int[] targetTimes;
	/// <summary>
	/// For each mode, the level whose unlock opens it.
	/// </summary>
	public int[] modeUnlockLevels;
	public int startProtections;
	public GameModes selectedMode;
	public Settings settings = new Settings();

	[HideInInspector]
	public bool inGame, gameEnded, win, crashProtectionBought;
	[HideInInspector]
	public int currentLevel, selectedCar, crashProtectionsFromMode;
	[HideInInspector]
	public int[][] levelsUnlocked, levelScores, levelStars, levelTimes;
	[HideInInspector]
	public int[] unlockedCars;

	public int levels { get { return gameLevels.Length; } }

	public int cars { get { return SingletonBehaviour<VehicleManager>.instance.vehiclePrefabs.Length; } }

	void Awake()
	{
		unlockedCars = Load("UnlockedCars", cars);
		// Car 0, and below it level 0 of every car, are forced unlocked whatever was saved.
		unlockedCars[0] = 1;
		levelsUnlocked = new int[cars][];
		levelScores = new int[cars][];
		levelStars = new int[cars][];
		levelTimes = new int[cars][];
		for (int car = 0; car < cars; car++)
		{
			levelsUnlocked[car] = Load("LevelsUnlocked" + car, levels);
			levelsUnlocked[car][0] = 1;
			levelScores[car] = Load("LevelScores" + car, levels);
			levelStars[car] = Load("LevelStars" + car, levels);
			levelTimes[car] = Load("LevelTimes" + car, levels);
		}
	}

	int[] Load(string key, int length)
	{
		int[] saved = PlayerPrefsX.GetIntArray(key);
		int[] values = new int[length];
		// Copies as many saved values as fit: a saved array of 6 into 4 levels keeps the first 4,
		// and a saved array of 2 leaves levels 2 and 3 at 0.
		System.Array.Copy(saved, values, System.Math.Min(saved.Length, length));
		return values;
	}

	void Save()
	{
		PlayerPrefsX.SetIntArray("LevelsUnlocked" + selectedCar, levelsUnlocked[selectedCar]);
		PlayerPrefsX.SetIntArray("LevelScores" + selectedCar, levelScores[selectedCar]);
		PlayerPrefsX.SetIntArray("LevelStars" + selectedCar, levelStars[selectedCar]);
		PlayerPrefsX.SetIntArray("LevelTimes" + selectedCar, levelTimes[selectedCar]);
	}

	public void StartGame()
	{
		// Puts time back to normal in case a pause left timeScale at 0.
		Time.timeScale = 1;
		inGame = true;
		gameEnded = win = false;
		for (int i = 0; i < gameLevels.Length; i++)
		{
			gameLevels[i].SetActive(i == currentLevel);
		}
		// The key is the one GUIController saves a mode's protections under.
		crashProtectionsFromMode = PlayerPrefs.GetInt("ProtectionFromMode" + selectedMode, startProtections);
		// ParkingArea gathers the crates of gameLevels[currentLevel], which is switched on just
		// above.
		SingletonBehaviour<ParkingArea>.instance.StartGame();
		SingletonBehaviour<VehicleManager>.instance.StartGame();
		if (OnGameStart != null) OnGameStart();
	}

	public void Pause()
	{
		Time.timeScale = 0;
	}

	public void Resume()
	{
		Time.timeScale = 1;
	}

	public void ShowContinue()
	{
		if (OnShowContinue != null) OnShowContinue();
	}

	public void ResumeFromContinue()
	{
		if (OnResumeFromContinue != null) OnResumeFromContinue();
	}

	/// <summary>
	/// On a win keeps the best time, stars and score of the level, where a star is worth 100 and
	/// each whole second under the target time 10, and unlocks the next level.
	/// </summary>
	public void GameOver(bool win)
	{
		gameEnded = true;
		this.win = win;
		Timer timer = SingletonBehaviour<GUIController>.instance.timer;
		timer.StopCount();

		if (win)
		{
			int time = (int)timer.guiTime;
			// Two stars, a 90-second target and a 75-second finish give 200 + 15 × 10 = 350;
			// finishing after the target adds nothing.
			int score = timer.score * 100 + System.Math.Max(0, targetTimes[currentLevel] - time) * 10;
			// A stored time of 0 means the level has no finish yet.
			if (levelTimes[selectedCar][currentLevel] == 0 || time < levelTimes[selectedCar][currentLevel])
			{
				levelTimes[selectedCar][currentLevel] = time;
			}
			levelStars[selectedCar][currentLevel] = System.Math.Max(levelStars[selectedCar][currentLevel], timer.score);
			levelScores[selectedCar][currentLevel] = System.Math.Max(levelScores[selectedCar][currentLevel], score);
			// The last level has no next level to unlock.
			if (currentLevel + 1 < levels)
			{
				levelsUnlocked[selectedCar][currentLevel + 1] = 1;
			}
			Save();
		}

		if (OnGameEnd != null) OnGameEnd(win);
	}

	public void UnlockLevel(int level)
	{
		levelsUnlocked[selectedCar][level] = 1;
		Save();
	}

	public bool IsModeUnlocked(GameModes mode)
	{
		// For example, with modeUnlockLevels {0, 1, 3}, kids needs level 3 of the selected car
		// unlocked.
		return levelsUnlocked[selectedCar][modeUnlockLevels[(int)mode]] == 1;
	}

	[System.Serializable]
	public class Settings
	{
		public int sensitivity;
	}
}
