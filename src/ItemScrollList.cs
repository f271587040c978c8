/*
 * Builds a scrollable list of shop item rows inside a popup. Each show first destroys the rows it
 * built before, then sizes the list from the "Panel-Popup" scale. It fills one row per item number
 * with localized text and an icon loaded asynchronously. The rows kept in mScrollList are later
 * matched by ItemTrigger.selectedItemNo to switch between showing the cost and showing the
 * selected mark.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class ItemScrollList : MonoBehaviour {

	//------------------------------------------------------------------------------
	// Public parameter

	public GameObject Item;

	//------------------------------------------------------------------------------
	// Private parameter

	private List<GameObject>			mScrollList;
	/// <summary>
	/// Static, so the first lookup of ShopDataManager.instance is shared by every list.
	/// </summary>
	private static ShopDataManager 		shopDataManager = null;

	float	ratioScaleX;
	float	ratioScaleY;
	
	/// <summary>
	/// Inits the instance.
	/// </summary>
	public void InitInstance()
	{
		// Lazy setup lets ShowItemScrollList call this on every show without losing the existing
		// list.
		if (mScrollList == null)
		{
			mScrollList = new List<GameObject> ();
		}

		if (shopDataManager == null)
		{
			shopDataManager = ShopDataManager.instance;
		}
	}

	/// <summary>
	/// Shows the item scroll list.
	/// </summary>
	/// <param name="itemList">Item list.</param>
	public void ShowItemScrollList (List<short> itemList)
	{
		InitInstance ();
		RemoveScrollList ();

		// Sizes follow the popup panel's scale; a scale of 0.5 gives a clip region of 300 by 125
		// instead of 600 by 250.
		ratioScaleX = GameObject.Find ("Panel-Popup").gameObject.transform.localScale.x;
		ratioScaleY = GameObject.Find ("Panel-Popup").gameObject.transform.localScale.y;


		float	posX = 0f * ratioScaleX;
		transform.parent.localPosition = new Vector3 (posX, -42.0f, 0.0f);
		UIPanel scrollView_clip = transform.parent.GetComponent<UIPanel>();
		scrollView_clip.baseClipRegion = new Vector4(0.0f, 0.0f, 600 * ratioScaleX, 250 * ratioScaleY);


		this.transform.localScale = new Vector3 (ratioScaleX, ratioScaleY, 0.0f);
		this.transform.localPosition = new Vector3 (0 * ratioScaleX, 70.0f * ratioScaleY, 0);

		for (int i = 0; i < itemList.Count; i++)
		{
			GameObject item = Instantiate (Item, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			item.transform.parent = this.transform;
			item.transform.localScale = new Vector3(1,1,1);

			Transform prevSelect = item.transform.Find ("Select");
			GameObject prevSelect_object = prevSelect.gameObject;
			
			// Rows start with Select hidden; AttachItem turns it on for one item.
			NGUITools.SetActive (prevSelect_object, false);

			tellalix.protocol.game_shop_item_info itemInfo = shopDataManager.GetSelectCarShopItemInfo (itemList[i]);
			if (itemInfo == null)
			{
				return;
			}

			int title_index = itemInfo.GetPropTable((short)prop_index.PROP_GAME_SHOP_ITEM_NAME_NO);
			ItemTrigger itemTrigger =  item.GetComponent<ItemTrigger>();
			itemTrigger.selectedItemNo = itemList[i];

			UITexture texture = item.transform.Find("Texture-Item").GetComponent<UITexture>();
			UILabel explainTitleText = item.transform.Find("Label-Title").GetComponent<UILabel>();
			UILabel explainDescText = item.transform.Find("Label-Desc").GetComponent<UILabel>();


			
			// Both keys use the shop item's name number; name number 12 gives item_title_12 and
			// item_desc_12.
			string tempTitle = string.Format("item_title_{0}", title_index);
			string tempDesc = string.Format("item_desc_{0}", title_index);
			
			explainTitleText.text = Localization.Localize(tempTitle);
			explainDescText.text = Localization.Localize(tempDesc);
			
			// The icon file is named by the item number itself, not the name number.
			string fileName = string.Format("{0}", itemList[i]);		 
			StartCoroutine (LoadITextureIcon (texture, fileName));

			mScrollList.Add(item);
		}
		
		// The grid is repositioned once, after all rows are parented.
		this.transform.GetComponent<UIGrid>().Reposition();
		

	}

	IEnumerator LoadITextureIcon (UITexture itemTexture, string fileName) {
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture ("UITexture", fileName, (texture) => {
			// The row may be destroyed before the texture arrives; Unity's null check then skips
			// the assignment. Each loaded icon gets its own new Material.
			if (itemTexture != null)
			{
				itemTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				itemTexture.mainTexture = texture;
			}			
		}));
	}

	/// <summary>
	/// Attachs the item.
	/// </summary>
	/// <param name="itemNo">Item no.</param>
	public void AttachItem (int itemNo)
	{
		// mScrollList must already exist, so ShowItemScrollList or InitInstance must have run;
		// only the first row with a matching number is changed.
		foreach (GameObject item in mScrollList) 
		{
			ItemTrigger itemTrigger =  item.GetComponent<ItemTrigger>();
			if (itemTrigger.selectedItemNo == itemNo) 
			{
				GameObject costInfo = item.transform.Find ("CostInfo").gameObject;
				GameObject select = item.transform.Find ("Select").gameObject;
				NGUITools.SetActive(costInfo, false);
				NGUITools.SetActive(select, true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Detachs the item.
	/// </summary>
	/// <param name="itemNo">Item no.</param>
	public void DetachItem (int itemNo)
	{
		// Reverses AttachItem for the first matching row: the cost is shown and Select is hidden.
		foreach (GameObject item in mScrollList) 
		{
			ItemTrigger itemTrigger =  item.GetComponent<ItemTrigger>();
			if (itemTrigger.selectedItemNo == itemNo) 
			{
				GameObject costInfo = item.transform.Find ("CostInfo").gameObject;
				GameObject select = item.transform.Find ("Select").gameObject;
				NGUITools.SetActive(costInfo, true);
				NGUITools.SetActive(select, false);
				break;
			}
		}
	}

	/// <summary>
	/// Removes the scroll list.
	/// </summary>
	public void RemoveScrollList ()
	{
		
		// Null when nothing has been shown yet; the scroll view position is reset in either case.
		if (mScrollList != null) 
		{
			foreach (GameObject item in mScrollList) 
			{
				NGUITools.Destroy(item);
			}
			mScrollList.Clear();
		}

		UIScrollView scrollView = transform.parent.GetComponent<UIScrollView>();
		scrollView.ResetPosition();

	}
}
