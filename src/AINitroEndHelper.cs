/*
 * Drains all remaining nitro from each AI car that enters this trigger and ignores the player's
 * car. Start leaves it active only when forward matches the track direction, so forward is set for
 * forward tracks.
 */
using UnityEngine;

public class AINitroEndHelper : MonoBehaviour {

    public bool forward = false;

    void Start () {
        
        if (RaceManager.instance.raceData.isReverseTrack && forward ||
            !RaceManager.instance.raceData.isReverseTrack && !forward){
            this.gameObject.SetActive(false);          
        }
    }

    void OnTriggerEnter(Collider other) {

        if (other.tag == "PlayerCar")
        {
            return;
        }

        // The collider's parent holds the car controller.
        CarControllerAI carControllerAI = other.transform.parent.GetComponent<CarControllerAI>();
        if (carControllerAI != null)
        {
            carControllerAI.ConsumeAllNitro();
        }
    }
}
