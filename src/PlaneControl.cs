/*
 * A vehicle with fuel time and a throttle set at start.
 */
using UnityEngine;

public class PlaneControl : BaseVehicle
{
	public float fuelTime;
	[HideInInspector]
	public float throttle;

	public void SetStartThrotle(float startThrottle)
	{
		throttle = startThrottle;
	}
}
