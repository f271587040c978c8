using UnityEngine;
using WrtSoundEffect;

/// <summary>
/// Receives animation events that play sounds and particles during car-buy and car-make animations.
/// </summary>
public class MakeCarAnimationHandler : MonoBehaviour {

	public Animator thisAnimator;
	public ParticleSystem particle;

	public delegate void ChangeAnimationCard();
	public event ChangeAnimationCard changeAnimationCard;

	public delegate void StopAnimation();
	public event StopAnimation stopAnimation;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// 열릴때 Sound 재생
	/// </summary>
	public void PlayOpenPanel(){
		UISoundEffectPlayer.PlayClip( EffectName.CAR_BUY_OPEN );
	}

	/// <summary>
	/// 닫힐때 Sound 재생
	/// </summary>
	public void PlayClosePanel(){
		UISoundEffectPlayer.PlayClip( EffectName.CAR_BUY_CLOSE );
	}

	/// <summary>
	/// 카드 변화
	/// </summary>
	public void ChangeCard(){
		// Subscribers are optional. With no subscribers, the card change does nothing.
		if( changeAnimationCard != null ){
			changeAnimationCard();
		}
	}

	/// <summary>
	/// 파티클 초기화
	/// </summary>
	public void InitParticle(){
		NGUITools.SetActive(particle.gameObject, false);
	}

	/// <summary>
	/// 파티클 재생
	/// </summary>
	public void ParticlePlay(){
		NGUITools.SetActive(particle.gameObject, true);
		particle.Play ();
	}

	/// <summary>
	/// 차량 조합 Sound 실행
	/// </summary>
	public void PlayMakeCar(){
		UISoundEffectPlayer.PlayClip( EffectName.CAR_MAKE );
	}

	/// <summary>
	/// 오버리밋 성공 효과 사운드
	/// </summary>
	public void PlayOverLimitComplete(){
		UISoundEffectPlayer.PlayClip( EffectName.LIMIT_BREAK_FINISH );
	}

	/// <summary>
	/// Shine 사운드 실행
	/// </summary>
	public void PlayShine(){
		UISoundEffectPlayer.PlayClip( EffectName.LIGHT_CONDENSE );
	}

	/// <summary>
	/// 차량구입 애니매이션 관련 사운드 종료
	/// </summary>
	public void SoundAllStop(){
		UISoundEffectPlayer.StopClip( EffectName.LIGHT_CONDENSE );
		UISoundEffectPlayer.StopClip( EffectName.CAR_BUY_OPEN );
		UISoundEffectPlayer.StopClip( EffectName.CAR_BUY_CLOSE );
		UISoundEffectPlayer.StopClip( EffectName.CAR_MAKE );
		UISoundEffectPlayer.StopClip( EffectName.LIMIT_BREAK_FINISH );
	}

	/// <summary>
	/// 애니매이션 중지
	/// </summary>
	public void OnStopAnimation(){
		thisAnimator.SetBool ("isPlay", false);
		SoundAllStop ();
		if( stopAnimation != null ){
			stopAnimation ();
		}		
	}
}
