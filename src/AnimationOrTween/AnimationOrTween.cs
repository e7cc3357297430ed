using UnityEngine;

namespace AnimationOrTween
{
	//================================================================================================================

	/// <summary>
	/// Trigger condition.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Numbers are set explicitly and may be stored in serialized components. Keep existing
		/// values unchanged.
		/// </summary>
		OnClick				= 0,
		OnHover				= 1,
		OnPress				= 2,
		OnHoverTrue			= 3,
		OnHoverFalse		= 4,
		OnPressTrue			= 5,
		OnPressFalse		= 6,
		OnActivate			= 7,
		OnActivateTrue		= 8,
		OnActivateFalse		= 9,
		/// <summary>
		/// New triggers should take the next unused number rather than shifting existing ones.
		/// </summary>
		OnDoubleClick		= 10,
		OnSelect			= 11,
		OnSelectTrue		= 12,
		OnSelectFalse		= 13,
	}

	/// <summary>
	/// Direction we should play the animation in.
	/// </summary>

	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

	/// <summary>
	/// What to do if the target game object is disabled?
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Abort playback if the object is disabled.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable the game object before proceeding.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Continue playing the animation / tween even if the object is disabled.
		/// </summary>

		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// What to do with the target game object when the animation / tween finishes?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Do not disable the object.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the object if the animation is playing in reverse, and it finished.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Disable the object if the animation is playing forward, and it finished.
		/// </summary>

		DisableAfterForward = 1,
	}
}
