using UnityEngine;

/// <summary>
/// 主要是为了当游戏没有使用服务器时，车同步并播发用的控制器
/// </summary>
public class CarBlueToothSyncHandler : MonoBehaviour
{

	NetworkView _networkView;
	public bool firstSet = false;

    public bool isMine;

	#region LagReduction
	internal struct State
	{
		internal double timestamp;
		internal Vector3 pos;
		internal Quaternion rot;
	}
	
	public double m_InterpolationBackTime = 0.2;
	public double m_ExtrapolationLimit = 0.5;
	
	/// <summary>
	/// Holds up to 20 received states, newest in slot 0; each new state shifts the rest one slot
	/// older.
	/// </summary>
	State[] m_BufferedState = new State[20];
	State[] temp_BufferedState = new State[20];

	public double serialize_Time;
	
	//内部游戏逻辑控制器
	BaseGameLogic baseGameLogic;

	/// <summary>
	/// Number of filled buffer slots, capped at the buffer length so unwritten slots are never
	/// read.
	/// </summary>
	int m_TimestampCount = 0;//同步时使用
	int serializeCount = 0;	// Debug purposes
	int updateCount = 0;	// Debug purposes

	double lastTimeStamp = 0;
	#endregion

    void Awake()
    {
		baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>() as BaseGameLogic;
		_networkView = GetComponent<NetworkView>();
    }

	// Use this for initialization
	void Start () 
	{

	}

    #region		多人store 游戏同步需要注掉的部分

	float serilizetime = 0;

	/// <summary>
	/// Adds a NetworkView with the given id, so the NetworkView fetched in Awake may be null when
	/// this component is attached before this call.
	/// </summary>
	public void InitHandler (NetworkViewID id) 
	{
		gameObject.AddComponent<NetworkView>();
		networkView.stateSynchronization = NetworkStateSynchronization.Unreliable;
		networkView.observed = this;
		networkView.viewID = id;
		baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>() as BaseGameLogic;
	}

	public void setisMine(bool bIsMine)
	{
		isMine = bIsMine;
	}

	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
        
		//如果当前流是写模式
		Vector3 syncPosition;
		Quaternion syncRotation;

		if (stream.isWriting)	
		{
			
			// Only the owning side writes its rigidbody state; the other side sends nothing.
			if (!isMine) 
			{
				return;
			}
			syncPosition = rigidbody.position;
			syncRotation = rigidbody.rotation;
			
			stream.Serialize(ref syncPosition);
			stream.Serialize(ref syncRotation);
		}
		else
		{
		
			// The owner ignores incoming states so its own physics is never overwritten.
			if(isMine)
			{
				return;
			}
		
			//Receive latest state information
			Vector3 syncPos = Vector3.zero;
			Quaternion syncRot = Quaternion.identity;
			
			stream.Serialize(ref syncPos);
			stream.Serialize(ref syncRot);

			//Shift the buffer sideways, deleting state 20
			if(m_TimestampCount > 0 && m_BufferedState[0].timestamp > info.timestamp)
				return;

			// Drops the oldest state in slot 19 to make room in slot 0.
			for (int i = m_BufferedState.Length - 1; i >= 1; i--)
			{
				m_BufferedState[i] = m_BufferedState[i - 1];
			}
			
			//Record current state in slot 0
			State state;
			state.timestamp = info.timestamp;
			state.pos = syncPos;
			state.rot = syncRot;
			m_BufferedState[0] = state;
			
			//Update used slot count, however never exceed the buffer size
			//Slots aren't actually freed so this just makes sure the buffer is
			//filled up and that uninitalized slots aren't used.
			m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
			
			//Check if states are in order, if it is inconsistent you could reshuffel or 
			//drop the states as a latency solution, or you could modify the exterpolation/
			//interpolation backtime accordingly to record more states
			
			for (int i = 0; i < m_TimestampCount - 1; i++)
			{
				if (m_BufferedState[i].timestamp < m_BufferedState[i + 1].timestamp)
				{
				}
			}
			
			// Debug purpose
			serializeCount++;
		}
	}
	
	/// <summary>
	/// Remote cars play back 0.2 s in the past, so normally two buffered states bracket the
	/// playback time and can be blended.
	/// </summary>
	void Update () 
	{
        
        // The owner's car is driven by local physics, not the buffer.
        if (isMine)
        {
            return;
        }
		double currentTime = Network.time;
		
		double interpolationTime = currentTime - m_InterpolationBackTime;
		
		//We have a window of interpolationBackTime where we basically play 
		//By having interpolationBackTime the average ping, you will usually use interpolation.
		//And only if no more data arrives we will use extrapolation

		// Use inter whereever possible
		temp_BufferedState = m_BufferedState;
		State lastState = temp_BufferedState[0];

		// Interpolates only while the newest state is still ahead of the playback time; otherwise
		// it extrapolates.
		if (lastState.timestamp > interpolationTime)
		{
			for (int i = 0; i < m_TimestampCount; i++)
			{
				//Find the state which matches the interpolation time (time+0.1) or use last state
				if (temp_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount - 1)
				{
					//The state one slot newer (<100ms) than the best playback state
					State rhs = temp_BufferedState[Mathf.Max(i - 1, 0)];
					//The best playback state (closest to 100 ms old (default time))
					State lhs = temp_BufferedState[i];
	
					//Use the time between the two slots to determine if interpolation is necessary
					double length = rhs.timestamp - lhs.timestamp;
					// Example: lhs at 1.00 s, rhs at 1.10 s, playback at 1.04 s gives t = 0.4.
					float t = 0.0F;
					// As the time difference gets closer to 100 ms t gets closer to 1 in 
					// which case rhs is only used
                   
					if (length > 0.0001) {
						// The length guard keeps equal or near-equal timestamps from dividing by
						// zero; t then stays 0 and lhs is used.
						t = (float)((interpolationTime - lhs.timestamp) / length);
					}
	
					//if t=0 => lhs is used directly
					rigidbody.position = Vector3.Lerp(rigidbody.position, Vector3.Lerp(lhs.pos, rhs.pos, t), 0.1f);
					rigidbody.rotation = Quaternion.Slerp(rigidbody.rotation, Quaternion.Slerp(lhs.rot, rhs.rot, t), 0.1f);
					
					return;
				}
			}
		}
		else 
		{ // Use ex
			// How far the playback time has run past the newest state; extrapolation stops once
			// this reaches m_ExtrapolationLimit.
			float extrapolationLength = (float)(interpolationTime - lastState.timestamp);
			// Don't extrapolation for more than 500 ms, you would need to do that carefully
			if (extrapolationLength < m_ExtrapolationLimit && m_TimestampCount > 0)
			{
				State latest = temp_BufferedState[0];
				// With only one state received, slot 1 is still default, so the length check below
				// decides whether t is used.
				State previous = temp_BufferedState[1];
				
				//Calculate the time from the latest to the second latest state
				double length = latest.timestamp - previous.timestamp;
				float t = 0.0F;

				if (length > 0.0001) 
				{
					// t goes above 1 here, so Lerp clamps it and the car holds at the latest state
					// instead of moving past it.
					t = (float)((interpolationTime - previous.timestamp) / length);
				}

                rigidbody.position = Vector3.Lerp(rigidbody.position, Vector3.Lerp(previous.pos, latest.pos, t), 0.1f);
				rigidbody.rotation = Quaternion.Slerp(rigidbody.rotation, Quaternion.Slerp(previous.rot, latest.rot, t), 0.1f);
				
				lastTimeStamp = latest.timestamp;//Record last Timestamp
			}
		}
	}
	#endregion
}
