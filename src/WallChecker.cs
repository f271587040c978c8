using UnityEngine;
using System.Collections;

/// <summary>
/// Cars bug fixed by Team9 - This fix casts a ray infront of car, if it hits a wall, the car will steer to the oppisite side of the wall
/// This script should be on the cars root, there are multiple references that will need adjusting to use as real asset. 
/// </summary>
public class WallChecker : MonoBehaviour {

	private CarControllerAI refCarControllerAI;
	
	private Transform thisCarTrans;
	private RaycastHit leftHit, rightHit, forwardHit;
	
	// Wall layer check
	private int wallLayerMask = 1 << LayerMask.NameToLayer("Walls"), obstacleMask = 1 << LayerMask.NameToLayer("Obstacles");
	
	/// <summary>
	/// Must run before the coroutine samples walls, otherwise thisCarTrans stays null and every
	/// pass is skipped.
	/// </summary>
	public void Init(CarControllerAI aiController){
		refCarControllerAI = aiController;
		thisCarTrans = transform;
	}
	
	void Start () {
		if (GameManager.isAutoDrive)
			StartCoroutine(CheckWall());
	} // Only start the check if autodriving
		
	void Update () {}
	
	private IEnumerator CheckWall() {
		while(true) {
			if (thisCarTrans != null) {
				// The car's up axis serves as its left/right direction and right as forward: two
				// rays per side at different angles plus one ahead, all 10 units long.
				bool leftHitOne = Physics.Raycast(thisCarTrans.position, Vector3.Normalize(thisCarTrans.up * -1 + thisCarTrans.right), out leftHit, 10, wallLayerMask | obstacleMask);
				bool leftHitTwo=Physics.Raycast(thisCarTrans.position, Vector3.Normalize(thisCarTrans.up * -1 + thisCarTrans.right * 3), out leftHit, 10, wallLayerMask | obstacleMask);
				bool rightHitOne = Physics.Raycast(thisCarTrans.position, Vector3.Normalize(thisCarTrans.up + thisCarTrans.right), out rightHit, 10, wallLayerMask | obstacleMask);
				bool rightHitTwo=Physics.Raycast(thisCarTrans.position, Vector3.Normalize(thisCarTrans.up + thisCarTrans.right * 3), out rightHit, 10, wallLayerMask | obstacleMask);
				bool forwardHitThree = Physics.Raycast(thisCarTrans.position, Vector3.Normalize(thisCarTrans.right), out forwardHit, 10, wallLayerMask | obstacleMask);
				// Steers away only when the wall ahead and exactly one side hit; a wall on both
				// sides is left to the path.
				if (leftHitOne && forwardHitThree && !rightHitOne) {
					StartCoroutine(UpdateSteering(45));
				}
				else if (!leftHitOne && forwardHitThree && rightHitOne) {
					StartCoroutine(UpdateSteering(-45));
				}					
				else if(!(leftHitOne && forwardHitThree && rightHitOne)){					
					// With no wall ahead, both rays on one side must hit and neither on the other
					// before steering.
					if(leftHitOne&&leftHitTwo&&!rightHitOne&&!rightHitTwo)
					{
						StartCoroutine(UpdateSteering(45));
					}
					else if(!leftHitOne&&!leftHitTwo&&rightHitOne&&rightHitTwo)
					{
						StartCoroutine(UpdateSteering(-45));
					}
				}
			
				leftHitOne = false;
				leftHitTwo=false;
				rightHitOne = false;
				rightHitTwo=false;
				forwardHitThree = false;
			}
			
			yield return new WaitForSeconds(0.01f);
		}
	}

	private IEnumerator UpdateSteering(float value){
		// Sets a 45 degree bias; 300 is the decay rate per second, so it fades out in about 0.15
		// s.
		refCarControllerAI.SetSteeringModifier(value, 300);
		yield return new WaitForSeconds(0.1f);
	}
}
