/*
 * Caps the speed of non-player cars entering this trigger, but only when the race's track
 * direction matches reverse.
 */
using UnityEngine;

public class AISlowDownHandler : MonoBehaviour
{
	
	public bool reverse;
	public float speedLimit;
	
	// Use this for initialization
	void Start ()
	{
	   if (RaceManager.instance.raceData.isReverseTrack != reverse)
	   {
	     enabled = false;
	     return;
	   }
	
	}
	
	
	void OnTriggerEnter(Collider obj)
	{
	   if(!enabled || obj.tag == "PlayerCar")
	     return;
	   // Assumes the collider is on a child of the car's CarBaseLogic object.
	   obj.transform.parent.GetComponent<CarBaseLogic>().SlowDownSpeed(speedLimit);
	}
	
}
