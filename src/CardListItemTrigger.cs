/*
 * Handles a click on a car card row by playing a sound and calling the garage's GarageUIManager,
 * which is looked up by object name on the first Start and cached in a static field shared by
 * every row.
 */
using UnityEngine;
using WrtSoundEffect;

public class CardListItemTrigger : MonoBehaviour {
	
	public int selectedCarNo;
	public long userNo;
	
	public bool isEnableOverLimit;
	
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
	
	public void SelectCardItem()
	{
		if (selectedCarNo == 1000) {
			UISoundEffectPlayer.PlayClip( EffectName.BASIC );
			garageUIManager.OpenGachaView ();
		} else {
			UISoundEffectPlayer.PlayClip( EffectName.SELECT_CARD );
			// With userNo -1 and a nonzero number, that car is selected; a number of 0 selects a
			// rent car by userNo; any other pair only plays the sound.
			if (userNo == -1 && selectedCarNo != 0)
				garageUIManager.SelectCar ((short)selectedCarNo, isEnableOverLimit);
			else if (selectedCarNo == 0)
				garageUIManager.SelectRentCar (userNo);
		}
	}
}
