using UnityEngine;

/*! \brief Personalized Behaviour class for Plane Camera use.
 */
public class PlaneCamera : MonoBehaviour 
{

	/// <summary>
	/// Distance, height and height ratio for the follow camera; units are world units.
	/// </summary>
	public float distance = 17.0f;
	public float height = 8.0f;
	public float heightRatio = 0.5f;
}
