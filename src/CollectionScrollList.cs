/*
 * Builds a paged NGUI scroll list of cars from a dictionary that maps each car number to a state
 * value. ShowCarCollectionScrollList destroys the old pages and creates one copy of Item per
 * twelve cars. It fills each cell's child objects and starts one icon-loading coroutine per car.
 * LoadCarIcon advances curScrollItemIndex, which Show compares with scrollItemCount before raising
 * scrollListComplete. AttachCarItemFromGacha searches the pages Show has already built, so it only
 * finds cars after Show has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollectionScrollList : MonoBehaviour {
	//テクスチャー生成用アイテム 
	public GameObject Item;

	//1ページに表示するアイテム数
	public const int CollectionScrollGroupNum = 12;
	
	//スクロールリスト用の配列
	List<GameObject> mScrollList;
	
	//ガレージデータマネージャ
	static GarageDataManager garageDataManager = null;

	//割合スケール
	float ratioScaleX;
	float ratioScaleY;
	
	//スクロールアイテム数
	int scrollItemCount;
	/// <summary>
	/// Counts icons whose textures have arrived through LoadCarIcon; it is compared with
	/// scrollItemCount to decide whether the list is complete.
	/// </summary>
	int curScrollItemIndex;

	public delegate void ScrollListComplete();
	public event ScrollListComplete scrollListComplete;


	/// <summary>
	/// インスタンス初期化
	/// </summary>
	public void InitInstance(){
		if(garageDataManager == null) {
			garageDataManager = GarageDataManager.instance;
		}
		if (mScrollList == null) {
			mScrollList = new List<GameObject> ();
		}
	}

	/// <summary>
	/// オブジェクト破棄
	/// </summary>
	void OnDestroy(){
		Item = null;
		mScrollList = null;
		garageDataManager = null;
	}

	/// <summary>
	/// コレクションリスト表示
	/// </summary>
	/// <param name="carDic">所持車list</param>
	public void ShowCarCollectionScrollList(Dictionary<short,int> carDic) {
		InitInstance ();

		///リスト削除
		RemoveScrollList();
		
		///所持車リスト
		//次に生成する車のNO
		curScrollItemIndex = 0;
		scrollItemCount = 0;
		// Keys are taken in the dictionary's enumeration order, and cells are filled in that same
		// order.
		List<short> carNoList = new List<short>();
		foreach( KeyValuePair<short, int> i in carDic ){
			carNoList.Add(i.Key);
			scrollItemCount++;
		}

		// The popup panel's scale sizes the clip region and grid position: at scale 1 the clip is
		// 1180 by 560 and the grid sits at y 280.
		ratioScaleX = GameObject.Find ("Panel-Popup").gameObject.transform.localScale.x;
		ratioScaleY = GameObject.Find ("Panel-Popup").gameObject.transform.localScale.y;

		//スクロールリストパネルサイズ
		float grid_scroll_position_x = 0f * ratioScaleX;
		transform.parent.localPosition = new Vector3(grid_scroll_position_x,-68,0);

		//パネルサイズ動的変更
		UIPanel myPanel = transform.parent.GetComponent<UIPanel> ();
		myPanel.baseClipRegion = new Vector4 (0f, 0f, 1180f * ratioScaleX, 560 * ratioScaleY);

		//基準スケール
		this.transform.localScale = new Vector3 (ratioScaleX,ratioScaleY, 0f);
		
		//グリッド位置
		this.transform.localPosition = new Vector3(0f * ratioScaleX,280f * ratioScaleY,0);
		
		//スクロールリスト用コンテンツ作成
		int loopIndexMax = carNoList.Count / CollectionScrollGroupNum;
		int remainder = carNoList.Count % CollectionScrollGroupNum;
		
		//余りが出て来たら＋１
		if( remainder != 0 ){
			loopIndexMax++;
		}
		
		//最低一個分のアイテム数を作成し準備
		if( 0 == loopIndexMax ){
			loopIndexMax = 1;
		}
		
		int carIndex = 0;
		
		//＋ボタンのオブジェクトを空回しする指数
		for (int i = 0; i < loopIndexMax; i++) {
			//１アイテムを作成
			GameObject newItem = (GameObject)Instantiate(Item, new Vector3(0,0,0), Quaternion.identity);
			newItem.transform.parent = this.transform;		
			newItem.transform.localScale = new Vector3(1,1,1);	
			
			//セル数分ループ(1セル12車)
			for (int j = 0; j < CollectionScrollGroupNum; j++) {
				//新規表示1 / 既存表示2
				string carItemObjName = string.Format("CarItem{0}",j);
				// The Item prefab must hold children CarItem0 to CarItem11, each with NewIcon,
				// UI-CarInfo/UI-Existed, Toggle, Texture_Icon, Dim and a
				// CarDetailInfoScrollItemTrigger; a missing child makes these lookups throw.
				GameObject parentCollection = newItem.transform.Find (carItemObjName).gameObject;				
				
				//新規アイコン
				UISprite newIcon = parentCollection.transform.Find ("NewIcon").GetComponent<UISprite> ();
				NGUITools.SetActive(newIcon.gameObject, false);
				//アイテム
				GameObject carItemObj = parentCollection.transform.Find("UI-CarInfo").gameObject;
				GameObject existedCarObj = carItemObj.transform.Find ("UI-Existed").gameObject;
				UIToggle carItemToggle = parentCollection.transform.Find ("Toggle").GetComponent<UIToggle> ();
				carItemToggle.value = false;
				CarDetailInfoScrollItemTrigger carDetailTrigger = parentCollection.GetComponent<CarDetailInfoScrollItemTrigger> ();
				UITexture carIcon =  parentCollection.transform.Find("Texture_Icon").GetComponent<UITexture>();
				UISprite dimSprite = parentCollection.transform.Find("Dim").GetComponent<UISprite>();
				NGUITools.SetActive(dimSprite.gameObject, false);
				
				// Cells are filled while cars remain; every later cell on the last page goes to
				// the blank branch.
				if( carIndex <= (carNoList.Count - 1) ){
					NGUITools.SetActive(carItemObj, true);
					
					short carNo = carNoList[carIndex];
					
					string iconName = string.Format("{0}",carNo);
					
					StartCoroutine(LoadCarIcon(carIcon,iconName));
					
					GameObject parentOverLimit = existedCarObj.transform.Find("UI-OverLimit").gameObject;
					UISprite lockIcon = existedCarObj.transform.Find ("UniqueCarIcon").GetComponent<UISprite> ();

					// State 2 stores key plus one in the trigger and shows the sp wing sprite, and
					// state 1 stores the key with the nm wing. Any other state keeps the key but
					// dims the cell and hides the owned-car block. For example, key 40 with state
					// 2 stores 41.
					if( carDic[carNo] == 2 ){
						carDetailTrigger.carNo = (short)(carNoList[carIndex] + 1);
						lockIcon.spriteName = "grge_sell_count_wing_sp";
					}else if( carDic[carNo] == 1 ){
						carDetailTrigger.carNo = carNoList[carIndex];
						lockIcon.spriteName = "grge_sell_count_wing_nm";
					}else{
						carDetailTrigger.carNo = carNoList[carIndex];
						NGUITools.SetActive(dimSprite.gameObject, true);
						NGUITools.SetActive(existedCarObj, false);
						lockIcon.spriteName = string.Empty;
					}

					carItemToggle.group = 1;

					//グレード
					int carGrade = GarageDataManager.GetCarGrade(carNo);
					UISprite carGradeIcon = carItemObj.transform.Find ("Grade").GetComponent<UISprite> ();
					// Sprite index is the grade minus one, so grade 3 gives popup_c2.
					carGradeIcon.spriteName = string.Format("popup_c{0}",(carGrade - 1));

					//車名
					UILabel carName = carItemObj.transform.Find("Label-CarName").GetComponent<UILabel>();
					carName.text = Localization.Localize(GarageDataManager.GetCarName(carNo));

					//車レベル(ユニーク車はシフト演算してる）	全車レベルを表示
					int carLv = garageDataManager.GetCarLevel(carDetailTrigger.carNo);
					carDetailTrigger.carLv = (short)carLv;
					carDetailTrigger.type = UICarInfoPopupManager.infoType.COLLECTION; 
					
					//--パーティー編成に応じた車情報表示
					tellalix.protocol.player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(carDetailTrigger.carNo);
					
					//車レベル/過給許容数	１つでも持っている車だけは、レベルと過給試験の結果を表示
					UILabel carLevel = existedCarObj.transform.Find("Label-Level").GetComponent<UILabel>();
					UILabel carLevelTitle = existedCarObj.transform.Find("Label-LvTitle").GetComponent<UILabel>();
					
					// Without player info the level labels are blanked and the three over-limit
					// icons are hidden.
					if( null == playerCarInfo ){
						carLevel.text = string.Empty;
						carLevelTitle.text = string.Empty;
						
						NGUITools.SetActive(parentOverLimit, false);
					}else{
						carLevel.text = string.Format("{0}",carLv);
						
						int overLimitMax = garageDataManager.GetCarMaxOverLimitCount(carDetailTrigger.carNo);
						int overLimitClear = garageDataManager.GetCarOverLimitCount(carDetailTrigger.carNo);
						
						// Each of the three icons is empty while the maximum reaches it, blue once
						// the clear count also reaches it, and blank otherwise. With a maximum of
						// 2 and 1 cleared, Icon1 is blue, Icon2 empty and Icon3 blank.
						for( int k = 0; k < 3; k++ ){
							string overLimitIcon = string.Format("Icon{0}",(k+1));
							UISprite overLimitSprite = parentOverLimit.transform.Find(overLimitIcon).GetComponent<UISprite>();
							
							if( overLimitMax >= (k+1) ){
								overLimitSprite.spriteName = "grge_sell_count_non";
								
								if( overLimitClear >= (k+1) ){
									overLimitSprite.spriteName = "grge_sell_count_blue";
								}
							}else{
								overLimitSprite.spriteName = string.Empty;
							}
						}
					}
					carIndex++;
				}else{
					// Blank cells get number and level zero, hide their info and make the icon
					// fully transparent.
					carDetailTrigger.carNo = 0;
					carDetailTrigger.carLv = 0;
					
					NGUITools.SetActive(carItemObj, false);
					
					carIcon.alpha = 0;
				}
			}
			//リストに保持させる
			mScrollList.Add (newItem);
		}
		// Lays out all pages now that every child has been added to the grid.
		this.GetComponent<UIGrid>().Reposition();
		//スクロールコンプリートのイベントを通知する。
		if (scrollListComplete != null) {
			// Fires here only if there are no cars or every icon has already arrived; LoadCarIcon
			// only advances the counter and never raises the event itself.
			if(scrollItemCount == 0 || curScrollItemIndex == scrollItemCount){
				scrollListComplete ();
			}
			
		}
		
		
	}

	/// <summary>
	/// ガチャデータより居棚アイテム生成
	/// </summary>
	/// <param name="carNo">車番号</param>
	public void AttachCarItemFromGacha(short carNo) {
		//スクロールリスト用コンテンツ作成
		int loopIndexMax = CollectionScrollGroupNum;
		
		// Scans every page and cell in order; the first cell whose trigger number matches is
		// highlighted, and the method then returns.
		foreach( GameObject gridScroll in mScrollList ){
			//セル数分ループ(1セル12車)
			for (int j = 0; j < loopIndexMax; j++) {
				string carItemObjName = string.Format("CarItem{0}",j);
				GameObject parentCollection = gridScroll.transform.Find (carItemObjName).gameObject;				
				
				//新規アイコン
				UISprite newSprite = parentCollection.transform.Find ("NewIcon").GetComponent<UISprite> ();
				UISprite dimSprite = parentCollection.transform.Find("Dim").GetComponent<UISprite>();

				UIToggle carItemToggle = parentCollection.transform.Find ("Toggle").GetComponent<UIToggle> ();
				CarDetailInfoScrollItemTrigger carDetailTrigger = parentCollection.GetComponent<CarDetailInfoScrollItemTrigger> ();
				// Matches the trigger's number, which for state 2 cars is the dictionary key plus
				// one.
				if( carNo == carDetailTrigger.carNo ){
					if( null == garageDataManager.GetPlayerCarInfo(carNo) ){
						NGUITools.SetActive(dimSprite.gameObject, true);
					}else{
						NGUITools.SetActive(dimSprite.gameObject, false);
					}
					NGUITools.SetActive(newSprite.gameObject, true);
					// Filled cells share toggle group 1, so turning this toggle on turns off any
					// other toggle in that group.
					carItemToggle.value = true;
					UIGrid scrollItemGrid = this.GetComponent<UIGrid>();
					UICenterOnChild scrollCenterChild = scrollItemGrid.GetComponent<UICenterOnChild>();
					// Scrolls the list so the page holding the matched cell is centered.
					scrollCenterChild.CenterOn(gridScroll.transform);

					return;
				}
			}
		}
	}

	/// <summary>
	/// Loads the car icon.
	/// </summary>
	/// <returns>The car icon.</returns>
	/// <param name="carTexture">Car texture.</param>
	/// <param name="fileName">File name.</param>
	private IEnumerator LoadCarIcon(UITexture carTexture,string fileName){
		// The callback can run after the cell is destroyed, so the cast to Object makes Unity's
		// overloaded null check reject destroyed textures. Each loaded icon gets its own new
		// material.
		yield return (StartCoroutine (AssetBundleManager.instance.LoadTexture ("CarIcon", fileName, (texture) => {
			if((Object)carTexture != null){
			carTexture.material = new Material (Shader.Find("Unlit/Transparent Colored"));
				carTexture.mainTexture = texture;
				NGUITools.SetActive(carTexture.gameObject, true);

				if (scrollListComplete != null) {
					// The counter only advances while a handler is subscribed to
					// scrollListComplete.
					curScrollItemIndex += 1;
				}
			}
		})));
	}

	/// <summary>
	/// コレクションリスト削除
	/// </summary>
	public void RemoveScrollList(){
		if (mScrollList != null) {
			foreach( GameObject i in mScrollList ){
				if( i != null ){		
					NGUITools.Destroy(i);
				}
			}
			// Emptying the list after destroying the pages keeps later searches from reaching
			// destroyed objects.
			mScrollList.Clear ();
		}
		
		//スクロールリスト管理共通部分
		UIScrollView scrollView = transform.parent.GetComponent<UIScrollView> ();
		// Returns the parent scroll view to its starting position; the parent must carry a
		// UIScrollView.
		scrollView.ResetPosition ();
	}
}
