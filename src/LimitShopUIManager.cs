/*
 * Shows a limited-offer shop for one item and runs its in-app purchase. OpenLimiteShop reads the
 * offer's props and texts, fills the count, bonus and price labels, and subscribes this object to
 * back-key, popup-button and IABManager purchase events. CloseLimiteShop removes the same
 * subscriptions, raises buyLimiteItemResult and hides the UI. A purchase goes from BuyLimiteItem
 * to IABManager's success event and ShowProductItemSuccess, which passes receipt and signature to
 * ShopDataManager with CheckBuyResult as the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitShopUIManager : MonoBehaviour {

	#region Declare UI Variables
	public GameObject	uiDefault;
	public UILabel 		labelItem1Count;
	public UILabel		labelItem1Percent;
	public UILabel 		labelItemCost;

	public UIButton		closeBtn;
	public UIButton 	buyBtn;

	private tellalix.protocol.game_limited_item_info	mLimitItemInfo;
	private tellalix.protocol.game_item_info 			mLimitedItemDetailInfo;
	/// <summary>
	/// Set true only at the end of OpenLimiteShop and set false by BuyLimiteItem. While it is
	/// false, the back key and the buy button do nothing, and it stays false after a purchase
	/// starts until the shop is opened again.
	/// </summary>
	private bool mIsEnableKey = false;
	public bool isOpenShop = false;

	/// <summary>
	/// Static, so it is looked up by the first instance's Start and then shared. OpenLimiteShop and
	/// CloseLimiteShop dereference it, so Start must have run before either is called.
	/// </summary>
	private static PopupUIManager popupUIManager = null;
	#endregion

	#region Declare Variables
	private short		mSelectItemNo;
	private string 		mSelectItemID;
	private int bonusCount;
	private int itemCount1;

	private string		mSelectItemName;
	private int			mSelectItemCost;

	private bool		mIsPaidItem 		= true;

	public delegate void BuyLimiteItemResult();
	/// <summary>
	/// Raised by CloseLimiteShop every time the shop closes, whether or not a purchase happened.
	/// </summary>
	public event BuyLimiteItemResult  buyLimiteItemResult;
	#endregion

	#region Declare Functions
	void Start()
	{
		UIPanel tempUIPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		if(popupUIManager == null){
			popupUIManager = tempUIPanel.GetComponent<PopupUIManager>();
		}
	}

	void BackEvent()
	{
		if(mIsEnableKey == false)
			return;

		CloseLimiteShop();
	}

	/// <summary>
	/// Must be paired with CloseLimiteShop: a second call without closing adds every handler again,
	/// and C# events then invoke each of them twice.
	/// </summary>
	public void OpenLimiteShop(tellalix.protocol.game_limited_item_info itemInfo, tellalix.protocol.game_item_info itemDetailInfo)
	{
		isOpenShop = true;
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
		popupUIManager.pushSinglePopupBtn 		+= PushSinglePopupBtn;
		popupUIManager.pushPopupCloseBtn 		+= PushPopupCloseBtn;
		popupUIManager.pushChoosePopupLeftBtn 	+= PushPopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn 	+= PushPopupRightBtn;

		IABManager.instance.purchaseItemSuccess += ShowProductItemSuccess;
		IABManager.instance.purchaseItemFail 	+= ShowProductItemFail;
		IABManager.instance.purchaseItemFinish 	+= ShowProductItemFinish;
		IABManager.instance.purchaseItemCancel += ShowProductItemCancel;

		mLimitItemInfo = itemInfo;
		mLimitedItemDetailInfo = itemDetailInfo;
		foreach (KeyValuePair<short, int> data in mLimitItemInfo.GetPropTable())
		{
		}
		foreach (KeyValuePair<short, int> data in mLimitedItemDetailInfo.GetItemTable())
		{
		}

		mSelectItemNo 	= (short)mLimitItemInfo.GetPropTable(tellalix.protocol.game_limited_item_info.ETellalixProp.ERP_PAYNO);
		bonusCount		= mLimitItemInfo.GetPropTable(tellalix.protocol.game_limited_item_info.ETellalixProp.ERP_BONUS_CASH);            
		itemCount1 = mLimitedItemDetailInfo.GetItemTable(tellalix.protocol.game_item_info.ETellalixProp.ERP_ITEM314_PRICE);   
		mSelectItemID		= mLimitItemInfo.GetTextTable(tellalix.protocol.game_limited_item_info.ETellalixText.ERT_ID);
		mSelectItemName		= mLimitItemInfo.GetTextTable(tellalix.protocol.game_limited_item_info.ETellalixText.ERT_NAME);
		mSelectItemCost 	= mLimitItemInfo.GetPropTable(tellalix.protocol.game_limited_item_info.ETellalixProp.ERP_PAYCASH);
		
		// Bonus as a share of the base count, truncated by the int cast: bonusCount 50 and
		// itemCount1 200 give 50 / 200 * 100 = 25.
		int bonusPercent = (int)( (float)bonusCount / (float)itemCount1 * 100f );
		
		NGUITools.SetActive(uiDefault, true);
		NGUITools.SetActive(closeBtn.gameObject, true);
		NGUITools.SetActive(buyBtn.gameObject, true);
		
		if(bonusCount > 0)
		{
			// Shows base plus bonus; with the numbers above this is "X 250" and "(25% Bonus)". The
			// n0 format adds group separators.
			labelItem1Count.text = string.Format("X {0:n0}", itemCount1 + bonusCount);
			labelItem1Percent.text = string.Format("({0:n0}% Bonus)", bonusPercent);
        }
		else
		{
			labelItem1Count.text = string.Format("X {0:n0}", itemCount1);
			labelItem1Percent.text = string.Empty;
		}

		// Prefers the store-localised price that IABManager holds for this item ID. It falls back
		// to the offer's ERT_KR_PRICE text when the dictionary is null or lacks the ID.
		if(IABManager.instance.purchasePriceDic != null 
		   && IABManager.instance.purchasePriceDic.ContainsKey(mLimitItemInfo.GetTextTable(tellalix.protocol.game_limited_item_info.ETellalixText.ERT_ID)))
		{
			labelItemCost.text = IABManager.instance.purchasePriceDic[mLimitItemInfo.GetTextTable(tellalix.protocol.game_limited_item_info.ETellalixText.ERT_ID)];
		}
		else
		{
			labelItemCost.text = mLimitItemInfo.GetTextTable(tellalix.protocol.game_limited_item_info.ETellalixText.ERT_KR_PRICE);
		}

		mIsEnableKey = true;
	}

	public void CloseLimiteShop()
	{
		isOpenShop = false;
		popupUIManager.pushSinglePopupBtn 		-= PushSinglePopupBtn;
		popupUIManager.pushPopupCloseBtn		-= PushPopupCloseBtn;
		popupUIManager.pushChoosePopupLeftBtn	-= PushPopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn	-= PushPopupRightBtn;
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		IABManager.instance.purchaseItemSuccess -= ShowProductItemSuccess;
		IABManager.instance.purchaseItemFail 	-= ShowProductItemFail;
		IABManager.instance.purchaseItemFinish 	-= ShowProductItemFinish;
		IABManager.instance.purchaseItemCancel	-= ShowProductItemCancel;

		if(buyLimiteItemResult != null)
		{
			buyLimiteItemResult();
        }

		NGUITools.SetActive(closeBtn.gameObject, false);
		NGUITools.SetActive(buyBtn.gameObject, false);
		NGUITools.SetActive(uiDefault, false);
	}

	/// <summary>
	/// Type 56 is the popup ShowProductItemFail opens for error code "10000", and it restarts
	/// login. Type 0 is the result popup from OpenShopResultPopup; for login type 1 it opens a
	/// choose popup of type 61, and it never closes the shop. Any other type, such as the 1 used
	/// for cancels and other errors, closes the shop.
	/// </summary>
	void PushSinglePopupBtn(int popupType)
	{
		if (popupType == 56)
		{
			GameManager.isDirectReLogin = false;
			AuthConnector.playerID  = 0;
			GameManager.instance.ReLogin();
		}
		else if (popupType == 0)
		{
			if (CylarixHubPlugin.GetLoginType() == 1)
			{
				popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_GOOGLEPLAY_TITLE"),
				                               Localization.Localize("POPUP_GOOGLEPLAY_DESC"),
				                               Localization.Localize("CANCEL"),
				                               Localization.Localize("OK"),
				                               61);
			}
		}
		else
		{
			CloseLimiteShop();
		}
	}
	
	void PushPopupCloseBtn(int popupType)
	{
		if (popupType == 56)
		{
			GameManager.isDirectReLogin = false;
			AuthConnector.playerID  = 0;
			GameManager.instance.ReLogin();
		}
		else if (popupType == 0)
		{
			if (CylarixHubPlugin.GetLoginType() == 1)
			{
				popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_GOOGLEPLAY_TITLE"),
				                               Localization.Localize("POPUP_GOOGLEPLAY_DESC"),
				                               Localization.Localize("CANCEL"),
				                               Localization.Localize("OK"),
				                               61);
			}
		}
		else
		{
			CloseLimiteShop();
		}
	}
	
	void PushPopupLeftBtn(int popupType)
	{
		CloseLimiteShop();
	}
	
	/// <summary>
	/// Only type 61, the choose popup opened from the type-0 branch, reacts to its right button.
	/// </summary>
	void PushPopupRightBtn(int popupType)
	{
		if (popupType == 61)
		{
			WRTCylarixHubListener.instance.ShowLogInGuidePage();
		}
	}

	public void BuyLimiteItem()
	{
		if(mIsEnableKey == false)
			return;

		// Cleared before the purchase call so a second tap cannot start a second purchase.
		mIsEnableKey = false;

		IABManager.instance.PurchaseItem(mSelectItemID, mSelectItemNo, mSelectItemName, mSelectItemCost);
	}

	public void ShowProductItemSuccess(string receipt, string signature)
	{
		// Signature is passed before receipt here. The answer comes back through CheckBuyResult.
		ShopDataManager.instance.RequestBuyProductItem(mSelectItemNo, mSelectItemID, signature, receipt, CheckBuyResult);
	}

	public void ShowProductItemFail(string errorCode)
	{
		string titleMessage 	= Localization.Localize("ERROR_POPUP_TITLE");
		string contentMessage 	= string.Empty;

		if (errorCode == "10000")
		{
			contentMessage = Localization.Localize("ERROR_PAY_FAIL");
			popupUIManager.OpenSinglePopup(titleMessage, contentMessage, Localization.Localize("OK"), 56);
		}
		else
		{
			contentMessage = string.Format(Localization.Localize("ERROR_CODE"), errorCode);
			popupUIManager.OpenSinglePopup(titleMessage, contentMessage, Localization.Localize("OK"), 1);
		}
	}

	public void ShowProductItemCancel()
	{
		string titleMessage 	= Localization.Localize("PAY_TITLE_CANCEL");
		string contentMessage 	= Localization.Localize("PAY_POPUP_CANCEL");

		popupUIManager.OpenSinglePopup(titleMessage, contentMessage, Localization.Localize("OK"), 1);
	}
	
	public void CheckBuyResult(int buyStatus)
	{
		// Zero, or any status at or above PAY_ERROR_ITEM_NO, counts as failure and is shown with
		// the status as its error code. That opens a popup of type 1 unless the text is "10000".
		if (buyStatus >= (int)Common.ErrorCode.PAY_ERROR_ITEM_NO || buyStatus == 0)
		{
			ShowProductItemFail(buyStatus.ToString());
			return;
		}

		// A trial status still finishes the purchase, but marks it unpaid and skips the payment
		// report. Every other status reports ERP_PAYCASH in KRW to Partytrack.
		if (buyStatus == (int)Common.ErrorCode.PAY_ERROR_IS_TRIAL)
		{
			mIsPaidItem = false;
		}
		else
		{
			mIsPaidItem = true;

			Partytrack.sendPayment(mSelectItemNo.ToString(), 1, "KRW",
                mLimitItemInfo.GetPropTable(tellalix.protocol.game_limited_item_info.ETellalixProp.ERP_PAYCASH));
		}

		// Runs for both paid and trial outcomes. ShowProductItemFinish is the handler subscribed
		// to IABManager's purchaseItemFinish.
		IABManager.instance.PurchaseFinish(mSelectItemID, string.Empty, mIsPaidItem);
	}
	
	public void OpenShopResultPopup()
	{     
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.PAY);
        // The first argument is the same base-plus-bonus total shown on the count label. The popup
        // uses type 0, which PushSinglePopupBtn does not treat as a close.
        string description = string.Format(Localization.Localize("LIMITEDSHOP_CONFIRM"), bonusCount + itemCount1, 1);

        popupUIManager.OpenSinglePopup(Localization.Localize("LIMITEDSHOP_TITLE"), description, Localization.Localize("OK"), 0);
    }

	public void ShowProductItemFinish()
	{
		OpenShopResultPopup();
	}
	
	#endregion
}
