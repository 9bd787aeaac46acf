namespace AnimationOrTween
{
	/// <summary>
	/// Direction that tweens can take.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signed so that the direction can be flipped by negating it.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
