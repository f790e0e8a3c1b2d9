/*
 * Spawns the player's vehicle and points the follow camera at it. StartGame removes any previous
 * vehicle and instantiates the prefab chosen by the game manager at the tagged spawn point. It
 * then copies camera settings from a per-vehicle camera component for the current vehicle type,
 * falling back to defaults when that component is absent. For planes and choppers it also reads
 * the level's setup for fuel, throttle or parking area type. The bigTruck flag lets StartGame and
 * the game-end handler remove a wrapped prefab through the parent object.
 */
using UnityEngine;


public class VehicleManager : SingletonBehaviour<VehicleManager>
{
	public enum VehicleTypes
	{
		cars,
		boats,
		choppers,
		planes
	}

	public VehicleTypes vehicleType;

	public GameObject[] vehiclePrefabs;

	public BaseVehicle currentVehicle;

	public Transform spawnPoint;

	public CamSmoothFollow playerCamera;

	/// <summary>
	/// True when BaseVehicle sat on a child of the spawned prefab rather than on its root; removal
	/// then targets that child's parent.
	/// </summary>
	private bool bigTruck;

	void Awake()
	{
		playerCamera = Camera.main.GetComponent<CamSmoothFollow>();
		GameManager.OnGameEnd += OnGameEnd;
		// Only cars get a CarMain component, added here when the manager loads.
		if(vehicleType == VehicleTypes.cars) {
			gameObject.AddComponent<CarMain>();
		}

	}


	public void StartGame ()
	{
		spawnPoint = GameObject.FindGameObjectWithTag (TagManager.spawnArea).transform;

		if (currentVehicle != null) {
			if(bigTruck){
				// DestroyImmediate removes the old vehicle at once, so it is gone before the new
				// one is spawned in the same call.
				DestroyImmediate(currentVehicle.transform.parent.gameObject);
			}
			else {
				DestroyImmediate(currentVehicle.gameObject);
			}

		}

		// selectedCar indexes vehiclePrefabs directly, so it must lie within the array's bounds.
		GameObject go = Instantiate (vehiclePrefabs [SingletonBehaviour<GameManager>.instance.selectedCar], spawnPoint.position, spawnPoint.rotation) as GameObject;
		currentVehicle = go.GetComponent<BaseVehicle> ();
		// A prefab without BaseVehicle on its root is treated as a wrapper: the script is taken
		// from a child, and bigTruck is set.
		if (currentVehicle == null) {
			currentVehicle = go.GetComponentInChildren<BaseVehicle>();
			bigTruck = true;
		}
		else {
			bigTruck = false;
		}
		playerCamera.target = currentVehicle.transform;
		// Front is looked up by child name; Transform.Find returns null when no such child exists.
		playerCamera.vehicleFront = currentVehicle.transform.Find ("Front");

		//PLANE SETUP
		if (vehicleType == VehicleTypes.planes) {
			// A missing PlaneLevelSetup only logs a warning and leaves fuel, throttle and parking
			// area type as they were.
			PlaneLevelSetup planeSetup = SingletonBehaviour<GameManager>.instance.gameLevels [SingletonBehaviour<GameManager>.instance.currentLevel].GetComponent<PlaneLevelSetup> ();
			if (planeSetup != null) {
				PlaneControl plane = currentVehicle.GetComponent<PlaneControl>();
				plane.fuelTime = planeSetup.fuelTime;
				plane.SetStartThrotle(planeSetup.planeStarThrotle);
				SingletonBehaviour<ParkingArea>.instance.parkingAreaType = planeSetup.parkingAreaType;
			}
			else {
				Debug.LogWarning("Vehicle Manager: expected level setup :(");
			}

			// Plane and car camera values come from the vehicle script's object. Boats and
			// choppers read from the spawned root go, which differs from it for wrapped prefabs.
			PlaneCamera planeCamera = currentVehicle.GetComponent<PlaneCamera>();
			if(planeCamera != null) {
				playerCamera.distance = planeCamera.distance;
				playerCamera.height = planeCamera.height;
				playerCamera.targetHeightRatio = planeCamera.heightRatio;
			}
			else {
				playerCamera.ResetToDefaults();
			}

		}

		//BOATS SETUP
		if (vehicleType == VehicleTypes.boats) {
			BoatCamera boatCamera = go.GetComponent<BoatCamera>();
			if(boatCamera != null) {
				playerCamera.distance = boatCamera.distance;
				playerCamera.height = boatCamera.height;
				playerCamera.targetHeightRatio = boatCamera.heightRatio;
				playerCamera.topCameraOffset = boatCamera.topCameraOffset;
			}
			else {
				Debug.LogWarning("Missing boat camera script, leaving default setup");
				playerCamera.ResetToDefaults();
			}
		}

		//CARS SETUP
		if (vehicleType == VehicleTypes.cars) {
			CarCameras cameras = currentVehicle.GetComponent<CarCameras>();
			if(cameras != null) {
				playerCamera.distance = cameras.viewDistance;
				playerCamera.height = cameras.viewHeight;
				playerCamera.targetHeightRatio = cameras.targetHeightRatio;
				playerCamera.topCameraOffset = cameras.topCameraOffset;
			}
			else {
				Debug.LogWarning("Missing car camera script, leaving default setup");
				playerCamera.ResetToDefaults();
			}
		}

		//CHOPPERS SETUP
		if (vehicleType == VehicleTypes.choppers) {
			ChopperCamera chopperCamera = go.GetComponent<ChopperCamera>();
			
			ChopperLevelSetup chopperLevelSetup = SingletonBehaviour<GameManager>.instance.gameLevels [SingletonBehaviour<GameManager>.instance.currentLevel].GetComponent<ChopperLevelSetup> ();
			// Without a ChopperLevelSetup, the parking area type keeps its previous value and no
			// warning is logged.
			if (chopperLevelSetup != null) {
				SingletonBehaviour<ParkingArea>.instance.parkingAreaType = chopperLevelSetup.parkingAreaType;
			}
			
			if(chopperCamera != null) {
				playerCamera.distance = chopperCamera.distance;
				playerCamera.height = chopperCamera.height;
				playerCamera.targetHeightRatio = chopperCamera.heightRatio;
				playerCamera.topCameraOffset = chopperCamera.topCameraOffset;
			}
			else {
				Debug.LogWarning("Missing chopper camera script, leaving default setup");
				playerCamera.ResetToDefaults();
			}
		}

	}
	
	private void OnGameEnd (bool win)
	{
		// Uses the bigTruck flag from the last StartGame to pick between the parent object and the
		// vehicle's own object.
		if(bigTruck){
			Destroy(currentVehicle.transform.parent.gameObject);
		}
		else {
			Destroy(currentVehicle.gameObject);
		}
		
		// Clearing the reference makes the next StartGame skip its removal step.
		currentVehicle = null;
	}
	
	
}
