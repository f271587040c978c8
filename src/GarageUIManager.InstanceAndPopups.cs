using UnityEngine;
using tellalix.protocol;

public partial class GarageUIManager : MonoBehaviour
{
	/// <summary>
	/// Gathers the managers, scroll lists and crew bonuses the garage works with, opens every sort
	/// filter, and subscribes to the managers' and the popup's events.
	/// </summary>
	void InitInstance()
	{
		if( playerMgrInstance == null ) playerMgrInstance = PlayerDataManager.instance;
		if( garageDataManager == null ) garageDataManager = GarageDataManager.instance;
		if( stageMgrInstance == null ) stageMgrInstance = StageManager.instance;
		if( leagueMgrInstance == null ) leagueMgrInstance = LeagueManager.instance;
		if( cupMgrInstance == null ) cupMgrInstance = CupManager.instance;
		if( expertCupMgrInstance == null ) expertCupMgrInstance = ExpertCupManager.instance;
		if( shopDataManager == null ) shopDataManager = ShopDataManager.instance;
		if( crewDataManager == null ) crewDataManager = CrewDataManager.instance;

		UIPanel panelPopup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		if( popupUIManager == null ) popupUIManager = panelPopup.GetComponent<PopupUIManager>();

		garageScrollList = panelGarageScrollView.transform.Find("Grid").GetComponent<GarageScrollList>();
		playerCardScrollList = panelPlayerCardScrollView.transform.Find("Grid").GetComponent<GarageScrollList>();

		// The engineer lowers tuning, over-limit and card costs; the manager lowers refuelling and
		// item prices. An empty seat gives no bonus.
		mEngineerStateInfo = GetCrewStatInfo(tellalix.prop.engineer_no);
		mManagerStateInfo = GetCrewStatInfo(tellalix.prop.manager_no);

		// Every grade (1 to MAX_CAR_GRADE) and every track type (1 to 4) is selected at first, so
		// the car and card lists start unfiltered.
		filterList.Clear();
		cardFilterList.Clear();
		for( int grade = 1; grade <= Common.Def.MAX_CAR_GRADE; grade++ ){
			filterList.Add(grade);
			cardFilterList.Add(grade);
		}
		specList.Clear();
		cardSpecList.Clear();
		for( int spec = 1; spec <= 4; spec++ ){
			specList.Add(spec);
			cardSpecList.Add(spec);
		}

		AddAllDelegate();
	}

	// A garage left without starting a race must not keep answering the managers' events.
	void OnDestroy()
	{
		if( garageDataManager != null ) RemoveAllDelegate();
	}

	game_crew_level_stat_info GetCrewStatInfo(short crewSetKey)
	{
		int crewNo = crewDataManager.playerCrewSetInfo.GetPropTable(crewSetKey);
		player_crew_info playerCrewInfo = null;
		if( crewNo == 0 || !crewDataManager.playerCrewInfo.TryGetValue((short)crewNo, out playerCrewInfo) ) return null;

		int crewLv = playerCrewInfo.GetPropTable((short)player_crew_info.PropType.CREW_LEVEL);
		return crewDataManager.gameCrewInfo[(short)crewNo].GetLevelStatTableInfo().GetLevelStatTable()[(short)crewLv];
	}

	void AddAllDelegate()
	{
		garageDataManager.tuningResultSuccess += ShowTuningResult;
		garageDataManager.compoundResultSuccess += ShowCompoundResult;
		garageDataManager.breakResultSuccess += ShowBreakResult;
		garageDataManager.overLimitResultSuccess += ShowOverLimitResult;
		garageDataManager.buildCardSuccess += ShowBuildCarResult;
		garageDataManager.sellCardSuccess += ShowSellCardResult;
		garageDataManager.chargeGasolineSuccess += ShowChargeGasolineResult;
		garageDataManager.changeTitleCarSuccess += ShowTitleCarResult;
		garageDataManager.errorResult += ShowErrorResult;

		shopDataManager.selectCarShopInfoResultSuccess += ShowSelectCarShopInfo;
		shopDataManager.buySlotResultSuccess += ShowBuySlotResultSuccess;
		shopDataManager.errorResult += ShowErrorResult;

		popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn += PushPopupCloseBtn;
	}

	/// <summary>
	/// Called before the gacha screen opens over the garage and before the race starts, so their
	/// events no longer reach this screen.
	/// </summary>
	void RemoveAllDelegate()
	{
		garageDataManager.tuningResultSuccess -= ShowTuningResult;
		garageDataManager.compoundResultSuccess -= ShowCompoundResult;
		garageDataManager.breakResultSuccess -= ShowBreakResult;
		garageDataManager.overLimitResultSuccess -= ShowOverLimitResult;
		garageDataManager.buildCardSuccess -= ShowBuildCarResult;
		garageDataManager.sellCardSuccess -= ShowSellCardResult;
		garageDataManager.chargeGasolineSuccess -= ShowChargeGasolineResult;
		garageDataManager.changeTitleCarSuccess -= ShowTitleCarResult;
		garageDataManager.errorResult -= ShowErrorResult;

		shopDataManager.selectCarShopInfoResultSuccess -= ShowSelectCarShopInfo;
		shopDataManager.buySlotResultSuccess -= ShowBuySlotResultSuccess;
		shopDataManager.errorResult -= ShowErrorResult;

		popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn -= PushPopupCloseBtn;
	}

	/// <summary>
	/// The slot popup's button buys the slot. Every other single popup (errors, notices) only gives
	/// input back.
	/// </summary>
	void PushSinglePopupBtn(int popupType)
	{
		if( popupType == (int)GlobalConst.POOPUP_RESULT.BUY_SLOT_3_COIN ){
			RequestBuySlot();
			return;
		}
		mIsEnableKey = true;
	}

	void PushChoosePopupLeftBtn(int popupType)
	{
		mIsEnableKey = true;
	}

	/// <summary>
	/// OK of a confirmation: dismantle, over-limit or build. Each of those was asked for with input
	/// locked and goes on only when it is unlocked again, so it is unlocked first.
	/// </summary>
	void PushChoosePopupRightBtn(int popupType)
	{
		mIsEnableKey = true;
		if( popupType == PopupUIManager.PopupID.Break ){
			StartBreak();
		}else if( popupType == PopupUIManager.PopupID.OverLimit ){
			StartOverLimit();
		}else if( popupType == POPUP_STATE.CAR_BUILD ){
			StartBuild();
		}
	}

	void PushPopupCloseBtn(int popupType)
	{
		mIsEnableKey = true;
	}

	/// <summary>
	/// The title-car toggle: asks the server to make the selected car (one of the player's own) the
	/// title car. The toggle stays as it was until the answer comes.
	/// </summary>
	public void ChangeTitleCar()
	{
		btnTitleCar.value = mSelectCarNo == DataManager.instance.titleCarNo;
		if( mIsEnableKey == false || mIsRentMode || mSelectCarNo <= 0 || btnTitleCar.value ) return;

		mIsEnableKey = false;
		garageDataManager.RequestChangeTitleCar(mSelectCarNo);
	}

	// The crown moves to the new title car in the list.
	void ShowTitleCarResult()
	{
		btnTitleCar.value = mSelectCarNo == DataManager.instance.titleCarNo;
		garageScrollList.SetTitleCar((short)DataManager.instance.titleCarNo);
		mIsEnableKey = true;
	}

	/// <summary>
	/// Empties the car information (name, type, stats, gauges and card count) while no car is shown.
	/// </summary>
	void InitCarValue()
	{
		foreach( UILabel label in labelCarInfo ){
			label.text = string.Empty;
		}
		foreach( UISlider slider in sliderCarInfo ){
			slider.value = 0f;
		}
		sliderCarCornering.value = 0f;
		sliderCarAccel.value = 0f;
		foreach( UISprite sprite in spriteCarTypeIcon ){
			sprite.spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
		}
	}

	/// <summary>
	/// Ends the tuning tutorial once the server has recorded it: the dummy tuning closes and the
	/// player's own cars are listed for the race.
	/// </summary>
	void ShowTuningTutorialComplete(int result)
	{
		if( result != Common.ErrorCode.SUCCESS ){
			ShowErrorResult(result);
			return;
		}

		GarageDataManager.isStartTuningTutorial = false;

		NGUITools.SetActive(panelTuning.gameObject, false);
		mGarageState = GarageState.STATE_GARAGE_RACE;
		NGUITools.SetActive(panelRaceCar.gameObject, true);
		ShowTitleCarBtn(true);
		// The list's completion gives input back.
		ResetList();
	}
}
