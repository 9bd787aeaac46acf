namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the animation if the object is disabled, but the animation should be played.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is the first member, so it takes the value zero.
		/// </summary>
		DoNothing,
		EnableThenPlay,
	}
}
