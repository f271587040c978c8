using System;
using UnityEngine;

/// <summary>
/// Small helpers of the race: steering angles and the race and recording clocks.
/// </summary>
public static class Utils
{
	/// <summary>
	/// Degrees, seen from above, from <paramref name="nose"/> (the way a car points: its local x in
	/// the race's car rig) to <paramref name="direction"/>: 0 straight ahead, positive to the right
	/// (a turn that raises the yaw), negative to the left, up to ±180 behind.
	/// </summary>
	public static float GetSignedXZAngle(Vector3 direction, Vector3 nose)
	{
		float side = nose.z * direction.x - nose.x * direction.z;
		float ahead = nose.x * direction.x + nose.z * direction.z;
		return (float)Math.Atan2(side, ahead) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Race clock: 75.456 s gives "01:15:45" (minutes, seconds, hundredths).
	/// </summary>
	public static string ReturnTimeFloatAsFormattedString(float time)
	{
		int hundredths = Mathf.FloorToInt(time * 100);
		return string.Format("{0:00}:{1:00}:{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}

	/// <summary>
	/// Recording clock: 75.4 s gives "01:15".
	/// </summary>
	public static string ReturnRecTimeFloatAsFormattedString(float time)
	{
		int seconds = Mathf.FloorToInt(time);
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}
}
