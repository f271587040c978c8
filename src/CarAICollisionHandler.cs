/*
 * Steers this AI car away from other cars that overlap its trigger. For each entering collider,
 * its instance ID is stored and a coroutine loops while the trigger is occupied. Each pass
 * refreshes both cars' speeds and the offset between them, then runs ProcessCar, which may apply a
 * signed steering modifier to this car's own AI controller. Exiting removes the ID, which ends
 * that collider's loop, and when the count reaches zero all coroutines stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarAICollisionHandler : MonoBehaviour
{
    CarControllerAI refCarControllerAI;
    
    float steeringModStartAngle;
    float steeringModStopAngle;
    float steeringModifierScale;
    
    public int cntCollider = 0;
    
    public bool inTrigger;
    float preAngle = 0;
    public float steeringMod;
    
    public float angle = 0f;
    
    public float targetMaxSpeed;
    public float myMaxSpeed;
    
    float targetSpeed;
    public float mySpeed;
    
    List<int> targetIDs = null;

    public float debug_distance;
    public string debug_targetName;
    
    // Use this for initialization
    void Start()
    {
        steeringModStartAngle = 0f;
        steeringModStopAngle = 110f;
        steeringModifierScale = 40f;
    }
    
    public void Init(CarControllerAI aiController)
    {
        refCarControllerAI = aiController;
    }

    /// <summary>
    /// Does nothing until Init has supplied the controller.
    /// </summary>
    IEnumerator ProcessCar(CarAICollisionHandler carHandler, Vector3 distVec, float distance)
    {
        if (carHandler == null)
        {
            yield break;
        }
        
        if (carHandler.refCarControllerAI == null)
        {
            yield break;
        }
        // distVec points from this car toward the other, so this is the other car's angle from
        // this car's right axis, from 0 to 180.
        angle = Vector3.Angle(carHandler.transform.parent.right, distVec);

        Vector3 crossP = Vector3.Cross(distVec, transform.parent.right);
        float angleSign = 1f;
        // The cross product's vertical sign tells which side the other car is on and flips the
        // steering direction.
        if(crossP.y < 0f)
        {
            angleSign = -1f;
            preAngle = angle;
        }
        
        if (Mathf.Abs(angle) >= steeringModStartAngle && Mathf.Abs(angle) < steeringModStopAngle)
        {
            // Example: angle 30 at speed 10 gives |90-30| - 15 = 45. Angle 90 at speed 0 gives 0,
            // which is clamped up to 20.
            steeringMod = Mathf.Clamp(Mathf.Abs(90f - angle) - mySpeed*1.5f,20f, 90f);
           // Skips steering when this car is slow, or not at least 20% faster than the other car.
           if( mySpeed < 5f || mySpeed < targetSpeed * 1.2f)
            {
                debug_distance = 0;
                yield return new WaitForSeconds(0.1f);
            }

            else
            {
                carHandler.refCarControllerAI.SetSteeringModifier(steeringMod*angleSign, 300f);
            
                debug_distance = distance;
           
                yield return new WaitForSeconds(0.1f);
            }
           
        }
        else
        {
            debug_distance = 0;   
        }
    }
    
    IEnumerator OnTriggerEnter(Collider other)
    {
        // Counted before the early exits, so that every OnTriggerExit decrement has a matching
        // increment.
        cntCollider ++;
        Rigidbody targetRGDB = other.transform.parent.rigidbody;
        Rigidbody thisRGDB = transform.parent.rigidbody;
        if(targetRGDB == null || thisRGDB == null)
            yield break;

        if (other.transform.parent.CompareTag("GhostCar"))
            yield break;

        if (targetIDs == null)
            targetIDs = new List<int>();
        targetIDs.Add(other.GetInstanceID());


        inTrigger = true;
       
        

        while (inTrigger)
        {
            
            
            // OnTriggerExit removing this ID ends the loop for this collider only.
            if (!targetIDs.Contains(other.GetInstanceID()))
            {
                debug_distance = 0;
                yield break;
            }
            targetSpeed = targetRGDB.velocity.magnitude;
            mySpeed = thisRGDB.velocity.magnitude;
            targetMaxSpeed = other.transform.parent.gameObject.GetComponent<CarBaseLogic>().carMaxSpeedP3;
            myMaxSpeed = transform.parent.gameObject.GetComponent<CarBaseLogic>().carMaxSpeedP3;
            debug_targetName = other.transform.parent.name;
            Vector3 distVec = transform.parent.position - other.transform.parent.position;
           
            float distance = Vector3.Distance(transform.parent.position, other.transform.parent.position);

            yield return StartCoroutine(ProcessCar(this as CarAICollisionHandler, -distVec, distance));
            
        }
        

    }

    void OnTriggerExit(Collider other)
    {
        cntCollider--;
        if (targetIDs != null) targetIDs.Remove(other.GetInstanceID());
        if (cntCollider == 0)
        {
            inTrigger = false;
            debug_targetName = string.Empty;
            StopAllCoroutines();
        }
    }
}
