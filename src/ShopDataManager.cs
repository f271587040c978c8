/*
 * Sends shop-related requests through NetSender and turns the replies into cached product lists,
 * callbacks and events. Each request fills a request info with platform and language, most attach
 * the current balances from PlayerDataManager, and the reply is handled in a lambda. Shop and
 * selected-item replies replace their cached dictionary and key list before raising
 * shopInfoResultSuccess or selectCarShopInfoResultSuccess. Purchase replies write the new balances
 * and cards into DataManager. Non-success result codes go to errorResult or to the caller's
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using tellalix.protocol;
using System;

public class ShopDataManager {

    public delegate void ShopInfoResultSuccess();
    public delegate void SelectCarShopInfoResultSuccess(int slotCount, System.Collections.Generic.List<short> itemList);
    public delegate void BuySlotResultSuccess(int slotCount);
    public delegate void ErrorResult(int errorCode);

    public event ShopInfoResultSuccess shopInfoResultSuccess;
    public event SelectCarShopInfoResultSuccess selectCarShopInfoResultSuccess;
    public event BuySlotResultSuccess buySlotResultSuccess;
    public event ErrorResult errorResult;

    static public long starterPackCloseTime;
    static public long monthlyPackResetTime;

    #region 클래스 복사 방지
    /// <summary>
    /// Created on the first read of instance; every caller of instance shares this object's caches.
    /// </summary>
    static ShopDataManager m_instance = null;
    DataManager dataMan;

    public ShopDataManager() { dataMan = DataManager.instance; }

    static public ShopDataManager instance
    {
        get
        {
            if (m_instance == null) {
                m_instance = new ShopDataManager();
            }

            return m_instance;
        }
    }
    #endregion

    /// <summary>
    /// Product cache keyed by product index. mProductList holds the same keys in dictionary
    /// enumeration order. Both are filled only by a successful shop reply and are null until then.
    /// </summary>
    Dictionary<short, game_shop_product_info> mProductDic;
    List<short> mProductList;
    /// <summary>
    /// Cache for the selected-item shop. It is rebuilt in full by each successful
    /// SelectCarShopItemResultHandler.
    /// </summary>
    Dictionary<short, game_shop_item_info> mSelectCarShopItemDic;
    List<short> mSelectCarShopItemList;

    public List<short> productList { get { return mProductList; } }
    public List<short> selectCarShopItemList { get { return mSelectCarShopItemList; } }

    /// <summary>
    /// Returns null for an unknown key instead of throwing.
    /// </summary>
    public game_shop_product_info GetItemInfo(short itemIndex) { return (mProductDic.ContainsKey(itemIndex) == false) ? null : mProductDic[itemIndex]; }
	public game_shop_item_info GetSelectCarShopItemInfo(short itemIndex) { return (mSelectCarShopItemDic.ContainsKey(itemIndex) == false) ? null : mSelectCarShopItemDic[itemIndex]; }

    /// <summary>
    /// Drops only the product list; mProductDic stays in place until a successful reply replaces
    /// it.
    /// </summary>
    void InitDataList() {
        if (mProductList != null) {
            mProductList.Clear();
            mProductList = null;
        }
    }	

    #region 팩할인 상품 구매 요청

    /// <summary>
    /// Asks the server for a special-shop pack. On success OnComplete receives the pack number and
    /// store code from the answer. On any failure it receives 0 and an empty string, and the result
    /// code itself is not passed on.
    /// </summary>
    public void RequestPackItemInfo(Action<int, string> OnComplete, short packType)
    {
        int productNo = 0;
        string storeCode = string.Empty;
        var sender = new NetSender<gc_ls_player_special_shop_req, gc_ls_player_special_shop_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        player_request_info request = sender.GetReq().GetRequestInfo();
        request.SetPropTable(player_request_info.SPECIAL_SHOP_NO, (int)packType);
        request.SetPropTable(player_request_info.PLATFORM_NO, (int)AuthConnector.platformNo);
        sender.GetReq().SetRequestInfo(request);

        sender.GetReq().GetRequestInfo().SetPropTable(player_request_info.LANGUAGE_NO, 1);
        sender.Send((gc_ls_player_special_shop_ans ans) =>
        {
            var result = ans.GetResult();
            if (result == Common.ErrorCode.SUCCESS)
            {
                productNo = ans.GetAnswerInfo().GetPropTable(player_request_info.SPECIAL_SHOP_NO);
                storeCode = ans.GetTextTable(player_request_info.GOOGLEPLAY_CODE);
            }

            OnComplete(productNo, storeCode);
        });
    }
    #endregion

    #region 내부 상점 상품 요청    
    public void RequestShopTable(int itemType)
    {
        // Because the list is dropped first, productList is null while the request is in flight
        // and stays null if the reply fails.
        InitDataList();

        var sender = new NetSender<gc_ls_game_shop_req, gc_ls_game_shop_ans>();
        game_request_info request = sender.GetReq().GetRequestInfo();
        request.SetPropTable(game_request_info.ITEM_TYPE, itemType);
        request.SetPropTable(game_request_info.PLATFORM_NO, (int)AuthConnector.platformNo);
        sender.GetReq().SetRequestInfo(request);

        sender.GetReq().GetRequestInfo().SetPropTable(player_request_info.LANGUAGE_NO, 1);
        sender.Send((gc_ls_game_shop_ans answer) =>
        {
            ShopTableResultHandler(answer);
        });
    }

    /// <summary>
    /// ResultType 결과 리턴받음
    /// </summary>
    public void ShopTableResultHandler(gc_ls_game_shop_ans ans)
    {
        var result = ans.GetResult();

        if (result == Common.ErrorCode.SUCCESS)
        {
            // The dictionary is copied from the answer's table and the list is rebuilt from its
            // keys, so productList positions follow dictionary enumeration order.
            mProductList = new List<short>();
            mProductDic = new Dictionary<short, game_shop_product_info>(ans.GetProductTableInfo().GetInfoTable());

            foreach (var item in mProductDic)
                mProductList.Add(item.Key);

            shopInfoResultSuccess();
        }
        else
        {
            errorResult(result);
        }
    }
    #endregion

    #region 아이템 구매
    public void RequestBuyProductItem(short productNo, string productId, string signature, string receipt, Action<int> OnComplete)
    {        
        // A productNo of 0 leaves SPECIAL_SHOP_NO unset, so the purchase is sent without a pack
        // number. Receipt, signature and store product id travel as text fields.
        player_request_info request = new player_request_info();
        if(productNo != 0)
            request.SetPropTable(player_request_info.SPECIAL_SHOP_NO, productNo);
        request.SetPropTable(player_request_info.PLATFORM_NO, (int)AuthConnector.platformNo);

        var sender = new NetSender<gc_ls_player_shop_product_buy_req, gc_ls_player_shop_product_buy_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        sender.GetReq().SetTextTable(player_request_info.RECEIPT, receipt);
        sender.GetReq().SetTextTable(player_request_info.SIGNATURE, signature);
        sender.GetReq().SetTextTable(player_request_info.GOOGLEPLAY_CODE, productId);

        sender.GetReq().SetRequestInfo(request);
        sender.GetReq().GetRequestInfo().SetPropTable(player_request_info.LANGUAGE_NO, 1);
        sender.Send((gc_ls_player_shop_product_buy_ans ans) =>
         {
             // OnComplete receives EVENT_TIME_ID on success and the error code on failure, both
             // through the same int.
             int eventTimeId = 0;
             var result = ans.GetResult();
             if (result == Common.ErrorCode.SUCCESS)
             {
                 // A positive START_ACHIEVEMENT_NO triggers an achievement report; 0 or less sends
                 // none.
                 int startAchievementNo = ans.GetAnswerInfo().GetPropTable((short)player_answer_info.START_ACHIEVEMENT_NO);

                 if(startAchievementNo > 0)    {
                    GoogleAchieveManager.SendAchievement(startAchievementNo);
                }

                 eventTimeId = ans.GetAnswerInfo().GetPropTable(player_answer_info.EVENT_TIME_ID);
                 // The answer's balances and card table overwrite DataManager, so later
                 // PlayerDataManager reads include the purchase.
                 DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                 DataManager.instance.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
             }
             else
                eventTimeId = result;

             OnComplete(eventTimeId);
         });
    }
	
	#endregion

	#region 선택 카드 상점 목록 요청

	public void SelectCarShopItemRequest() {
        var sender = new NetSender<gc_ls_player_item_req, gc_ls_player_item_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        player_request_info request = new player_request_info();

        // Practice and bluetooth modes send a fixed item type. Every other mode sends its own
        // RaceMode value.
        if (GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE || GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH)
        {
            request.SetPropTable(player_request_info.ITEM_TYPE, 490);
        }
        else
        {
            request.SetPropTable(player_request_info.ITEM_TYPE, (short)GameManager.raceMode);
        }

        sender.GetReq().SetRequestInfo(request);

		sender.GetReq().GetRequestInfo().SetPropTable(player_request_info.LANGUAGE_NO, 1);
        sender.Send((gc_ls_player_item_ans answer) => {
            SelectCarShopItemResultHandler(answer);
        });
	}

	public void SelectCarShopItemResultHandler(gc_ls_player_item_ans ans)
	{
		int result = ans.GetResult();	
		
		if(result == Common.ErrorCode.SUCCESS) {
            int slotCount = ans.GetAnswerInfo().GetPropTable(player_answer_info.BUY_SLOT_COUNT);				

			// Clearing the old list also empties any reference a subscriber kept from the previous
			// event, before a new list replaces it.
			if(mSelectCarShopItemList != null) {
				mSelectCarShopItemList.Clear();
				mSelectCarShopItemList = null;
			}
			
			mSelectCarShopItemList = new List<short>();

			if(mSelectCarShopItemDic != null) {
				mSelectCarShopItemDic.Clear();
				mSelectCarShopItemDic = null;
			}
			
			mSelectCarShopItemDic = new Dictionary<short, game_shop_item_info>(ans.GetItemTableInfo().GetItemTable());

            // In practice and bluetooth modes, AVAILABLE_COUNT is set to 0 on every cached item
            // object before the list is built.
            if(GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
            {
                foreach (var item in mSelectCarShopItemDic)
                {
                    item.Value.SetPropTable(game_shop_item_info.AVAILABLE_COUNT, 0);
                }
            }

			foreach(var item in mSelectCarShopItemDic) 
				mSelectCarShopItemList.Add(item.Key);
			
            // Subscribers receive the cached list itself, not a copy.
            selectCarShopInfoResultSuccess(slotCount, mSelectCarShopItemList);
		}
		else {
			errorResult(result);
		}
	}


    #endregion

    #region 슬롯 구매

    /// <summary>
    /// The request carries the slot cost from DataManager.slotCost, the current star balance under
    /// property key 314, and the requested slot count, along with the current balances.
    /// </summary>
    public void RequestBuySlot(int slotCount)
    {
        var sender = new NetSender<gc_ls_player_buy_item_slot_req, gc_ls_player_buy_item_slot_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        player_request_info request = new player_request_info();

        request.SetPropTable(player_request_info.BUY_SLOT_COST, DataManager.instance.slotCost);
        request.SetPropTable(314, DataManager.instance.playerStar);

        request.SetPropTable(player_request_info.BUY_SLOT_COUNT, slotCount);
        sender.GetReq().SetRequestInfo(request);

        sender.GetReq().GetRequestInfo().SetPropTable(player_request_info.LANGUAGE_NO, 1);

        sender.Send((gc_ls_player_buy_item_slot_ans answer) => {
            ResultBuySlotHandler(answer);
        });
    }

    public void ResultBuySlotHandler(gc_ls_player_buy_item_slot_ans ans)
    {
        int result = ans.GetResult();

        if (result == Common.ErrorCode.SUCCESS)
        {
            // Balances are updated before the event fires. The count passed on is the answer's
            // BUY_SLOT_COUNT, not the count that was requested.
            int buyCount = ans.GetAnswerInfo().GetPropTable(player_answer_info.BUY_SLOT_COUNT);
            DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
            buySlotResultSuccess(buyCount);
        }
        else
        {
            errorResult(result);
        }
    }

    #endregion
}
