/*
 * Sends the row's userNo to GarageUIManager.SelectRentCar on click; the manager is found by name
 * on Start and shared statically.
 */
using UnityEngine;

public class RentCarTrigger : MonoBehaviour {
	
	public long userNo;
	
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
		garageUIManager.SelectRentCar(userNo);
	}

}
