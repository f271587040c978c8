/*
 * Runs in-app billing as one persistent instance. It starts the store helper, asks the game server
 * for store codes, and gets prices and owned purchases back through the on… handlers, which each
 * parse a JSON message with MiniJSON. Purchases still held by the store are sent one at a time to
 * the server through ShopDataManager, walked by consumeListIndex over inAppPurchaseList. After
 * that they are consumed (Android) or finished (iOS), and the game moves to the main menu. New
 * purchase outcomes reach the rest of the game through the four events. The Android and iOS
 * handlers share the price dictionary and the pending list.
 */
using UnityEngine;
using System.Collections.Generic;

public class IABManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; later copies destroy themselves, so other code reaches the manager
	/// through this field.
	/// </summary>
	public static IABManager instance = null;

	public delegate void PurchaseItemSuccess( string receipt, string info );
	public delegate void PurchaseItemFail( string errorCode );
    public delegate void PurchaseItemCancel();
	public delegate void PurchaseItemFinish();

    public event PurchaseItemSuccess purchaseItemSuccess; //상품 구매 서버 요청 이후
	public event PurchaseItemFail purchaseItemFail; //상품 구매 서버 요청 이후
	public event PurchaseItemCancel purchaseItemCancel; //상품 구매 서버 요청 이후
	public event PurchaseItemFinish purchaseItemFinish; //소모 요청 후

	/// <summary>
	/// Maps product ID to the store's price string; null until the first product or inventory
	/// reply, and rebuilt on each reply.
	/// </summary>
	private Dictionary<string, string> mPurchasePriceDic;

    /// <summary>
    /// Exposes the live dictionary; a later reply clears it before replacing it, so a caller still
    /// holding the old reference sees it empty.
    /// </summary>
    public Dictionary<string, string> purchasePriceDic { get { return mPurchasePriceDic; } }

	private bool mIsInitialed;
	/// <summary>
	/// Position in inAppPurchaseList of the purchase now being checked with the server; reset to 0
	/// only in onQueryInventory.
	/// </summary>
	private int consumeListIndex = 0;
	/// <summary>
	/// Collects the purchases the server accepted, for one batched consume call at the end of the
	/// Android pass.
	/// </summary>
	private List<GoogleProductItem> consumeList = new List<GoogleProductItem>();

	//without google play item list
	public static bool isSkipItemCheck; 
	
    #region Unity Event

    private void Awake()
    {
		if( instance == null )
		{
			instance = this;
			mIsInitialed = false;
            // Keeps this instance and its state alive across scene loads.
            DontDestroyOnLoad( gameObject );
        }
        else
        {
            Destroy( gameObject );
        }
    }
	
	#endregion

#region IAB Function

    //구매전 반드시 호출
    public void InitializeStore()
    {
        // The flag is set before the init outcome is known, so later calls return at once whatever
        // that outcome was.
        if( mIsInitialed )
            return;

        mIsInitialed = true;

	    CylarixHubIABHelper.android.IABEnableLogging( false );
        CylarixHubIABHelper.android.IABInit( Common.Def.GOOGLE_PLAY_PUBLIC_KEY(), false );
    }

    public void InitStoreItemList()
	{
		var sender = new NetSender<tellalix.protocol.gc_ls_game_store_code_req, tellalix.protocol.gc_ls_game_store_code_ans>();
		
		var reqInfo = new tellalix.protocol.game_request_info();
		// Key 101 carries the platform number; key 5 is then set to 1 on the same request info
		// after it is attached to the request.
		reqInfo.SetPropTable( 101, (int)AuthConnector.platformNo );

		sender.GetReq().SetRequestInfo( reqInfo );
		sender.GetReq().GetRequestInfo().SetPropTable( 5, 1 );
		
		sender.Send((answer) =>
		    {
				// A result of 1 is the only success: the returned store codes go to
				// queryInventory. Any other result is passed to GameManager as the failure code.
				if( answer.GetResult() == 1 )
				{
					//상품 리스트 구해오기
                    CylarixHubIABHelper.android.queryInventory( answer.GetStoreCodeList() );
				}
				else
				{
					GameManager.instance.LoadStoreItemDataFail( answer.GetResult() );
				}
			});
	}
	
	public void PurchaseFinish( string sku, string transactionID, bool isPaidItem )
    {
        CylarixHubIABHelper.android.consumeProduct( sku, isPaidItem );
    }
	
	public void PurchaseItem( string sku, short itemNo, string itemName, int itemCost )
    {
		CylarixHubIABHelper.android.purchaseProduct( sku );
    }

    /// <summary>
    /// Each of these four raisers invokes its event directly, so at least one handler must be
    /// subscribed first or C# throws NullReferenceException.
    /// </summary>
    public void ShowSuccessPopup()
    {
        purchaseItemFinish();
    }

    public void ShowCancelPopup()
    {
        purchaseItemCancel();
    }
	
    public void ShowErrorPopup( string code )
    {
        purchaseItemFail( code );
    }
	
    /// <summary>
    /// The second argument is the purchase signature on the Android path (onPurchaseProduct) and
    /// the transaction ID on the iOS path (onPurchaseProductItem).
    /// </summary>
    public void PurchaseSuccess( string receipt, string sig )
    {
        purchaseItemSuccess( receipt, sig );
    }

#region Android

	
	public void onProductData( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
		var result = (Dictionary<string,object>)json[ "result" ];
		var productList = (List<object>)result[ "productList" ];
	
		if( mPurchasePriceDic != null )
		{
			mPurchasePriceDic.Clear();
			mPurchasePriceDic = null;
		}
			
		mPurchasePriceDic = new Dictionary<string,string>();

		// Expects result.productList entries with productId and price strings; Add throws
		// ArgumentException if a product ID repeats.
		for( int i = 0; i < productList.Count; ++i )
		{
			var productInfo = ( Dictionary<string,object> )productList[ i ];
			
			string productId = (string)productInfo[ "productId" ];
			string price = (string)productInfo[ "price" ];
			
			mPurchasePriceDic.Add( productId, price );
		}
		
		// Once prices are stored, the iOS helper is asked to finish pending transactions.
		CylarixHubIABHelper.iOS.finishPendingTransactionsEx();
	}
	
	public void onFailedToProductData( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
		// MiniJSON returns whole numbers as long, so the unboxing cast must be to long; a cast to
		// int would throw InvalidCastException.
		var statusCode = (long)json[ "statusCode" ];
		
        GameManager.instance.LoadStoreItemDataFail(statusCode);
	}
	
	public void onPurchaseProductItem( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
		var result = (Dictionary<string,object>)json[ "result" ];
		var receipt = (string)result[ "receipt" ];
		var transactionID = (string)result[ "transactionId" ];
		
		PurchaseSuccess( receipt, transactionID );
	}
	
	public void onFailedToPurchaseProductItem( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
        
		var statusCode = (long)json[ "statusCode" ];

		// On this path status 2 counts as a cancel; every other code goes to purchaseItemFail as a
		// string.
		if(  statusCode == 2 )
		{
			ShowCancelPopup();
		}
		else
		{
			ShowErrorPopup( statusCode.ToString() );
		}
	}
	
    public void onFinishPendingTransactionsEx(string msg)
    {
        var json = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;
        var result = json["result"] as Dictionary<string, object>;
        var pendingList = result["pendingList"] as List<object>;

        inAppPurchaseList = new List<Dictionary<string, object>>();
        for (int i = 0; i < pendingList.Count; ++i)
        {
            var productInfo = (Dictionary<string, object>)pendingList[i];

            inAppPurchaseList.Add(productInfo);
        }

        CheckConsumeListIOS();
    }

    List<Dictionary<string, object>> inAppPurchaseList;

    public void CheckConsumeListIOS()
    {
        // With an empty list it goes straight to onConsumeProducts, which opens the main menu.
        if(inAppPurchaseList.Count > 0)
        {
            // Sends one pending purchase at a time; the server's reply comes back through
            // CheckedConsumeIOS, which moves on to the next.
            var product = inAppPurchaseList[consumeListIndex];

            var productID = (string)product["id"];
            var receipt = (string)product["receipt"];
            var transactionID = (string)product["transaction_id"];

            ShopDataManager.instance.RequestBuyProductItem(0, productID, transactionID, receipt, CheckedConsumeIOS);
        }
        else
        {
            onConsumeProducts(string.Empty);
        }
    }

    public void CheckedConsumeIOS(int buyStatus)
    {
        // A status of 4 or more stops the pass at once: the remaining transactions stay unfinished
        // and the game goes to the main menu.
        if (buyStatus >= 4)
        {
            onConsumeProducts(string.Empty);
            return;
        }

        var product = inAppPurchaseList[consumeListIndex];
        var transactionID = (string)product["transaction_id"];
        // Each accepted iOS transaction is finished right away, unlike Android, which consumes
        // everything at the end.
        CylarixHubIABHelper.iOS.finishTransaction(transactionID, true);

        consumeListIndex++;

        // The index is advanced before the check, so it is compared with Count: with 3 pending,
        // finishing index 2 makes it 3 and ends the pass.
        if (consumeListIndex == inAppPurchaseList.Count)
            onConsumeProducts(string.Empty);
        else
            CheckConsumeListIOS();
    }

	public void onIABInit( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
		// isSkipItemCheck is true only for status 955; any other status, or no status at all,
		// clears it.
		if( json.ContainsKey( "statusCode" ) )
		{
			var statusCode = (long)json[ "statusCode" ];
			if(  statusCode == 955 )
			{
				//구글 플레이에 아이템이 등록되지 않았으면, 인앱 테스트 불가
				isSkipItemCheck = true;
				print( "Skip Item Information" );
			}
			else
			{
				isSkipItemCheck = false;
			}
		}
        else
        { 
            isSkipItemCheck = false;
        }
	}
	
	/// <summary>
	/// Applies the same status rule as onIABInit, so the flag does not depend on which callback
	/// fires.
	/// </summary>
	public void onFailedToIABInit( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
		if( json.ContainsKey( "statusCode" ) )
		{
			var statusCode = (long)json[ "statusCode" ];
			if(  statusCode == 955 )
			{
				//구글 플레이에 아이템이 등록되지 않았으면, 인앱 테스트 불가
				isSkipItemCheck = true;
				print( "Skip Item Information" );
			}
			else
			{
				isSkipItemCheck = false;
			}
		}
		else
        {
			isSkipItemCheck = false;
        }
	}
	
	public void onQueryInventory( string msg )
	{
		// Restarts the Android pass from the first purchase.
		consumeListIndex = 0;

		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
		var result = json[ "result" ] as Dictionary<string,object>;
		var skuinfo = result[ "skuinfo" ] as List<object>;

		if( mPurchasePriceDic != null )
		{
			mPurchasePriceDic.Clear();
			mPurchasePriceDic = null;
		}
			
		mPurchasePriceDic = new Dictionary<string,string>();

		// Same price rebuild as onProductData, but from result.skuinfo; a repeated productId makes
		// Add throw.
		for( int i = 0; i < skuinfo.Count; ++i )
		{
			var productInfo = ( Dictionary<string,object> )skuinfo[ i ];
			
			var productId = (string)productInfo[ "productId" ];
			var price = (string)productInfo[ "price" ];

			mPurchasePriceDic.Add( productId, price );
		}

		//consume process
		var purchase = result[ "purchase" ] as List<object>;

		inAppPurchaseList = new List<Dictionary<string, object>>();

		for( int i = 0; i < purchase.Count; ++i )
		{
			var purchaseInfo = ( Dictionary<string,object> )purchase[ i ];

			var itemType = (string)purchaseInfo[ "itemType" ];
			var productId = (string)purchaseInfo[ "productId" ];

			// Only "inapp" items are queued; purchases of any other item type are left alone.
			if( "inapp".Equals( itemType ) )
			{
				inAppPurchaseList.Add( purchaseInfo );
			}
		}
		
		// Prices are already in place when the purchase pass starts.
		CheckConsumeList();
	}

	public void CheckConsumeList()
	{
		// Same walk as CheckConsumeListIOS, but the server gets the signature and originalJson,
		// and its reply goes to CheckedConsume.
		if( inAppPurchaseList.Count > 0 )
		{
			var product = inAppPurchaseList[ consumeListIndex ];

			var productID = (string)product[ "productId" ];
			var sig = (string)product[ "signature" ];
			var receiptData = (string)product[ "originalJson" ];
			
			ShopDataManager.instance.RequestBuyProductItem( 0, productID, sig, receiptData, CheckedConsume );

		}
		else
		{
			onConsumeProducts(string.Empty);
		}
	}

	public void CheckedConsume( int buyStatus )
    {
        // Status 4 or more ends the pass without consuming anything, including purchases the
        // server accepted earlier in the list.
        if (buyStatus >= 4)
        {
            onConsumeProducts(string.Empty);
            return;
        }

        var product = inAppPurchaseList[consumeListIndex];
        var productId = (string)product["productId"];
        var isConsumable = true;
        // Every queued purchase is marked consumable.
        consumeList.Add(new GoogleProductItem(productId, isConsumable));

        // The index is compared with Count - 1 before advancing: with 3 purchases, indexes 0 and 1
        // recurse, and index 2 sends all 3 to consumeProducts in one call.
        if (consumeListIndex == inAppPurchaseList.Count - 1)
            CylarixHubIABHelper.android.consumeProducts(consumeList);
        else
        {
            consumeListIndex++;
            CheckConsumeList();
        }
    }
	
	public void onFailedToQueryInventory( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
		
		var statusCode = (long)json[ "statusCode" ];
		
        GameManager.instance.LoadStoreItemDataFail(statusCode);
	}

	public void onPurchaseProduct( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
		var result = json[ "result" ] as Dictionary<string,object>;
		var purchase = result["purchase"] as Dictionary<string, object>;
			
		string signature = purchase["signature"] as string;
		string receipt = purchase["originalJson"] as string;
				
		PurchaseSuccess( receipt, signature );
	}
	
	public void onFailedToPurchaseProduct( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
        
		var statusCode = (long)json[ "statusCode" ];

		// Here the cancel status is -205, not the 2 used by onFailedToPurchaseProductItem.
		if(  statusCode == -205 )
		{
			ShowCancelPopup();
		}
		else
		{
			ShowErrorPopup( statusCode.ToString() );
		}
	}
	

	public void onConsumeProduct( string msg )
	{
		var json = MiniJSON.Json.Deserialize( msg ) as Dictionary<string,object>;
		var statusCode = (long)json[ "statusCode" ];
		
        ShowSuccessPopup();
	}
	
	public void onFailedToConsumeProduct( string msg )
	{
	}
	
	public void onConsumeProducts( string msg )
	{
	
        // Every ending of the startup purchase pass lands here, whether it finished, was stopped
        // or had nothing to do.
        GameManager.instance.TransitionToMainMenu();
	}
	
	public void onFailedToConsumeProducts( string msg )
	{
	}

	public void onGetRejoinTimestamp( string msg )
	{
	}

	public void onFailedToGetRejoinTimestamp( string msg )
	{
	}

#endregion
}


#endregion
