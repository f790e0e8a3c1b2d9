/*
 * Keeps map markers in step with the game: one for the player, one per crate, one for the parking
 * area and one for the crate collector. The component is enabled only between the game start and
 * game end events. Init must run before LateUpdate relies on the crate markers, since it rebuilds
 * them from the parking area's crate list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map : MonoBehaviour 
{
	public GameObject cratePrefab;
	public Transform parkingAreaPointer;
	public Transform playerPointer;
	public Transform collectorPointer;
	private Vector3 playerPosition;
	
	/// <summary>
	/// Entry i follows crates[i] of the parking area, so LateUpdate needs both lists to match in
	/// order and length.
	/// </summary>
	private List<Transform> checkpoints = new List<Transform>();
	private void Awake()
	{
		GameManager.OnGameStart += OnGameStart;
		GameManager.OnGameEnd += OnGameEnd;
		this.enabled = false;
	}
	
	private void OnGameStart()
	{
		this.enabled = true;
	}
	
	public void Init()
	{
		parkingAreaPointer.localPosition = SingletonBehaviour<ParkingArea>.instance.parkingAreaCenter.position + Vector3.up*4;
		
		foreach(Transform go in checkpoints)
		{
			// Markers from a previous Init are destroyed first, so they do not pile up across
			// restarts.
			Destroy(go.gameObject);
		}
		checkpoints.Clear();
		
		
		foreach(Transform trans in SingletonBehaviour<ParkingArea>.instance.crates)
		{
			GameObject go = Instantiate(cratePrefab, Vector3.zero, cratePrefab.transform.rotation) as GameObject;
			go.transform.parent = transform;
			go.transform.position = trans.transform.position + Vector3.up*3;
			checkpoints.Add(go.transform);
		}
		
		// Expects an object tagged CrateCollector to exist when Init runs.
		collectorPointer.localPosition = GameObject.FindGameObjectWithTag("CrateCollector").transform.position + Vector3.up * 2;
	}
	
	public void HideParkingArea()
	{
		parkingAreaPointer.gameObject.SetActive(false);
	}
	
	public void ShowParkingArea()
	{
		parkingAreaPointer.gameObject.SetActive(true);
	}
	
	
	private void OnGameEnd(bool win)
	{
		this.enabled = false;
	}
	
	private void LateUpdate()
	{
		playerPosition = SingletonBehaviour<VehicleManager>.instance.currentVehicle.transform.position;
		// A fixed height keeps the player marker at y 10, whatever the vehicle's own height.
		playerPosition.y = 10;
		playerPointer.localPosition = playerPosition;
		
		for(int i=0; i<checkpoints.Count; i++)
		{
			checkpoints[i].localPosition = SingletonBehaviour<ParkingArea>.instance.crates[i].position + 
				Vector3.up*3;	
		}		
	}
	
}
