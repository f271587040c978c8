/*
 * Drives an AI car along a looping list of waypoints by writing the steering and accelerator
 * outputs inherited from CarControllerLogic. Start picks the slow or fast waypoint set for this
 * car, wires up WallChecker and CarAICollisionHandler, and starts the UpdateControl coroutine.
 * Every 0.02 seconds that coroutine advances the current and target nav points, decays the
 * temporary speed and steering modifiers toward zero, then steers at the target waypoint and sets
 * the throttle. Other components push short-lived nudges through SetSpeedModifier and
 * SetSteeringModifier and fire nitro through the nitro methods. The respawn hooks save and restore
 * the current nav point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Car controller AI
/// </summary>
public class CarControllerAI : CarControllerLogic 
{

	/// <summary>
	/// One position per nav point, filled in Start from either the slow or the fast waypoint set;
	/// every nav point index in this class indexes into it.
	/// </summary>
	private Vector3[] aiBiasedPath; //list of waypoints
	
    /// <summary>
    /// Filled only by GhostStateToAIPoint; OnDrawGizmos needs it non-null before it draws anything.
    /// </summary>
    private List<Vector3> aiPoints;
	private int totalNavPoints;

	// Vraiable used by UI
	public   float  stuckCounter;

	//**********************************USED BY GAMELOGIC TO FOR CLIENT PREDICTION************
	public float     currentSpeed;     // current speed of the car. in KM/H.
	/// <summary>
	/// Advanced by UpdateCurrentNavPoint; targetNavPoint is set to the index after it, wrapping to
	/// 0.
	/// </summary>
	public int       currentNavPoint = 1;    // current Nav Point Index, for srever predict
	public int       targetNavPoint  = 1;    // target Nav Point Index,  for srever predict
	//
	private int      respawnNavPoint;  // respawn navpoint

	//********************Debug Useing **************************************************
	public float debug_distToCurrentSqr; 
	public float debug_distToNextSqr;
	//**********************************************************************************
    private int uiConnection_NitroDown, uiConnection_LeftDown, uiConnection_RightDown;
    /// <summary>
    /// Ten-sample history of wheel angles for UpdateScreenControlUI, with the newest at index 0.
    /// </summary>
    private float[] uiConnection_WheelAngle = new float[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };

    private float steeringLock;
    private float steeringStep;
    
    private float controlWheelAngle;

    /// <summary>
    /// Added to 1.0 to form outputAccelerator, so -0.2 gives a throttle of 0.8; each control tick
    /// moves it back toward zero.
    /// </summary>
    public float speedModifier;
    /// <summary>
    /// Decay rate for speedModifier; DecayModifier receives it multiplied by 200.
    /// </summary>
    private float speedModifierTime = 0.5f;
    private float maxSpeedModifier;

    public Vector3 carDesiredDir;

    /// <summary>
    /// Degrees added to the steering angle before it is scaled; WallChecker sets it to plus or
    /// minus 45 with a decay rate of 300.
    /// </summary>
    public float steeringAngleModifier;
    public float maxSteeringAngleModifier;
    private float steeringModifierTime = 0.5f;
    private float prevSteering;

    private BaseGameLogic baseGameLogic;

    private bool endNitroFired;
    
    private float kSmoothingConstant = 0.7f;    // Should be between 0.0 and 1.0
    
    private GameUIHandler guh;
    
    /// <summary>
    /// Forced to 1.0 for car 0 in Start.
    /// </summary>
    private float _difficulty = 0.50f;    // Should be between 0.0 and 1.0, value passed in from GameSettings
    
    /// <summary>
    /// Period of the control loop, also used to scale the stuck thresholds in
    /// UpdateCurrentNavPoint.
    /// </summary>
    private float updateControlInterval = 0.02f;
    
    void Start() {
        carDesiredDir = new Vector3(0, 0, 1);
        baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();
        guh = GameObject.Find("Hud/HUD_UI").GetComponent<GameUIHandler>();
        // Random value in the range 40 to 70.
        steeringLock = (UnityEngine.Random.value * 30f + 40f);
        steeringStep = 1.0f;
        if (carBaseLogic.carId == 0)
            _difficulty = 1.0f;
        // Cars with a higher id start slower: with difficulty 0.5 and id 2 the value is -0.1 -
        // 0.05 - 0.05 = -0.2, a throttle of 0.8, though the control loop decays it toward zero.
        if (carBaseLogic.carId > 0)
            speedModifier = Mathf.Min(0.0f, (-0.05f * carBaseLogic.carId)-(1.0f-_difficulty) * 0.05f * carBaseLogic.carId - (1.0f - _difficulty) * 0.1f);

        // With difficulty 0.5 this is 0.15, which becomes a decay rate of 30 once multiplied by
        // 200.
        speedModifierTime = 0.05f + _difficulty * 0.2f;

		
        // PreBuilt of AINavPoints array (Initialize AINavPoints)
        totalNavPoints=AIManager.totalNavPoints; 
        
        // initialize the list of waypoints
        aiBiasedPath = new Vector3[totalNavPoints];
		int carId=gameObject.GetComponent<CarBaseLogic>().GetCarID();
        // On a reverse track each car follows the slow set, otherwise the fast set; when wrongWay
        // is 1, car 0 takes the opposite set from the other cars, matching the opposite spawn
        // points Spawner gives it.
        for (int i = 0; i < totalNavPoints; i++)
        {
        	//depending on whether or not reverse track is enabled , add above waypoints to list 
        	if(RaceManager.instance.raceData.isReverseTrack)
        	{
        		if(RaceManager.instance.raceData.wrongWay==1)
        		{
        			if(carId==0)
        				aiBiasedPath[i] = AIManager.slowWaypoints[i].position;                    
					else
						aiBiasedPath[i] = AIManager.fastWaypoints[i].position;
        		}
        		else
        		{
        			aiBiasedPath[i] = AIManager.slowWaypoints[i].position;
        		}
        	}
        	else
        	{
        		if(RaceManager.instance.raceData.wrongWay==1)
        		{
        			if(carId==0)
        				aiBiasedPath[i] = AIManager.fastWaypoints[i].position;
					else
						aiBiasedPath[i] = AIManager.slowWaypoints[i].position;
        			
        		}
        		else
        		{
        			aiBiasedPath[i] = AIManager.fastWaypoints[i].position;
        		}
        	}            
        }
  
        // Both helpers keep a reference to this controller, and they are initialised only after
        // aiBiasedPath is filled.
        gameObject.GetComponent<WallChecker>().Init(this);
        gameObject.GetComponentInChildren<CarAICollisionHandler>().Init(this);
		// Clears any coroutines running on this component so that a single control loop is left.
		StopAllCoroutines();
        StartCoroutine(UpdateControl());
    }

    /// <summary>
    /// Rebuilds aiPoints from the recorded ghost states, leaving it empty when there are none.
    /// </summary>
    private void GhostStateToAIPoint()
    {
        aiPoints = new List<Vector3>();
        if (baseGameLogic.ghostState == null)
            return;
        for (int i = 0; i < (baseGameLogic.ghostState).Count; i++)
        {
            // Keeps every fifteenth state starting at index 1 (indices 1, 16, 31 and so on),
            // offsetting each position by one unit along the rotation axis of the adjusted
            // quaternion.
            if (i % 15 == 1)
            {
                BaseGameLogic.State state = baseGameLogic.ghostState[i];
                float angle;
                Vector3 axis;

                Quaternion rotation = new Quaternion(state.rot.x, state.rot.y + 90f, state.rot.z, state.rot.w);
                rotation.ToAngleAxis(out angle, out axis);
                aiPoints.Add(state.pos + axis * 1.0f);
            }
        }

    }

    /// <summary>
    /// Draws the chosen waypoint path as green lines in the editor, but only once both aiPoints and
    /// aiBiasedPath exist.
    /// </summary>
    void OnDrawGizmos()
    {
        if (aiPoints == null || aiBiasedPath == null)
            return;
        for (int i = 0; i < aiBiasedPath.Length; i++)
        {
            if (i > 0)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawLine(aiBiasedPath[i - 1], aiBiasedPath[i]);
            }
        }
    }

    /// <summary>
    /// Linear scan for the waypoint closest to the car; ties keep the lower index, and zero nav
    /// points yields 0.
    /// </summary>
    public int FindNearestPath()
    {
        float closestDist = float.MaxValue;
        int closestNav  = 0;
        
        for (int i = 0; i < totalNavPoints; i++)
        {
            float dist = Vector3.Distance (aiBiasedPath[i],transform.position); 
            if (dist < closestDist)
            {
                closestDist = dist;
                closestNav = i;
            }
        }

        return closestNav;
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Sets the modifier and its decay rate; the control loop then moves it back to zero over time.
    /// </summary>
    public void SetSpeedModifier(float mod, float time)
    {
        this.maxSpeedModifier = mod;
        speedModifier = mod;
        speedModifierTime = time;
    }

    public void SetSteeringModifier(float mod, float time)
    {
        this.maxSteeringAngleModifier = mod;
        steeringAngleModifier = mod;
        steeringModifierTime = time;
    }
    
    /// <summary>
    /// needAiControl is decided once: true outside a Bluetooth race, and during one only for car 0
    /// in auto drive; when it is false the coroutine ends at once.
    /// </summary>
    private IEnumerator UpdateControl() {
    	bool needAiControl = !GameManager.isPlayBlueToothRace;	// used for race type 1 race
    	if (GameManager.isAutoDrive) {
			needAiControl = carBaseLogic.carId == 0 || !GameManager.isPlayBlueToothRace;			// used for race type 1
    	}
    	
    	while(needAiControl) {
    		while(!carBaseLogic.ready) {
				yield return new WaitForSeconds(updateControlInterval);
			}
    		
    		// Magnitude of the rigidbody velocity in world units per second.
    		currentSpeed = transform.rigidbody.velocity.magnitude;
    		// The current nav point is updated first because the target is derived from it.
    		UpdateCurrentNavPoint(currentSpeed);
    		UpdateTargetNavPoint(currentSpeed);
    		
    		// The modifiers decay before steering and throttle read them on this tick.
    		speedModifier = DecayModifier(speedModifier, maxSpeedModifier, speedModifierTime * 200);
            steeringAngleModifier = DecayModifier(steeringAngleModifier, maxSteeringAngleModifier, steeringModifierTime);
    		
    		UpdateSteering();
    		UpdateAccelerator();
    		
    		yield return new WaitForSeconds(updateControlInterval);
    	}
    }

    private void UpdateSteering () {
       
        // Aims at the target waypoint and moves outputSteering part of the way toward the turn
        // needed.
        carDesiredDir = Vector3.Normalize(aiBiasedPath[targetNavPoint] - transform.position);
        
		// Angle in the XZ plane between the desired direction and the car's right axis, which this
		// code treats as the car's heading.
		controlWheelAngle = Utils.GetSignedXZAngle(carDesiredDir, transform.right);
		controlWheelAngle = controlWheelAngle + steeringAngleModifier;
        
        // Maps degrees to a steering value in -1..1: 30 degrees gives 0.5, and anything beyond 60
        // saturates at 1.
        float magicFrictionNumber = Mathf.Clamp(controlWheelAngle / 60f, -1f, 1f);
        
		prevSteering = outputSteering;

        // The blend fraction is speed over carMaxSpeedP3, clamped to 0.25..0.70, so faster cars
        // turn more eagerly.
        steeringStep = Mathf.Clamp(currentSpeed / gameObject.GetComponent<CarBaseLogic>().carMaxSpeedP3, 0.25f, 0.70f);        //the lager the speed , the lager the steeringstep
        
		// Example: with outputSteering 0, a target of 0.5 and a step of 0.25, the new value is
		// 0.125.
		float newSteering = Mathf.Lerp(this.outputSteering, magicFrictionNumber, steeringStep);
		this.outputSteering = newSteering;
    }

    /// <summary>
    /// Fires nitro at the race start only when the start nitro rate is exactly 1.
    /// </summary>
    public void FireStartAiNitro(float modifier)
    {
        /* For Start Nitro */
        if (carBaseLogic.GetStartNitroRate() == 1)
        {
            carBaseLogic.FireAiNitro(modifier);
        }
    }

    /// <summary>
    /// Fires nitro with probability nitroChance when nitro is possible, the car is moving faster
    /// than 1 and the race allows AI nitro; once ConsumeAllNitro has fired, this never fires again.
    /// </summary>
    public void AddNitroModifier(float modifier, float nitroChance)
    {
        if (endNitroFired) return;

        bool shouldFire = false;

        if (carBaseLogic.nitroPossible && currentSpeed > 1 && UnityEngine.Random.value < nitroChance)
        {
            shouldFire = true;
        }
        if (!RaceManager.instance.raceData.allowAINitro) shouldFire = false;
        
        if (shouldFire) {
            carBaseLogic.FireAiNitro(modifier);
        }
    }

    // Consume all nitro when it is final lap
    public void ConsumeAllNitro()
    {
        if(carBaseLogic != null)
        {
            // for if player dead then do noting for GetComponent(CarBaseLogic)
            if (carBaseLogic.ready == false)   // return none
                return;
        }
        if (baseGameLogic != null)
        {
            // On the final lap the whole nitro volume is fired, and endNitroFired blocks any later
            // AddNitroModifier call.
            if (baseGameLogic.IsFinalLap(carBaseLogic.carId))
            {
                carBaseLogic.FireAiNitro(carBaseLogic.nitroVol._PlainValue);
                endNitroFired = true;
            }
        }
    }

    /// <summary>
    /// Moves the modifier toward zero by deltaTime times recipTime without overshooting; values
    /// within float.Epsilon of zero are left as they are. Example: 45 with recipTime 300 and
    /// deltaTime 0.02 drops by 6 per call and reaches 0 after eight calls.
    /// </summary>
    private float DecayModifier(float modifier, float maxModifier, float recipTime) {
        if (modifier < -1 * float.Epsilon) {
            modifier = modifier + Time.deltaTime * recipTime;
            if (modifier > 0) modifier = 0;
        } else if (modifier > float.Epsilon) {
            modifier = modifier - Time.deltaTime * recipTime;
            if (modifier < 0) modifier = 0;
        }
        return modifier;
    }
  
    private void UpdateAccelerator() {
    	this.outputAccelerator = 1.0f + speedModifier;    // Scripted Mult    
    }
    
    /// <summary>
    /// A car slower than 0.4 without a strong slowdown modifier builds up stuckCounter; past 0.6
    /// seconds it steps back one waypoint, and the counter reset to 0.4 means another 0.2 seconds
    /// must pass before the next step back.
    /// </summary>
    private void UpdateCurrentNavPoint(float currentSpeed) {
		// This code consided if this car is stuck
        if (currentSpeed <= 0.4f && speedModifier >= -0.1f) {
            stuckCounter = stuckCounter + UnityEngine.Time.deltaTime;
            
            if (stuckCounter > updateControlInterval * 30f) {    // NOTE: This is a magically tweaked value
                currentNavPoint--;
                // Stepping back past index 0 jumps to the nearest waypoint instead.
                if (currentNavPoint < 0) {
                    currentNavPoint = FindNearestPath();
                }
				stuckCounter = updateControlInterval * 20f;
            }
        } else if(currentSpeed > 0.4f){
            // Once the car moves again, the counter drains back to zero.
            stuckCounter -= UnityEngine.Time.deltaTime;
            if (stuckCounter <= 0)
                stuckCounter = 0;
        }
        
        // Need to wrap the end of list back to beginning, so calculate it manually
        int nextNavPoint = (currentNavPoint + 1) % totalNavPoints;
        float distToCurrentSqr = (transform.position - aiBiasedPath[currentNavPoint]).sqrMagnitude;
        float distToNextSqr = (transform.position - aiBiasedPath[nextNavPoint]).sqrMagnitude;
        
       	debug_distToCurrentSqr = distToCurrentSqr;
       	debug_distToNextSqr = distToNextSqr;
       	
        // Advances only when the next waypoint is closer than the current one and the car is not
        // counted as stuck.
        if (distToNextSqr < distToCurrentSqr && stuckCounter == 0) {
            currentNavPoint = nextNavPoint;
        }
    }
    
    /// <summary>
    /// Sets the target to the waypoint after the current one, wrapping past the end: with 50
    /// waypoints, a current of 49 targets 0.
    /// </summary>
    private void UpdateTargetNavPoint(float currentSpeed) {
    	int newNavPoint = currentNavPoint + 1;
    	
    	if (newNavPoint == currentNavPoint) {
    		newNavPoint = currentNavPoint + 1;
    	}
    	
    	if (newNavPoint >= totalNavPoints) {
    		newNavPoint -= totalNavPoints;
    	}
    	
    	targetNavPoint = newNavPoint;
    }
    
    
    /// <summary>
    /// Counts down the button timers and sets the nitro timer to 40 ticks when nitro fires. It
    /// averages the new angle with the nine stored ones to smooth the wheel angle.
    /// </summary>
    private void UpdateScreenControlUI(float controlWheelAngle, float steeringTorque, float accel, bool fireNitro) {
        if (uiConnection_NitroDown > 0) uiConnection_NitroDown--;
        if (uiConnection_LeftDown > 0) uiConnection_LeftDown--;
        if (uiConnection_RightDown > 0) uiConnection_RightDown--;
        if (fireNitro) {
            uiConnection_NitroDown = 40;
        }
        
        float uiAngle = controlWheelAngle;
        for (int i = 9; i > 0; i--) {
            uiConnection_WheelAngle[i] = uiConnection_WheelAngle[i - 1];
            uiAngle += uiConnection_WheelAngle[i];
        }
        uiConnection_WheelAngle[0] = controlWheelAngle;
        
        uiAngle = uiAngle * 0.1f;
    }
    
    private void SetRubberBanding(float multiplier) {}

    /// <summary>
    /// Saves the current nav point so that Respawned can restore it after a respawn.
    /// </summary>
    public override void SetRespawnNavPoint()
    {
            respawnNavPoint = currentNavPoint;
    }

    public override void Respawned()
    {
            currentNavPoint = respawnNavPoint;
    }
}
