/*
 * While a car is inside this trigger, the car's dust emitter is replaced by this one. On exit,
 * only dustEmitter is cleared; dustEmitterTransform keeps the last value it was given.
 */
using UnityEngine;

public class TerrainTransmitterCustomEmitter : MonoBehaviour {

    CarBaseLogic carBaseLogic = null;
    public ParticleEmitter emitter;

    void OnTriggerEnter(Collider other){
        carBaseLogic = other.transform.parent.GetComponent<CarBaseLogic>();
        carBaseLogic.dustEmitter = emitter;
        carBaseLogic.dustEmitterTransform = emitter.transform;
    }

    void OnTriggerExit(Collider other){
        carBaseLogic = other.transform.parent.GetComponent<CarBaseLogic>();
        carBaseLogic.dustEmitter = null;
    }
}
