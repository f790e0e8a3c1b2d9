namespace AnimationOrTween
{
	/// <summary>
	/// Whether the tweening should happen in a forward or reverse direction, or whether it should be determined automatically.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle (0) means the direction is decided when the tween plays.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Whether the target game object should be disabled after the tweening has finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The values match Direction, so -1 pairs with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Whether the target game object should be enabled when the tweening begins.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
