using System;
using UnityEngine;

/// <summary>
/// Small helpers of the race: steering angles and the race and recording clocks.
/// </summary>
public static class Utils
{
	/// <summary>
	/// Degrees, seen from above, from the forward direction of a body whose right side is
	/// <paramref name="right"/> to <paramref name="direction"/>: 0 straight ahead, positive to the
	/// right, negative to the left, up to ±180 behind.
	/// </summary>
	public static float GetSignedXZAngle(Vector3 direction, Vector3 right)
	{
		float side = direction.x * right.x + direction.z * right.z;
		float ahead = direction.z * right.x - direction.x * right.z;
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
