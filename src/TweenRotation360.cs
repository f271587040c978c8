using UnityEngine;

/// <summary>
/// Turns its object round and round about the z axis, one full turn a second, while it is enabled
/// (the spinning resend mark of an unsent timeline message).
/// </summary>
public class TweenRotation360 : MonoBehaviour
{
	const float degreesPerSecond = 360f;

	void Update()
	{
		transform.Rotate(new Vector3(0f, 0f, -degreesPerSecond * Time.deltaTime));
	}
}
