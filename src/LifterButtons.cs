/*
 * Maps presses of an up or down button to the current vehicle's lifter direction. A press sets 1
 * or -1, and a release sets 0, so the lifter stops.
 */
using UnityEngine;

public class LifterButtons : MonoBehaviour 
{
	public enum LifterButtonTypes
	{
		up,
		down
	}
	public LifterButtonTypes type;

	private void OnPress(bool pressed)
	{
		if(pressed)
		{
			switch(type)
			{
			case LifterButtonTypes.up:
				SingletonBehaviour<VehicleManager>.instance.currentVehicle.GetComponent<CarControl>().lifter.direction = 1;
				break;
				
			case LifterButtonTypes.down:
				SingletonBehaviour<VehicleManager>.instance.currentVehicle.GetComponent<CarControl>().lifter.direction = -1;
				break;
			}
		}
		else
		{
			// Release stops the lifter whichever button type this is.
			SingletonBehaviour<VehicleManager>.instance.currentVehicle.GetComponent<CarControl>().lifter.direction = 0;
		}
		
	}
}
