/*
 * Drives the garage screen's card flows: opening the tuning card list, routing a card tap by the
 * current screen state, playing the compound result animation, selling cards and building a car
 * from a card. The methods share state through fields: mIsEnableKey blocks input while a step is
 * in progress, mSelectCardNo and mCost hold the chosen card and its unit price, and
 * mSelectCardCountDic maps card numbers to picked counts. The compound animation is a chain of
 * public steps guarded by isCompoundEffectSkip and isAlphaEffectReverse, so each step only acts
 * when the previous one has run. Selling and building end in requests to garageDataManager, and
 * separate result methods reset the screen and play effects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tellalix.protocol;
using WrtSoundEffect;

public partial class GarageUIManager : MonoBehaviour {

	/// <summary>
	/// Screen states kept in mGarageState; SelectCardItem dispatches on it. STATE_NONE is 0,
	/// STATE_GARAGE_MAIN is 1, and the rest count up from 2 to 7 in declared order.
	/// </summary>
	private enum GarageState
	{
		STATE_NONE = 0,
		STATE_GARAGE_MAIN = 1,
		STATE_GARAGE_RACE,
		STATE_GARAGE_TUNING,
		STATE_GARAGE_TUNING_DETAIL,
		STATE_GARAGE_CARD_LIST,
		STATE_GARAGE_COMPOUND,
		STATE_GARAGE_COMPOUND_DETAIL
	}

#region 툴바 버튼용 함수

	public void OpenTuningCardList () {
		mSelectCardNo = 0;
		// While the tuning tutorial runs and its key is still set, a dummy list is shown instead
		// and the key is cleared, so this branch only runs once per key.
		if (GarageDataManager.isStartTuningTutorial && mIsTutorialEnableKey) {
			OpenDummyCardList();
			mIsTutorialEnableKey = false;

            mIsTutorialComplete = true;

            ShowTutorialComment();

			return;
		}

		// The current count comes from the LEVEL property and the max from TUNING_MAX_COUNT_VALUE.
		// These, with grade and over-limit permission, decide whether tuning may open.
		player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
		int playerTuningCurrentCount = playerCarInfo.GetPropTable((short)PLAYER_CAR_INFO_TYPE.LEVEL);
        int playerTuniongMaxCount = playerCarInfo.GetPropTable((short)PLAYER_CAR_INFO_TYPE.TUNING_MAX_COUNT_VALUE);
		int carGrade = GarageDataManager.GetCarGrade(mSelectCarNo);
		int enableOverLimit = garageDataManager.GetCarEnableOverLimit(mSelectCarNo);

		// When the count equals the max, grade 1 always gets DESC2. Other grades get DESC1 if the
		// car has no over-limit permission (0) and DESC2 otherwise. In every case the list does
		// not open.
		if (carGrade == 1) {
			if (playerTuningCurrentCount == playerTuniongMaxCount) {
                popupUIManager.OpenSinglePopup(Localization.Localize("BTN_LABEL_TUNING"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC2"), Localization.Localize(POPUP_BTN_LABEL.OK.ToString()), POPUP_STATE.TUNING_LIMITED);
				return;
			}
		} else {
			if (playerTuningCurrentCount == playerTuniongMaxCount) {
				if (enableOverLimit == 0) {
                    popupUIManager.OpenSinglePopup(Localization.Localize("BTN_LABEL_TUNING"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC1"), Localization.Localize(POPUP_BTN_LABEL.OK.ToString()), POPUP_STATE.TUNING_LIMITED);
				} else {
                    popupUIManager.OpenSinglePopup(Localization.Localize("BTN_LABEL_TUNING"), Localization.Localize("POPUP_TUNING_MAXLEVEL_DISABLE_DESC2"), Localization.Localize(POPUP_BTN_LABEL.OK.ToString()), POPUP_STATE.TUNING_LIMITED);
                }
				return;
			}
		}

		// Switches to the tuning detail view and shows the card list with the tuning card info
		// panel instead of the owned-card panel.
		mGarageState = GarageUIManager.GarageState.STATE_GARAGE_TUNING_DETAIL;
		NGUITools.SetActive(panelTuning.gameObject, false);
		NGUITools.SetActive(panelBottom.gameObject, false);
		NGUITools.SetActive(panelCardList.gameObject, true);
		NGUITools.SetActive(uiHaveCard, false);
		NGUITools.SetActive(uiTuningCardInfo, true);

		labelCardListPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		labelTuningDetailCost.text = string.Format("{0:n0}", mCost);

		List<short> playerList = new List<short>();
        // The list is built from cardFilterList and cardSpecList, and mSelectCardCountDic is
        // passed along so the scroll list can reflect cards already picked.
        playerList = garageDataManager.GetPlayerCardList(cardFilterList, cardSpecList);

		playerCardScrollList.scrollListComplete += CardScrollListComplete;
		playerCardScrollList.ShowCardScrollList(playerList, mSelectCardCountDic);

		// Clears all eight picked-card slots first, because ShowSelectTuningCardList fills the
		// first inactive slot and would otherwise stack on old entries.
		for (int i = 0; i < 8; i++) {
			NGUITools.SetActive(selectDetailCardList[i], false);
		}

		// Each picked card fills one slot per selected copy. For example {1231: 2, 1402: 1} fills
		// slots 0–1 with 1231 and slot 2 with 1402. Copies beyond eight slots get no slot.
		foreach(KeyValuePair<int, int> selectCard in mSelectCardCountDic) {
			for (int i = 0; i < selectCard.Value; i++) {
				ShowSelectTuningCardList(selectCard.Key);
			}
		}
	}

	/// <summary>
	/// Puts partsNo into the first inactive slot of selectDetailCardList and returns. If all eight
	/// are active, nothing changes.
	/// </summary>
	void ShowSelectTuningCardList (int partsNo) {
		for (int i = 0; i < 8; i++) {
			if (!selectDetailCardList[i].activeSelf) {
				NGUITools.SetActive(selectDetailCardList[i], true);

                SelectPartsItemTrigger itemTrigger = selectDetailCardList[i].GetComponent<SelectPartsItemTrigger>();
                // Stores the part number on the slot's trigger component so a later tap on the
                // slot knows which card it holds.
                itemTrigger.selectedPartNo = partsNo;

				GameObject cardICon = selectDetailCardList[i].transform.Find("UI-CarCardInfo").gameObject;
				GameObject expIcon = selectDetailCardList[i].transform.Find("UI-ExpCard").gameObject;

                // These five part numbers use the UI-ExpCard layout with a fixed label value each,
                // instead of a car card image.
                if (partsNo == 4998 || partsNo == 3998 || partsNo == 2998 || partsNo == 1998 || partsNo == 5998) {
                    NGUITools.SetActive(cardICon, false);
                    NGUITools.SetActive(expIcon, true);
                    UILabel expLabel = expIcon.transform.Find("LabelExp").GetComponent<UILabel>();
                    if (partsNo == 5998) {
                        expLabel.text = string.Format("{0}", 100);
                    } else if (partsNo == 1998) {
                        expLabel.text = string.Format("{0}", 500);
                    } else if (partsNo == 2998) {
                        expLabel.text = string.Format("{0}", 1000);
                    } else if (partsNo == 3998) {
                        expLabel.text = string.Format("{0}", 5000);
                    } else if (partsNo == 4998) {
                        expLabel.text = string.Format("{0}", 10000);
                    }
                } else {
                    NGUITools.SetActive(cardICon, true);
                    NGUITools.SetActive(expIcon, false);

                    UITexture cardIconTexture = cardICon.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
                    NGUITools.SetActive(cardIconTexture.gameObject, false);

                    UISprite cardTypeIcon = cardICon.gameObject.transform.Find("CardTypeIcon").GetComponent<UISprite>();

                    // Maps a part to the base card of its group by dropping the last digit and
                    // adding 1. For example 1234 → 1230 → 1231, which names the icon
                    // "parts_car_1231".
                    int cardNo = (partsNo / 10 * 10) + 1;

                    string imageName = string.Format("parts_car_{0}", cardNo);
                    // The texture is hidden above and loaded by a coroutine, so the icon stays
                    // invisible until LoadPartsIcon finishes.
                    StartCoroutine(LoadPartsIcon(cardIconTexture, imageName));

                    // A last digit of 2 marks the special variant and gets the "mini_special"
                    // badge. Any other digit clears the badge.
                    if (partsNo % 10 == 2) {
                        cardTypeIcon.spriteName = "mini_special";
                    } else {
                        cardTypeIcon.spriteName = string.Empty;
                    }

                    int partsGrade = GarageDataManager.GetCarGrade((short)cardNo);
                    UISprite cardGradeSprite = cardICon.transform.Find("Grade").GetComponent<UISprite>();
                    // Grade sprites are zero-based: grade 3 uses "popup_c2". The grade is read
                    // from the base card number, not from partsNo.
                    cardGradeSprite.spriteName = string.Format("popup_c{0}", partsGrade - 1);
                }
				return;
			}
		}
	}

	/// <summary>
	/// Entry point for a tap on a card in the list. It ignores taps while input is locked or when
	/// the card number is -1.
	/// </summary>
	public void SelectCardItem (int cardNo) {

        if (!mIsEnableKey) {
            return;
        }

        if (cardNo == -1) {
            return;
        }

		if (mGarageState == GarageUIManager.GarageState.STATE_GARAGE_CARD_LIST) {
            // In the plain card list, the sell price label is reset to 0. Car info is redrawn only
            // when a different card is chosen, but the price is recalculated on every tap.
            labelSellCardCost.text = string.Format("{0:n0}", 0);
            if (mSelectCardNo != cardNo) {
				mSelectCardNo = cardNo;
				ShowCarInfo((short)mSelectCardNo);
			}

			// The price reduction rate from the engineer chair info is applied when that info
			// exists, and a rate of 0 is used otherwise.
			if (mEngineerStateInfo != null) {
				mCost = garageDataManager.GetCardPrice((short)cardNo, mEngineerStateInfo.GetPropTable((short)GameConfigConst.ENGINEER_CHAIR_INFO.PRICE_REDUCTION_RATE));
			} else {
				mCost = garageDataManager.GetCardPrice((short)cardNo, 0);
			}

            labelSellCardCost.text = string.Format("{0:n0}", mCost);

		} else if (mGarageState == GarageUIManager.GarageState.STATE_GARAGE_COMPOUND_DETAIL) {
			SelectCompoundCard((short)cardNo);
		} else {
			AddCard(cardNo);
		}
	}
#endregion

#region 합성 연출
	/// <summary>
	/// Sets up the compound result panel before the animation plays. Base-CardItem shows the base
	/// card from compoundCardNoArray[0], and the material cards go into layout 0 (one card) or
	/// layout 1 (two cards).
	/// </summary>
	void SetCompoundProcess (int count) {

        // Saved so ShowCompoundEffect and ShowCompoundMoveEffectComplete know which layout to
        // animate and hide.
        mCompoundEffectCount = count;

        GameObject mainCard = ((GameObject)panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject);
        // Tweens and the white flash are reset so a repeated compound starts from the beginning
        // rather than the last end state.
        mainCard.GetComponent<TweenPosition>().ResetToBeginning();

        UISprite whiteSprite = mainCard.transform.Find("White-Effect").GetComponent<UISprite>();
        whiteSprite.alpha = 0f;

        SetCompoundCard(mainCard, compoundCardNoArray[0]);
        
        // With count 2 one material slot is shown. Slots 1 and 2 are both checked and any nonzero
        // one is drawn, so if both are set, slot 2 ends up shown. Any other count uses the
        // two-card layout.
        if (count == 2) {
            NGUITools.SetActive(objCompoundType[0], true);
            NGUITools.SetActive(objCompoundType[1], false);
            NGUITools.SetActive(objCompoundType[2], false);
            NGUITools.SetActive(objCompoundType[3], false);
            NGUITools.SetActive(objCompoundType[4], false);

            GameObject card01 = objCompoundType[0].transform.Find("CardItem0").gameObject;

            card01.GetComponent<TweenPosition>().ResetToBeginning();
            for (int i = 1; i < 3; i++) {
                if (compoundCardNoArray[i] != 0) {
                    SetCompoundCard(card01, compoundCardNoArray[i]);
                }
            }

        } else {
            NGUITools.SetActive(objCompoundType[0], false);
            NGUITools.SetActive(objCompoundType[1], true);
            NGUITools.SetActive(objCompoundType[2], false);
            NGUITools.SetActive(objCompoundType[3], false);
            NGUITools.SetActive(objCompoundType[4], false);

            GameObject card01 = objCompoundType[1].transform.Find("CardItem0").gameObject;
            GameObject card02 = objCompoundType[1].transform.Find("CardItem1").gameObject;

            card01.GetComponent<TweenPosition>().ResetToBeginning();
            card02.GetComponent<TweenPosition>().ResetToBeginning();

            SetCompoundCard(card01, compoundCardNoArray[1]);
            SetCompoundCard(card02, compoundCardNoArray[2]);
        }
    }

    /// <summary>
    /// Draws one card widget: the car icon loaded by number, the background from GetCardBGName and
    /// the zero-based grade sprite.
    /// </summary>
    void SetCompoundCard (GameObject obj, int cardNo) {
        int carGrade = GarageDataManager.GetCarGrade((short)cardNo);

        UITexture carIcon = obj.transform.Find("Texture_Icon").GetComponent<UITexture>();
        StartCoroutine(LoadCarIcon(carIcon, cardNo.ToString()));

        UISprite carTypeIcon = obj.transform.Find("CardType").GetComponent<UISprite>();
        carTypeIcon.spriteName = GarageDataManager.GetCardBGName((short)cardNo);

        UISprite carGradeSprite = obj.transform.Find("Grade").GetComponent<UISprite>();
        carGradeSprite.spriteName = string.Format("popup_c{0}", carGrade - 1);
    }

    /// <summary>
    /// Starts the move tweens: the base card always, plus the material cards of the layout chosen
    /// by mCompoundEffectCount. A count other than 2 or 3 moves only the base card.
    /// </summary>
    void ShowCompoundEffect () {
		if (isCompoundEffectSkip) {
			return;
		}
        GameObject mainCard = ((GameObject)panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject);
        mainCard.GetComponent<TweenPosition>().Play(true);
        if (mCompoundEffectCount == 2) {
            GameObject card01 = objCompoundType[0].transform.Find("CardItem0").gameObject;
            card01.GetComponent<TweenPosition>().Play(true);
        } else if (mCompoundEffectCount == 3) {
            GameObject card01 = objCompoundType[1].transform.Find("CardItem0").gameObject;
            GameObject card02 = objCompoundType[1].transform.Find("CardItem1").gameObject;
            card01.GetComponent<TweenPosition>().Play(true);
            card02.GetComponent<TweenPosition>().Play(true);
        }
    }

	/// <summary>
	/// Next step after the move: it hides the material layout and fades the white flash in.
	/// isAlphaEffectReverse is cleared so the first alpha completion is taken as the fade-in.
	/// </summary>
	public void ShowCompoundMoveEffectComplete () {
		if (isCompoundEffectSkip) {
			return;
		}
        UISoundEffectPlayer.PlayClip(EffectName.GET_CREW_CARD);
		if (mCompoundEffectCount == 2) {
			NGUITools.SetActive(objCompoundType[0], false);
        } else if (mCompoundEffectCount == 3) {
            NGUITools.SetActive(objCompoundType[1], false);
        }

        GameObject mainCard = ((GameObject)panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject);
        UISprite whiteSprite = mainCard.transform.Find("White-Effect").GetComponent<UISprite>();

        NGUITools.SetActive(whiteSprite.gameObject, true);

        isAlphaEffectReverse = false;
        UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CAR_BUY_LAYSPR);
        whiteSprite.gameObject.GetComponent<TweenAlpha>().Play(true);
    }

    /// <summary>
    /// Runs twice per flash. The first run swaps the base card to the result while the flash is
    /// fully up and plays the fade back out. The second run clears the flash and goes on to
    /// ShowCompoundEffectComplete.
    /// </summary>
    public void ShowCompoundAlphaEffectComplete () {

        // The lookups come before the skip check, so they run even when the effect was skipped.
        GameObject mainCard = ((GameObject)panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject);
        UISprite whiteSprite = mainCard.transform.Find("White-Effect").GetComponent<UISprite>();

        if (isCompoundEffectSkip) {
            return;
        }
        if (!isAlphaEffectReverse) {
            SetCompoundCard(mainCard, mCompoundResultCardNo);
            SetCompoundCarInfo(mCompoundResultCardNo);

            isAlphaEffectReverse = true;
            whiteSprite.gameObject.GetComponent<TweenAlpha>().PlayReverse();
        } else {
            whiteSprite.alpha = 0f;
            // Scheduled through Invoke with no delay instead of a direct call.
            Invoke("ShowCompoundEffectComplete", 0.0f);
        }
    }

    /// <summary>
    /// Fills the result info panel (objCompoundType[2]) with name, accel type from the level-1 stat
    /// entry, and type icons.
    /// </summary>
    void SetCompoundCarInfo (short carNo) {
        UISprite icon01 = objCompoundType[2].transform.Find("Icon1").GetComponent<UISprite>();
        UISprite icon02 = objCompoundType[2].transform.Find("Icon2").GetComponent<UISprite>();

        UILabel labelName = objCompoundType[2].transform.Find("Label-Name").GetComponent<UILabel>();
        labelName.text = Localization.Localize(GarageDataManager.GetCarName(carNo));

        UILabel accelType = objCompoundType[2].transform.Find("Label-AccelType").GetComponent<UILabel>();

        game_car_info carInfo = garageDataManager.GetGameCarInfo(carNo);
        Dictionary<short, game_car_level_stat_info> levelStatInfo = carInfo.GetLevelStatTableInfo().GetLevelStatTable();

        // Dictionary indexer: if the car has no level-1 entry, this throws KeyNotFoundException.
        game_car_level_stat_info stat = levelStatInfo[1];
        SetAccelType(accelType, stat);
		
		DrawCarTypeIcon(icon01, icon02, carInfo);
	}

	/// <summary>
	/// Shows up to two car type icons. A null car shows the -1 icon in both slots, one type fills
	/// only the first, and otherwise the first two types are used.
	/// </summary>
	void DrawCarTypeIcon (UISprite icon1, UISprite icon2, game_car_info carInfo) {
		if (carInfo == null) {
			icon1.spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
            icon2.spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
		} else {
			List<int> typeList = GarageDataManager.GetCarTypeList(carInfo);

			if (typeList.Count == 1) {
                icon1.spriteName = GarageDataManager.GetCarTypeIconSpriteName(typeList[0]);
                icon2.spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
            } else {
                icon1.spriteName = GarageDataManager.GetCarTypeIconSpriteName(typeList[0]);
                icon2.spriteName = GarageDataManager.GetCarTypeIconSpriteName(typeList[1]);
            }
		}
	}

	/// <summary>
	/// Jumps straight to the final result. Setting isCompoundEffectSkip first makes every pending
	/// animation step return early.
	/// </summary>
	public void SkipCompoundEffect () {
		if (isCompoundEffectSkip) {
			return;
		}
		isCompoundEffectSkip = true;
        UISoundEffectPlayer.StopClip(EffectName.GET_CREW_CARD);
        UISoundEffectPlayer.StopClip(WrtSoundEffect.EffectName.GET_CREW_LIGHT);

        NGUITools.SetActive(objCompoundType[0], false);
        NGUITools.SetActive(objCompoundType[1], false);

        GameObject mainCard = ((GameObject)panelCompoundResult.gameObject.transform.Find("Base-CardItem").gameObject);
        // Places the base card at the origin by hand, because its move tween may have been cut off
        // midway.
        mainCard.transform.localPosition = new Vector3(0f, 0f, 0f);

        UISprite whiteSprite = mainCard.transform.Find("White-Effect").GetComponent<UISprite>();
        NGUITools.SetActive(whiteSprite.gameObject, false);
        whiteSprite.alpha = 0f;

        SetCompoundCard(mainCard, mCompoundResultCardNo);
        SetCompoundCarInfo(mCompoundResultCardNo);

        NGUITools.SetActive(objCompoundType[2], true);
        OpenParticleEffect();
    }

	/// <summary>
	/// Normal end of the animation chain. It sets the skip flag so a later skip or repeat call
	/// cannot start the particle step a second time.
	/// </summary>
	public void ShowCompoundEffectComplete () {
		if (isCompoundEffectSkip) {
			return;
		}
		isCompoundEffectSkip = true;
		OpenParticleEffect();
    }

	/// <summary>
	/// Picks the closing effect. If the result's grade equals the base card's grade, layout 3 plays
	/// with star dust and the result shows after 1.5 s. If the grades differ, the animation in
	/// layout 4 plays and its stopAnimation event shows the result.
	/// </summary>
	void OpenParticleEffect () {
		int carGrade1 = GarageDataManager.GetCarGrade((short)compoundCardNoArray[0]);
		int carGrade2 = GarageDataManager.GetCarGrade(mCompoundResultCardNo);
		bool isLowGrade = false;

		if (carGrade1 != carGrade2) {
			isLowGrade = true;
		}

		if (!isLowGrade) {
			NGUITools.SetActive(objCompoundType[3], true);
            UISoundEffectPlayer.PlayClip(EffectName.STAR_DUST);
            Invoke("ShowCompoundResultInfo", 1.5f);
		} else {
            // The handler is cached in compoundAniHandler and cleared in ShowCompoundResultInfo,
            // so each run subscribes once and unsubscribes once.
            if (compoundAniHandler == null) {
                compoundAniHandler = compoundAnimation.GetComponent<GachaAnimationHandler>();
            }
            compoundAniHandler.stopAnimation += ShowCompoundResultInfo;
            // The effect camera gets depth 1 while the animation plays, and ShowCompoundResultInfo
            // puts it back to -1.
            compoundEffectCamera.depth = 1f;
            NGUITools.SetActive(objCompoundType[4], true);
            UISoundEffectPlayer.PlayClip(EffectName.CAR_BUY_LAYSPR);
        }
    }

	/// <summary>
	/// Can be reached by the timed Invoke or by the animation event. Cancelling the invoke and
	/// unsubscribing first means whichever path fires first ends the other.
	/// </summary>
	public void ShowCompoundResultInfo () {
		CancelInvoke("ShowCompoundResultInfo");

        if (compoundAniHandler != null) {
            compoundAniHandler.stopAnimation -= ShowCompoundResultInfo;
        }
        compoundAniHandler = null;

        compoundEffectCamera.depth = -1f;
        NGUITools.SetActive(objCompoundType[4], false);

        compoundParticleObj.gameObject.SetActive(true);
        compoundParticleObj.Play();

        NGUITools.SetActive(objCompoundType[2], true);
    }

	/// <summary>
	/// Closes the result panel and resets the compound state. isCompoundEffectSkip is set back to
	/// false so the next compound runs its animation again.
	/// </summary>
	public void CloseCompoundEffect () {
		CancelInvoke("ShowCompoundResultInfo");
		isCompoundEffectSkip = false;


		NGUITools.SetActive(objCompoundType[3], false);
		compoundParticleObj.gameObject.SetActive(false);

		// The result card becomes the selected card before the list reopens, and the result number
		// is then zeroed.
		mSelectCardNo = mCompoundResultCardNo;
		mSelectCardCountDic.Clear();
		mCompoundResultCardNo = 0;

		NGUITools.SetActive(panelCompoundResult.gameObject, false);

        mIsEnableKey = true;

        OpenCardList(true);
	}
#endregion


#region 합성 칸 세팅
	/// <summary>
	/// Leaves the compound menu. It clears the selected compound card, both selection dictionaries
	/// and the cost before the list reopens.
	/// </summary>
	public void CloseCompoundMenu () {
		mSelectedCompoundCard = 0;
		mCompoundCardDic.Clear();
		mSelectCardCountDic.Clear();
        mCost = 0;

        NGUITools.SetActive(panelCompound.gameObject, false);
        mIsEnableKey = true;

		OpenCardList(false);
	}
#endregion

#region 구매 및 판매

    /// <summary>
    /// Opens the sell popup for the selected card, starting at a count of 1. Input stays locked
    /// until CloseSellPopup.
    /// </summary>
    public void SellCard () {
        if (mSelectCardNo == 0 || mIsEnableKey == false) {
            return;
        }
        mIsEnableKey = false;

        sellCount = 1;
        int currentCount = garageDataManager.GetCardCount((short)mSelectCardNo);
        labelPartsCount.text = string.Format("X{0}", currentCount);
        labelSellCount.text = string.Format("{0}", sellCount);
        // The total is unit price times count. For example mCost 1,200 with count 3 shows "3,600".
        labelSellPrice.text = string.Format("{0:n0}", mCost * sellCount);

        panelSellPopup.SetActive(true);
    }

    /// <summary>
    /// Clamps the typed sell count. Above the owned count it becomes the owned count; a negative
    /// value becomes 1; 0 stays 0. For example, owning 5 and typing 9 gives 5, and typing -3 gives
    /// 1.
    /// </summary>
    public void SetSellPartsCount () {
        if (labelSellCount.text == string.Empty) {
            return;
        }
        // Convert.ToInt32 throws FormatException on text that is not a whole number. Only the
        // empty string is caught above.
        int count = Convert.ToInt32(labelSellCount.text);
        if (count > garageDataManager.GetCardCount((short)mSelectCardNo)) {
            sellCount = garageDataManager.GetCardCount((short)mSelectCardNo);
        } else {
            if (count < 0) {
                sellCount = 1;
            } else {
                sellCount = count;
            }
        }

        labelSellCount.text = string.Format("{0}", sellCount);
        // The clamped value is written back to the input's value and savedAs so the field shows
        // it.
        inputObj.value = labelSellCount.text;
        inputObj.savedAs = labelSellCount.text;
        labelSellPrice.text = string.Format("{0:n0}", mCost * sellCount);
    }

    public void CloseSellPopup () {
        panelSellPopup.SetActive(false);
        mIsEnableKey = true;
    }
#endregion

#region 차량 카드 제작, 판매 연출
    /// <summary>
    /// Shows the pressed sprite on the make-car button unless it is in its dimmed state.
    /// ReleaseMakeCardChecked restores it the same way.
    /// </summary>
    public void PressMakeCardChecked () {
        UISprite iconSprite = uiHaveCard.transform.Find("Button-MakeCar/Icon").GetComponent<UISprite>();
        if (iconSprite.spriteName != "gage_syn_btn_make_dim") {
            iconSprite.spriteName = "gage_syn_btn_make_on";
        }
    }

    public void ReleaseMakeCardChecked () {
        UISprite iconSprite = uiHaveCard.transform.Find("Button-MakeCar/Icon").GetComponent<UISprite>();
        if (iconSprite.spriteName != "gage_syn_btn_make_dim") {
            iconSprite.spriteName = "gage_syn_btn_make";
        }
        
    }

	/// <summary>
	/// Sale only proceeds while the popup is open and the total is above zero, so a count of 0 or a
	/// zero price does nothing.
	/// </summary>
	public void StartSellCard () {
		
		if (!panelSellPopup.activeSelf) {
            return;
        }
        if (mCost * sellCount <= 0) {
            return;
        }
		
		mIsEnableKey = false;

		// Clamps the count once more before the delayed request, so the value sent matches the
		// final clamped text.
		SetSellPartsCount();
		
		// The request is sent after a 0.5 s delay and input stays locked in the meantime.
		Invoke("ProcessSellCard", 0.5f);
    }

	/// <summary>
	/// CloseSellPopup unlocks input again before the request is sent.
	/// </summary>
	void ProcessSellCard () {
		CancelInvoke("ProcessSellCard");
        CloseSellPopup();

        Dictionary<int, int> sellDic = new Dictionary<int, int>();

        // Only one card is sold per request: the selected card mapped to its clamped count. The
        // total price is sent with it.
        sellDic.Add(mSelectCardNo, sellCount);

        garageDataManager.RequestSellCard(mCost * sellCount, sellDic);
    }

    /// <summary>
    /// Resets the screen after a sale: sound, unlock, zero cost, refreshed coin label, cleared
    /// selection, and the card list reopened.
    /// </summary>
    void ShowSellCardResult () {
        UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.PARTS_SELL);
        mIsEnableKey = true;
        mCost = 0;

        labelCardListPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		mSelectCardCountDic.Clear();
        labelSellCardCost.text = string.Format("{0:n0}", 0);

		OpenCardList(false);
    }

    #region 차량 제작 팝업
    /// <summary>
    /// Asks for confirmation before building a car from the selected card. The five numbers that
    /// use the UI-ExpCard layout cannot be built.
    /// </summary>
    public void BuildCard () {
        if (mSelectCardNo <= 0 || mIsEnableKey == false) {
            return;
        }

        if (mSelectCardNo == 4998 || mSelectCardNo == 3998 || mSelectCardNo == 2998 || mSelectCardNo == 1998 || mSelectCardNo == 5998) {
            return;
        }

        // Both variants of the group are checked: for card 1234 these are 1231 and 1232. If either
        // car is owned, a notice is shown instead of the build prompt.
        int build01 = ((mSelectCardNo / 10) * 10) + 1;
        int build02 = ((mSelectCardNo / 10) * 10) + 2;

		// Input is locked before either popup opens, and nothing in this method unlocks it.
		mIsEnableKey = false;

        if (garageDataManager.IsExistCar((short)build01) || garageDataManager.IsExistCar((short)build02)) {
            popupUIManager.OpenSinglePopup(Localization.Localize("BTN_LABEL_BUILD"), Localization.Localize("POPUP_EXIST_CAR"), Localization.Localize(POPUP_BTN_LABEL.OK.ToString()), POPUP_STATE.CAR_EXIST);
        } else {

            string descLabel = string.Format(Localization.Localize("POPUP_BUILD_DESC"), Localization.Localize(GarageDataManager.GetCarName((short)mSelectCardNo)));
            popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_BUILD_TITLE"), descLabel, Localization.Localize(POPUP_BTN_LABEL.CANCEL.ToString()), Localization.Localize(POPUP_BTN_LABEL.OK.ToString()), POPUP_STATE.CAR_BUILD);
        }
    }
    #endregion

    #region 차량 제작 & 판매 이펙트
    /// <summary>
    /// Prepares the build or sell effect panel for targetEffectCardNo. Every effect object is
    /// hidden except uiEffectObj[0], which shows the card icon, zero-based grade and normal or
    /// special background.
    /// </summary>
    void SetEffectItem (bool isBuild) {
        NGUITools.SetActive(panelEffect.gameObject, true);

        particleObj.Stop();

        for (int i = 0; i < uiEffectObj.Length; i++) {
            NGUITools.SetActive(uiEffectObj[i], false);
        }

        NGUITools.SetActive(uiEffectObj[0].gameObject, true);

        int cardGrade = GarageDataManager.GetCarGrade(targetEffectCardNo);

        string imageName = string.Format("{0}", targetEffectCardNo);
        StartCoroutine(LoadCarIcon(effectCarTexture, imageName));

        UISprite sikla = uiEffectObj[0].transform.Find("Grade").GetComponent<UISprite>();
        sikla.spriteName = string.Format("popup_c{0}", (cardGrade - 1));

        UISprite cardType = uiEffectObj[0].transform.Find("CardType").GetComponent<UISprite>();

        if (targetEffectCardNo % 10 == 2) {
            cardType.spriteName = "card_special";
        } else {
            // 일반 카드와 스페셜 카드로 구분하여 카드 배경 보여주기
            cardType.spriteName = "card_normal";
        }

        // Only a build starts the white flash. For a sell, only the card is set up here.
        if (isBuild) {
            StartWhiteEffect();
        }
    }

    /// <summary>
    /// Shows the car summary (uiEffectObj[1]) when isShowDetail is false, or the stat sheet
    /// (uiEffectObj[3]) when it is true.
    /// </summary>
    private void ShowEffectCarInfo(bool isShowDetail) {
    
    
        player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(targetEffectCardNo);

        // The summary fields are set only when the player owns the car. Otherwise the panel is
        // shown with whatever it held before.
        if (isShowDetail == false) {

            NGUITools.SetActive(uiEffectObj[1], true);

            if (playerCarInfo != null) {

                int carGrade = GarageDataManager.GetCarGrade(targetEffectCardNo);
                UISprite grade = uiEffectObj[1].transform.Find("Grade").GetComponent<UISprite>();
                grade.spriteName = string.Format("popup_c{0}", (carGrade - 1));

                {
                    int level = playerCarInfo.GetPropTable((short)PLAYER_CAR_INFO_TYPE.LEVEL);
                    // A last digit of 2 selects the special wing sprites and any other digit the
                    // normal ones, the same split used for the card background.
                    if (targetEffectCardNo % 10 == 2) {
                        uniqueIconEffect[0].spriteName = "grge_sell_count_wing_sp";
                        uniqueIconEffect[1].spriteName = "grge_sell_count_wing_sp";
                    } else {
                        uniqueIconEffect[0].spriteName = "grge_sell_count_wing_nm";
                        uniqueIconEffect[1].spriteName = "grge_sell_count_wing_nm";
                    }
                    UILabel levelLabel = uiEffectObj[1].transform.Find("Label-Lvl").GetComponent<UILabel>();
                    levelLabel.text = string.Format("{0}", level);
				}

                {
                    int maxLimitCount = garageDataManager.GetCarMaxOverLimitCount(targetEffectCardNo);
                    int overLimitCount = garageDataManager.GetCarOverLimitCount(targetEffectCardNo);

                    // Three over-limit marks. Each is shown if the max allows it and checked if
                    // reached. For example max 2, count 1 gives mark 1 shown and checked, mark 2
                    // shown but empty, and mark 3 hidden.
                    for (int i = 0; i < 3; i++) {
                        string objectNaem = string.Format("UI-OverLimit/OverLimit{0}", (i + 1));
                        GameObject overLimitObj = uiEffectObj[1].transform.Find(objectNaem).gameObject;
                        UISprite checkMarkObj = overLimitObj.transform.Find("Checkmark").GetComponent<UISprite>();

                        if (maxLimitCount >= (i + 1)) {
                            NGUITools.SetActive(overLimitObj, true);

                            if (overLimitCount >= (i + 1)) {
                                NGUITools.SetActive(checkMarkObj.gameObject, true);
                            } else {
                                NGUITools.SetActive(checkMarkObj.gameObject, false);
                            }
                        } else {
                            NGUITools.SetActive(overLimitObj, false);
                        }
                    }
                }
            }

        } else {

            int level = 0;
            int currentLevel = 0;
            string typeDesc = string.Empty;

            UILabel cardName = uiEffectObj[3].transform.Find("Label-CardName").GetComponent<UILabel>();
            cardName.text = Localization.Localize(GarageDataManager.GetCarName(targetEffectCardNo));
            game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(targetEffectCardNo);

            Dictionary<short, game_car_level_stat_info> levelStatInfo = gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
            int maxLevel = garageDataManager.GetFullMaxLevel(targetEffectCardNo);

            // An owned car uses its LEVEL for stats and TUNING_MAX_COUNT_VALUE for the first
            // slider. An unowned car uses the full max level for both.
            if (playerCarInfo != null) {
                level = playerCarInfo.GetPropTable((short)PLAYER_CAR_INFO_TYPE.LEVEL);
                currentLevel = playerCarInfo.GetPropTable((short)PLAYER_CAR_INFO_TYPE.TUNING_MAX_COUNT_VALUE);
            } else {
                level = maxLevel;
                currentLevel = maxLevel;
            }
			
			// Dictionary indexer: if the table has no entry for this level, it throws
			// KeyNotFoundException.
			game_car_level_stat_info stat = levelStatInfo[(short)level];

            NGUITools.SetActive(uiEffectObj[3], true);

            {
				// First slider is the level-count ratio. For example 30 of a max of 60 gives 0.5.
				sliderEffectCarInfo[0].value = ((float)currentLevel / (float)maxLevel);

                // The top speed stat is divided by 12 and then by 291.66666, so a stat of 3500
                // gives 291.67 / 291.67 = 1.0, a full slider. The label instead multiplies by
                // kpm_to_mph before dividing by 12.
                float topSpeed = stat.GetPropTable((short)CAR_STAT_TYPE.TOP_SPEED) / 12f / 291.66666f;
                sliderEffectCarInfo[1].value = topSpeed;
                sliderEffectCarInfo[2].value = stat.GetPropTable((short)CAR_STAT_TYPE.MAX_FUEL) / 100f;
				
				labelEffectCarInfo[0].text = string.Format("{0:n0}", maxLevel);
				labelEffectCarInfo[1].text = string.Format("{0:n0}", stat.GetPropTable((short)CAR_STAT_TYPE.TOP_SPEED) * kpm_to_mph / 12f);
				labelEffectCarInfo[2].text = string.Format("{0:n0}", stat.GetPropTable((short)CAR_STAT_TYPE.MAX_FUEL));

                // 도로 굴림성
                float temp = (stat.GetPropTable((short)CAR_STAT_TYPE.ON1_ROAD) + stat.GetPropTable((short)CAR_STAT_TYPE.ON1_RAIN) + stat.GetPropTable((short)CAR_STAT_TYPE.ON2_ROAD)) / 3;
                // The on-road value is the average of three stats minus 100, and the slider
                // divides that by 120. For example 150, 160 and 170 average 160, giving the label
                // 60 and a slider of 0.5.
                labelEffectCarInfo[3].text = string.Format("{0:n0}", (temp - 100));
                sliderEffectCarInfo[3].value = (temp - 100) / 120f;

                // OFF 로드 굴림성
                temp = (stat.GetPropTable((short)CAR_STAT_TYPE.OFF1_ROAD) + stat.GetPropTable((short)CAR_STAT_TYPE.OFF1_RAIN) + stat.GetPropTable((short)CAR_STAT_TYPE.OFF2_ROAD)) / 3;
                labelEffectCarInfo[4].text = string.Format("{0:n0}", (temp - 100));
                // Off-road uses the same average minus 100 but divides by 150, so an average of
                // 175 gives 75 and a slider of 0.5.
                sliderEffectCarInfo[4].value = (temp - 100) / 150f;

                List<int> typeList = new List<int>();

                // Each flag equal to 1 adds one type index: 0 and 1 for on-road and its rain
                // variant, 2 and 3 for off-road and its rain variant.
                if (gameCarInfo.GetPropTable((short)GAME_CAR_INFO_TYPE.ON1_ROAD) == 1) {
                    typeList.Add(0);
                }
                if (gameCarInfo.GetPropTable((short)GAME_CAR_INFO_TYPE.ON1_RAIN) == 1) {
                    typeList.Add(1);
                }
                if (gameCarInfo.GetPropTable((short)GAME_CAR_INFO_TYPE.OFF1_ROAD) == 1) {
                    typeList.Add(2);
                }
                if (gameCarInfo.GetPropTable((short)GAME_CAR_INFO_TYPE.OFF1_RAIN) == 1) {
                    typeList.Add(3);
                }
				
				// Both icons start as the -1 icon, so any slot without a matching type keeps it.
				effectCarTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
				effectCarTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);

				for (int i = 0; i < typeList.Count; i++) {
					// The first type sets icon 0 and a single-type label. Each later type sets
					// icon 1 and replaces the label with a combined one, which uses the rain label
					// when that later index is 1 or 3.
					if (i == 0) {
						effectCarTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(typeList[i]);
                        switch (typeList[i]) {
                            case 0:
                                typeDesc = "ONROAD";
                                break;

                            case 1:
                                typeDesc = "ONROAD_RAIN";
                                break;

                            case 2:
                                typeDesc = "OFFROAD";
                                break;

                            case 3:
                                typeDesc = "OFFROAD_RAIN";
                                break;
                        }
                    } else {
                        effectCarTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(typeList[i]);
                        if (typeList[i] == 1 || typeList[i] == 3) {
                            typeDesc = "ON_OFF_ROAD_RAIN";
                        } else {
                            typeDesc = "ON_OFF_ROAD";
                        }
                    }
				}

                UILabel typeIcon = uiEffectObj[3].transform.Find("Label-CardType").GetComponent<UILabel>();
                typeIcon.text = Localization.Localize(typeDesc);

                UILabel accelType = uiEffectObj[3].transform.Find("Label-CardAcceleType").GetComponent<UILabel>();
                SetAccelType(accelType, stat);

                // The particle effect is started only with the stat sheet, not with the summary.
                NGUITools.SetActive(particleObj.gameObject, true);
                particleObj.Play();
            }
        }
    }

    /// <summary>
    /// Sends the build request for the selected card and locks input until a result handler unlocks
    /// it.
    /// </summary>
    public void StartBuild () {
		
		if (mIsEnableKey == false) {
			return;
		}
		
		mIsEnableKey = false;
		
		garageDataManager.RequestBuildCard(mSelectCardNo);
	}

    /// <summary>
    /// Build result: flags mIsBuildEffect, aims the effect at the selected card and starts the
    /// effect panel with the white flash.
    /// </summary>
    void ShowBuildCarResult () {
        mIsBuildEffect = true;

        // Narrowed to short for the data manager calls. The number comes from mSelectCardNo, which
        // BuildCard requires to be positive.
        targetEffectCardNo = (short)mSelectCardNo;

        SetEffectItem(true);
    }

    /// <summary>
    /// Locks input and fades buildEffect[0] in from alpha 0. buildEffect[1] is set to 1 and its
    /// tween reset, but it is not played here.
    /// </summary>
    void StartWhiteEffect () {
        mIsEnableKey = false;
        buildEffect[0].alpha = 0f;
        buildEffect[1].alpha = 1f;

        buildEffect[0].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        buildEffect[1].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();

        NGUITools.SetActive(buildEffect[0].gameObject, true);
        buildEffect[0].gameObject.GetComponent<TweenAlpha>().Play(true);
        UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CAR_BUY_LAYACC);
    }
	#endregion
#endregion
}
