/*
 * Runs two garage-screen flows on GarageUIManager: the animated experience bar shown after tuning,
 * and card compounding. In the tuning flow, ShowTuningResult or DummyTuningResult sets the target
 * level and calls StartTuningSlideEffect. That schedules RunTuningTimer through
 * MonoBehaviour.Invoke, and the step reschedules itself until the bar reaches mAfterLvl and
 * mAfterTuningSlideValue; SkipTuningSlideEffect cancels the chain and jumps straight to the end.
 * In the compound flow, OpenCompoundCard puts the selected card in slot 0, the picker fills slots
 * 1 and 2 while keeping per-card counts in mCompoundCardDic, SelectCompoundCardComplete commits a
 * pick and sets the cost, and StartCompound sends the request. The field mIsEnableKey works as an
 * input lock that these handlers share.
 */
using UnityEngine;
using System.Collections.Generic;
using tellalix.protocol;

public partial class GarageUIManager : MonoBehaviour
{
#region New Tuning Scene Info UI

	/// <summary>
	/// Replays the slide animation with fixed levels 1 to 3 and no player car data.
	/// mBeforeTuningSlideValue and mAfterTuningSlideValue are not set here, so the bar starts and
	/// ends at whatever values those fields already hold.
	/// </summary>
	public void DummyTuningResult()
	{
		mBeforeLvl = 1;
		mAfterLvl = 3;
		mSelectCardCountDic.Clear();
		mExpectLevel = default(int);
		sliderNewExp.value = 0f;
		StartTuningSlideEffect();
	}
	
	/// <summary>
	/// The target level is the car's GRADE property read from the refreshed car info. mBeforeLvl is
	/// not set here, so the animation starts from the level already stored in that field.
	/// </summary>
	public void ShowTuningResult()
	{
		PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CAR_TUNE);
		labelTuningPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());

		newCarInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
		mAfterLvl = newCarInfo.GetPropTable((short)tellalix.protocol.game_prop.GRADE);
		mSelectCardCountDic.Clear();
		
		mExpectLevel = default(int);
		sliderNewExp.value = 0f;
		StartTuningSlideEffect();
	}

	/// <summary>
	/// Both callbacks are started by method-name strings, so renaming RunTuningTimer or
	/// PlayTuningGageSound breaks them without a compile error. After a one-second delay the first
	/// step runs, and the loop sound repeats every 0.289 s.
	/// </summary>
	public void StartTuningSlideEffect()
	{
		NGUITools.SetActive(panelSkip.gameObject, true);

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_START);
		Invoke("RunTuningTimer", 1f);
		InvokeRepeating("PlayTuningGageSound", 1f, 0.289f);
	}

	void PlayTuningGageSound()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_LOOP);
	}

	/// <summary>
	/// One animation step. Cancelling pending RunTuningTimer calls first keeps a single step chain
	/// running, even if the effect was started twice.
	/// </summary>
	void RunTuningTimer()
	{
		CancelInvoke("RunTuningTimer");

		labelTuningCurLvl.text = string.Format("{0}", mBeforeLvl);
		// The label shows progress within the current level's span, which is GetMinExpect(level+1)
		// minus GetMinExpect(level). For example, if those are 100 and 0 and the slide value is
		// 0.35, the label reads "35/100".
		int CurLevelExp = garageDataManager.GetMinExpect(mBeforeLvl + 1);
		int PrevLevelExp = garageDataManager.GetMinExpect(mBeforeLvl);
		
		labelExp.text = string.Format("{0}/{1}", (int)(( CurLevelExp - PrevLevelExp ) * mBeforeTuningSlideValue ) , CurLevelExp - PrevLevelExp);
		
		//맥스 레벨의 경험치로 이동
		if ( mBeforeLvl < mAfterLvl )
		{
			// Below the target level, the bar fills to 1, then the level rises by one, the bar
			// resets to 0 and the next step runs after 0.1 s with the loop sound restarted. Each
			// ordinary step adds 0.05 every 0.02 s, so one full bar takes about twenty steps.
			if ( mBeforeTuningSlideValue >= 1f )
			{
				CancelInvoke("PlayTuningGageSound");
				WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.TUNE_LEVELUP);

				mBeforeTuningSlideValue = 0;
				sliderCurExp.value = mBeforeTuningSlideValue;
				mBeforeLvl += 1;
				Invoke("RunTuningTimer", 0.1f);
				InvokeRepeating("PlayTuningGageSound", 0.1f, 0.289f);
				
			}else
			{
				sliderCurExp.value = mBeforeTuningSlideValue;
				mBeforeTuningSlideValue += 0.05f;
				Invoke("RunTuningTimer", 0.02f);
			}
		
		}else
		{
			// On the target level, the bar fills only to mAfterTuningSlideValue. Because the 0.05
			// step can overshoot, the value is clamped back to exactly the target before
			// finishing.
			if(mBeforeTuningSlideValue >= mAfterTuningSlideValue)
			{
				CancelInvoke("PlayTuningGageSound");
				WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_END);

				mBeforeTuningSlideValue = mAfterTuningSlideValue;
				sliderCurExp.value = mBeforeTuningSlideValue;
				
				StopTuningSlideEffect();
			}else
			{
				sliderCurExp.value = mBeforeTuningSlideValue;
				mBeforeTuningSlideValue += 0.05f;
				Invoke("RunTuningTimer", 0.02f);
			}
		}
	}

	/// <summary>
	/// Skip cancels both invoke chains and writes the final slider value and level directly. The
	/// level label is set here because the cancelled step chain no longer updates it. The rest
	/// matches StopTuningSlideEffect.
	/// </summary>
	public void SkipTuningSlideEffect()
	{
		CancelInvoke("RunTuningTimer");
		CancelInvoke("PlayTuningGageSound");
		
		NGUITools.SetActive(panelSkip.gameObject, false);
		mBeforeTuningSlideValue = mAfterTuningSlideValue;
		sliderCurExp.value = mBeforeTuningSlideValue;
		mBeforeLvl = mAfterLvl;
		labelTuningCurLvl.text = string.Format("{0}", mBeforeLvl );
		
		
		mCost = 0;
		mTuningExp = 0;
		mIsEnableKey = true;

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.TUNE_FINISH);

		// While the tuning tutorial flag is set, a dummy tuning view with level 3 and 240 exp
		// opens instead of the real car info.
		if ( GarageDataManager.isStartTuningTutorial)
		{
			dummyLevel = 3;
			dummyExp = 240;
			OpenDummyTuning();
		}else
		{
			TuningCarInfo();
		}
	}

	/// <summary>
	/// Normal end of the step chain: hides the skip panel, clears cost and tuning exp, and unlocks
	/// input before opening either the tutorial dummy view or the real car info.
	/// </summary>
	public void StopTuningSlideEffect()
	{
		NGUITools.SetActive(panelSkip.gameObject, false);
		mCost = 0;
		mTuningExp = 0;
		mIsEnableKey = true;

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.TUNE_FINISH);	

		if ( GarageDataManager.isStartTuningTutorial)
		{
			dummyLevel = 3;
			dummyExp = 240;
			OpenDummyTuning();
		}else
		{
			TuningCarInfo();
		}									
	}
	#endregion New Tuning Scene Info UI
	
	#region  // Garage List
	/// <summary>
	/// On press, the toggle of the current view is cleared: index 0 on the main garage, index 1
	/// otherwise. ReleaseGarageTabList then turns on the opposite toggle.
	/// </summary>
	public void PressGarageTabList()
	{
		if ( mGarageState == GarageState.STATE_GARAGE_MAIN)
		{
			toggleGarage[0].value = false;
		}else
		{
			toggleGarage[1].value = false;
		}
	}
	
	public void ReleaseGarageTabList()
	{
		if ( mGarageState == GarageState.STATE_GARAGE_MAIN)
		{
			toggleGarage[1].value = true;
		}else
		{
			toggleGarage[0].value = true;
		}
	}	
	#endregion	// Garage List
	
	#region	// Card List..
	public void InitCardList()
	{
		OpenCardList(false);
	}

	/// <summary>
	/// Switches to the card list state. It hides the garage panel, empties the garage scroll list,
	/// shows the bottom panel with its default sub-UI hidden, and moves the car-type UI to a fixed
	/// local position.
	/// </summary>
	void OpenCardList(bool isNewCard)
	{
		mIsNewCard = isNewCard;
		mGarageState = GarageState.STATE_GARAGE_CARD_LIST;

		toggleGarage[1].value = true;
		NGUITools.SetActive(panelGarage.gameObject, false);
		
		garageScrollList.RemoveScrollList();
		
		NGUITools.SetActive(panelBottom.gameObject, true);
		GameObject uiDefault = panelBottom.gameObject.transform.Find("UI-Default").gameObject;
		NGUITools.SetActive(uiDefault, false);
		GameObject uiCarType = panelBottom.gameObject.transform.Find("UI-CarType").gameObject;
		uiCarType.transform.localPosition = new Vector3(72f, 20f, 0f);

		NGUITools.SetActive(panelCardList.gameObject, true);
		NGUITools.SetActive(uiHaveCard, true);
		NGUITools.SetActive(uiTuningCardInfo, false);
		
		labelCardListPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		List<short> playerCardList = garageDataManager.GetPlayerCardList(cardFilterList, cardSpecList);
		// With no card selected yet, the first card of the filtered list becomes the selection.
		// When the list is empty the selection stays 0, and OpenCompoundCard then returns
		// immediately.
		if (mSelectCardNo == 0 && playerCardList.Count != 0)
		{
			mSelectCardNo = playerCardList[0]; 
		}
		
		// The completion handler is subscribed before the list is built, so the list's completion
		// event reaches it.
		playerCardScrollList.scrollListComplete += CardScrollListComplete;
		playerCardScrollList.ShowCardScrollList(playerCardList, mSelectCardCountDic);		
	}
	
	/// <summary>
	/// Clears cost, selection and the selected-count dictionary before removing the list and
	/// returning to the main view.
	/// </summary>
	public void CloseCardList()
	{
	mCost = 0;
	mSelectCardNo = 0;
	mSelectCardCountDic.Clear();
	
		playerCardScrollList.RemoveScrollList();
		NGUITools.SetActive(panelCardList.gameObject, false);
		InitMainView();
	}
	
	#endregion // Card List
	
	#region	// Card Compound
	
	/// <summary>
	/// Opens the compound screen with the selected card as the base in slot 0. A card number of 0,
	/// the listed card numbers, and grade 5 or above are rejected before the input lock is taken.
	/// </summary>
	public void OpenCompoundCard()
	{
		if (mSelectCardNo == 0 )
		{
			return;
		}

		if ( mSelectCardNo == 4998 || mSelectCardNo == 3998 || mSelectCardNo == 2998 || mSelectCardNo == 1998 || mSelectCardNo == 5998)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("DESC_COMPOSE_NC_TITLE"), Localization.Localize("DESC_COMPOSE_NC_DESC"), Localization.Localize("OK"));			
			return;
		}
		
		if( GarageDataManager.GetCarGrade((short)mSelectCardNo) >= 5)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("DESC_COMPOSE_NC_TITLE"), Localization.Localize("DESC_COMPOSE_NC_DESC"), Localization.Localize("OK"));						
			return;
		}

		if ( !mIsEnableKey )		return;
		mIsEnableKey = false;

		mGarageState = GarageState.STATE_GARAGE_COMPOUND;
		NGUITools.SetActive(panelBottom.gameObject, false);
		mCost = 0;
		
		compoundCardNoArray[0] = (int)mSelectCardNo;
		compoundCardNoArray[1] = 0;
		compoundCardNoArray[2] = 0;

		game_car_info gameCarInfo = garageDataManager.GetGameCarInfo((short)mSelectCardNo);
		List<int> carTypeList = GarageDataManager.GetCarTypeList(gameCarInfo);
		// A card with two car types is recorded as type 5. Otherwise the card's single type
		// becomes compoundDefaultCarType, which SetCompoundPercent later compares against the
		// material cards.
		if ( carTypeList.Count == 2)
		{
			compoundDefaultCarType = 5;
		}else
		{
			compoundDefaultCarType = carTypeList[0];
		}
		// The base card counts as one entry, so a total count of 1 in mCompoundCardDic means no
		// materials are chosen yet. Dictionary.Add throws if this card number is already a key.
		mCompoundCardDic.Add(compoundCardNoArray[0], 1);
		
		playerCardScrollList.RemoveScrollList();
		NGUITools.SetActive(panelCardList.gameObject, false);
		NGUITools.SetActive(panelCompound.gameObject, true);		

		UILabel labelCoin = panelCompound.gameObject.transform.Find("UI-Default/UI-Gold/Label-Gold").GetComponent<UILabel>();
		labelCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
			
		UILabel labelCost = compoundViewObj[0].transform.Find("Label-Cost").GetComponent<UILabel>();
		labelCost.text = string.Format("{0:n0}", mCost);


		//card data area...
		for ( int i=0; i<3; i++ )
		{
			// Clears each slot's odds and type before drawing; -1 marks an empty slot's type. Slot
			// 0 shows the base card, and slots 1 and 2 are drawn empty because their numbers were
			// set to 0.
			NGUITools.SetActive(compoundCardTypeObj[i], false);
			compoundPercentArray[i] = 0;
			compoundPlusPercentArray[i] = 0;
			compoundTypeArray[i] = -1;
			ShowCompoundCard(compoundObj[i], i, (short)compoundCardNoArray[i]);
		}

		mIsEnableKey = true;
	}
	
	/// <summary>
	/// Draws one compound slot from a card number, where 0 means empty. Every call ends by
	/// recalculating the type highlights and odds for all slots.
	/// </summary>
	void ShowCompoundCard(GameObject obj, int index, short carNo)
	{
		GameObject noneMaterialObj = obj.transform.Find("UI-CardInfo").gameObject;
		if ( carNo != 0 )
		{
			NGUITools.SetActive(noneMaterialObj, true);
			game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(carNo);
			List<int> carTypeList = GarageDataManager.GetCarTypeList(gameCarInfo);
			// A two-type card gets type 5 and its type selector is hidden. A single-type card
			// shows only the icon Icon0 to Icon3 whose index equals its type.
			if ( carTypeList.Count == 2)
			{
				compoundTypeArray[index] = 5;
				NGUITools.SetActive(compoundCardTypeObj[index], false);
			}else
			{
				compoundTypeArray[index] = carTypeList[0];
				NGUITools.SetActive(compoundCardTypeObj[index], true);

				for ( int i=0; i<4; i++ )
				{
					UISprite checkMark = compoundCardTypeObj[index].transform.Find("Checkmark").GetComponent<UISprite>();
					NGUITools.SetActive(checkMark.gameObject, false);
	
					string name = string.Format("Icon{0}", i);
					UISprite spriteType = compoundCardTypeObj[index].transform.Find(name).GetComponent<UISprite>();
					if ( i == carTypeList[0])
					{
						NGUITools.SetActive(spriteType.gameObject, true);
					}else
					{
						NGUITools.SetActive(spriteType.gameObject, false);
					}
				}
			}
			

			int grade = GarageDataManager.GetCarGrade(carNo);
			
			UITexture texIcon = obj.transform.Find("UI-CardInfo/Texture_Icon").GetComponent<UITexture>();
			StartCoroutine (LoadCarIcon (texIcon, carNo.ToString()));

			UILabel labelCarName = obj.transform.Find("UI-CardInfo/Label-Name").GetComponent<UILabel>();
			labelCarName.text = Localization.Localize(GarageDataManager.GetCarName(carNo));

			UISprite spriteGrade = obj.transform.Find("UI-CardInfo/Grade").GetComponent<UISprite>();
			// The grade sprite name uses grade minus one, so grade 3 shows "popup_c2".
			spriteGrade.spriteName = string.Format("popup_c{0}", (grade - 1));
			
			UISprite spriteCardType = obj.transform.Find("UI-CardInfo/CardType").GetComponent<UISprite>();
			spriteCardType.spriteName = GarageDataManager.GetCardBGName(carNo);

			// Material slots 1 and 2 swap their Select button for a Cancel button while they hold
			// a card. Slot 0 has no such buttons toggled.
			if ( index != 0 )
			{
				UIButton btnSelect = obj.transform.Find("Btn-Select").GetComponent<UIButton>();
				NGUITools.SetActive(btnSelect.gameObject, false);
				
				UIButton btnStop = obj.transform.Find("Btn-Cancel").GetComponent<UIButton>();
				NGUITools.SetActive(btnStop.gameObject, true);
			}
			
		}else
		{
			NGUITools.SetActive(noneMaterialObj, false);
			NGUITools.SetActive(compoundCardTypeObj[index], false);

			if ( index != 0 )
			{
				UIButton btnSelect = obj.transform.Find("Btn-Select").GetComponent<UIButton>();
				NGUITools.SetActive(btnSelect.gameObject, true);
				
				UIButton btnStop = obj.transform.Find("Btn-Cancel").GetComponent<UIButton>();
				NGUITools.SetActive(btnStop.gameObject, false);
			}	
		}
				
		// The argument 0 makes SetCompoundPercent judge the type bonus from the slot types against
		// compoundDefaultCarType, not from a picker card.
		ShowCompoundTypeIconEffect();
		SetCompoundPercent(0);
	}

	/// <summary>
	/// Integer division drops the last decimal digit, so 1234 and 1237 both give 1230 and count as
	/// the same group. An empty slot gives 0.
	/// </summary>
	int GetBaseCarNo(int cardNo )
	{
		return (int)(cardNo/10 * 10);
	}
		
	/// <summary>
	/// Every blink background and type checkmark is reset and hidden first. The effects are shown
	/// again only when at least one material is in the dictionary.
	/// </summary>
	void ShowCompoundTypeIconEffect()
	{
		bool isSameGroup = true;
		
		for (int i=0; i<3; i++)
		{
			UISprite blinkEffBG = compoundObj[i].transform.Find("BlinkBG").GetComponent<UISprite>();
			UISprite checkMark = compoundCardTypeObj[i].transform.Find("Checkmark").GetComponent<UISprite>();
			blinkEffBG.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			checkMark.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			NGUITools.SetActive(blinkEffBG.gameObject, false);
			NGUITools.SetActive(checkMark.gameObject, false);
		}

		// An empty slot contributes a base of 0. So the group test fails while any slot is empty,
		// whenever slot 0's number is 10 or more.
		if (GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[1]) 
			&& GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[2]))
		{
			isSameGroup = true;
		}else
		{
			isSameGroup = false;
		}
 
		int totalCardCount = 0;
		foreach( KeyValuePair<int, int> item in mCompoundCardDic )
		{
			totalCardCount += item.Value;
		}
		
		if ( totalCardCount != 1 )
		{
			// The type match compares each filled material slot with slot 0 and skips empty slots
			// (-1). A two-type card in slot 1 or 2, or a same-group set, turns the checkmarks off.
			bool isSameType = true;
			int firstCardType = -1;
			for ( int i=0; i<3; i++ )
			{
				if ( i == 0 )
				{
					firstCardType = compoundTypeArray[i];
				}else
				{
					if ( compoundTypeArray[i] != -1 && firstCardType != compoundTypeArray[i] )
					{
						isSameType = false;
						break;
					}
				}
			}

			if ( compoundTypeArray[1] == 5 || compoundTypeArray[2] == 5 )
			{
				isSameType = false;
			}

			//같은 그룹이면 같은 타입 적용 막기..
			if (isSameGroup || (GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[1]) && GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[2])))
			{
				isSameType = false; 
			}

			for (int i=0; i<3; i++)
			{
				compoundPercentArray[i] = 0;
				compoundPlusPercentArray[i] = 0;
				UISprite blinkEffBG = compoundObj[i].transform.Find("BlinkBG").GetComponent<UISprite>();
				UISprite checkMark = compoundCardTypeObj[i].transform.Find("Checkmark").GetComponent<UISprite>();
				// Blink backgrounds mark a same-group set. Checkmarks appear only on non-empty
				// slots when the type match held.
				if ( isSameGroup)
				{
					NGUITools.SetActive(blinkEffBG.gameObject, true);
				}
				
				if ( isSameType )
				{
					if ( compoundTypeArray[i] == -1 )
					{
						NGUITools.SetActive(checkMark.gameObject, false);						
					}else
					{
						NGUITools.SetActive(checkMark.gameObject, true);						
					}
				}else
				{
					NGUITools.SetActive(checkMark.gameObject, false);	
				}
			}
			
		}
	}
	
	/// <summary>
	/// Computes the outcome odds and the type-bonus text. An index of 0 checks the material slot
	/// types against the base type; any other index checks the card in slot mSelectCardIndex, as
	/// used while the picker is open. Results go to compoundPercentArray and
	/// compoundPlusPercentArray and to the labels under percentObj.
	/// </summary>
	void SetCompoundPercent(int index)
	{	
		int curGrade = GarageDataManager.GetCarGrade((short)compoundCardNoArray[0]);

		int totalCardCount = 0;
		foreach( KeyValuePair<int, int> item in mCompoundCardDic )
		{
			totalCardCount += item.Value;
		}

		bool isSameGroup = false;
		// Same group requires all three cards present, with matching base numbers.
		if ( totalCardCount == 3 && GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[1]) 
			&& GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[2]))
		{
			isSameGroup = true;
		}
		
		int haveTypeBaseCar = -1; //-1 none
		if ( totalCardCount != 1 && !isSameGroup)		
		{
			if ( index == 0 )
			{
				for ( int i=0; i<3; i++ )
				{
					if ( i == 0 )
					{
						continue;
					}

					// Starts from the base card's type and falls back to -1 as soon as a filled
					// material slot has a different type. Empty slots leave the candidate
					// unchanged.
					haveTypeBaseCar = compoundDefaultCarType;
					if ( compoundTypeArray[i] != -1 && compoundDefaultCarType != compoundTypeArray[i] )
					{
						haveTypeBaseCar = -1;
						break;
					}
				}
			}else
			{
				// In the picker, a single-type card matching the base type yields that type, and a
				// two-type card yields 5. Any other card, or an empty slot, leaves -1.
				int cardNo = compoundCardNoArray[mSelectCardIndex];
				if ( cardNo != 0 )
				{
					game_car_info gameCarInfo = garageDataManager.GetGameCarInfo((short)cardNo);
					List<int> carTypeList = GarageDataManager.GetCarTypeList(gameCarInfo);
					if ( carTypeList.Count != 2)
					{
						if ( compoundDefaultCarType == carTypeList[0] )
						{
							haveTypeBaseCar = carTypeList[0];
						}
					}else
					{
						haveTypeBaseCar = 5;
					}
				}
			}

			// A two-type card already placed in slot 1 or 2 cancels the bonus, whichever branch
			// ran.
			if ( compoundTypeArray[1] == 5 || compoundTypeArray[2] == 5 )
			{
				haveTypeBaseCar = -1;
			}
		}
		
		if ( totalCardCount == 3 && 
			((GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[1])
			&& GetBaseCarNo(compoundCardNoArray[0]) == GetBaseCarNo(compoundCardNoArray[2]))
			))
		{
			haveTypeBaseCar = -1;
		}

		// Only types 0 to 3 have a bonus text. Both 5 and -1 clear the label.
		switch(haveTypeBaseCar)
		{
		case 0:
			strCompoundAdventige = Localization.Localize("COMPOSE_DESC_ON");
			break;
		case 1:
			strCompoundAdventige = Localization.Localize("COMPOSE_DESC_ONR");
			break;
		case 2:
			strCompoundAdventige = Localization.Localize("COMPOSE_DESC_OFF");
			break;
		case 3:
			strCompoundAdventige = Localization.Localize("COMPOSE_DESC_OFFR");
			break;
		default:
			strCompoundAdventige = string.Empty;
			break;
		}
		
		// Label-3 carries the bonus text, and Label-0 to Label-2 carry the three outcome odds
		// written below.
		UILabel labelAdventige = percentObj.transform.Find("Label-3").GetComponent<UILabel>();
		labelAdventige.text = strCompoundAdventige;
		
		// Counts unique cards among all filled slots, the base card included.
		int uniqueCnt = 0;
		for(int i=0; i<3; i++ )
		{
			if ( compoundCardNoArray[i] != 0 && GarageDataManager.IsUniqueCard((short)compoundCardNoArray[i]))
			{
				uniqueCnt++;
			}
		}

		//각각 10%
		compoundPlusPercentArray[0] = uniqueCnt * 10;
		// Each unique card moves 10 points from outcome 0 to outcome 1. For example, below grade 4
		// with two cards and one unique card, the odds are 90-10 = 80 and 10+10 = 20.
		compoundPlusPercentArray[1] = uniqueCnt * 10;
		compoundPlusPercentArray[2] = 0;
	
		// With only the base card present, every odds and bonus value is zeroed.
		if ( totalCardCount == 1 )
		{
			compoundPercentArray[0] = compoundPercentArray[1] = compoundPercentArray[2] = 0f;
			compoundPlusPercentArray[0] = compoundPlusPercentArray[1] = compoundPlusPercentArray[2] = 0;
		}
		else if ( curGrade != 4 )		
		{
			if ( totalCardCount == 2 )
			{
				compoundPercentArray[0] = 90 - compoundPlusPercentArray[0];
				compoundPercentArray[1] = 10 + compoundPlusPercentArray[1];
				compoundPercentArray[2] = 0;
			}else if ( totalCardCount == 3 )
			{
				// A same-group set of three adds fixed bonuses on top of the unique-card bonus.
				// With no unique cards the odds are 79-5.5 = 73.5, 20+5 = 25 and 1+0.5 = 1.5.
				if(isSameGroup)
				{
					compoundPlusPercentArray[0] = (uniqueCnt) * 10 + 5.5f;
					compoundPlusPercentArray[1] = (uniqueCnt) * 10 + 5;
					compoundPlusPercentArray[2] = .5f;
				}
				compoundPercentArray[0] = 79 - compoundPlusPercentArray[0];
				compoundPercentArray[1] = 20 + compoundPlusPercentArray[1];
				compoundPercentArray[2] = 1 + compoundPlusPercentArray[2];
			}
		}else
		{
			// At grade 4, outcome 2 is always 0 and the three-card base split is 80/20. With one
			// unique card in a same-group set, the odds are 80-15.5 = 64.5 and 20+15 = 35.
			if ( totalCardCount == 2 )
			{
				compoundPercentArray[0] = 90 - compoundPlusPercentArray[0];
				compoundPercentArray[1] = 10 + compoundPlusPercentArray[1];
				compoundPercentArray[2] = 0;
			}else if ( totalCardCount == 3 )
			{
				if(isSameGroup)
				{
					compoundPlusPercentArray[0] = (uniqueCnt) * 10 + 5.5f;
					compoundPlusPercentArray[1] = (uniqueCnt) * 10 + 5;
					compoundPlusPercentArray[2] = 0;
				}
				compoundPercentArray[0] = 80 - compoundPlusPercentArray[0];
				compoundPercentArray[1] = 20 + compoundPlusPercentArray[1];
				compoundPercentArray[2] = 0;
			}

		}

		for ( int i=0; i<3; i++ )
		{	
				// Each label's text key is the base grade plus the label index, so grade 2 uses
				// COMPOSE_DESC_2G, 3G and 4G. At grade 4, label 2 is blanked. A nonzero bonus on
				// label 1 or 2 is shown in parentheses.
				string tab = string.Format("Label-{0}", i);
				UILabel label = percentObj.transform.Find(tab).GetComponent<UILabel>();
				if (curGrade == 4 && i == 2 )
				{
					label.text = string.Empty;
				}else
				{
					string textKey = string.Format("COMPOSE_DESC_{0}G",curGrade + i);
					
					if (i != 0 && compoundPlusPercentArray[i] != 0)
					{
						if ( compoundPercentArray[i] != 0 )
						{
							label.text = string.Format("{0} [FFCE00]{1}% (+{2}%)[-]", Localization.Localize(textKey), compoundPercentArray[i], compoundPlusPercentArray[i]);
						}else
						{
							label.text = string.Format("{0} [FFCE00]{1}% (+{2}%)[-]", Localization.Localize(textKey), compoundPercentArray[i], compoundPlusPercentArray[i]);
						}
					}else
					{
						if ( compoundPercentArray[i] != 0 )
						{
							label.text = string.Format("{0} [FFCE00]{1}%[-]", Localization.Localize(textKey), compoundPercentArray[i]);
						}else
						{
							label.text = string.Format("{0} [FFCE00]{1}%[-]", Localization.Localize(textKey), compoundPercentArray[i]);
						}
					}
				}
		}
	}

	/// <summary>
	/// Slot 1's select button. It records the target slot before opening the picker, which reads
	/// mSelectCardIndex.
	/// </summary>
	public void SelectCompoundCardList1()
	{
		mSelectCardIndex = 1;
		SelectCompoundCardList();
	}

	public void SelectCompoundCardList2()
	{
		mSelectCardIndex = 2;
		SelectCompoundCardList();
	}
	
	/// <summary>
	/// Opens the material picker. It lists cards matching the base card's grade and passes
	/// mCompoundCardDic so the counts already in use are reflected. Input stays locked until
	/// CompoundScrollListComplete runs.
	/// </summary>
	void SelectCompoundCardList()
	{
		if ( !mIsEnableKey )		return;

		mIsEnableKey = false;

		NGUITools.SetActive(compoundViewObj[0], false);
		NGUITools.SetActive(compoundViewObj[1], true);

		GameObject cardItem = compoundViewObj[1].transform.Find("CardItem").gameObject;
		NGUITools.SetActive(cardItem, false);

		DrawCarTypeIcon(spriteCompoundCardTypeIcon[0], spriteCompoundCardTypeIcon[1], null);

		mGarageState = GarageState.STATE_GARAGE_COMPOUND_DETAIL;
		int curGrade = GarageDataManager.GetCarGrade((short)compoundCardNoArray[0]);
		List<short> playerCardList = garageDataManager.GetCompoundCardList(curGrade);
		
		playerCardScrollList.scrollListComplete += CompoundScrollListComplete;
		playerCardScrollList.ShowCardScrollList(playerCardList, mCompoundCardDic);
		SetCompoundPercent(1);
	}
	
	/// <summary>
	/// Unsubscribes itself so later list builds do not call it again, then releases the input lock
	/// taken by the picker.
	/// </summary>
	void CompoundScrollListComplete()
	{
		playerCardScrollList.scrollListComplete -= CompoundScrollListComplete;
		mIsEnableKey = true;
	}
	
	/// <summary>
	/// Picks a card in the picker, replacing any earlier pick for the active slot. The main-view
	/// slot is drawn later, in SelectCompoundCardComplete.
	/// </summary>
	void SelectCompoundCard(short cardNo)
	{ 
		if ( cardNo == 0 )
		{
			return;
		}

		if ( !mIsEnableKey )		return;
		mIsEnableKey = false;
		
		// The lock is released briefly because RemoveCompoundCardFromList returns without acting
		// while mIsEnableKey is false. It is retaken afterwards.
		if ( mSelectedCompoundCard != 0 )
		{
			mIsEnableKey = true;
			RemoveCompoundCardFromList();
			mIsEnableKey = false;
		}
		
		int haveCardCount = 0;
		// Available copies are the owned count minus copies already used. For example, owning 3
		// with 1 in use leaves 2, so the pick succeeds and the list shows 1 left. With none left,
		// the pick is refused and input unlocked.
		if ( mCompoundCardDic.ContainsKey((int)cardNo) )
		{
			haveCardCount = garageDataManager.GetCarCardCount(cardNo) - mCompoundCardDic[(int)cardNo];
			if ( haveCardCount <= 0 )
			{
				mIsEnableKey = true;
				return;
			}
			mCompoundCardDic[(int)cardNo] += 1;
		}else
		{
			haveCardCount = garageDataManager.GetCarCardCount(cardNo);
			if ( haveCardCount <= 0 )
			{
				mIsEnableKey = true;
				return;
			}
			mCompoundCardDic.Add((int)cardNo, 1);
		}

		mSelectedCompoundCard = cardNo;

		game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(cardNo);
		DrawCarTypeIcon(spriteCompoundCardTypeIcon[0], spriteCompoundCardTypeIcon[1], gameCarInfo);
		playerCardScrollList.ChangeItemCount(cardNo, haveCardCount - 1);		
	
		GameObject cardItem = compoundViewObj[1].transform.Find("CardItem").gameObject;
		NGUITools.SetActive(cardItem, true);
		
		int grade = GarageDataManager.GetCarGrade(cardNo);
		
		UITexture texIcon = cardItem.transform.Find("Texture_Icon").GetComponent<UITexture>();
		StartCoroutine (LoadCarIcon (texIcon, cardNo.ToString()));
		
		UILabel labelCarName = cardItem.transform.Find("Label-Name").GetComponent<UILabel>();
		labelCarName.text = Localization.Localize(GarageDataManager.GetCarName(cardNo));
		
		UISprite spriteCardType = cardItem.transform.Find("CardType").GetComponent<UISprite>();
		spriteCardType.spriteName = GarageDataManager.GetCardBGName(cardNo);
		
		UISprite spriteGrade = cardItem.transform.Find("Grade").GetComponent<UISprite>();
		spriteGrade.spriteName = string.Format("popup_c{0}", (grade - 1));

		// The slot array is written before SetCompoundPercent, so the odds include the new pick.
		compoundCardNoArray[mSelectCardIndex] = (int)mSelectedCompoundCard;
		
		SetCompoundPercent(1);
		mIsEnableKey = true;
	}
		
	/// <summary>
	/// Undoes the current picker pick. It decrements the card's count, removes the key at zero, and
	/// restores the list count. For example, owning 3 with 2 in use becomes 1 in use, and the list
	/// shows 2.
	/// </summary>
	public void RemoveCompoundCardFromList()
	{
		if ( mSelectedCompoundCard == 0 )
		{
			return;
		}

		if ( !mIsEnableKey )		return;
		mIsEnableKey = false;

		if ( mCompoundCardDic.ContainsKey((int)mSelectedCompoundCard))
		{
			mCompoundCardDic[(int)mSelectedCompoundCard] -= 1;
			
			int haveCardCount = 0;
			if ( mCompoundCardDic[(int)mSelectedCompoundCard] == 0 )
			{	
				mCompoundCardDic.Remove((int)mSelectedCompoundCard);
				haveCardCount = garageDataManager.GetCarCardCount(mSelectedCompoundCard);
			}else
			{
				haveCardCount = garageDataManager.GetCarCardCount(mSelectedCompoundCard) - mCompoundCardDic[(int)mSelectedCompoundCard];
			}
			
			GameObject cardItem = compoundViewObj[1].transform.Find("CardItem").gameObject;
			NGUITools.SetActive(cardItem, false);
			DrawCarTypeIcon(spriteCompoundCardTypeIcon[0], spriteCompoundCardTypeIcon[1], null);
			playerCardScrollList.ChangeItemCount(mSelectedCompoundCard, haveCardCount);
			compoundCardNoArray[mSelectCardIndex] = 0;
			
			mSelectedCompoundCard = 0;
		}

		SetCompoundPercent(1);
		mIsEnableKey = true;
	}

	/// <summary>
	/// Cancel button of slot 1 on the main view. It returns one copy to the pool, marks the slot
	/// empty, and redraws it, which recalculates the odds. A slot whose number is not a dictionary
	/// key is left unchanged.
	/// </summary>
	public void RemoveCompoundCard1()
	{
		if ( !mIsEnableKey )		return;
		mIsEnableKey = false;

		if ( mCompoundCardDic.ContainsKey(compoundCardNoArray[1]))
		{
			mCompoundCardDic[compoundCardNoArray[1]] -= 1;
			if ( mCompoundCardDic[compoundCardNoArray[1]] == 0 )
			{
				mCompoundCardDic.Remove(compoundCardNoArray[1]);
			}
			
			compoundCardNoArray[1] = 0;
			compoundTypeArray[1] = -1;
			ShowCompoundCard(compoundObj[1], 1, 0);
		}

		mIsEnableKey = true;		
	}

	/// <summary>
	/// Same as RemoveCompoundCard1, for slot 2.
	/// </summary>
	public void RemoveCompoundCard2()
	{
		if ( !mIsEnableKey )		return;
		mIsEnableKey = false;

		if ( mCompoundCardDic.ContainsKey(compoundCardNoArray[2]))
		{
			mCompoundCardDic[compoundCardNoArray[2]] -= 1;

			if ( mCompoundCardDic[compoundCardNoArray[2]] == 0 )
			{
				mCompoundCardDic.Remove(compoundCardNoArray[2]);
			}
			compoundCardNoArray[2] = 0;
			compoundTypeArray[2] = -1;
			ShowCompoundCard(compoundObj[2], 2, 0);
		}

		mIsEnableKey = true;
	}
	
	/// <summary>
	/// Closes the picker and commits the pick to its slot. If nothing was picked, it returns to the
	/// main view unchanged.
	/// </summary>
	public void SelectCompoundCardComplete()
	{
		if ( !mIsEnableKey )		return;
		mIsEnableKey = false;

		mGarageState = GarageState.STATE_GARAGE_COMPOUND;
		playerCardScrollList.RemoveScrollList();
		NGUITools.SetActive(compoundViewObj[0], true);		
		NGUITools.SetActive(compoundViewObj[1], false);
	
		if ( mSelectedCompoundCard == 0 )
		{
			mIsEnableKey = true;
			return;
		}
			
		if ( mSelectCardIndex == 1 )
		{
			ShowCompoundCard(compoundObj[1], 1, mSelectedCompoundCard);
		}else if ( mSelectCardIndex == 2)
		{
			ShowCompoundCard(compoundObj[2], 2, mSelectedCompoundCard);
		}

		mSelectedCompoundCard = 0;			

		int curGrade = GarageDataManager.GetCarGrade((short)compoundCardNoArray[0]);
		// Cost depends on the base grade: 1 costs 2000, 2 costs 6000, 3 costs 12000 and 4 costs
		// 20000. Any other grade leaves mCost as it was.
		switch(curGrade)
		{
		case 1: mCost = 2000; break;
		case 2: mCost = 6000; break;
		case 3: mCost = 12000; break;
		case 4: mCost = 20000;break;
		}
		
		UILabel labelCost = compoundViewObj[0].transform.Find("Label-Cost").GetComponent<UILabel>();
		labelCost.text = string.Format("{0:n0}", mCost);
		mIsEnableKey = true;
	}
	
	/// <summary>
	/// Requires at least one material beyond the base card and enough coins for mCost. It then
	/// starts the compound presentation and sends the dictionary of card counts with the cost.
	/// </summary>
	public void StartCompound()
	{
		if ( !mIsEnableKey )		return;
		mIsEnableKey = false;
		int totalCardCount = 0;
		foreach( KeyValuePair<int, int> item in mCompoundCardDic )
		{
			totalCardCount += item.Value;
		}

		if ( totalCardCount == 1 )
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("DESC_COMPOSE_NE_TITLE"), Localization.Localize("DESC_COMPOSE_NE_DESC"), Localization.Localize("OK"));			
			return;
		}
	
		if ( mCost > playerMgrInstance.GetPlayerCoin() )
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), Localization.Localize("OK"));			
			return;
		}
		
		SetCompoundProcess(totalCardCount);
		garageDataManager.RequestCompound(mCompoundCardDic, mCost);
	}
	
	/// <summary>
	/// Handles the compound reply for the result card. It clears every selection, the count
	/// dictionaries and the cost, so the next compound starts empty, then swaps the compound panel
	/// for the result panel and plays the effect.
	/// </summary>
	public void ShowCompoundResult(short cardNo)
	{
		PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CAR_COMPOUND);
		mSelectedCompoundCard = 0;
		mSelectCardNo = 0;
mCompoundCardDic.Clear();		
mSelectCardCountDic.Clear();

		mCost = 0;
		mCompoundResultCardNo = cardNo;
		NGUITools.SetActive(panelCompound.gameObject, false);
		NGUITools.SetActive(panelCompound.gameObject, false);
		NGUITools.SetActive(panelCompoundResult.gameObject, true);
		
		ShowCompoundEffect();
	}

	#endregion // Card Compound
}
