/*
 * Moves this object along local y at speed units per second while direction is 1 or -1, clamped
 * between minHeight and maxHeight. Any other direction leaves it still. Start places it at
 * minHeight.
 */
using UnityEngine;

public class Lifter : MonoBehaviour 
{
	public float maxHeight;
	public float minHeight;
	public int direction;
	private Vector3 position;
	public float speed = 3.0f;

	void Awake()
	{
		// Keeps the starting local x and z, since only y is rewritten afterwards.
		position = transform.localPosition;
	}

	void Start ()
	{
		position.y = minHeight;
		transform.localPosition = position;
	}

	void Update ()
	{
		if(direction == -1)
		{
			position.y = transform.localPosition.y - Time.deltaTime*speed;
			position.y = Mathf.Clamp(position.y, minHeight, maxHeight);
			transform.localPosition = position;
			
		}
		
		if(direction == 1)
		{			
			position.y = transform.localPosition.y + Time.deltaTime*speed;
			position.y = Mathf.Clamp(position.y, minHeight, maxHeight);
			transform.localPosition = position;
		}
		
	}


}
