/*
 * Starts or stops the rank-change animation by setting the Animator's "isPlay" bool to true or
 * false.
 */
using UnityEngine;

public class RankChangeAnimationHandler : MonoBehaviour {

    public Animator thisAnimator;

    void Start () {}
    
    void Update () {}

    public void Play()
    {
        thisAnimator.SetBool("isPlay", true);
    }

    public void Stop()
    {
        thisAnimator.SetBool("isPlay", false);
    }
}
