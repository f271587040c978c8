/*
 * Forwards a row's select, disable and remove actions to GarageUIManager, found by object name and
 * cached in a static field shared by every row.
 */
using UnityEngine;

public class ItemTrigger : MonoBehaviour {
	
	public int selectedItemNo;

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

	public void SelectItem()
	{
		garageUIManager.SelectItem(selectedItemNo);
	}

	public void DisableItem()
	{
		garageUIManager.DisableBuffItem();
	}

	public void RemoveItem()
	{
		garageUIManager.RemoveItem(selectedItemNo);
	}

}
