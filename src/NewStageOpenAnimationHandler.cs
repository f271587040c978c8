using UnityEngine;

/// <summary>
/// Plays the unlocking of a newly opened stage on the mission map. When the lock has broken it
/// asks the map to show the stage as open, then tells it the animation is over.
/// </summary>
public class NewStageOpenAnimationHandler : MonoBehaviour {

	public delegate void OnStopAnimation();
	public delegate void StageOpenSpriteChange();

	public Animator thisAnimator;

	/// <summary>
	/// Both events are raised once per Play, the sprite change first, and then cleared, because the
	/// map adds its handlers again for every stage it opens.
	/// </summary>
	public event OnStopAnimation onStopAnimation;
	public event StageOpenSpriteChange stageOpenSpriteChange;

	public void Play()
	{
		ActiveAnimation aa = ActiveAnimation.Play(thisAnimator, "Clip_open", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		EventDelegate.Add(aa.onFinished, Stop, true);
	}

	public void Stop()
	{
		StageOpenSpriteChange change = stageOpenSpriteChange;
		OnStopAnimation stop = onStopAnimation;
		stageOpenSpriteChange = null;
		onStopAnimation = null;
		if( change != null ){
			change();
		}
		if( stop != null ){
			stop();
		}
	}
}
