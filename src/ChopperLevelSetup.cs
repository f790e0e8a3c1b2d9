using UnityEngine;

/*! \brief Chopper values of a level, read by VehicleManager.
 */
public class ChopperLevelSetup : MonoBehaviour
{
	public int parkingAreaType;
}
