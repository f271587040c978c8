using System.Collections.Generic;
using UnityEngine;
using tellalix.protocol;

/// <summary>
/// The shop window (on Panel-Shop): the gem shop's product list, the buying of a product or a
/// pack, and the monthly pack's info. A product with a store code is bought with real money
/// through the store (IABManager), whose receipt the server checks before the store's purchase is
/// finished; a product without one is bought from the server for the game's own money. The
/// screen below hears of each finished purchase (shopBuyItemResult) and of the closing of the
/// shop (shopCloseButtnClicked); a pack or pack info window closes by itself once it is answered.
/// </summary>
public class ShopUIManager : MonoBehaviour
{
	public delegate void ShopBuyItemResult();
	public delegate void ShopCloseButtnClicked();

	public event ShopBuyItemResult shopBuyItemResult;
	public event ShopCloseButtnClicked shopCloseButtnClicked;

	public bool isOpenShop = false;

	public GameObject goShopList;
	public UIGrid gridItem;
	public GameObject prefShopItem;
	public GameObject goMonthlyPackInfo;
	public UILabel labelMonthlyPackDay;

	private static PopupUIManager popupUIManager = null;

	private bool mIsEnableKey = false;
	private bool mIsPackShop = false;
	private short mSelectItemNo;
	private string mSelectItemID;
	private int mSelectItemCost;

	/// <summary>
	/// The gem products of the server's shop table, one row each (a ShopItemTrigger that buys it).
	/// </summary>
	public void OpenTrophyShop()
	{
		Open(false);
		goShopList.SetActive(true);
		ShopDataManager.instance.RequestShopTable((int)tellalix.ITEM_TYPE.GEM);
	}

	/// <summary>
	/// Buys a pack (eMoneyNo) at once: the server names the pack's product and store code.
	/// </summary>
	public void OpenPackShop(int packNo)
	{
		Open(true);
		ShopDataManager.instance.RequestPackItemInfo(OnPackItemInfo, (short)packNo);
	}

	public void OpenMonthlyPackInfo(int remainDays)
	{
		Open(true);
		labelMonthlyPackDay.text = string.Format(Localization.Localize("LABEL_REMAIN_DAY"), remainDays);
		goMonthlyPackInfo.SetActive(true);
		mIsEnableKey = true;
	}

	public void SelectShopItem(short itemNo, string itemID, string itemName, int itemCost)
	{
		if (mIsEnableKey == false)
			return;
		mIsEnableKey = false;

		mSelectItemNo = itemNo;
		mSelectItemID = itemID;
		mSelectItemCost = itemCost;

		if (string.IsNullOrEmpty(itemID))
		{
			ShopDataManager.instance.RequestBuyProductItem(itemNo, string.Empty, string.Empty, string.Empty, CheckBuyResult);
		}
		else
		{
			// The store answers through the purchase events added in Open.
			IABManager.instance.PurchaseItem(itemID, itemNo, itemName, itemCost);
		}
	}

	public void CloseShop()
	{
		if (isOpenShop == false)
			return;
		isOpenShop = false;
		mIsEnableKey = false;

		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		ShopDataManager.instance.shopInfoResultSuccess -= ShowShopList;
		ShopDataManager.instance.errorResult -= ShowErrorResult;
		IABManager.instance.purchaseItemSuccess -= ShowProductItemSuccess;
		IABManager.instance.purchaseItemFail -= ShowProductItemFail;
		IABManager.instance.purchaseItemCancel -= ShowProductItemCancel;
		IABManager.instance.purchaseItemFinish -= ShowProductItemFinish;

		ClearList();
		goShopList.SetActive(false);
		goMonthlyPackInfo.SetActive(false);

		if (shopCloseButtnClicked != null)
		{
			shopCloseButtnClicked();
		}
	}

	void Open(bool isPackShop)
	{
		if (popupUIManager == null)
		{
			popupUIManager = GameObject.Find("Panel-Popup").GetComponent<UIPanel>().GetComponent<PopupUIManager>();
		}

		mIsPackShop = isPackShop;
		mIsEnableKey = false;
		if (isOpenShop)
			return;
		isOpenShop = true;

		// Each handler added here is removed in CloseShop.
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
		ShopDataManager.instance.shopInfoResultSuccess += ShowShopList;
		ShopDataManager.instance.errorResult += ShowErrorResult;
		IABManager.instance.purchaseItemSuccess += ShowProductItemSuccess;
		IABManager.instance.purchaseItemFail += ShowProductItemFail;
		IABManager.instance.purchaseItemCancel += ShowProductItemCancel;
		IABManager.instance.purchaseItemFinish += ShowProductItemFinish;
	}

	void BackEvent()
	{
		if (mIsEnableKey == false)
			return;

		CloseShop();
	}

	/// <summary>
	/// A row shows the product's name, the gems it gives (bonus included) and its price: the
	/// store's own price text when the store listed the product, else the table's price.
	/// </summary>
	void ShowShopList()
	{
		ClearList();

		foreach (short productNo in ShopDataManager.instance.productList)
		{
			game_shop_product_info info = ShopDataManager.instance.GetItemInfo(productNo);
			string storeCode = info.GetTextTable(tellalix.prop.store_code);
			string name = info.GetTextTable(tellalix.prop.buy_name);
			int price = info.GetPropTable(tellalix.prop.currency_price);

			GameObject row = NGUITools.AddChild(gridItem.gameObject, prefShopItem);
			row.name = productNo.ToString();

			ShopItemTrigger trigger = row.GetComponent<ShopItemTrigger>();
			trigger.selectedShopItemNo = productNo;
			trigger.itemID = storeCode;
			trigger.itemName = name;
			trigger.itemCost = price;

			string priceText;
			if (string.IsNullOrEmpty(storeCode) || IABManager.instance.purchasePriceDic == null || !IABManager.instance.purchasePriceDic.TryGetValue(storeCode, out priceText))
			{
				priceText = string.Format("{0:n0}", price);
			}
			row.transform.Find("Label-Name").GetComponent<UILabel>().text = name;
			row.transform.Find("Label-Count").GetComponent<UILabel>().text = string.Format("X {0:n0}", info.GetPropTable(tellalix.prop.buy_count) + info.GetPropTable(tellalix.prop.bonus_count));
			row.transform.Find("Label-Price").GetComponent<UILabel>().text = priceText;
			row.SetActive(true);
		}

		gridItem.repositionNow = true;
		mIsEnableKey = true;
	}

	void OnPackItemInfo(int productNo, string storeCode)
	{
		// Product 0: no such pack is on offer now.
		if (productNo == 0)
		{
			ShowProductItemFail(productNo.ToString());
			return;
		}

		mIsEnableKey = true;
		SelectShopItem((short)productNo, storeCode, storeCode, 0);
	}

	public void ShowProductItemSuccess(string receipt, string signature)
	{
		ShopDataManager.instance.RequestBuyProductItem(mSelectItemNo, mSelectItemID, signature, receipt, CheckBuyResult);
	}

	/// <summary>
	/// The server's answer to a purchase: 0 or a code from PAY_ERROR_ITEM_NO up is a failure. A
	/// store purchase is then finished in the store (a trial one as unpaid), whose answer ends it.
	/// </summary>
	public void CheckBuyResult(int buyStatus)
	{
		if (buyStatus == 0 || buyStatus >= Common.ErrorCode.PAY_ERROR_ITEM_NO)
		{
			ShowProductItemFail(buyStatus.ToString());
			return;
		}

		if (string.IsNullOrEmpty(mSelectItemID))
		{
			ShowProductItemFinish();
			return;
		}

		bool isPaidItem = buyStatus != Common.ErrorCode.PAY_ERROR_IS_TRIAL;
		if (isPaidItem)
		{
			Partytrack.sendPayment(mSelectItemNo.ToString(), 1, "KRW", mSelectItemCost);
		}
		IABManager.instance.PurchaseFinish(mSelectItemID, string.Empty, isPaidItem);
	}

	public void ShowProductItemFinish()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.PAY);
		popupUIManager.OpenSinglePopup(Localization.Localize("PAY_TITLE_SUCCESS"), Localization.Localize("PAY_POPUP_SUCCESS"), Localization.Localize("OK"), ApplicationConfig.POPUP_CAP_BUY_RUBY);

		if (shopBuyItemResult != null)
		{
			shopBuyItemResult();
		}
		EndPurchase();
	}

	public void ShowProductItemFail(string errorCode)
	{
		popupUIManager.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"), string.Format(Localization.Localize("ERROR_CODE"), errorCode), Localization.Localize("OK"), ApplicationConfig.POPUP_ERROR);
		EndPurchase();
	}

	public void ShowProductItemCancel()
	{
		popupUIManager.OpenSinglePopup(Localization.Localize("PAY_TITLE_CANCEL"), Localization.Localize("PAY_POPUP_CANCEL"), Localization.Localize("OK"), PopupUIManager.PopupType.NONE);
		EndPurchase();
	}

	void ShowErrorResult(int errorCode)
	{
		ShowProductItemFail(errorCode.ToString());
	}

	void ClearList()
	{
		for (int i = gridItem.transform.childCount - 1; i >= 0; i--)
		{
			NGUITools.Destroy(gridItem.transform.GetChild(i).gameObject);
		}
	}

	// The product list takes the next tap; a pack window has nothing more to show.
	void EndPurchase()
	{
		mIsEnableKey = true;
		if (mIsPackShop)
		{
			CloseShop();
		}
	}
}
