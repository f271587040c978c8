/*
 * Drives the garage tuning screens of GarageUIManager. It opens the tuning panel for a selected
 * car and fills its level, experience and stat widgets from the player's car record and the car's
 * per-level stat table. It lays out the chosen tuning cards in up to eight slots and sends the
 * tuning request. RequestTuningCarInfo checks the level cap before TuningCarInfo fills the panel,
 * and ShowTuningCardList then draws the cards. A parallel set of dummy methods feeds the tutorial
 * with fixed car and card numbers, and all methods share fields such as mSelectCarNo,
 * mSelectCardCountDic, mTuningExp, mExpectLevel, mCost and mGarageState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using tellalix.proto;
using tellalix.protocol;

public partial class GarageUIManager : MonoBehaviour
{
	/// <summary>
	/// Builds the tuning panel for the tutorial from dummyLevel and dummyExp instead of the
	/// player's car record. It then turns on the tutorial overlay with the tutorial marked complete
	/// and key input disabled.
	/// </summary>
	public void OpenDummyTuning()
	{
		ShowTitleCarBtn(false);
		// Leaving the race view first closes its menu, its scroll list and its car panel, so they
		// are not left under the tuning panel.
		if (mGarageState == GarageState.STATE_GARAGE_RACE)
		{
			CloseGarageMenuInRace();
			garageScrollList.RemoveScrollList();
			NGUITools.SetActive(panelRaceCar.gameObject, false);
		}

		// Cost starts at zero and grade is forced to 1, so the grade sprite set further down
		// becomes popup_c0.
		mCost = 0;
		mSelectCarGrade = 1;
		
		int curLvl = dummyLevel;
		
		// Stands in for maxLvl as TuningCarInfo uses it: the experience bars are filled only when
		// the dummy level differs from it, and it is the value shown and scaled in the first stat
		// slider.
		int tuningLvl = 20;

		// The old state is tested here because it is overwritten on the next line; the main garage
		// panel and list are hidden only when coming from the main view.
		if (mGarageState == GarageState.STATE_GARAGE_MAIN)
		{
			NGUITools.SetActive(panelGarage.gameObject, false);
			garageScrollList.RemoveScrollList();
		}

		mGarageState = GarageState.STATE_GARAGE_TUNING;
		NGUITools.SetActive(panelTuning.gameObject, true);		
		UILabel labelCoin = labelTuningPlayerCoin;
		// The coin balance is formatted once with thousands separators and written to both the
		// card-list label and the tuning label.
		string playerCoin = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		labelCardListPlayerCoin.text = playerCoin;
		labelCoin.text = playerCoin;
		
		UILabel labelCost = labelTuningCost;
		string tempCost = string.Format("{0:n0}", mCost);
		labelTuningDetailCost.text = tempCost;
		labelCost.text = tempCost;
		
		labelTuningCarLvl.text = string.Format("{0}", curLvl);
		
		string carNo = string.Format("{0}", mSelectCarNo);
		// The car icon loads in a coroutine, so the texture may appear after this method has
		// returned.
		StartCoroutine(LoadCarIcon(textureTuningCar, carNo));
			
		// The unique icon always takes the normal wing sprite here, while TuningCarInfo chooses
		// normal or special by the car number's last digit.
		UISprite uniqueIcon = ((UISprite)panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/UniqueIcon").GetComponent<UISprite>());
		uniqueIcon.spriteName = "grge_sell_count_wing_nm";

		UISprite gradeIcon = ((UISprite)panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/Grade").GetComponent<UISprite>());
		gradeIcon.spriteName = string.Format("popup_c{0}",mSelectCarGrade - 1);

		// All three over-limit markers are hidden for the tutorial; TuningCarInfo shows them
		// according to the car's over-limit counts.
		for (int i = 0; i < 3; ++i)
		{
			string objectName = string.Format("UI-TargetCarInfo/UI-CarInfo/UI-OverLimit/OverLimit{0}", i + 1);
			GameObject overLimitObj = (GameObject)panelTuning.gameObject.transform.Find(objectName).gameObject;
			NGUITools.SetActive(overLimitObj, false);
		}

		int curExp = dummyExp;
		// GetMinExpect gives the experience at which a level starts, and the bars and labels show
		// progress as an offset from it.
		int minExp = garageDataManager.GetMinExpect(curLvl);
		int maxExp = 0;

		UILabel labelCurLvl;
		
		labelCurLvl = labelTuningCurLvl;
		string lvl = string.Format("{0}", curLvl);
		labelDetailCurLvl.text = lvl;
		labelCurLvl.text = lvl;


		// Skipped when the level equals tuningLvl, because there is no next level to measure
		// against. Example: this level starts at 100 and the next at 300, and current experience
		// is 150, so the current bars get (150-100)/(300-100) = 0.25 and the label reads 50 / 200.
		if (curLvl != tuningLvl)
		{
			maxExp = garageDataManager.GetMinExpect(curLvl + 1);
			mBeforeTuningSlideValue = (float)(curExp - minExp) / (float)(maxExp - minExp);
			
			UISlider expSlider = sliderCurExp;
			UISlider sliderDetailExp = sliderDetailCurExp;
			float fValue = mBeforeTuningSlideValue;
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
			
			// The new-experience bars start empty because no card experience has been added yet.
			expSlider = sliderNewExp;
			sliderDetailExp = sliderDetailNewExp;
			fValue = 0;
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
			
			UILabel labelExpLvl = this.labelExpLvl;
			string expLvl = string.Format("{0}", curLvl);
			labelDetailExpLvl.text = expLvl;
			labelExpLvl.text = expLvl;
			labelExp.text = string.Format("{0} / {1}", curExp - minExp, maxExp - minExp);
		}

		// With no cards selected, the expected-level labels are blanked, overriding the level text
		// written just above.
		if (mSelectCardCountDic.Count == 0)
		{
			UILabel labelExpLvl = this.labelExpLvl;
			string expLvl = string.Empty;
			labelDetailExpLvl.text = expLvl;
			labelExpLvl.text = expLvl;
		}

		// The plus sign is added only for a nonzero gain, so an empty selection reads 0 rather
		// than +0.
		if (mTuningExp == 0)
		{
			labelDetailExp.text = string.Format("{0:n0}", mTuningExp);
		}
		else
		{
			labelDetailExp.text = string.Format("+{0:n0}", mTuningExp);
		}
		
		mMatchingIndex[0] = -1;
		mMatchingIndex[1] = -1;

		
		game_car_info carInfo = garageDataManager.GetGameCarInfo(mSelectCarNo);
		labelCarInfo[0].text = Localization.Localize(GarageDataManager.GetCarName(mSelectCarNo));
		
		// The table is keyed by level as a short; the lookup below throws KeyNotFoundException if
		// curLvl has no entry.
		Dictionary<short, tellalix.protocol.game_car_level_stat_info> levelTable = carInfo.GetLevelStatTableInfo().GetLevelStatTable();
		
		game_car_level_stat_info levelInfo = levelTable[(short)curLvl];
					
		
		int maxLevelCapped = garageDataManager.GetFullMaxLevel(mSelectCarNo);
		// The first slider is tuningLvl over the car's full max level; for example, 20 of 40 gives
		// 0.5.
		sliderCarInfo[0].value = (float)tuningLvl / (float)maxLevelCapped;
		
		
		// The max speed slider divides the table value by 12 and then by 291.66666, so a value of
		// 3500 fills it to about 1.0. The handling slider divides by 100, so 80 gives 0.8.
		sliderCarInfo[1].value = (levelInfo.GetPropTable( (short)game_car_property.CAR_PROP_TABLE_MAX_SPEED) / 12.0f ) / 291.66666f;
		sliderCarInfo[2].value = (levelInfo.GetPropTable( (short)game_car_property.CAR_PROP_TABLE_HANDLING) / 100.0f );
		
		labelCarInfo[2].text = string.Format( "{0:n0}" , tuningLvl );
		// The speed label multiplies by kpm_to_mph before dividing by 12 and truncates to int, so
		// it is on a different scale from the slider above.
		labelCarInfo[3].text = string.Format( "{0:n0}" , (int)(levelInfo.GetPropTable( (short)game_car_property.CAR_PROP_TABLE_MAX_SPEED) * kpm_to_mph / 12.0f ));
		labelCarInfo[4].text = string.Format( "{0:n0}" , levelInfo.GetPropTable( (short)game_car_property.CAR_PROP_TABLE_HANDLING) );

		
		// Cornering and acceleration are each the integer mean of their low, mid and high entries,
		// truncated; for example, 110 + 121 + 125 = 356 gives 118.
		int avgCornering = (levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_LOW) + 
				levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_MID) + 
		        levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_HIGH)) / 3;
		int avgAccel = (levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_LOW) +
					levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_MID) +
					levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_HIGH)) / 3;

		// The state was set to STATE_GARAGE_TUNING above, so this block runs and compares the
		// expected level's stats against the current level's.
		if (mGarageState == GarageState.STATE_GARAGE_TUNING)
		{
			// With mExpectLevel at zero, all four up-arrows are hidden and the expected gauges are
			// cleared in the else branch.
			if (mExpectLevel != 0)
			{
				game_car_level_stat_info expectLevelInfo = levelTable[(short)mExpectLevel];
				
				NGUITools.SetActive(tuningUpIcon[1].gameObject, true);
				// Both sides are truncated to int before subtracting, so a small table difference
				// can come out as zero and leave the arrow hidden.
				int dcurMaxSpeed = (int)(expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_MAX_SPEED) * kpm_to_mph / 12.0f ) -
						(int)(levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_MAX_SPEED) * kpm_to_mph / 12.0f );
	
				int dcurHandling = (int)(expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_HANDLING) ) - 
						(int)(levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_HANDLING) );
				
				// An arrow, its number and its gauge appear only for a strictly positive gain; no
				// change or a loss clears the gauge to 0.
				if (dcurMaxSpeed > 0 )
				{
					NGUITools.SetActive(tuningUpIcon[0].gameObject, true);
					tuningUpGage[0].text = string.Format("{0:n0}", dcurMaxSpeed) ;
					expectTuningGage[0].value = (expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_MAX_SPEED) / 12.0f ) / 291.66666f;
				}
				else
				{
					NGUITools.SetActive(tuningUpIcon[0].gameObject, false);
					expectTuningGage[0].value = 0 ;
				}
				
				if (dcurHandling > 0 )
				{
					NGUITools.SetActive(tuningUpIcon[1].gameObject, true);
					tuningUpGage[1].text = string.Format("{0:n0}", dcurHandling) ;
					expectTuningGage[1].value = (expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_HANDLING)) / 100.0f;
				}
				else
				{
					NGUITools.SetActive(tuningUpIcon[1].gameObject, false);
					expectTuningGage[1].value = 0 ;
				}
				
				int avgExpectCor = (expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_LOW) + 
					expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_MID) + 
					expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_HIGH)) / 3;
	
				int dcurCornering = avgExpectCor - avgCornering;
				
				if (dcurCornering > 0 )
				{
					NGUITools.SetActive(tuningUpIcon[2].gameObject, true);
					tuningUpGage[2].text = string.Format("{0:n0}", dcurCornering) ;
					// The cornering gauge subtracts a base of 100 and divides by 120, so an
					// average of 160 gives 0.5. The acceleration gauge further down uses 150, so
					// an average of 175 gives 0.5.
					expectTuningGage[2].value = (avgExpectCor - 100) / 120f;
				}
				else
				{
					NGUITools.SetActive(tuningUpIcon[2].gameObject, false);
					expectTuningGage[2].value = 0 ;
				}
				
				int avgExpectAcc = (expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_LOW) +
						expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_MID) +
						expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_HIGH)) / 3;
				
				int dcurAccel = avgExpectAcc - avgAccel;
				
				if (dcurAccel > 0 )
				{
					NGUITools.SetActive(tuningUpIcon[3].gameObject, true);
					tuningUpGage[3].text = string.Format("{0:n0}", dcurAccel) ;
					expectTuningGage[3].value = (avgExpectAcc - 100) / 150f;
				}
				else
				{
					NGUITools.SetActive(tuningUpIcon[3].gameObject, false);
					expectTuningGage[3].value = 0 ;
				}
			}
			else
			{
				NGUITools.SetActive(tuningUpIcon[0].gameObject, false);
				NGUITools.SetActive(tuningUpIcon[1].gameObject, false);
				NGUITools.SetActive(tuningUpIcon[2].gameObject, false);
				NGUITools.SetActive(tuningUpIcon[3].gameObject, false);
				foreach (UISlider slider in expectTuningGage)
				{
					slider.value = 0;
				}
			}
		}


		// The parts texture's object is made visible only inside LoadPartsIcon's callback, once
		// the texture has loaded.
		UITexture carCardTexture = ((UITexture)objCardInfo.transform.Find("Texture-Icon").GetComponent<UITexture>());
		string fileName = string.Format("parts_car_{0}" ,mSelectCarNo);
		StartCoroutine(LoadPartsIcon(carCardTexture, fileName));
		
		// The card count label is fixed at x0 for the tutorial.
		labelCarInfo[5].text = string.Format("x{0:n0}", 0);
		// The cornering and acceleration labels show the average minus 100, which is the same
		// offset their sliders use.
		labelCarInfo[6].text = string.Format( "{0:n0}" , (avgCornering - 100));
		sliderCarCornering.value = (avgCornering - 100) / 120f;
		
		labelCarInfo[7].text = string.Format( "{0:n0}" , (avgAccel - 100));
		sliderCarAccel.value = (avgAccel - 100) / 150f;
		
		SetAccelType(labelCarInfo[8], levelInfo);
			
		ShowCarTypeIcon(carInfo);
		
		// 개조 카드 리스트 감추기
		for (int j = 0; j < 8; j++)
		{
			NGUITools.SetActive(selectCardList[j], false);
		}

		// The tutorial panel is switched on, but every step object in it is hidden before
		// ShowTutorialComment is called.
		NGUITools.SetActive(panelTutorial.gameObject, true);
		foreach (GameObject go in tutorialObject)
		{
			NGUITools.SetActive(go, false);
		}
		
		mIsTutorialComplete = true;
		mIsTutorialEnableKey = false;
		ShowTutorialComment();

	}

	/// <summary>
	/// Switches to the card-list view for the tutorial with car 1021 selected and a one-card list
	/// holding 1111. It hides the tuning and bottom panels and clears all eight detail slots.
	/// </summary>
	private void OpenDummyCardList()
	{
		mSelectCarNo = 1021;
		
		// CloseTuningDetail leaves this detail state and restores STATE_GARAGE_TUNING and the
		// panels hidden here.
		mGarageState = GarageState.STATE_GARAGE_TUNING_DETAIL;
		
		NGUITools.SetActive(panelTuning.gameObject, false);
		NGUITools.SetActive(panelBottom.gameObject, false);
		NGUITools.SetActive(panelCardList.gameObject, true);
		
		NGUITools.SetActive(uiHaveCard, false);
		NGUITools.SetActive(uiTuningCardInfo, true);
		
		labelCardListPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		labelTuningDetailCost.text = string.Format("{0:n0}", 0);
		
		
		List<short> dummyCardList = new List<short>();
		dummyCardList.Add(1111);
		
		playerCardScrollList.ShowDummyCardScrollList(dummyCardList);
		
		for (int i = 0; i < 8; ++i)
			NGUITools.SetActive(selectDetailCardList[i], false);
	}

	/// <summary>
	/// Simulates choosing card 1111 in the tutorial. It records the card in mSelectCardCountDic,
	/// adds its tuning experience, recomputes the expected level and both bar pairs, and fills the
	/// detail slots from the selection.
	/// </summary>
	private void SelectDummyCard()
	{
		// Dictionary.Add throws if key 1111 is already present, so the selection must not already
		// hold it.
		mSelectCardCountDic.Add(1111, 1);
		playerCardScrollList.ChangeDummuCount();
		
		// mTuningExp accumulates and is not reset here, so any experience added earlier is
		// included in the total.
		mTuningExp += garageDataManager.CalculateTuningExp(1111, 0);
		// 개조 비용 및 경험치 설정
		
		UILabel labelCost = labelTuningCost;
		string tempCost = string.Format("{0:n0}", 0);
		labelTuningDetailCost.text = tempCost;
		labelCost.text = tempCost;
		
		
		
		UILabel labelExpLvl;
		
		// The dummy car is taken as level 1 with zero base experience. curLvlMinExpO keeps the
		// table's start of level 1 for the bar arithmetic, so totalExp equals mTuningExp.
		int curLvl = 1;
		int curLvlMinExp = 0;
		int curLvlMinExpO = garageDataManager.GetMinExpect(curLvl);	
		int curExp = mTuningExp;	
		int totalExp = curExp + curLvlMinExp;
		
		
		// 갱신될 레벨을 계산
		mExpectLevel = garageDataManager.GetExpectLevel(totalExp);
		
		// 갱신될 레벨의 최소경험치 계산.
		int mExpectLevelMinExp = garageDataManager.GetMinExpect(mExpectLevel);
		
		// 다음 레벨에 필요한 최소값 계산
		int nextLevelMinExp = 0;
		// The span from the expected level's start to the next level's start is the denominator
		// for both the label and the new bar.
		nextLevelMinExp = garageDataManager.GetMinExpect(mExpectLevel + 1);
		labelExpLvl = this.labelExpLvl;
		string expLvl = string.Format("{0}", mExpectLevel);
		labelDetailExpLvl.text = expLvl;
		labelExpLvl.text = expLvl;
		// The label shows progress inside the expected level over that level's span, followed by
		// the gain in NGUI color markup. Example: the expected level starts at 200 and the next at
		// 500 with a total of 260, which gives 60/300 and then (+260).
		labelExp.text = string.Format("{0}/{1}[0099FF](+{2})[-]",
				totalExp - mExpectLevelMinExp,
				nextLevelMinExp - mExpectLevelMinExp,
		        curExp);
		labelDetailExp.text = string.Format("+{0:n0}", mTuningExp);
		
		// If no level is gained, both bars use the level-1 span, with the current bar at the start
		// point and the new bar at the end point. Otherwise the current bar is emptied and the new
		// bar shows progress inside the expected level.
		if(mExpectLevel == curLvl)
		{
			mAfterTuningSlideValue = (float)(totalExp -curLvlMinExpO) / (float)(nextLevelMinExp - curLvlMinExpO);
			UISlider expSlider = sliderCurExp;
			UISlider sliderDetailExp = sliderDetailCurExp;
			float fValue = (float)(curLvlMinExp - curLvlMinExpO) / (float)(nextLevelMinExp - curLvlMinExpO);
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
			
			expSlider = sliderNewExp;
			sliderDetailExp = sliderDetailNewExp;
			fValue = mAfterTuningSlideValue;
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
		}
		else
		{
			mAfterTuningSlideValue = (float)(totalExp - mExpectLevelMinExp) / (float)(nextLevelMinExp - mExpectLevelMinExp);
			
			UISlider expSlider = sliderCurExp;
			UISlider sliderDetailExp = sliderDetailCurExp;
			float fValue = 0;
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
			
			expSlider = sliderNewExp;
			sliderDetailExp = sliderDetailNewExp;
			fValue = mAfterTuningSlideValue;
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
		}
		
		// 슬롯에 카드들 삽입 (다수 매칭 가능)
		// 개조 카드 리스트 감추기
		for (int j = 0; j < 8; j++)
		{
			NGUITools.SetActive(selectDetailCardList[j], false);
		}
		
		int count = 0;
		
		// Each key fills as many consecutive slots as its count. The slot index is shared across
		// keys, so the counts together must not exceed the eight slots.
		foreach (KeyValuePair<int, int> selectedPartIndex in mSelectCardCountDic)
		{
			for (int j = 0; j < selectedPartIndex.Value; ++j)
			{
				NGUITools.SetActive(selectDetailCardList[count], true);
				
				GameObject objCardInfo = selectDetailCardList[count].transform.Find("UI-CarCardInfo").gameObject;
				GameObject objExpCard = selectDetailCardList[count].transform.Find("UI-ExpCard").gameObject;
				NGUITools.SetActive(objCardInfo, true);
				NGUITools.SetActive(objExpCard, false);
				
				UITexture textureCar = objCardInfo.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
				NGUITools.SetActive(textureCar.gameObject, false);
				
				UISprite cardTypeIcon = (UISprite)objCardInfo.gameObject.transform.Find("CardTypeIcon").GetComponent<UISprite>();
				cardTypeIcon.spriteName = "mini_normal";
				
				// The key is rounded down to its tens and 1 is added, so 1111 stays 1111 and 1234
				// becomes 1231. That car number picks both the grade sprite and the parts icon
				// file.
				int carNo = selectedPartIndex.Key / 10 * 10 + 1;
				int grade = GarageDataManager.GetCarGrade(( short )carNo);
				
				UISprite gradeIcon = (UISprite)objCardInfo.transform.Find("Grade").GetComponent<UISprite>();
				gradeIcon.spriteName = string.Format("popup_c{0}", grade - 1);
				
				string textureFileName = string.Format("parts_car_{0}", carNo);
				StartCoroutine(LoadPartsIcon(textureCar, textureFileName));
				
				++count;
			}
		}
	}

	/// <summary>
	/// Redraws the expected-stat arrows and the card slots of the tuning panel for the tutorial. It
	/// compares the level-1 stats with those of mExpectLevel, then lays out the selected cards
	/// using car 1111's icon and grade.
	/// </summary>
	private void DummyTuningCardList()
	{
		for (int j = 0; j < 8; j++)
			NGUITools.SetActive(selectCardList[j], false);
					
		game_car_info carInfo = garageDataManager.GetGameCarInfo(mSelectCarNo);			
					
		Dictionary<short, tellalix.protocol.game_car_level_stat_info> levelTable = carInfo.GetLevelStatTableInfo().GetLevelStatTable();
		
		game_car_level_stat_info levelInfo = levelTable[(short)1];
		
		int avgCornering = (levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_LOW) + 
				levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_MID) + 
		        levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_HIGH)) / 3;
		
		int avgAccel = (levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_LOW) +
					levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_MID) +
					levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_HIGH)) / 3;
		
		// mExpectLevel is read as last set, for example by SelectDummyCard; a level with no table
		// entry makes the indexer throw KeyNotFoundException.
		game_car_level_stat_info expectLevelInfo = levelTable[(short)mExpectLevel];
		
		NGUITools.SetActive(tuningUpIcon[1].gameObject, true);
		int dcurMaxSpeed = (int)(expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_MAX_SPEED) * kpm_to_mph / 12.0f ) -
				(int)(levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_MAX_SPEED) * kpm_to_mph / 12.0f );

		int dcurHandling = (int)(expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_HANDLING) ) - 
				(int)(levelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_HANDLING) );
		
		if (dcurMaxSpeed > 0 )
		{
			NGUITools.SetActive(tuningUpIcon[0].gameObject, true);
			tuningUpGage[0].text = string.Format("{0:n0}", dcurMaxSpeed) ;
			expectTuningGage[0].value = (expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_MAX_SPEED) / 12.0f ) / 291.66666f;
		}
		else
		{
			NGUITools.SetActive(tuningUpIcon[0].gameObject, false);
			expectTuningGage[0].value = 0 ;
		}
		
		if (dcurHandling > 0 )
		{
			NGUITools.SetActive(tuningUpIcon[1].gameObject, true);
			tuningUpGage[1].text = string.Format("{0:n0}", dcurHandling) ;
			expectTuningGage[1].value = (expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_HANDLING)) / 100.0f;
		}
		else
		{
			NGUITools.SetActive(tuningUpIcon[1].gameObject, false);
			expectTuningGage[1].value = 0 ;
		}
		
		int avgExpectCor = (expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_LOW) + 
			expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_MID) + 
			expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_CORNERING_HIGH)) / 3;

		int dcurCornering = avgExpectCor - avgCornering;
		
		if (dcurCornering > 0 )
		{
			NGUITools.SetActive(tuningUpIcon[2].gameObject, true);
			tuningUpGage[2].text = string.Format("{0:n0}", dcurCornering) ;
			expectTuningGage[2].value = (avgExpectCor - 100) / 120f;
		}
		else
		{
			NGUITools.SetActive(tuningUpIcon[2].gameObject, false);
			expectTuningGage[2].value = 0 ;
		}
		
		int avgExpectAcc = (expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_LOW) +
				expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_MID) +
				expectLevelInfo.GetPropTable((short)game_car_property.CAR_PROP_TABLE_ACCEL_HIGH)) / 3;
		
		int dcurAccel = avgExpectAcc - avgAccel;
		
		if (dcurAccel > 0 )
		{
			NGUITools.SetActive(tuningUpIcon[3].gameObject, true);
			tuningUpGage[3].text = string.Format("{0:n0}", dcurAccel) ;
			expectTuningGage[3].value = (avgExpectAcc - 100) / 150f;
		}
		else
		{
			NGUITools.SetActive(tuningUpIcon[3].gameObject, false);
			expectTuningGage[3].value = 0 ;
		}
		
		// 슬롯에 카드들 삽입 (다수 매칭 가능)
		int count = 0;
		
		foreach (KeyValuePair<int, int> selectedPartIndex in mSelectCardCountDic)
		{
			for (int j = 0; j < selectedPartIndex.Value; ++j)
			{
				NGUITools.SetActive(selectCardList[count], true);
				
				GameObject obj = selectCardList[count].transform.Find("UI-CardInfo").gameObject;
				
				UISprite[] objBG = new UISprite[3];
				// BG0 and BG1 are both hidden first, then BG0 alone is shown for a normal card.
				for (int i = 0; i < 2; ++i)
				{
					string bgName = string.Format("BG{0}", i);
					objBG[i] = (UISprite)selectCardList[count].transform.Find(bgName).GetComponent<UISprite>();
					NGUITools.SetActive(objBG[i].gameObject, false);
				}
				
				NGUITools.SetActive(objBG[0].gameObject, true);
				NGUITools.SetActive(obj, true);
				
				UITexture textureCar = obj.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
				NGUITools.SetActive(textureCar.gameObject, false);
				
				UISprite cardTypeIcon = (UISprite)obj.transform.Find("CardType").GetComponent<UISprite>();
				cardTypeIcon.spriteName = "card_normal";

				// Every slot takes its icon and grade from 1111, not from the dictionary key.
				int carNo = 1111;
				int grade = GarageDataManager.GetCarGrade(( short )carNo);
				string textureFileName = string.Format("{0}", carNo);
				StartCoroutine(LoadCarIcon(textureCar, textureFileName));
				
				UISprite gradeIcon = (UISprite)obj.transform.Find("Grade").GetComponent<UISprite>();
				gradeIcon.spriteName = string.Format("popup_c{0}", grade - 1);
				
				++count;
			}
		}
	}

	/// <summary>
	/// Entry point for tuning the selected car. It refuses with a popup when the car is at or above
	/// its max level; otherwise it leaves the race view if needed and calls TuningCarInfo.
	/// </summary>
	void RequestTuningCarInfo()
	{
		mCost = 0;
		player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);

		int curLvl = playerCarInfo.GetPropTable( (short)player_car_info_property.PLAYER_CAR_INFO_PROP_LEVEL );
		int maxLvl = playerCarInfo.GetPropTable( (short)player_car_info_property.PLAYER_CAR_INFO_PROP_MAX_LEVEL );
		
		// The grade is stored in mSelectCarGrade because TuningCarInfo draws the grade sprite from
		// that field.
		mSelectCarTotalOverLimitCount = garageDataManager.GetCarMaxOverLimitCount(mSelectCarNo);
		mSelectCarCurOverLimitCount = garageDataManager.GetCarOverLimitCount(mSelectCarNo);
		mSelectCarGrade = GarageDataManager.GetCarGrade(mSelectCarNo);
		
		if (curLvl >= maxLvl)
		{
			// The message depends on whether over-limit steps remain. A nonzero total above the
			// current count gets DESC2, for example total 3 and current 1; a total of 0, or every
			// step reached, gets DESC1.
			if (mSelectCarTotalOverLimitCount != 0 && mSelectCarTotalOverLimitCount > mSelectCarCurOverLimitCount)
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TUNING_TITLE"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC2"), Localization.Localize("OK"), (int)EDefaultButton.DEFAULT_BUTTON_OK);
			}
			else
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TUNING_TITLE"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC1"), Localization.Localize("OK"), (int)EDefaultButton.DEFAULT_BUTTON_OK);
			}
			// Returning here leaves mCost at 0, but the garage state and panels stay unchanged.
			return;
		}

		ShowTitleCarBtn(false);
		if (mGarageState == GarageState.STATE_GARAGE_RACE)
		{
			CloseGarageMenuInRace();
			garageScrollList.RemoveScrollList();
			NGUITools.SetActive(panelRaceCar.gameObject, false);
		}

		TuningCarInfo();
	}

	/// <summary>
	/// Fills the tuning panel from the player's saved car: level, coins and cost, car icon, unique
	/// and over-limit markers, and the experience bars. It then draws the selected cards through
	/// ShowTuningCardList.
	/// </summary>
	private void TuningCarInfo()
	{
		player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);

		int curLvl = playerCarInfo.GetPropTable( (short)player_car_info_property.PLAYER_CAR_INFO_PROP_LEVEL );
		int maxLvl = playerCarInfo.GetPropTable( (short)player_car_info_property.PLAYER_CAR_INFO_PROP_MAX_LEVEL );
				
		if (mGarageState == GarageState.STATE_GARAGE_MAIN)
		{
			NGUITools.SetActive(panelGarage.gameObject, false);
			garageScrollList.RemoveScrollList();
		}

		mGarageState = GarageState.STATE_GARAGE_TUNING;
		NGUITools.SetActive(panelTuning.gameObject, true);		
		UILabel labelCoin = labelTuningPlayerCoin;
		string playerCoin = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		labelCardListPlayerCoin.text = playerCoin;
		labelCoin.text = playerCoin;
		
		UILabel labelCost = labelTuningCost;
		string tempCost = string.Format("{0:n0}", mCost);
		labelTuningDetailCost.text = tempCost;
		labelCost.text = tempCost;
		
		labelTuningCarLvl.text = string.Format("{0}", curLvl);
		
		string carNo = string.Format("{0}", mSelectCarNo);
		StartCoroutine(LoadCarIcon(textureTuningCar, carNo));
		
		// 한정판일 경우 개조인지 한정판인지 아이콘을 변경해 준다.
		UISprite uniqueIcon = ((UISprite)panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/UniqueIcon").GetComponent<UISprite>());
		// The last digit of the car number is compared with RUNE_TYPE_SP to choose the special
		// wing sprite; any other digit gets the normal one.
		if (mSelectCarNo % 10 == (int)rune_state_rate.RUNE_TYPE_SP)
		{
			uniqueIcon.spriteName = "grge_sell_count_wing_sp";
		}
		else
		{
			uniqueIcon.spriteName = "grge_sell_count_wing_nm";
		}
		
		GameObject uniqueCarIconEx = (GameObject)panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/UniqueCarIconEx").gameObject;
		NGUITools.SetActive(uniqueCarIconEx, false);

		// maxOverLimit sets how many markers are shown and curOverLimitCount how many are filled.
		// curOverLimit decides whether the first empty marker is highlighted.
		int maxOverLimit = garageDataManager.GetCarMaxOverLimitCount(mSelectCarNo);
		int curOverLimit = garageDataManager.GetCarEnableOverLimit(mSelectCarNo);

		// The normal and special variants of a car share the tens part of the number, with the
		// last digit replaced by the RUNE_TYPE value. Their card counts choose the marker sprites
		// below.
		int nextNormalCarNo = mSelectCarNo / 10 * 10 + (int)rune_state_rate.RUNE_TYPE_NM;
		int nextSpCarNo = mSelectCarNo / 10 * 10 + (int)rune_state_rate.RUNE_TYPE_SP;
		
		int nextNormalCardCount = garageDataManager.GetCarCardCount((short)nextNormalCarNo);
		int nextSpCardCount = garageDataManager.GetCarCardCount((short)nextSpCarNo);
		
		int curOverLimitCount = garageDataManager.GetCarOverLimitCount(mSelectCarNo);

		UISprite gradeIcon = ((UISprite)panelTuning.gameObject.transform.Find("UI-TargetCarInfo/UI-CarInfo/Grade").GetComponent<UISprite>());
		gradeIcon.spriteName = string.Format("popup_c{0}",mSelectCarGrade - 1);
		
		// 오버 리밋 계산
		bool isCurOverLimitSetting = false;
		
		
		// Marker i+1 is shown only when maxOverLimit reaches it. Filled markers get the blue
		// sprite and play their TweenAlpha. The first empty marker, if curOverLimit is positive,
		// gets orange when a special card is owned, blue when only a normal card is owned, and
		// stays empty otherwise. Example: max 3, filled 1 and curOverLimit 1 give blue,
		// highlighted, empty.
		for (int i = 0; i < 3; ++i)
		{
			string objectName = string.Format("UI-TargetCarInfo/UI-CarInfo/UI-OverLimit/OverLimit{0}", i + 1);
			GameObject overLimitObj = (GameObject)panelTuning.gameObject.transform.Find(objectName).gameObject;
			overLimitObj.SetActive(true);
			
			UISprite checkImage = ((UISprite)overLimitObj.gameObject.transform.Find("Checkmark").GetComponent<UISprite>());
			UISprite BGImage = ((UISprite)overLimitObj.gameObject.transform.Find("Background").GetComponent<UISprite>());
			// 오버 한계치 최대 치보가 클때
			if (maxOverLimit >= i + 1)
			{
				NGUITools.SetActive(BGImage.gameObject, true);
				checkImage.spriteName = string.Empty;
				// 현재 한계 치
				if (curOverLimitCount >= i + 1)
				{
					checkImage.spriteName = "grge_sell_count_blue";
					checkImage.gameObject.GetComponent<TweenAlpha>().Play(false);
					
					// 모두 달성 했을때
					if (maxOverLimit == curOverLimitCount && curOverLimitCount == (i + 1) && uniqueIcon.spriteName == "grge_sell_count_wing_nm")
					{
						if (nextSpCardCount > 0)
							NGUITools.SetActive(uniqueCarIconEx, true);
					}
				}
				else
				{
				
					if (curOverLimit > 0 && !isCurOverLimitSetting)
					{
						if (nextSpCardCount > 0)
							checkImage.spriteName = "grge_sell_count_orange";
						else if (nextNormalCardCount > 0)
							checkImage.spriteName = "grge_sell_count_blue";

						// The flag limits the highlight to the first empty marker, even if no
						// sprite was chosen for it.
						isCurOverLimitSetting = true;
					}
				}
			}
			else
			{
				NGUITools.SetActive(overLimitObj, false);
			}
		}

		// Experience is the car's stored total, and it is displayed as an offset from the start of
		// its current level.
		int curExp = playerCarInfo.GetPropTable( (short)player_car_info_property.PLAYER_CAR_INFO_PROP_EXP );
		int curLvlMinExpO = garageDataManager.GetMinExpect( curLvl );
		int nextLvlMinExp = 0;

		UILabel labelCurLvl;

		labelCurLvl = labelTuningCurLvl;
		string lvl = string.Format("{0}", curLvl);
		labelDetailCurLvl.text = lvl;
		labelCurLvl.text = lvl;


		// Below max level, the bars use the span to the next level. At max level there is no such
		// span, so the current bar is emptied and the label shows the raw experience over itself,
		// for example 900 / 900.
		if (curLvl != maxLvl)
		{
			nextLvlMinExp = garageDataManager.GetMinExpect( curLvl + 1 );
			mBeforeTuningSlideValue = (float)(curExp - curLvlMinExpO) / (float)(nextLvlMinExp - curLvlMinExpO);
			
			UISlider expSlider = sliderCurExp;
			UISlider sliderDetailExp = sliderDetailCurExp;
			float fValue = mBeforeTuningSlideValue;
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
			
			expSlider = sliderNewExp;
			sliderDetailExp = sliderDetailNewExp;
			fValue = 0;
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
			
			UILabel labelExpLvl = this.labelExpLvl;
			string expLvl = string.Format("{0}", curLvl);
			labelDetailExpLvl.text = expLvl;
			labelExpLvl.text = expLvl;
			labelExp.text = string.Format("{0} / {1}", curExp - curLvlMinExpO, nextLvlMinExp - curLvlMinExpO);
        }
        else
        {
			mBeforeTuningSlideValue = 0f;
			UISlider expSlider = sliderCurExp;
			UISlider sliderDetailExp = sliderDetailCurExp;
			float fValue = mBeforeTuningSlideValue;
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
			
			expSlider = sliderNewExp;
			sliderDetailExp = sliderDetailNewExp;
			fValue = 0;
			sliderDetailExp.value = fValue;
			expSlider.value = fValue;
			
			UILabel labelExpLvl = this.labelExpLvl;
			string expLvl = string.Format("{0}", curLvl);
			labelDetailExpLvl.text = expLvl;
			labelExpLvl.text = expLvl;
			labelExp.text = string.Format("{0} / {1}", curExp, curExp);

        }

		// With no cards selected, the expected-level labels are blanked, overriding the level just
		// written.
		if (mSelectCardCountDic.Count == 0)
		{
			UILabel labelExpLvl = this.labelExpLvl;
			string expLvl = string.Empty;
			labelDetailExpLvl.text = expLvl;
			labelExpLvl.text = expLvl;
		}

		if (mTuningExp == 0)
		{
			labelDetailExp.text = string.Format("{0:n0}", mTuningExp);
		}
		else
		{
			labelDetailExp.text = string.Format("+{0:n0}", mTuningExp);
		}

		// The card slots are drawn last, and ShowTuningCardList ends by calling ShowCarInfo for
		// mSelectCarNo.
		ShowTuningCardList();
	}

	/// <summary>
	/// Lays out the selected cards in selectCardList with one slot per copy, stores each card key
	/// on the slot's SelectPartsItemTrigger, then refreshes the car info for mSelectCarNo.
	/// </summary>
	private void ShowTuningCardList()
	{
		// 개조 카드 리스트 감추기
		for (int j = 0; j < 8; j++)
			NGUITools.SetActive(selectCardList[j], false);

		int count = 0;
		
		foreach (KeyValuePair<int, int> selectedPartIndex in mSelectCardCountDic)
		{
			for (int j = 0; j < selectedPartIndex.Value; ++j)
			{
				NGUITools.SetActive(selectCardList[count], true);
				
				GameObject obj = selectCardList[count].transform.Find("UI-CardInfo").gameObject;
				
				UISprite[] objBG = new UISprite[3];
				for (int i = 0; i < 2; ++i)
				{
					string bgName = string.Format("BG{0}", i);
					objBG[i] = (UISprite)selectCardList[count].transform.Find(bgName).GetComponent<UISprite>();
					NGUITools.SetActive(objBG[i].gameObject, false);
				}
				
				SelectPartsItemTrigger partsItemTrigger = selectCardList[count].GetComponent<SelectPartsItemTrigger>();
				partsItemTrigger.selectedPartNo = selectedPartIndex.Key;
				// 경험치 카드일 경우
				if (selectedPartIndex.Key == 4998 || selectedPartIndex.Key == 3998 || selectedPartIndex.Key == 2998 || selectedPartIndex.Key == 1998 || selectedPartIndex.Key == 5998)
				{
					NGUITools.SetActive(obj, false);
					NGUITools.SetActive(objBG[1].gameObject, true);
					UILabel expCardCount = ((UILabel)objBG[1].gameObject.transform.Find("Label").GetComponent<UILabel>());
					expCardCount.text = Localization.Localize(GarageDataManager.GetExpName(( short )selectedPartIndex.Key));
					
				}
				else
				{
					NGUITools.SetActive(objBG[0].gameObject, true);
					NGUITools.SetActive(obj, true);
					
					UITexture textureCar = obj.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
					NGUITools.SetActive(textureCar.gameObject, false);
					
					UISprite cardTypeIcon = (UISprite)obj.transform.Find("CardType").GetComponent<UISprite>();
					cardTypeIcon.spriteName = GarageDataManager.GetCardBGName(( short )selectedPartIndex.Key);

					// The key's last digit is replaced with RUNE_TYPE_NM, so normal and special
					// cards of one car show the same icon and grade; only the card type sprite
					// differs.
					int carNo = selectedPartIndex.Key / 10 * 10 + (int)rune_state_rate.RUNE_TYPE_NM;
					int grade = GarageDataManager.GetCarGrade(( short )carNo);

					string textureFileName = string.Format("{0}", carNo);
					StartCoroutine(LoadCarIcon(textureCar, textureFileName));
					
					UISprite gradeIcon = (UISprite)obj.transform.Find("Grade").GetComponent<UISprite>();
					gradeIcon.spriteName = string.Format("popup_c{0}", grade - 1);
				}
				++count;
			}
		}
		
		// The car info is refreshed after the slots, so it reflects the current mSelectCarNo.
		ShowCarInfo(mSelectCarNo);

	}
	
	/// <summary>
	/// Waits on the load of fileName from the PartsCar bundle. The callback gives the texture a new
	/// material with the Unlit/Transparent Colored shader, assigns the texture and only then
	/// activates the object, and does nothing if the target texture is null.
	/// </summary>
	private IEnumerator LoadPartsIcon(UITexture carTexture, string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture ("PartsCar",
				fileName,
				delegate( Texture2D texture ){
					if(carTexture != null) {
						carTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
						carTexture.mainTexture = texture;
						NGUITools.SetActive(carTexture.gameObject, true);
					}
				} /* texture callback */));
	}
	
	/// <summary>
	/// Returns from the card-list view to the tuning panel, clearing the card scroll list and
	/// showing the tuning and bottom panels again.
	/// </summary>
	public void CloseTuningDetail()
	{
		mGarageState = GarageState.STATE_GARAGE_TUNING;
		
		playerCardScrollList.RemoveScrollList();
		
		NGUITools.SetActive(panelTuning.gameObject, true);		
		NGUITools.SetActive(panelBottom.gameObject, true);			
		NGUITools.SetActive(panelCardList.gameObject, false);
	}

	/// <summary>
	/// Sends the tuning request after a series of checks, each failing check showing a popup and
	/// returning. mIsEnableKey is cleared on entry and is not set again on any path in this method,
	/// so further presses are ignored until it is set true again.
	/// </summary>
	public void StartTuning()
	{
		if (!mIsEnableKey)
			return;

		mIsEnableKey = false;

		// In the tuning tutorial the checks are skipped, and DummyTuningResult runs instead of
		// RequestTuning.
		if (GarageDataManager.isStartTuningTutorial)
		{
			NGUITools.SetActive(panelTutorial.gameObject, false);
			DummyTuningResult();
			return;
		}

		if (mSelectCardCountDic.Count == 0)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TUNING_TITLE"), Localization.Localize("POPUP_TUNING_EMPTY_DISABLE_DESC"), Localization.Localize("OK"), (int)EDefaultButton.DEFAULT_BUTTON_OK);
			return;
		}

		// The cost is compared with the coin balance, and a cost equal to the balance is allowed.
		if (mCost > playerMgrInstance.GetPlayerCoin())
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), Localization.Localize("OK"), (int)EDefaultButton.DEFAULT_BUTTON_OK);
			return;
		}


		// The pre-tuning record and level are kept in oldCarInfo and mBeforeLvl before
		// RequestTuning is called with the car, the card selection and the cost.
		oldCarInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
		mBeforeLvl = oldCarInfo.GetPropTable( (short)player_car_info_property.PLAYER_CAR_INFO_PROP_LEVEL );

		garageDataManager.RequestTuning(mSelectCarNo ,
		                                mSelectCardCountDic ,
		                                mCost );
	}
}
