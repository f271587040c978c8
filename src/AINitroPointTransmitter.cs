/*
 * Hands a nitro modifier and chance to each AI car entering this trigger and skips the player's
 * car. Awake disables the point when it is flagged for the other track direction; with neither
 * flag set, it stays active in both directions.
 */
using UnityEngine;

public class AINitroPointTransmitter : MonoBehaviour {

    public float nitroModifier;
    public float nitroChance;
    public bool forwardRaceOnly;
    public bool reverseRaceOnly;

    void Awake(){
        if (RaceManager.instance.raceData.isReverseTrack && forwardRaceOnly ||
            !RaceManager.instance.raceData.isReverseTrack && reverseRaceOnly) {
            this.gameObject.SetActive(false);   
        }
    }

    void OnTriggerEnter(Collider other) {

        if (other.tag == "PlayerCar")
        {
            return;
        }

        CarControllerAI carControllerAI = other.transform.parent.GetComponent<CarControllerAI>();
        if (carControllerAI != null)
        {
            carControllerAI.AddNitroModifier(nitroModifier, nitroChance);
        }
    }
}
