namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the Animation component is currently disabled.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing if the Animation is disabled.
		/// </summary>
		
		DoNothing,

		/// <summary>
		/// Enable the Animation component, play the animation, then disable it again.
		/// Note that doing so will also reset the pivot point.
		/// </summary>
		
		EnableThenPlay,

		/// <summary>
		/// Do not check the enabled state at all. Assume that it's enabled.
		/// </summary>
		
		IgnoreDisabledState,
	}

	/// <summary>
	/// Animation direction determines whether it's played forward or backwards.
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward carry -1 and +1, the same values DisableCondition uses for
		/// DisableAfterReverse and DisableAfterForward.
		/// </summary>
		Reverse = -1,
		/// <summary>
		/// Toggle is 0, matching DoNotDisable.
		/// </summary>
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Should the animation disable the game object after it finishes playing?
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Disable the game object after the PLAY_REVERSE direction completes playing the animation.
		/// </summary>
		
		DisableAfterReverse = -1,
		
		/// <summary>
		/// Never disable the game object.
		/// </summary>
		
		DoNotDisable = 0,
		
		/// <summary>
		/// Disable the game object after the PLAY_FORWARD direction completes playing the animation.
		/// </summary>
		
		DisableAfterForward = 1,
	}
}
