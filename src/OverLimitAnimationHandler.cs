using UnityEngine;

/// <summary>
/// Receives the over-limit animation events.
/// </summary>
public class OverLimitAnimationHandler : MonoBehaviour {

	public ParticleSystem overLimitParticle;
	public Animator thisAnimation;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// 애니매이션 황성화 파티클
	public void PlayOverLimitParticle(){
		overLimitParticle.Play ();
	}

	// 애니매이션 종료
	public void StopAnimation(){
		// Clearing "isPlay" lets the animator controller leave the playing state.
		thisAnimation.SetBool ("isPlay", false);
	}
}
