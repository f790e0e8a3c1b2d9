using UnityEngine;

public class CarControl : BaseVehicle
{
	/// <summary>
	/// The lifter of the forks, moved by the LifterButtons.
	/// </summary>
	public Lifter lifter;
}
