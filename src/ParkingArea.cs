/*
 * StartGame takes the crate list from the active level and resets the counters and the bar. Crates
 * report through AddCollectedCrate and RemoveCollectedCrate, and the trigger callbacks track
 * whether the current vehicle is inside. Update fills the bar only while every crate is in, the
 * vehicle is inside and its speed is below speedLimit, and it calls GameOver(true) when the bar
 * reaches 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Counts the crates of the active level in the collector and, once all are in, fills the parking
/// bar while the vehicle stands in this trigger; a full bar wins the level.
/// </summary>
public class ParkingArea : SingletonBehaviour<ParkingArea>
{
	public Transform parkingAreaCenter;
	public int parkingAreaType;
	public Map map;
	/// <summary>
	/// Seconds of standing still that fill the bar.
	/// </summary>
	public float parkingTime = 3.0f;
	/// <summary>
	/// Below this speed the vehicle counts as standing.
	/// </summary>
	public float speedLimit = 0.5f;

	[HideInInspector]
	public List<PaletaBehaviour> palety = new List<PaletaBehaviour>();
	[HideInInspector]
	public List<Transform> crates = new List<Transform>();

	private int collected;
	private float fill;
	private bool vehicleInside;

	public void StartGame()
	{
		palety = SingletonBehaviour<GameManager>.instance.gameLevels[SingletonBehaviour<GameManager>.instance.currentLevel].GetComponentsInChildren<PaletaBehaviour>().ToList();
		crates = palety.Select(i => i.transform).ToList();
		foreach (PaletaBehaviour paleta in palety)
		{
			paleta.Reset();
			// Cleared so each crate can be counted again in a new game.
			paleta.added = false;
		}
		collected = 0;
		fill = 0;
		vehicleInside = false;
		SingletonBehaviour<GUIController>.instance.UpdateCrateCounter(0, palety.Count);
		SingletonBehaviour<GUIController>.instance.DisableProgressBar();
		map.Init();
		map.HideParkingArea();
	}

	public void AddCollectedCrate()
	{
		collected++;
		SingletonBehaviour<GUIController>.instance.UpdateCrateCounter(collected, palety.Count);
		// The last crate shows the parking area, and on level 0 it also moves the tutorial on.
		if (collected == palety.Count)
		{
			map.ShowParkingArea();
			if (SingletonBehaviour<GameManager>.instance.currentLevel == 0)
			{
				SingletonBehaviour<GUIController>.instance.panelTutorial.GetComponent<TutorialController>().ShowParking();
			}
		}
	}

	public void RemoveCollectedCrate()
	{
		collected--;
		SingletonBehaviour<GUIController>.instance.UpdateCrateCounter(collected, palety.Count);
		// Taking any crate out hides the parking area again.
		map.HideParkingArea();
	}

	bool IsCurrentVehicle(Collider other)
	{
		BaseVehicle vehicle = SingletonBehaviour<VehicleManager>.instance.currentVehicle;
		// Matches the vehicle's own collider or any collider below it, such as the forks.
		return vehicle != null && other.transform.IsChildOf(vehicle.transform);
	}

	void OnTriggerEnter(Collider other)
	{
		if (IsCurrentVehicle(other))
		{
			vehicleInside = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (IsCurrentVehicle(other))
		{
			vehicleInside = false;
			// Leaving the area discards the fill so far.
			fill = 0;
			SingletonBehaviour<GUIController>.instance.DisableProgressBar();
		}
	}

	void Update()
	{
		if (!vehicleInside || collected < palety.Count || SingletonBehaviour<GameManager>.instance.gameEnded)
		{
			return;
		}

		float speed = SingletonBehaviour<VehicleManager>.instance.currentVehicle.rigidbody.velocity.magnitude;
		bool moving = speed >= speedLimit;
		if (!moving)
		{
			// With parkingTime 3 and 0.02-second frames, each still frame adds about 0.0067; a
			// moving vehicle keeps its fill but adds nothing.
			fill = Mathf.Min(1, fill + Time.deltaTime / parkingTime);
		}
		SingletonBehaviour<GUIController>.instance.UpdateProgressBar(fill, speed, moving);

		if (fill >= 1)
		{
			SingletonBehaviour<GameManager>.instance.GameOver(true);
		}
	}
}
