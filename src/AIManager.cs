using UnityEngine;

/// <summary>
/// The track's AI driving lines, read by CarControllerAI. The track scene holds this object with two
/// children holding the same number of waypoints: "FastWaypoints" in the forward driving order and
/// "SlowWaypoints" in the reverse order (reverse tracks, and cars started on the reverse grid).
/// </summary>
public class AIManager : MonoBehaviour
{
	public static int totalNavPoints;
	public static Transform[] fastWaypoints;
	public static Transform[] slowWaypoints;

	void Awake()
	{
		fastWaypoints = Waypoints("FastWaypoints");
		slowWaypoints = Waypoints("SlowWaypoints");
		totalNavPoints = fastWaypoints.Length;
	}

	Transform[] Waypoints(string line)
	{
		Transform parent = transform.Find(line);
		Transform[] points = new Transform[parent.childCount];
		for (int i = 0; i < points.Length; i++)
			points[i] = parent.GetChild(i);
		return points;
	}
}
