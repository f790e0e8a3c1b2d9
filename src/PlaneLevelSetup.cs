using UnityEngine;

/*! \brief Plane values of a level, read by VehicleManager.
 */
public class PlaneLevelSetup : MonoBehaviour
{
	public float fuelTime = 60.0f;
	public float planeStarThrotle = 0.5f;
	public int parkingAreaType;
}
