/*
 * Counts down to a close time, showing hours, minutes and, when labelSec is assigned, seconds.
 * Either start coroutine stores the close time, shows the object, plays its TweenRotation and
 * schedules UpdateExpireTime once a second. The coroutine body runs only when it is iterated, for
 * example by StartCoroutine. Below five minutes the labels turn red or blink, and at zero
 * CloseTimeObject stops the schedule, raises closeTimeEvent, resets the labels and hides the
 * object.
 */
using UnityEngine;
using System.Collections;

public class RemainTimeClockManager : MonoBehaviour {

	#region Declare Variables
	public UILabel labelHour;
	public UILabel labelMinute;
	public UILabel labelSec;
	public UILabel colone1;
	public UILabel colone2;

	/// <summary>
	/// True while the blink tweens are running, so UpdateExpireTime sets them up once instead of
	/// every second.
	/// </summary>
	private bool blinked = false;
	private long closeTime;
	private bool isOnlyRed;
	public delegate void CloseTimeEvent();
	public event CloseTimeEvent closeTimeEvent;
	#endregion

	#region Declare Functions
	void Start () {
	}
	void Update () {}

	void ChangeLabelRed() {
		if( labelHour != null ){
			labelHour.color = Color.red;
		}

		if( labelMinute != null ){
			labelMinute.color = Color.red;
		}

		if( labelSec != null ){
			labelSec.color = Color.red;
		}
		if( colone1 != null ){
			colone1.color = Color.red;
		}
		
		if( colone2 != null ){
			colone2.color = Color.red;
		}
	}

	void BlinkRemainTime() {
		if( labelHour != null ){
			labelHour.color = Color.red;
			TweenAlpha tween = NGUITools.AddMissingComponent<TweenAlpha>(labelHour.gameObject);
			tween.enabled = true;
			tween.duration = 1f;
			tween.from = 0f;
			tween.to = 1f;
			tween.style = UITweener.Style.Loop;
			tween.method = UITweener.Method.BounceOut;
			// The keyframes form a step: 1 until 0.3, then 0. Each one-second loop therefore
			// switches the label between fully visible and hidden rather than fading.
			tween.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f),
			                                          new Keyframe(0.3f, 1f, 0f, 0f),
			                                          new Keyframe(0.3f, 0f, 0f, 0f),
			                                          new Keyframe(1f, 0f, 0f, 0f));
			tween.PlayForward();
		}

		if( labelMinute != null ){
			labelMinute.color = Color.red;
			TweenAlpha tween = NGUITools.AddMissingComponent<TweenAlpha>(labelMinute.gameObject);
			tween.enabled = true;
			tween.duration = 1f;
			tween.from = 0f;
			tween.to = 1f;
			tween.style = UITweener.Style.Loop;
			tween.method = UITweener.Method.BounceOut;
			tween.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f),
			                                          new Keyframe(0.3f, 1f, 0f, 0f),
			                                          new Keyframe(0.3f, 0f, 0f, 0f),
			                                          new Keyframe(1f, 0f, 0f, 0f));
			tween.PlayForward();
		}
		
		if( labelSec != null ){
			labelSec.color = Color.red;
			TweenAlpha tween = NGUITools.AddMissingComponent<TweenAlpha>(labelSec.gameObject);
			tween.enabled = true;
			tween.duration = 1f;
			tween.from = 0f;
			tween.to = 1f;
			tween.style = UITweener.Style.Loop;
			tween.method = UITweener.Method.BounceOut;
			tween.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f),
			                                          new Keyframe(0.3f, 1f, 0f, 0f),
			                                          new Keyframe(0.3f, 0f, 0f, 0f),
			                                          new Keyframe(1f, 0f, 0f, 0f));
			tween.PlayForward();
		}
		blinked = true;
	}

	void StopBlinkAnimation() {

		if( labelHour != null ){
			labelHour.color = Color.white;
			TweenAlpha tween = labelHour.gameObject.GetComponent<TweenAlpha>();
			if(tween != null){
				// Rewinds the tween and forces alpha back to 1 so the label is not left hidden
				// mid-blink.
				tween.ResetToBeginning();			
				tween.enabled = false;
				labelHour.alpha = 1f;
			}
		}
		
		if( labelMinute != null ){
			labelMinute.color = Color.white;
			TweenAlpha tween = labelMinute.gameObject.GetComponent<TweenAlpha>();
			if(tween != null){
				tween.ResetToBeginning();
				labelMinute.alpha = 1f;
				tween.enabled = false;
			}
		}
		
		if( labelSec != null ){
			labelSec.color = Color.white;
			TweenAlpha tween = labelSec.gameObject.GetComponent<TweenAlpha>();
			if(tween != null){
				tween.ResetToBeginning();
				labelSec.alpha = 1f;
				tween.enabled = false;
			}
		}

		// Cleared so a later countdown can blink again.
		blinked = false;
	}

	public IEnumerator StartCloseClockAnimation(long time, bool onlyRed = false)
	{
		this.isOnlyRed = onlyRed;
		this.closeTime = time;
		this.gameObject.SetActive (true);
		gameObject.GetComponent<TweenRotation> ().PlayForward();
		InvokeRepeating("UpdateExpireTime",0.00001f,1f);
		yield return new WaitForSeconds (0.01f);
	}

	public IEnumerator StartRemainClockAnimation(int msTime , bool onlyRed = false)
	{
		this.isOnlyRed = onlyRed;
		// Converts milliseconds remaining into the absolute close time that UpdateExpireTime
		// compares against.
		this.closeTime = Common.Util.GetCloseTimeFromRemainTime (msTime);
		this.gameObject.SetActive (true);
		gameObject.GetComponent<TweenRotation> ().PlayForward();
		InvokeRepeating("UpdateExpireTime",0.00001f,1f);
		yield return new WaitForSeconds (0.01f);
	}

	void UpdateExpireTime(){

		// Worked example: 3725 seconds gives h = 1, min = 62 - 60 = 2 and sec = 5. This shows as
		// 01 02 05, or as 1h 2m when labelSec is null.
		int seconds = Common.Util.GetCurTimeGapSeconds(this.closeTime);

		if(seconds>0) {
			int h = seconds/3600;
			int min = (seconds/60)-(h*60);
			int sec = seconds%60;

			if( labelSec != null ){
				
				labelHour.text =  string.Format("{0}",h.ToString("00"));
				labelMinute.text =  string.Format("{0}",min.ToString("00"));
				labelSec.text =  string.Format("{0}",sec.ToString("00"));
			}
			else{
				labelHour.text =  string.Format("{0}h",h.ToString());
				labelMinute.text =string.Format("{0}m",min.ToString());
			
			}

			// True only under 300 seconds. With onlyRed the labels are repainted every tick;
			// otherwise blinking starts once, guarded by blinked.
			if(h==0 && min<5) {
				if(isOnlyRed) {
					ChangeLabelRed();
				}
				else if(blinked==false) {
					BlinkRemainTime();
				}
			}
		}
		else
		{
			if (seconds <= 0)
				CloseTimeObject();
		}
	}

	public void CloseTimeObject() {

		// Cancelled first so no further tick runs while the object is being reset and hidden.
		CancelInvoke("UpdateExpireTime");

		// Listeners run before the labels are zeroed and the object is deactivated.
		if (closeTimeEvent != null)
			closeTimeEvent ();

		StopBlinkAnimation ();

		if( labelSec != null ){
			int h = 0;
			labelHour.text =  string.Format("{0}",h.ToString("00"));
			labelMinute.text =  string.Format("{0}",h.ToString("00"));
			labelSec.text =  string.Format("{0}",h.ToString("00"));
		}
		else{
			labelHour.text = "0h";
			labelMinute.text = "0m";
		}

		gameObject.SetActive (false);
		// Rotation is rewound after deactivation so the next start plays it from the beginning.
		gameObject.GetComponent<TweenRotation> ().ResetToBeginning ();
	}
	#endregion
}
