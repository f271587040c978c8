/*
 * Gives each car that enters the trigger this trigger's terrain type and flags, and reverts the
 * car's terrain when it leaves. The collider's parent must carry a CarBaseLogic.
 */
using UnityEngine;

public class TerrainTransmitter : MonoBehaviour {

    public bool isBase = false;
    public bool emitOnly = false;
    public bool unPaved = false;
    public TerrainType terrainType;

    CarBaseLogic carBaseLogic = null;

    void OnTriggerEnter(Collider other){
        carBaseLogic = other.transform.parent.GetComponent<CarBaseLogic>();
        carBaseLogic.SetTerrainType(terrainType, isBase, emitOnly, unPaved);
    }

    void OnTriggerExit(Collider other){
        carBaseLogic = other.transform.parent.GetComponent<CarBaseLogic>();
        carBaseLogic.RevertTerrainType();
    }
}
