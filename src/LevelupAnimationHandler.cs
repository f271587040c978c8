/*
 * Wraps an Animator flag and three particle systems for the level-up effect. Play and Stop toggle
 * the isPlay bool, and Stop then raises onStopAnimation for any listener. The other methods play
 * the particles or sound clips when called.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// レベルアップアニメーションを管理するクラス
/// </summary>
public class LevelupAnimationHandler : MonoBehaviour {

	public delegate void OnStopAnimation();

	public Animator thisAnimator;

	public ParticleSystem psRed;

	public ParticleSystem psGreen;

	public ParticleSystem psBlue;
	
	/// <summary>
	/// Animation終了時に発生させるイベント
	/// </summary>
	public event OnStopAnimation onStopAnimation;

	void Start() {
		
	}
	
	void Update() {
	
	}
	
	public void Play()
	{
		thisAnimator.SetBool("isPlay", true);
	}
	
	/// <summary>
	/// Same as Play but after a 1 s delay, so it must be run through StartCoroutine.
	/// </summary>
	IEnumerator Play2()
	{
		yield return new WaitForSeconds(1.0f);
		thisAnimator.SetBool("isPlay", true);
	}
	
	public void Stop()
	{
		thisAnimator.SetBool("isPlay", false);
		if( onStopAnimation != null ){
			onStopAnimation();

		}
	}
	
	public void PlayParticles()
	{
		psRed.Play();
		psGreen.Play();
		psBlue.Play();
	}

	public void PlayParticleSound()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.STAR_DUST);
	}

	public void PlayGasolineSound()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.LEVEL_UP_POPUP_GASOLINE);
	}

}
