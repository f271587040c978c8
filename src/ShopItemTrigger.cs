/*
 * Holds one shop item's number, ID, name and cost, set per instance. SelectShopItem forwards them
 * to the ShopUIManager found once on the "Panel-Shop" object.
 */
using UnityEngine;

public class ShopItemTrigger : MonoBehaviour {

	private static ShopUIManager shopUIManager;

	public short 	selectedShopItemNo;
	public string 	itemID;
	public string 	itemName;
	public bool 	isEventItem;
    public int      itemCost;
	
	void Start () {
	
		if(shopUIManager == null) {
			shopUIManager = GameObject.Find("Panel-Shop").GetComponent<ShopUIManager>();
		}
	
	}

	public void SelectShopItem()
	{
        shopUIManager.SelectShopItem (selectedShopItemNo, itemID, itemName, itemCost);
    }
}
