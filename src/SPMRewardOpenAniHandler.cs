using UnityEngine;

/// <summary>
/// Plays the opening of the special mission bonus reward box and tells the listeners when it has
/// played.
/// </summary>
public class SPMRewardOpenAniHandler : MonoBehaviour {

	public delegate void OnStopAnimation();

	public Animator thisAnimator;

	/// <summary>
	/// Raised once when the opening has played, then cleared, so each Play reaches the handlers
	/// added for it.
	/// </summary>
	public event OnStopAnimation onStopAnimation;

	public void Play()
	{
		ActiveAnimation aa = ActiveAnimation.Play(thisAnimator, "Clip_open", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		EventDelegate.Add(aa.onFinished, Stop, true);
	}

	public void Stop()
	{
		OnStopAnimation stop = onStopAnimation;
		onStopAnimation = null;
		if( stop != null ){
			stop();
		}
	}
}
