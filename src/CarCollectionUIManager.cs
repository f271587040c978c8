/*
 * Runs the car collection screen. Start loads the atlas texture. InitInstance then links the
 * shared managers and event handlers, and a collection list request calls ShowCollectionList when
 * it answers. Brand toggles call the Show*CarList methods, which record the brand, clear
 * mIsEnableKey and rebuild the scroll list through ShowList; ShowScrollComplete schedules
 * AttachCar, which sets the flag again. The grade and spec lists edited by the sorting panel
 * filter every rebuild. The back key closes the sort panel first, then returns to a suspended
 * gacha view if there is one, and otherwise loads the main UI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class CarCollectionUIManager : MonoBehaviour
{
	public UIAtlas AtlasCollection;

	public GameObject uiDefault;
	public UIPanel panelCollectionScrollView;
	public UIPanel panelSort;
	public UIToggle[] toggleBrand;

	/// <summary>
	/// The manager fields are static, so they outlive this object and are shared by every instance;
	/// the null checks in InitInstance keep the first reference found.
	/// </summary>
	private static PopupUIManager popupUIManager;
	private static GarageDataManager garageDataManager = null;
	private static GachaUIManager gachaUIManager;

	private CollectionScrollList collectionScrollList;

	/// <summary>
	/// Brand tab number; toggleBrand[mBrandType - 1] is the matching toggle, so tab 3 highlights
	/// toggleBrand[2].
	/// </summary>
	private short mBrandType = 1;

	private	List<int> filterList = new List<int>();
	private	List<int> specList = new	List<int>();

	/// <summary>
	/// Gates BackEvent, OpenSortingMenu and the brand handlers; it is cleared while a list is being
	/// built and set again in ShowCollectionList and AttachCar.
	/// </summary>
	private	bool	mIsEnableKey = false;

	// Use this for initialization
	void	Start()
	{
		StartCoroutine(LoadAtlas());
	}
	
	IEnumerator	LoadAtlas()
	{
		// The atlas texture has to be on the material before InitCarCollectionUIManager shows any
		// widgets that use it.
		yield return StartCoroutine(LoadAtlasTexture(AtlasCollection, "DualGarageV2Atlas"));
		InitCarCollectionUIManager();
		yield return null;
	}
	
	IEnumerator LoadAtlasTexture (UIAtlas atlas, string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName,  delegate(Texture2D texture)
		 {
			atlas.spriteMaterial.mainTexture = texture;
			return;
		 }));
	}
	
	private void	InitInstance()
	{
	// When the screen is opened from the gacha view, that view is paused here and resumed by
	// ResumeGachaUI on back.
	if (gachaUIManager == null &&
		GameObject.Find("Gacha(Clone)") != null)
		{
		gachaUIManager = GameObject.Find("Gacha(Clone)").GetComponent<GachaUIManager>();
		gachaUIManager.SuspendView();
		}

		// Both filters start with every value selected: grades 1 to MAX_CAR_GRADE and specs 1 to
		// 4.
		for(int i = 0; i < Common.Def.MAX_CAR_GRADE; i++)
		{
			filterList.Add(i + 1);
		}
		
		for(int i = 0; i < 4; i++)
		{
			specList.Add(i + 1);
		}
		
		if(garageDataManager == null)
		{
			garageDataManager = GarageDataManager.instance;
		}
		
		if(collectionScrollList == null)
		{
			UIGrid uiGrid = panelCollectionScrollView.transform.Find("Grid").GetComponent<UIGrid>();
			collectionScrollList = uiGrid.GetComponent<CollectionScrollList>();
		}
		
		UIPanel panelPopup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		if(popupUIManager == null)
		{
			popupUIManager = panelPopup.GetComponent<PopupUIManager>();
		}

		// Each += here has a matching -= in RemoveDelegate; removal works with a new delegate
		// instance because delegates compare equal by target and method.
		BackKeyEventHandler.instance.onBackKeyEvent += new BackKeyEventHandler.OnBackKeyEvent (BackEvent);
		popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn (PushSinglePopupBtn);
		popupUIManager.pushChoosePopupLeftBtn += new PopupUIManager.PushChoosePopupLeftBtn (PushChoosePopupLeftBtn);
		popupUIManager.pushChoosePopupRightBtn += new PopupUIManager.PushChoosePopupRightBtn (PushChoosePopupRightBtn);
		popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn (PushPopupCloseBtn);
	}

	void	RemoveDelegate()
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= new BackKeyEventHandler.OnBackKeyEvent (BackEvent);
		popupUIManager.pushSinglePopupBtn -= new PopupUIManager.PushSinglePopupBtn (PushSinglePopupBtn);
		popupUIManager.pushChoosePopupLeftBtn -= new PopupUIManager.PushChoosePopupLeftBtn (PushChoosePopupLeftBtn);
		popupUIManager.pushChoosePopupRightBtn -= new PopupUIManager.PushChoosePopupRightBtn (PushChoosePopupRightBtn);
		popupUIManager.pushPopupCloseBtn -= new PopupUIManager.PushPopupCloseBtn (PushPopupCloseBtn);
	}

	void	OnDestroy()
	{
		RemoveDelegate();
	}
	
	public void BackEvent()
	{	
		if(mIsEnableKey == false)
		{
			return;
		}

		// Back closes the open sort panel first and goes no further on that press.
		if(panelSort.gameObject.activeSelf)
		{
			CloseSortingMenu();
			return;
	}

		if (gachaUIManager != null)
		{
			ResumeGachaUI ();
			return;
		}

		// Handlers are removed before the main UI loads, so later back presses no longer reach
		// this object.
		RemoveDelegate ();
		StartCoroutine (CloseUI ());
	}


	void ResumeGachaUI()
	{
		garageDataManager.mCollectionCarFromGacha = 0;
		gachaUIManager.ResumeView ();
		gachaUIManager = null;
		NGUITools.Destroy(gameObject);
		
		// The atlas texture is unloaded only when the collection was not opened from the garage.
		if (GarageDataManager.isCollectionFromGarage == false){
			Resources.UnloadAsset(AtlasCollection.spriteMaterial.mainTexture);
			AtlasCollection.spriteMaterial.mainTexture = null;
		}
	}
	
	IEnumerator CloseUI ()
	{
		string bundleName = "UIMain";
		string assetName = "Main";
		yield return StartCoroutine (LoadMenuManager.instance.LoadUI (bundleName, assetName, gameObject, AtlasCollection, null, true));
		yield return null;
	}

	private void PushSinglePopupBtn(int popupType)
	{

	}
	
	private void PushChoosePopupLeftBtn(int popupType)
	{

	}
	
	private void PushChoosePopupRightBtn(int popupType)
	{

	}
	
	private void PushPopupCloseBtn(int popupType)
	{

	}
	
	private void InitCarCollectionUIManager()
	{
		InitInstance();
		mIsEnableKey = false;

		// The key flag stays false until ShowCollectionList runs from this request's callback.
		garageDataManager.RequestCollectionList(ShowCollectionList);
	}
	
	private void ShowCollectionList(int result)
	{
		NGUITools.SetActive(uiDefault, true);
		mIsEnableKey = true;

		if(garageDataManager.mCollectionCarFromGacha != 0)
		{
			// A car sent from gacha picks the starting tab: CYLARIX and CYNOS both map to tab 1,
			// CHOROQ to 3 and KIA to 2.
			switch (GarageDataManager.GetCarBrand ((short)garageDataManager.mCollectionCarFromGacha))
			{
				case (short)GarageDataManager.CARBRAND.BRAND_CYLARIX:
				case (short)GarageDataManager.CARBRAND.BRAND_CYNOS:
				mBrandType = 1;
				break;

				case (short)GarageDataManager.CARBRAND.BRAND_CHOROQ:
				mBrandType = 3;
				break;

				case (short)GarageDataManager.CARBRAND.BRAND_KIA:
				mBrandType = 2;
				break;
			}
		}
		switch (mBrandType)
		{
			case (short)GarageDataManager.CARBRAND.BRAND_CYLARIX:
			{
				// mBrandType is set to -1 before the call so the Show method's "already on this
				// brand" check does not stop the first build.
				mBrandType = -1;
				ShowCylarixCarList();
			}	break;
			case (short)GarageDataManager.CARBRAND.BRAND_CHOROQ:
			{
				mBrandType = -1;
				ShowChoroqCarList();
			}	break;
			case (short)GarageDataManager.CARBRAND.BRAND_KIA:
			{
				mBrandType = -1;
				ShowKiaCarList();
			}	break;
		}
	}
	
	public	void	ChangeToggleState()
	{
		for(int i = 0;	i < toggleBrand.Length; i++)
		{
			UILabel toggleLabel = toggleBrand[i].gameObject.transform.Find("Label").GetComponent<UILabel>();
			if(i == mBrandType-1)
			{
				// Only startsActive and the label colour change here (white for the chosen brand,
				// grey for the rest), not the toggle value.
				toggleBrand[i].startsActive = true;
				toggleLabel.color = new Color(1f, 1f, 1f);
			}
			else
			{
				toggleBrand[i].startsActive = false;
				toggleLabel.color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
	}

	private	void	InitToggleState()
	{
		// Sets the toggle values back to the current brand; used when a click is refused so the UI
		// does not show a brand that was not loaded.
		for(int i = 0; i < toggleBrand.Length; i++)
		{
			if(mBrandType - 1 == i)
			{
				toggleBrand[i].value = true;
			}
			else
			{
				toggleBrand[i].value = false;
			}
		}
	}
	
	public void	ShowCylarixCarList()
	{
		// A click is ignored while a build is running or when the brand is already shown.
		if((!mIsEnableKey) || (mBrandType == (short)GarageDataManager.CARBRAND.BRAND_CYLARIX))
		{
			InitToggleState();
			return;
		}
		mBrandType = (short)GarageDataManager.CARBRAND.BRAND_CYLARIX;
		mIsEnableKey = false;
		ChangeToggleState();
		ShowList();
	}

	public void	ShowChoroqCarList()
	{
		if((!mIsEnableKey) || (mBrandType == (short)GarageDataManager.CARBRAND.BRAND_CHOROQ))
		{
			InitToggleState();
			return;
		}
		mBrandType = (short)GarageDataManager.CARBRAND.BRAND_CHOROQ;
		mIsEnableKey = false;
		ChangeToggleState();
		ShowList();
	}
	
	public void	ShowKiaCarList()
	{
		if((!mIsEnableKey) || (mBrandType == (short)GarageDataManager.CARBRAND.BRAND_KIA))
	{
			InitToggleState();
			return;
		}
		mBrandType = (short)GarageDataManager.CARBRAND.BRAND_KIA;
		mIsEnableKey = false;
		ChangeToggleState();
		ShowList();
	}
	
	private void	ShowList()
	{
		// The old items are cleared before the filtered table for the current brand, grades and
		// specs is fetched.
		collectionScrollList.RemoveScrollList();
		
		Dictionary<short, int> table = garageDataManager.GetCollectionCarList(mBrandType, filterList, specList);
		
		// The handler is added before the build starts so that its completion event is caught;
		// ShowScrollComplete removes it again, so each build handles one completion.
		collectionScrollList.scrollListComplete	+= new CollectionScrollList.ScrollListComplete( ShowScrollComplete );
		collectionScrollList.ShowCarCollectionScrollList(table);
	}
	
	private	void	ShowScrollComplete()
	{
		collectionScrollList.scrollListComplete	-= new CollectionScrollList.ScrollListComplete( ShowScrollComplete );

		// AttachCar runs 0.1 s after the list reports that it is complete.
		Invoke ("AttachCar", 0.1f);
	}

	private void	AttachCar()
	{
		CancelInvoke ("AttachCar");
		if(garageDataManager.mCollectionCarFromGacha != 0)
		{
			// The car number is rounded down to its tens and 1 is added: 1234 / 10 * 10 + 1 =
			// 1231.
			int nCarIndex = garageDataManager.mCollectionCarFromGacha / 10 * 10 + 1;
			collectionScrollList.AttachCarItemFromGacha((short)nCarIndex);
			garageDataManager.mCollectionCarFromGacha = 0;
	}

		RequestErrorHandler.instance.SetDisableScreen (false);
		LoadMenuManager.instance.DestroyBeforeMenu(AtlasCollection.name);
		// The end of every list build; brand clicks, sorting and back work again from here.
		mIsEnableKey = true;
}

	public	void	OpenSortingMenu()
	{
		if(mIsEnableKey == false)
		{
			return;
		}
		mIsEnableKey = false;
		
		NGUITools.SetActive(panelSort.gameObject, true);
		
		// Grade toggles beyond MAX_CAR_GRADE are hidden; the others are ticked when their grade is
		// in filterList.
		for(int i = 0; i < Common.Def.TOGGLE_GRADE_COUNT; i++)
		{
			string targetName = string.Format("CarSorting/Toggle-Grade{0}", (i+1));
			UIToggle toggle = panelSort.gameObject.transform.Find (targetName).GetComponent<UIToggle>();
			
			if (i >= Common.Def.MAX_CAR_GRADE)
			{
			 	toggle.gameObject.SetActive(false);
			}
			else
			{
				toggle.value = false;
				foreach(int carGrade in filterList)
				{
					if(carGrade == (i+1))
					{
						toggle.value = true;
						break;
					}
				}
			}
		}
		
		for(int i = 0; i < 4; i++)
		{
			string targetName = string.Format("CarSorting/Toggle-Type{0}", (i+1));
			UIToggle toggle = panelSort.gameObject.transform.Find (targetName).GetComponent<UIToggle>();
			toggle.value = false;
			
			foreach(int carType in specList)
			{
				if(carType == (i+1))
				{
					toggle.value = true;
					break;
				}
			}
		}
		
		mIsEnableKey = true;
	}
	
	public	void	SaveCarSorting()
	{
		// Both lists are rebuilt from the toggles, so unticking everything leaves a list empty.
		filterList.Clear();
		specList.Clear();
		for(int i = 0; i < Common.Def.TOGGLE_GRADE_COUNT; i++)
		{
			string targetName = string.Format("CarSorting/Toggle-Grade{0}", (i+1));
			UIToggle toggle = panelSort.gameObject.transform.Find (targetName).GetComponent<UIToggle>();
			if (i >= Common.Def.MAX_CAR_GRADE)
			{
				toggle.gameObject.SetActive(false);
				continue;
			}
			if(toggle.value)
	{
				filterList.Add(i + 1);
	}
		}
		
		for(int i = 0; i < 4; i++)
		{
			string targetName = string.Format("CarSorting/Toggle-Type{0}", (i+1));
			UIToggle toggle = panelSort.gameObject.transform.Find (targetName).GetComponent<UIToggle>();
			if(toggle.value)
			{
				specList.Add(i + 1);
			}
		}
		
		CloseSortingMenu();
		// The key stays off through the rebuild until AttachCar sets it again.
		mIsEnableKey = false;
		ShowList ();
	}
	
	public	void	CloseSortingMenu()
	{
		NGUITools.SetActive(panelSort.gameObject, false);
	}
}
