// Stand-in for the Unity Standard Assets image effect MotionBlur (a camera component). Nothing is
// drawn here, so it only holds its settings.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public Shader shader;
	public float blurAmount = 0.8f;
	public bool extraBlur;
}
