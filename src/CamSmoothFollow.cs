/*
 * Each LateUpdate eases the camera toward a point distance behind and height above the target,
 * then aims it above the target. Behind means opposite the direction to vehicleFront when that is
 * set, else opposite the target's forward. Awake keeps the starting values so ResetToDefaults can
 * restore them after other code changes them.
 */
using UnityEngine;

/// <summary>
/// Follows the target from behind and above, looking at a point targetHeightRatio of height above
/// it, raised by topCameraOffset.
/// </summary>
public class CamSmoothFollow : MonoBehaviour
{
	public Transform target;
	public Transform vehicleFront;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float targetHeightRatio = 0.5f;
	public float topCameraOffset = 0.0f;
	public float smoothTime = 0.3f;

	private float defaultDistance, defaultHeight, defaultTargetHeightRatio, defaultTopCameraOffset;
	private Vector3 velocity;

	void Awake()
	{
		defaultDistance = distance;
		defaultHeight = height;
		defaultTargetHeightRatio = targetHeightRatio;
		defaultTopCameraOffset = topCameraOffset;
	}

	public void ResetToDefaults()
	{
		distance = defaultDistance;
		height = defaultHeight;
		targetHeightRatio = defaultTargetHeightRatio;
		topCameraOffset = defaultTopCameraOffset;
	}

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}

		Vector3 forward = vehicleFront != null ? (vehicleFront.position - target.position).normalized : target.forward;
		// For a target at the origin facing +z, with distance 10 and height 5, this gives (0, 5,
		// -10).
		Vector3 wanted = target.position - forward * distance + Vector3.up * height;
		transform.position = Vector3.SmoothDamp(transform.position, wanted, ref velocity, smoothTime);
		transform.LookAt(target.position + Vector3.up * (height * targetHeightRatio + topCameraOffset));
	}
}
