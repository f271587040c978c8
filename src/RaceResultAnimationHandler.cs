/*
 * Runs the race result animation. Play and Stop set the Animator's "isPlay" bool, and Stop then
 * raises onStopAnimation for its listeners. The other public methods play particle systems and UI
 * sound clips for success, failure and badge moments.
 */
using UnityEngine;

public class RaceResultAnimationHandler : MonoBehaviour {

    public Animator thisAnimator;

    public ParticleSystem psSuccessLeft;
    public ParticleSystem psSuccessRight;
    public ParticleSystem psFail;

    public delegate void PlayShakeAnimation();
    public event PlayShakeAnimation playShakeAnimation;

    public delegate void OnStopAnimation();
    public event OnStopAnimation onStopAnimation;
    
    void Start () {}
    
    void Update () {}

    public void Play()
    {
        thisAnimator.SetBool("isPlay", true);
    }

    public void Stop()
    {
        thisAnimator.SetBool("isPlay", false);

        if (onStopAnimation != null)
        {
            onStopAnimation();
        }
    }

    /// <summary>
    /// Raises playShakeAnimation and then clears every subscriber, so each subscription fires at
    /// most once and a listener must subscribe again to get another shake.
    /// </summary>
    public void PlayShake()
    {
        if (playShakeAnimation != null)
        {
            playShakeAnimation();
            playShakeAnimation = null;
        }
    }

    public void PlaySuccessParticle()
    {
        // Each side's particle burst is paired with its own champagne and star-dust clips, so each
        // clip plays twice.
        psSuccessLeft.Play();
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CHAMPAGNE);
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.STAR_DUST);
        psSuccessRight.Play();
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CHAMPAGNE);
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.STAR_DUST);
    }

    public void PlayFailParticle()
    {
        psFail.Play();
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CHAMPAGNE);
    }

    public void OnBadgeStrike()
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BADGE_STRIKE);
    }

    public void OnBadgeBroken()
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BADGE_BROKEN);
    }
}
