/*
 * Caches, in a static field shared by all instances, the manager on the object named
 * CarCollection(Clone), and plays the card-select sound on SelectCardItem.
 */
using UnityEngine;

public class CollectionTrigger : MonoBehaviour {
	private static CarCollectionUIManager carCollectionUIManager;
	public int selectedCarNo;
	void Start(){
		if (carCollectionUIManager == null) {
			carCollectionUIManager = GameObject.Find ("CarCollection(Clone)").GetComponent<CarCollectionUIManager>();
		}
	}
	public void SelectCardItem(){
		WrtSoundEffect.UISoundEffectPlayer.PlayClip (WrtSoundEffect.EffectName.SELECT_CARD);
	}
}
