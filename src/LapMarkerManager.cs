using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The track's lap markers (the triggers that count laps): the children of this object, in the forward
/// driving order round the lap, the first one on the finish line. Each marker is a gate, the box of its
/// BoxCollider. The markers are handed to the race (RaceData.lapMarkerTransforms; on a reverse track
/// numbered the other way round, the finish line staying 0), and a car that drives into a gate has its
/// CarLapCounterHandler (on the car's "LogicCollider") told that marker's number.
/// </summary>
public class LapMarkerManager : MonoBehaviour
{
	private Transform[] markers;
	private Dictionary<CarLapCounterHandler, int> gateOfCar = new Dictionary<CarLapCounterHandler, int>();

	void Awake()
	{
		int count = transform.childCount;
		markers = new Transform[count];
		for (int i = 0; i < count; i++)
			markers[i] = transform.GetChild(RaceManager.instance.raceData.isReverseTrack ? (count - i) % count : i);
		RaceManager.instance.raceData.lapMarkerTransforms = markers;
	}

	// A car counts once as it drives into a gate, not again while it stays inside.
	void FixedUpdate()
	{
		foreach (CarLapCounterHandler car in FindObjectsOfType(typeof(CarLapCounterHandler)))
		{
			int gate = System.Array.FindIndex(markers, marker => InGate(marker, car.transform.position));
			int lastGate;
			if (gate >= 0 && (!gateOfCar.TryGetValue(car, out lastGate) || lastGate != gate))
				car.hitTrigger(gate);
			gateOfCar[car] = gate;
		}
	}

	static bool InGate(Transform marker, Vector3 position)
	{
		Vector3 local = marker.InverseTransformPoint(position);
		Vector3 size = marker.GetComponent<BoxCollider>().size;
		return Mathf.Abs(local.x) * 2f <= size.x && Mathf.Abs(local.y) * 2f <= size.y && Mathf.Abs(local.z) * 2f <= size.z;
	}
}
