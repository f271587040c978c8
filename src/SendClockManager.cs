/*
 * Shows a countdown clock and replays its rotation tween once per second until a close timestamp
 * passes. StartSendClockAnimation is a coroutine that activates the object and writes the
 * remaining hours and minutes into the two labels. When under six minutes remain, it turns the
 * labels red and starts a looping alpha blink, which the blinked flag limits to one setup. Every
 * helper works out the current time as Common.Util.GetCurTime() plus Common.Util.timeGap, so
 * closeTime must be on that same seconds scale.
 */
using UnityEngine;
using System;
using System.Collections;


public class SendClockManager : MonoBehaviour {

    public UILabel labelHour;
    public UILabel labelMinute;

    /// <summary>
    /// Set after the blink tweens are added so later ticks do not set them up again; nothing here
    /// resets it to false.
    /// </summary>
    bool blinked = false;

    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void BlinkRemainTime()
    {
        if (labelHour != null)
        {
            labelHour.color = Color.red;

            TweenAlpha tween = NGUITools.AddMissingComponent<TweenAlpha>(labelHour.gameObject);
            tween.duration = 1f;
            tween.from = 0f;
            tween.to = 1f;
            tween.style = UITweener.Style.Loop;
            tween.method = UITweener.Method.BounceOut;
            // The curve sits at 1 up to 0.3 and then jumps to 0, so the alpha switches hard
            // between full and hidden instead of fading smoothly.
            tween.animationCurve = new AnimationCurve
            (
                new Keyframe(0f, 1f, 0f, 0f),
                new Keyframe(0.3f, 1f, 0f, 0f),
                new Keyframe(0.3f, 0f, 0f, 0f),
                new Keyframe(1f, 0f, 0f, 0f)
             );
            tween.PlayForward();
        }


        if (labelMinute != null)
        {
            labelMinute.color = Color.red;

            TweenAlpha tween = NGUITools.AddMissingComponent<TweenAlpha>(labelMinute.gameObject);
            tween.duration = 1f;
            tween.from = 0f;
            tween.to = 1f;
            tween.style = UITweener.Style.Loop;
            tween.method = UITweener.Method.BounceOut;
            tween.animationCurve = new AnimationCurve
            (
                new Keyframe(0f, 1f, 0f, 0f),
                new Keyframe(0.3f, 1f, 0f, 0f),
                new Keyframe(0.3f, 0f, 0f, 0f),
                new Keyframe(1f, 0f, 0f, 0f)
             );
            tween.PlayForward();
        }


        blinked = true;
    }
    /// <summary>
    /// Each call is one tick; rather than looping, it starts a fresh copy of itself after a
    /// one-second wait and then ends.
    /// </summary>
    public IEnumerator StartSendClockAnimation(int closeTime)
    {
        gameObject.SetActive(true);
        gameObject.GetComponent<TweenRotation>().PlayForward();

        RemainTimeCount(closeTime);

        if (IsBlinkable(closeTime))
        {
            BlinkRemainTime();
        }

        yield return new WaitForSeconds(1);

        if (IsFinished(closeTime))
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Rewinds the rotation tween so the next tick's PlayForward plays it from the start
            // again.
            gameObject.GetComponent<TweenRotation>().ResetToBeginning();

            StartCoroutine(StartSendClockAnimation(closeTime));
        }
    }

    void RemainTimeCount(int closeTime)
    {
        int nowTimeStamp = (int)Common.Util.GetCurTime() + (int)Common.Util.timeGap;
        // For example, 3900 seconds left gives a span that prints as "1h" and "5m".
        TimeSpan span = TimeSpan.FromSeconds(closeTime - nowTimeStamp);
        
        // The cast of TotalHours truncates and folds days into hours, so 90000 seconds prints
        // "25h" rather than "1h".
        labelHour.text = (int)span.TotalHours + "h";
        labelMinute.text = span.Minutes + "m";

    }

    bool IsBlinkable(int closeTime)
    {
        int nowTimeStamp = (int)Common.Util.GetCurTime() + (int)Common.Util.timeGap;
        TimeSpan span = TimeSpan.FromSeconds(closeTime - nowTimeStamp);
        
        // A negative span, after the close time, also counts as under six minutes, so blinking can
        // still start that late.
        if ( span.TotalMinutes < 6 && !blinked ) 
        {
            return true;
        }

        return false;
    }

    bool IsFinished(int closeTime)
    {
        int nowTimeStamp = (int)Common.Util.GetCurTime() + (int)Common.Util.timeGap;

        // The comparison is strict, so when now equals closeTime one more tick runs before the
        // object is hidden.
        if ( nowTimeStamp > closeTime )
        {
            return true;
        }

        return false;
    }
}
