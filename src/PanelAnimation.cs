using UnityEngine;

/// <summary>
/// The direction a panel's content slides in from, read by GUIController.AnimatePanel.
/// </summary>
public class PanelAnimation : MonoBehaviour
{
	public enum AnimationDirections
	{
		right,
		left,
		top,
		down
	}

	public AnimationDirections animationDirection;
}
