/*
 * Runs the cup race result screen from a finished race through to leaving it. SetResult or
 * SetExpertResult first stores the race times, rank table, limited-item offer and coin reward, and
 * fills the record labels, the header and the experience bars. When the result sprite animation
 * ends, EndSpriteResultAnimation starts RunExpTimer, which fills the experience bar one frame at a
 * time and then starts StartCoinAnimation. That coroutine counts up the coins and then shows the
 * level-up popup, the buttons or the limited shop. The clickEnable flag gates every button handler
 * and the back key, and NextButtonAction uses currentState to open the rank change panel or return
 * to the main scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CupResultHandler : MonoBehaviour
{
	/// <summary>
	/// NextButtonAction opens the rank change panel for SUCCESS_AT_FIRST and closes the result UI
	/// for FAIL_AT_FIRST or SUCCESS_AT_LAST; ERROR matches no case there, so nothing happens.
	/// </summary>
	public enum CUP_RESULT_STATE
	{
		ERROR,
		SUCCESS_AT_FIRST,
		FAIL_AT_FIRST,
		SUCCESS_AT_LAST,
	}

	/***********************************
	 *	member variable
	 ***********************************/
	public UILabel labelGainCoinValue;
	public UILabel labelRecordAfterValue;
	public UILabel labelRecordBeforeValue;
	public UILabel labelRecordDiffValue;
	public UILabel labelButtonOk;
	public GameObject spriteButtonRetry;
	public GameObject spriteButtonOK;
	public UISprite spriteButtonOkPressed;
	public UISprite spriteButtonRetryPressed;
	
	public GameObject m_goHeaderSuccess;
	public GameObject m_goHeaderFail;
	public UILabel labelExpDetail;
	public UILabel labelLVAfter;
	public UILabel labelLVBefore;
	public UISlider sliderExpAfter;
	public UISlider sliderExpBefore;
	public UISprite spriteLvUp;
	
	/// <summary>
	/// mStaticBeforeLvl keeps the starting level. mBeforeLvl is raised by RunExpTimer each time the
	/// bar crosses a level, and ShowLevelUpPopup compares unlocks between mStaticBeforeLvl and
	/// mAfterLvl.
	/// </summary>
	private int mStaticBeforeLvl;
	private int mBeforeLvl;
	private int mAfterLvl;
	
	/// <summary>
	/// Both are bar fractions from 0 to 1. The before value is the animated fill, stepped by 0.01
	/// per frame, and the after value is the target fill inside the final level.
	/// </summary>
	private float mBeforeTuningSlideValue;
	private float mAfterTuningSlideValue;
	
	private bool mIsSuccess;
	private bool mIsLvUp;
	/// <summary>
	/// mIsMaxLv is set when newExp is 0; it silences the experience sounds and skips the level
	/// table lookup in RunExpTimer.
	/// </summary>
	private bool mIsMaxLv;
	
	public GameObject m_goLevelUpPopup;
	public UILabel m_lbLvPopupLevelValue;
	public UILabel m_lbLvPopupRentalValue;
	public UILabel m_lbLvPopupCoinBonusValue;
	public UILabel m_lbLvPopupUnlockInfo;
	
	private tellalix.protocol.player_cup_class_rank_table_info m_rank_table;
	private tellalix.protocol.player_expert_cup_class_rank_table_info m_expert_rank_table;
	/// <summary>
	/// Above 1, NextButtonAction passes the rank table copied here to CupRankChange; otherwise it
	/// passes the table held in RaceManager's race data.
	/// </summary>
	private int m_change_rank_condition;
	/// <summary>
	/// Race times in whole milliseconds, after the seconds value is scaled by 1000 and truncated.
	/// </summary>
	private int m_recent_race_time;
	private int m_last_race_time;
		
	private bool m_clickEnable = false;
	public bool clickEnable{
		get{ return m_clickEnable; }
		set{ m_clickEnable = value; }
	}

	private CUP_RESULT_STATE m_state;
	public CUP_RESULT_STATE currentState{
		get{ return m_state; }
		set{ m_state = value; }
	}
	
	// 리미티드 아이템
	tellalix.protocol.game_limited_item_info mLimitItemInfo;
	tellalix.protocol.game_item_info mLimitItemDetailInfo;
	
	// Coin Animation
	private int m_coinValue = 0;
	/// <summary>
	/// The counter shown while the coin animation runs; SkipCoinAnimation jumps it straight to
	/// m_coinValue.
	/// </summary>
	private int m_coinAniValue = 0;
	
	// limit shop ui
	LimitShopUIManager limitShopManager;
	
	// =============================================
	void Start()
	{
		// Paired with the unsubscribe in CloseResultUI.
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}
	
	// =============================================
	void Update()
	{
	}
	
	// =============================================
	void OnBackKey()
	{
		// The back key does what the next button does, but without the pressed-sprite delay.
		if (!clickEnable) return;
		clickEnable = false;
		
		// 상점 옆 결과 팝업에서는 상점이 열려 있는 상태일 때
		if (limitShopManager != null)
		{
			if (limitShopManager.isOpenShop == true)
			{
				// While the limited shop is open, the back key is ignored and clicks are enabled
				// again, so the screen cannot be left underneath the shop.
				m_clickEnable = true;
				return;
			}
		}
		
		NextButtonAction();
	}
	
		// =============================================
	// 예선전 슬라이드 이펙트
	public void SetResult(int rank, float raceTime, float lastRaceTime,
		int oldLv, int newLv, int oldExp, int newExp, int oldLimitExp, int curLimitExp, int newLimitExp, int coin,
		tellalix.protocol.player_cup_class_rank_table_info rank_table, int change_rank_condition,
		tellalix.protocol.game_limited_item_info limitedItemInfo, tellalix.protocol.game_item_info limitedItemDetailInfo)
	{
		m_change_rank_condition = change_rank_condition;
		m_rank_table = new tellalix.protocol.player_cup_class_rank_table_info(rank_table);
		mLimitItemInfo = limitedItemInfo;
		mLimitItemDetailInfo = limitedItemDetailInfo;
		
		bool success = false;
		
		// A zero last time counts as having no earlier record, so any time succeeds. Equal times
		// fail because the test is strict. Example: 61.5 against 62.0 succeeds.
		if (raceTime < lastRaceTime || lastRaceTime == 0)
		{
			success = true;
		}
		else
		{
			success = false;
		}
		
		mIsSuccess = success;
		// Truncates to milliseconds. For example, 61.5 s becomes 61500, and the earlier example's
		// difference is 500.
		raceTime = raceTime * 1000;
		m_recent_race_time = (int)raceTime;
		lastRaceTime = lastRaceTime * 1000;
		m_last_race_time = (int)lastRaceTime;
			
		labelRecordAfterValue.text = Common.Util.RaceTimeToString((int)raceTime);
		labelRecordBeforeValue.text = Common.Util.RaceTimeToString((int)lastRaceTime);
		
		if (success == true)
		{
			currentState = CUP_RESULT_STATE.SUCCESS_AT_FIRST;
			// lastRaceTime is already in milliseconds here; zero means there is no record to
			// compare, so the difference label is hidden.
			if( lastRaceTime == 0 ){
				labelRecordDiffValue.gameObject.SetActive(false); 
			}else{
				labelRecordDiffValue.text = "(-" + Common.Util.RaceTimeToString((int)lastRaceTime - (int)raceTime) + ")";
			}
			labelRecordDiffValue.color = ColorManager.color_7;
			labelButtonOk.text = Localization.Localize("NEXT");
			// Only a success enables clicks right away. A failure waits until ShowButtons, the
			// level-up popup or the limited shop result before input is accepted.
			clickEnable = true;
			
		}
		else
		{
			currentState = CUP_RESULT_STATE.FAIL_AT_FIRST;
			// On failure the difference is new minus old with a plus sign. Equal times show a plus
			// difference of 0.
			labelRecordDiffValue.text = "(+" + Common.Util.RaceTimeToString((int)raceTime - (int)lastRaceTime)  + ")";
			labelRecordDiffValue.color = ColorManager.color_5;
			labelButtonOk.text = Localization.Localize("RUI_BUTTON_COMPLETE");
		}
		
		spriteButtonRetry.SetActive(false);
		spriteButtonOK.SetActive(false);
		
		labelLVBefore.text = "" + oldLv;
		mStaticBeforeLvl = oldLv;
		mBeforeLvl = oldLv;
		mAfterLvl = newLv;
		
		// Picks the bar setup in this order: first level, max level (newExp 0), same level, then
		// level up. Because a newLv of 1 is checked first, the max-level branch never applies at
		// level 1. The format's fourth argument fills the bracket tag wrapped around the gain.
		if( newLv == 1 )
		{
			labelExpDetail.text = string.Format("{0}/{1} [{3}](+{2})[-]", newExp, newLimitExp - oldLimitExp, newExp - oldExp, "5A99E8");
			sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			sliderExpAfter.value = (float)(newExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
		}
		else if( newExp == 0 )
		{
			labelExpDetail.text = string.Empty;
			sliderExpBefore.value = 1.0f;
			sliderExpAfter.value = 1.0f;
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
			mIsMaxLv = true;
		}
		else if( oldLv == newLv )
		{
			// Example: oldLimitExp 100, newLimitExp 300, oldExp 150 and newExp 250 give the label
			// 150/200 (+100), a before fill of 0.25 and an after fill of 0.75.
			labelExpDetail.text = string.Format("{0}/{1} [{3}](+{2})[-]", newExp-oldLimitExp, newLimitExp-oldLimitExp, newExp - oldExp, "5A99E8");
			sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			sliderExpAfter.value = (float)(newExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
		}
		else
		{
			// Level up: curLimitExp starts the new level's range and newLimitExp ends it. Example:
			// oldLimitExp 100, curLimitExp 300, newLimitExp 600, oldExp 250 and newExp 360 give
			// the label 60/300 (+110), a start fill of 0.75 within the old level and a target of
			// 0.2.
			mIsLvUp = true;
						
			labelExpDetail.text = string.Format("{0}/{1} [{3}](+{2})[-]", newExp-curLimitExp, newLimitExp-curLimitExp, newExp - oldExp, "5A99E8");
			// The visible bar starts empty, but RunExpTimer redraws it from
			// mBeforeTuningSlideValue on its first frame.
			sliderExpBefore.value = 0f;
			sliderExpAfter.value = (float)(newExp - curLimitExp) / (float)(newLimitExp - curLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = (float)(oldExp - oldLimitExp) / (float)(curLimitExp - oldLimitExp);
		}	
				
		if (success == true)
		{
			m_goHeaderFail.SetActive(false);
			m_goHeaderSuccess.SetActive(true);
		}
		else
		{
			m_goHeaderFail.SetActive(true);
			m_goHeaderSuccess.SetActive(false);
		}
		
		// Only stored here; StartCoinAnimation counts up to it later.
		m_coinValue = coin;
	}
	
	/// <summary>
	/// Same flow as SetResult but copies the expert rank table. NextButtonAction chooses between
	/// the two tables by ExpertCupManager.isExpertCup, not by which setter ran.
	/// </summary>
	public void SetExpertResult(int rank, float raceTime, float lastRaceTime,
		int oldLv, int newLv, int oldExp, int newExp, int oldLimitExp, int curLimitExp, int newLimitExp, int coin,
		tellalix.protocol.player_expert_cup_class_rank_table_info rank_table, int change_rank_condition,
		tellalix.protocol.game_limited_item_info limitedItemInfo, tellalix.protocol.game_item_info limitedItemDetailInfo)
	{
		m_change_rank_condition = change_rank_condition;
		m_expert_rank_table = new tellalix.protocol.player_expert_cup_class_rank_table_info(rank_table);
		mLimitItemInfo = limitedItemInfo;
		mLimitItemDetailInfo = limitedItemDetailInfo;
		
		bool success = false;
		
		if (raceTime < lastRaceTime || lastRaceTime == 0)
		{
			success = true;
		}
		else
		{
			success = false;
		}
		
		mIsSuccess = success;
		raceTime = raceTime * 1000;
		m_recent_race_time = (int)raceTime;
		lastRaceTime = lastRaceTime * 1000;
		m_last_race_time = (int)lastRaceTime;
			
		labelRecordAfterValue.text = Common.Util.RaceTimeToString((int)raceTime);
		labelRecordBeforeValue.text = Common.Util.RaceTimeToString((int)lastRaceTime);
		
		if (success == true)
		{
			currentState = CUP_RESULT_STATE.SUCCESS_AT_FIRST;
			if( lastRaceTime == 0 ){
				labelRecordDiffValue.gameObject.SetActive(false); 
			}else{
				labelRecordDiffValue.text = "(-" + Common.Util.RaceTimeToString((int)lastRaceTime - (int)raceTime) + ")";
			}
			labelRecordDiffValue.color = ColorManager.color_7;
			labelButtonOk.text = Localization.Localize("NEXT");
			clickEnable = true;
			
		}
		else
		{
			currentState = CUP_RESULT_STATE.FAIL_AT_FIRST;
			labelRecordDiffValue.text = "(+" + Common.Util.RaceTimeToString((int)raceTime - (int)lastRaceTime)  + ")";
			labelRecordDiffValue.color = ColorManager.color_5;
			labelButtonOk.text = Localization.Localize("RUI_BUTTON_COMPLETE");
		}
		
		spriteButtonRetry.SetActive(false);
		spriteButtonOK.SetActive(false);
		
		labelLVBefore.text = "" + oldLv;
		mStaticBeforeLvl = oldLv;
		mBeforeLvl = oldLv;
		mAfterLvl = newLv;
		
		if( newLv == 1 )
		{
			labelExpDetail.text = string.Format("{0}/{1} [{3}](+{2})[-]", newExp, newLimitExp - oldLimitExp, newExp - oldExp, "5A99E8");
			sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			sliderExpAfter.value = (float)(newExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
		}
		else if( newExp == 0 )
		{
			labelExpDetail.text = string.Empty;
			sliderExpBefore.value = 1.0f;
			sliderExpAfter.value = 1.0f;
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
			mIsMaxLv = true;
		}
		else if( oldLv == newLv )
		{
			labelExpDetail.text = string.Format("{0}/{1} [{3}](+{2})[-]", newExp-oldLimitExp, newLimitExp-oldLimitExp, newExp - oldExp, "5A99E8");
			sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			sliderExpAfter.value = (float)(newExp - oldLimitExp) / (float)(newLimitExp - oldLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
		}
		else
		{
			mIsLvUp = true;
						
			labelExpDetail.text = string.Format("{0}/{1} [{3}](+{2})[-]", newExp-curLimitExp, newLimitExp-curLimitExp, newExp - oldExp, "5A99E8");
			sliderExpBefore.value = 0f;
			sliderExpAfter.value = (float)(newExp - curLimitExp) / (float)(newLimitExp - curLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = (float)(oldExp - oldLimitExp) / (float)(curLimitExp - oldLimitExp);
		}	
				
		if (success == true)
		{
			m_goHeaderFail.SetActive(false);
			m_goHeaderSuccess.SetActive(true);
		}
		else
		{
			m_goHeaderFail.SetActive(true);
			m_goHeaderSuccess.SetActive(false);
		}
		
		m_coinValue = coin;
	}
	
	/// <summary>
	/// Plays the win or lose sound for the stored result.
	/// </summary>
	void StartShakeAnimation()
	{
		if( mIsSuccess )
		{
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.SUCCESS_WIN);
		}
		else
		{
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.FAIL_LOSE);
		}
	}
		// =============================================
	public void EndSpriteResultAnimation()
	{
		// Entry point of the chain: experience bar, then coins, then the popup, the buttons or the
		// shop.
		StartExpSlideEffect();
	}
	
	public void SkipCoinAnimation()
	{
		// A skip is ignored while the counter is still 0. Otherwise the loop shows m_coinValue on
		// its next pass and then stops.
		if( m_coinAniValue == 0 ) return;
		m_coinAniValue = m_coinValue;
	}
		
	IEnumerator StartCoinAnimation()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.GET_COIN_LOOP, 1.0f, gameObject);
		// WaitForSeconds resumes on a later frame, so the count rises by about 5 per frame.
		// Example: a reward of 12 shows 0, 5 and 10, leaves the loop at 15, and the line after the
		// loop sets 12.
		while( m_coinAniValue <= m_coinValue )
		{
			yield return new WaitForSeconds(0.001f);
			labelGainCoinValue.text = m_coinAniValue.ToString();
			m_coinAniValue += 5;
		}
		labelGainCoinValue.text = m_coinValue.ToString();
		WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(gameObject);
		
		// A level up shows the popup, which enables clicks and leads to ShowButtons when closed.
		// The RankData flag is cleared only when it is set to show and not to hide the animation.
		if( mIsLvUp )
		{
			yield return new WaitForSeconds(0.3f);
			ShowLevelUpPopup();
			bool isShow = false;
			bool isHideAni = false;
			RankData.instance.GetIsEvaluatedValue(out isShow, out isHideAni);
			if (!isHideAni)
			{
				if (isShow)
				{
					RankData.instance.SetIsEvaluatedValue(false, false);
				}
			}
		}
		else
		{
			yield return new WaitForSeconds(0.3f);
			ShowButtons();
		}
	}
	
	void ShowButtons()
	{
		// Success shows only the OK button. A failure with both limited-item records opens the
		// shop, and its buttons then come from ShowLimiteItemResult.
		if( mIsSuccess )
		{
			clickEnable = true;
			spriteButtonRetry.SetActive(false);
			spriteButtonOK.SetActive(true);
		}
		else
		{
			if (mLimitItemInfo != null && mLimitItemDetailInfo != null)
			{
				ShowOpenLimitedShopPopup();
			}
			else
			{
				clickEnable = true;
				spriteButtonOK.SetActive(true);
				spriteButtonRetry.SetActive(true);
			}
		}
	}
	
	
		
	void StartExpSlideEffect()
	{
		if( !mIsMaxLv )
		{
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_START);
			WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.EXP_LOOP, 1.0f, gameObject);
		}
		// Each run of RunExpTimer handles one frame, then yields and starts a new copy of itself,
		// so the animation is a chain of coroutines rather than a loop.
		StartCoroutine("RunExpTimer");
	}
	
	IEnumerator RunExpTimer()
	{
		Dictionary<short, tellalix.protocol.game_player_level_info> levelTable = DataManager.instance.gamePlayerLevelInfo;
		float expectMaxExp = 0;
		float expectMinExp = 0;
		
		if( mIsMaxLv )
		{
			mAfterLvl = mBeforeLvl;
			labelExpDetail.text = string.Format("MAX");
		}
		else
		{
			// Reads the bounds of mBeforeLvl and the next level. The table must hold both keys, or
			// the Dictionary indexer throws KeyNotFoundException. Example: min 100, max 300 and
			// fill 0.5 give 100/200.
			expectMinExp = levelTable[(short)mBeforeLvl].GetPropTable((short)312);
			expectMaxExp = levelTable[(short)(mBeforeLvl + 1)].GetPropTable((short)312);
		
			labelExpDetail.text = string.Format("{0}/{1}", (int)((expectMaxExp - expectMinExp) * mBeforeTuningSlideValue), (expectMaxExp - expectMinExp));
		}
		

		// While levels remain to cross, the after bar is held full and the before bar climbs 0.01
		// per frame. Example: from 0.75 it takes about 25 frames, then resets to 0 and mBeforeLvl
		// goes up by one.
		if( mBeforeLvl < mAfterLvl )
		{
			sliderExpAfter.value = 1.0f;
			if( mBeforeTuningSlideValue >= 1.0f )
			{
				
				mBeforeTuningSlideValue = 0f;
				sliderExpBefore.value = mBeforeTuningSlideValue;
				yield return null;
				
				mBeforeLvl++;
				StartCoroutine("RunExpTimer");
			}
			else
			{
				sliderExpBefore.value = mBeforeTuningSlideValue;
				
				mBeforeTuningSlideValue += 0.01f;
				yield return null;
				StartCoroutine("RunExpTimer");
			}
		}
		else
		{
			sliderExpAfter.value = mAfterTuningSlideValue;
			// In the final level, the bar climbs until it reaches the target. It is then clamped,
			// because 0.01 steps can overshoot. The loop sound stops, the final value shows for
			// 0.1 s, and the coin count starts.
			if( mBeforeTuningSlideValue >= mAfterTuningSlideValue )
			{
				mBeforeTuningSlideValue = mAfterTuningSlideValue;
				sliderExpBefore.value = mBeforeTuningSlideValue;
				if( !mIsMaxLv )
				{
					WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(gameObject);
					WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_END);
				}
				labelExpDetail.text = string.Format("{0}/{1}", (int)((expectMaxExp - expectMinExp) * mBeforeTuningSlideValue), (expectMaxExp - expectMinExp));
				yield return new WaitForSeconds(0.1f);
				labelExpDetail.text = string.Empty;
				
				// In the max-level case mAfterLvl was set to mBeforeLvl above, so the level shown
				// does not change.
				labelLVBefore.text = "" + mAfterLvl;
				
				if( mIsLvUp )
				{
					WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.USER_LEVEL_UP);
					spriteLvUp.gameObject.SetActive(true);
				}
				
				StartCoroutine(StartCoinAnimation());
			}
			else
			{
				sliderExpBefore.value = mBeforeTuningSlideValue;
				mBeforeTuningSlideValue += 0.01f;
				yield return null;
				StartCoroutine("RunExpTimer");
			}
		}
	}
	
	void ShowOpenLimitedShopPopup()
	{
		// Clicks stay off until ShowLimiteItemResult runs; OnBackKey also checks isOpenShop.
		clickEnable = false;
		
		// The panel is found by a fixed scene path. If the path is missing, Find returns null and
		// GetComponent throws NullReferenceException.
		limitShopManager
			= GameObject.Find("RaceResult(Clone)/UI Root/Camera/Panel-LimitSellerPopup").GetComponent<LimitShopUIManager>();
		limitShopManager.buyLimiteItemResult += ShowLimiteItemResult;
		limitShopManager.OpenLimiteShop(mLimitItemInfo, mLimitItemDetailInfo);
	}
	
	void ShowLimiteItemResult()
	{
		// Unsubscribes first, so the handler runs once per shop opening.
		limitShopManager.buyLimiteItemResult -= ShowLimiteItemResult;
		clickEnable = true;
		spriteButtonRetry.SetActive(true);
		spriteButtonOK.SetActive(true);
		labelButtonOk.text = Localization.Localize("RUI_BUTTON_COMPLETE");
	}
// =============================================
// Button Delegate

	public void OnNextButtonClicked()
	{
		if (!clickEnable) return;
		clickEnable = false;
		
		// clickEnable is already false, so repeated taps during the 0.3 s pressed effect are
		// ignored.
		StartCoroutine(NextButtonEffect());		
	}
	
	IEnumerator NextButtonEffect()
	{
		spriteButtonOkPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);;
		
		spriteButtonOkPressed.gameObject.SetActive(false);
		
		NextButtonAction();
	}
	
	void NextButtonAction()
	{
		switch( currentState )
		{
			case CUP_RESULT_STATE.SUCCESS_AT_FIRST:
			{
				// Expects a sibling named CupRankChange(Clone) under the same parent. The rest of
				// this method still runs after this object is deactivated.
				GameObject target = transform.parent.Find("CupRankChange(Clone)").gameObject;
				target.SetActive(true);
				gameObject.SetActive(false);
				CupRankChange cupScore = target.GetComponent<CupRankChange>();
				if (ExpertCupManager.instance.isExpertCup == true)
				{
					if (m_change_rank_condition > 1)
					{
						cupScore.ShowExpertResult(m_expert_rank_table, m_change_rank_condition, m_recent_race_time, m_last_race_time);
					}
					else
					{
						// At or below 1, the current race data's table is passed instead of the
						// copy stored by the setter.
						cupScore.ShowExpertResult(RaceManager.instance.raceData.expertCupRaceRankTable, m_change_rank_condition, m_recent_race_time, m_last_race_time);
					}
				}
				else
				{
					if (m_change_rank_condition > 1)
					{
						cupScore.ShowResult(m_rank_table, m_change_rank_condition, m_recent_race_time, m_last_race_time);
					}
					else
					{
						cupScore.ShowResult(RaceManager.instance.raceData.cupRaceRankTable, m_change_rank_condition, m_recent_race_time, m_last_race_time);
					}
				}	
			}
			break;
			
			case CUP_RESULT_STATE.FAIL_AT_FIRST:
			case CUP_RESULT_STATE.SUCCESS_AT_LAST:
			{
				// CLOSE RESULT UI
				CloseResultUI();
			}
			break;
		}
	}
	
	public void OnBuyPartsButtonClicked()
	{
		if (!clickEnable) return;
		
		// Unlike the other buttons this one leaves clickEnable set. It sets the static flag before
		// the transition starts.
		GameManager.isGoPurchaseParts = true;
		CloseResultUI();
	}
	
	public void OnRetryButtonClicked()
	{
		if (!clickEnable) return;
		clickEnable = false;
		
		StartCoroutine(RetryButtonEffect());
	}
	
	IEnumerator RetryButtonEffect()
	{
		spriteButtonRetryPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);;
		
		spriteButtonRetryPressed.gameObject.SetActive(false);
		
		// The flag is set before CloseResultUI starts the transition to the main scene.
		GameManager.isRaceRetry = true;
		
		CloseResultUI();
	}
	
	// =============================================
	void CloseResultUI()
	{
		// Only the close paths unsubscribe. After SUCCESS_AT_FIRST hands off to CupRankChange, the
		// handler stays subscribed with clickEnable false, so a back key press returns at the
		// first check.
		TransitionManager.instance.TransitionRaceToMain();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}
	
	// =============================================
	// LEVEL UP
	void ShowLevelUpPopup()
	{
		m_lbLvPopupLevelValue.text = "" + mAfterLvl;
		// 코인 보너스 퍼센트가 한 번 보여진 팝업에서 반영되지 않는 문제가 보고되었습니다.
		float my_coinBonus = PlayerDataManager.instance.bonusCoinPercentage / (float)10.0f;
		// Both values are divided by 10 for display. For example, 125 shows as 12.5.
		float coinBonus = DataManager.instance.gameConfigInfo.GetPropTable((short)20077) / (float)10.0f;
		m_lbLvPopupCoinBonusValue.text = my_coinBonus.ToString() + "%(+" + coinBonus.ToString() + ")";
		if (PlayerDataManager.instance.maxClanMissionNo >= 0)
		{
			// 인건비 20% 테스트 적용.
			int rentalValue = (mAfterLvl / 5) + 3;
			m_lbLvPopupRentalValue.text = rentalValue.ToString();
		}
		else
		{
			m_lbLvPopupRentalValue.text = Localization.Localize("RUI_MISSION_JOIN_CLAN");
			m_lbLvPopupRentalValue.color = Color.red;
		}
		
		// Each later match overwrites resultText, so the last matching unlock wins: a coin shop
		// card, then cup class, crew, league, clan and cup progress.
		string resultText = string.Empty;
		if (PlayerDataManager.instance.game_cup_progress != PlayerDataManager.instance.old_gameCupProgress)
		{
			resultText = string.Format(Localization.Localize("RUI_MISSION_OPEN_MENU"),
				Localization.Localize("TITLE_CHALLENGE_CUP"));
		}
		if (PlayerDataManager.instance.game_clan_progress != PlayerDataManager.instance.old_gameClanProgress)
		{
			resultText = string.Format(Localization.Localize("RUI_MISSION_OPEN_MENU"),
				Localization.Localize("CLAN_CLAN"));
		}
		if (PlayerDataManager.instance.game_league_progress != PlayerDataManager.instance.old_gameLeagueProgress)
		{
			resultText = string.Format(Localization.Localize("RUI_MISSION_OPEN_MENU"),
				Localization.Localize("LEAGUE_LEAGUE"));
		}
		string old_crewName = CrewDataManager.instance.EnabledCrewMember(mStaticBeforeLvl);
		string new_crewName = CrewDataManager.instance.EnabledCrewMember(mAfterLvl);
		if (!new_crewName.Equals(old_crewName))
		{
			resultText = string.Format(Localization.Localize("RUI_MISSION_CREW_INFO"),
				new_crewName);
		}
		
		string old_CupClass = CupManager.instance.GetEnabledCupClassString(mStaticBeforeLvl);
		string new_CupClass = CupManager.instance.GetEnabledCupClassString(mAfterLvl);
		if (!old_CupClass.Equals(new_CupClass))
		{
			resultText = string.Format(Localization.Localize("RUI_MISSION_CUP_INFO"),
				new_CupClass);
		}
		
		// Stops at the first card whose unlock level equals the new level, in the dictionary's
		// enumeration order, and marks that card for the new button.
		foreach (KeyValuePair<short, tellalix.protocol.player_card_coin_shop_info> card
			in GachaDataManager.instance.coinShopInfoDic)
		{
			if (card.Value.GetPropTable((short)tellalix.protocol.card_info_prop.UNLOCK_USER_LEVEL) == mAfterLvl)
			{
				string new_card_name = GarageDataManager.GetCardName(card.Value.GetPropTable((short)tellalix.protocol.card_info_prop.CARD_NO));
				resultText = string.Format(Localization.Localize("RUI_MISSION_COIN_SHOP_INFO"),
					new_card_name);
				
				GachaDataManager.instance.isCoinShopNeedNewBtn = card.Value.GetPropTable ((short)tellalix.protocol.card_info_prop.CARD_NO);
				break;
			}
		}
		
		if (resultText.Length > 0)
		{
			m_lbLvPopupUnlockInfo.text = resultText;
			m_lbLvPopupUnlockInfo.gameObject.SetActive (true);
		}
		else
		{
			m_lbLvPopupUnlockInfo.gameObject.SetActive (false);
		}
		
		// 팝업 소리도 설정에 맞게 조절한다.
		AudioSource[] audioSrcArray = m_goLevelUpPopup.GetComponents<AudioSource>();
		foreach (AudioSource src in audioSrcArray){
			src.volume = GameSettings.instance.GetSoundPlayVol();
		}
		m_goLevelUpPopup.SetActive(true);
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.LEVEL_UP_POPUP_PAN);
		// Clicks are enabled only once the popup is visible; its OK button leads to
		// CloseLevelUpPopup after a 0.3 s delay.
		clickEnable = true;
	}
	
	public void OnLevelUpPopupOkBtnClicked()
	{
		if (!clickEnable) return;
		clickEnable = false;
		
		StartCoroutine(LevelUpPopupOkBtnEffect());
	}
	
	IEnumerator LevelUpPopupOkBtnEffect()
	{
		yield return new WaitForSeconds(0.3f);;
		
		CloseLevelUpPopup();
	}
	
	void CloseLevelUpPopup()
	{
		// ShowButtons either enables clicks and shows the buttons or opens the limited shop, and
		// the popup is hidden afterwards.
		ShowButtons();
		m_goLevelUpPopup.SetActive(false);
	}
}
