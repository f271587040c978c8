/*
 * Per-prefab car settings set on the component: a display name, an engine sound choice, and
 * positions for beams, steering pivots and rear wheels.
 */
using UnityEngine;

public class CarPrefabData : MonoBehaviour {
	public string carName;
	public CarPrefabEnum.EngineSound engineSound;
	
	public Vector3 beamLeft;
	public Vector3 beamRight;
	
	public Vector3 steerPivotLeft;
	public Vector3 steerPivotRight;
	
	public Vector3 wheelReerLeft;
	public Vector3 wheelReerRight;
}
