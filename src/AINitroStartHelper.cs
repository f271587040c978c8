/*
 * Gives each AI car a one-time start boost when it is in this trigger after the countdown ends.
 * listTriggerdCar records the cars already handled, with the player's car stored as PLAYER_INDEX.
 * OnTriggerStay passes ready AI cars on to OnTriggerEnter, so a car that waits in the trigger
 * through the countdown is still boosted once it becomes ready. Start disables the helper when the
 * modifier for the current track direction is zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class AINitroStartHelper : MonoBehaviour {

    const int PLAYER_INDEX = 0;
    const int MAX_PLAYER = 4;

    public float forwardNitroModifier;
    public float reverseNitroModifier;
    
    float nitroModifier;

    BaseGameLogic baseGameLogic;

    List<int> listTriggerdCar = new List<int>();

    void Start () {
        
        if (RaceManager.instance.raceData.isReverseTrack && reverseNitroModifier == 0 ||
            !RaceManager.instance.raceData.isReverseTrack && forwardNitroModifier == 0){
            this.gameObject.SetActive(false);          
        }
    }

    void OnTriggerStay(Collider other) {

        if (other.tag == "PlayerCar")
        {
            // The player only needs to be recorded once so that it counts toward MAX_PLAYER.
            if (listTriggerdCar.Contains(PLAYER_INDEX))
            {
                return;
            }

            listTriggerdCar.Add(PLAYER_INDEX);
            return;
        }

        // 출발가속을 AI는 한번만 받을 수 있도록
        CarControllerAI carControllerAI = other.transform.parent.GetComponent<CarControllerAI>();
        if (carControllerAI == null)
        {
            return;
        }

        if (carControllerAI.carBaseLogic.ready == false)
        {
            // 아직 카운트 중이므로 가속을 제공하지 않는다.
            return;
        }

        OnTriggerEnter(other);
    }

    void OnTriggerEnter(Collider other) {
        
        // AI는 한번만 받을 수 있도록
        if (listTriggerdCar.Count >= MAX_PLAYER){
            this.gameObject.SetActive(false);
            return;
        }

        CarControllerAI carControllerAITemp = other.transform.parent.GetComponent<CarControllerAI>();
        // A car whose carId is already listed has had its boost, so this call does nothing.
        if (carControllerAITemp != null && listTriggerdCar.Contains(carControllerAITemp.carBaseLogic.carId))
        {
            return;
        }

        if (other.tag == "PlayerCar")
        {
            if (listTriggerdCar.Contains(PLAYER_INDEX))
            {
                return;
            }

            listTriggerdCar.Add(PLAYER_INDEX);
            return;
        }

        if (RaceManager.instance.raceData.isReverseTrack) {
            nitroModifier = reverseNitroModifier;
        } else {
            nitroModifier = forwardNitroModifier;
        }

        // A modifier of 1 or more gives no boost and is not recorded, so such a car is checked
        // again on every later call.
        if (nitroModifier >= 1.0f){
            return;
        }

        CarControllerAI carControllerAI = other.transform.parent.GetComponent<CarControllerAI>();
        if (carControllerAI != null && carControllerAI.carBaseLogic.ready)
        {
            carControllerAI.FireStartAiNitro(nitroModifier);
            // Recording the carId is what makes the check above ignore this car from now on.
            listTriggerdCar.Add(carControllerAITemp.carBaseLogic.carId);
        }
    }
}
