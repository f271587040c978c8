/*
 * Sets up a headlight from global settings, or destroys it when real headlights are off. Start
 * then gives any car whose object three levels up is not named "Car0" a shorter, shadowless light.
 * "Car0" gets hard shadows at quality 1, soft shadows at quality 2, and none otherwise.
 */
using UnityEngine;

public class HeadLightHandlerPC : MonoBehaviour 
{
	public bool brakeLight;
	
	void Awake()
	{
		if(!GameSettings.instance.realHeadlights)
		{
			Destroy (gameObject);
		}
		else
		{
			light.shadows = LightShadows.None;
			light.intensity = GameSettings.instance.globalHeadlightIntensity;
			light.range = GameSettings.instance.globalHeadlightRange;
			light.spotAngle = GameSettings.instance.globalHeadlightWidth;
		}
	}

    void Start()
    {
        if (transform.parent.parent.parent.name != "Car0")	//ie: not the local player
        {
			light.shadows = LightShadows.None;
            light.range *= GameSettings.instance.globalHeadlightNonPlayerRange;
        }
        else
        {
            if (GameSettings.instance.headlightShadowQuality == 1) //if hardware specs can take headlight shadows
            {
                light.shadows = LightShadows.Hard;
            }
            else if (GameSettings.instance.headlightShadowQuality == 2)
            {
                light.shadows = LightShadows.Soft;
            }
        }
    }
}
