/*
 * Relays animation events to subscribers: OnStopParticle and OnStopAnimation raise their events
 * only if handlers are attached, and OnStartAnimation does nothing.
 */
using UnityEngine;

public class GachaAnimationHandler : MonoBehaviour
{
	public delegate void StopAnimation();
	public delegate void StopParticle();
	
	public event StopAnimation stopAnimation;
	public event StopParticle stopParticle;
	
	public void OnStartAnimation()
	{
	}
	
	public void OnStopParticle()
	{
		if(stopParticle != null)
		{
			stopParticle();
		}
	}
	
	public void OnStopAnimation()
	{
		if(stopAnimation != null)
		{
			stopAnimation();
		}
	}
}
