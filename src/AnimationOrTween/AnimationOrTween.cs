/*
 * Enumerations describing playback: which way to play, whether to disable the object after
 * finishing in a given direction, whether to enable it before playing, and which input event
 * triggers it. In Direction and DisableCondition, reverse is -1 and forward is 1.
 */
using UnityEngine;
using AnimationOrTween;

// Enums holding various animation mechanics

namespace AnimationOrTween
{
	/// <summary>
	/// Direction that an animation will play in.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Whether the animation should be disabled based on its direction on finished.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Condition for enabling an animation on finished.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Different supported event notification triggers.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// These members have no explicit values, so they number from zero in listed order;
		/// inserting one shifts every later value.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
