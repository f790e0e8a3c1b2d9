/*
 * Walks the level-0 tutorial through a fixed chain of panels. Game start shows only the welcome
 * panel, and each public method hides the current panel and shows the next. The parking hint
 * appears at most once per run, and finishing returns to the main menu.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	public GameObject tutorialWelcome;
	public GameObject tutorialCrate;
	public GameObject tutorialCollector;
	public GameObject tutorialCrateStart;
	public GameObject tutorialParking;
	public GameObject tutorialParkingStart;
	public GameObject tutorialEnd;

	private bool parkingStartShown = false;

	void Awake () {
		// Subscribing in Awake registers the handler before a game-start event can be raised. The
		// handler is not removed anywhere in this class.
		GameManager.OnGameStart += this.StartTutorial;
	}
	
	void StartTutorial() {
		// Any level other than 0 leaves every panel as it was.
		if (SingletonBehaviour<GameManager>.instance.currentLevel != 0)
			return;

		this.parkingStartShown = false;
		this.tutorialWelcome.SetActive (true);
		this.tutorialCrate.SetActive (false);
		this.tutorialCollector.SetActive (false);
		this.tutorialCrateStart.SetActive (false);
		this.tutorialParking.SetActive (false);
		this.tutorialParkingStart.SetActive (false);
		this.tutorialEnd.SetActive (false);
	}

	public void ShowCrateInfo() {
		this.tutorialWelcome.SetActive (false);
		this.tutorialCrate.SetActive (true);
	}

	public void ShowCollectorInfo() {
		this.tutorialCrate.SetActive (false);
		this.tutorialCollector.SetActive (true);
	}

	public void ShowCrateStart() {
		this.tutorialCollector.SetActive (false);
		this.tutorialCrateStart.SetActive (true);
	}

	public void CloseCrateStart() {
		this.tutorialCrateStart.SetActive (false);
	}

	public void ShowParking() {
		// After the first call, later calls do nothing until StartTutorial clears the flag.
		if (!parkingStartShown) {
			this.parkingStartShown = true;
			this.tutorialParking.SetActive (true);
		}
	}

	public void ShowParkingStart() {
		this.tutorialParking.SetActive (false);
		this.tutorialParkingStart.SetActive (true);
	}

	public void CloseParkingStart() {
		this.tutorialParkingStart.SetActive (false);
	}

	public void ShowTutorialEnd() {
		this.tutorialEnd.SetActive (true);
	}

	public void EndTutorial() {
		this.tutorialEnd.SetActive (false);
		SingletonBehaviour<GUIController>.instance.LoadMainMenu();
	}
}
