public interface StickDelegate
{
	void stickAnimationFlyPicked( Fly fly );							//signals the flyswatter is going to pick a fly, passing the fly beeing picked
	void stickAnimationEnded();											//signals the flyswatter animation is completed
	/// <summary>
	/// Fires midway through the break animation, before stickBreakAnimationEnded.
	/// </summary>
	void stickBreakAnimationReachedCenter();
	void stickBreakAnimationEnded();
}
