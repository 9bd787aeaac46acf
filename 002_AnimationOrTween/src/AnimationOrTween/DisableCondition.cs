namespace AnimationOrTween
{
	/// <summary>
	/// What should happen to the collider if the animation finished playing in the opposite direction.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches the Direction value it pairs with.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
