using UnityEngine;

/*! \brief Camera values for a car, copied onto the follow camera by VehicleManager.
 */
public class CarCameras : MonoBehaviour
{
	public float viewDistance = 10.0f;
	public float viewHeight = 5.0f;
	public float targetHeightRatio = 0.5f;
	public float topCameraOffset = 0.0f;
}
