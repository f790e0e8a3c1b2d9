using UnityEngine;

/*! \brief Camera values for a chopper, copied onto the follow camera by VehicleManager.
 */
public class ChopperCamera : MonoBehaviour
{
	public float distance = 12.0f;
	public float height = 6.0f;
	public float heightRatio = 0.5f;
	public float topCameraOffset = 0.0f;
}
