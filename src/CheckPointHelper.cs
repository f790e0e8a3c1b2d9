/*
 * A component that holds one public on flag and is also marked to run in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CheckPointHelper : MonoBehaviour 
{
	public bool on = true;
}
