using UnityEngine;

/// <summary>
/// The track's car look and crash setting, on the scene object "CarShader": Spawner puts the ambient
/// light and shininess on the car materials, and each CarBaseLogic takes the crash time (seconds a car
/// may stay upside down in the air before it is reset).
/// </summary>
public class CarShader : MonoBehaviour
{
	public float _MaximumCrashTime = 2.5f;
	public float _CustomAmbientLight;
	public float _Shininess;
}
