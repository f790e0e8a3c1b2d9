/*
 * Caches this object's CarControl and can check whether any pallet in the parking area is
 * currently picked.
 */
using UnityEngine;
using System.Linq;

public class LifterPath : MonoBehaviour
{
	private CarControl controller;
	private NavMeshPath path;

	void Awake()
	{
		controller = GetComponent<CarControl>();
	}

	void Start ()
	{

	}

	private bool IsCrateLifted()
	{
		return (SingletonBehaviour<ParkingArea>.instance.palety.Any(i => i.imPicked == true));
	}


}
