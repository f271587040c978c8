/*
 * Base controller component holding the steering, accelerator, brake and nitro outputs; it caches
 * the car's CarBaseLogic in Awake and gives empty respawn hooks that subclasses override.
 */
using UnityEngine;

public class CarControllerLogic : MonoBehaviour {

	public CarBaseLogic carBaseLogic;
	
	//CarControllerLogic
	//Controller variables, nothing in the interface requires these
	public float outputSteering;
	public float outputAccelerator;
	
	public float outputBreak;
	
	public bool UI_controls_Nitro_down = false;
	public bool NitroKeydown=false;
	
	public bool UI_controls_Break_down = false;

    void Awake() {
		carBaseLogic = gameObject.GetComponent<CarBaseLogic>();
    }

    public virtual void SetRespawnNavPoint()
    {
    }

    public virtual void Respawned()
    {
    }

}
