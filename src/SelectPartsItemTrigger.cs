/*
 * Routes part-list clicks to GarageUIManager, which is found by name and cached statically. Add
 * and remove pass selectedPartNo to AddCard or RemoveCard, and are skipped when it is -1. A card
 * click with 1000 opens the gacha view instead of selecting a card.
 */
using UnityEngine;
using WrtSoundEffect;

public class SelectPartsItemTrigger : MonoBehaviour {
	
	public int selectedPartNo;
	
	private static GarageUIManager garageUIManager;
	
	#region - Unity Event -------------------------------
	
	void Start()
	{
		if (garageUIManager == null)
		{
			garageUIManager = GameObject.Find("DualGarage(Clone)").GetComponent<GarageUIManager>();
		}
		
	}
	#endregion
	
	public void SelectShowPartsInfo()
	{
		if (selectedPartNo == -1) 
			return;
	}
	
	public void SelectAddParts()
	{
		if (selectedPartNo == -1) 
			return;
		
		garageUIManager.AddCard(selectedPartNo);
	}
	
	public void SelectRemoveParts()
	{
		if (selectedPartNo == -1) 
			return;
		
		garageUIManager.RemoveCard(selectedPartNo);
	}

	public void SelectCardItem()
	{
		if (selectedPartNo == 1000) {
			garageUIManager.OpenGachaView();
		} else {
			UISoundEffectPlayer.PlayClip( EffectName.SELECT_CARD );
			garageUIManager.SelectCardItem(selectedPartNo);
		}
	}
}
