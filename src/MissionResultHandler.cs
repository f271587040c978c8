/*
 * Runs the mission result screen after a race. SetResult fills the labels, rank badges, goal line
 * and experience bar targets, and stores the coin and exp card amounts. EndSpriteResultAnimation
 * then starts a chain of coroutines: the exp bar fills, coins count up, exp cards count up, and
 * finally either the level-up popup or the buttons appear. The m_clickEnable flag gates every
 * button and the back key. Each handler clears it before acting, and any path that waits for the
 * player sets it again. Every exit goes through CloseMissionResultUI, which also removes the back
 * key subscription added in Start.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class MissionResultHandler : MonoBehaviour {
	// Inspectorで参照を設定する
	public UILabel labelExpDetail = null;
	public UILabel labelGainCoinValue = null;
	public UILabel labelGainExpCardValue = null;
	public UILabel labelGoalResultValue = null;
	public UILabel labelGoalValue = null;
	public UILabel labelLVAfter = null;
	public UILabel labelLVBefore = null;
	public UILabel labelResult = null;
	public UILabel labelButtonOk = null;
	public UISlider sliderExpAfter = null;
	public UISlider sliderExpBefore = null;
	public UISprite spriteLvUp = null;
	public UISprite spriteOkButtonPressed = null;
	public UISprite spriteRetryButtonPressed = null;
	
	public GameObject m_goHeaderSuccess;
	public GameObject m_goHeaderFail;

	public GameObject m_goResultRank_A;
	public GameObject m_goResultRank_BCD;
	public UISprite	  m_spBCD;
	public GameObject m_goResultRank_S;

	public GameObject goAchieveTimeGap;
	public UILabel labelResultTime;
	public UILabel labelGapTime;


	/// <summary>
	/// Old level as it was passed in. RunExpTimer advances mBeforeLvl, so ShowLevelUpPopup compares
	/// unlocks between this value and mAfterLvl.
	/// </summary>
	private int			 mStaticBeforeLvl = 0;
	/// <summary>
	/// Level the exp bar is currently drawing. RunExpTimer raises it by one each time the bar
	/// fills, until it equals mAfterLvl.
	/// </summary>
	private int			 mBeforeLvl = 0;
	private int			 mAfterLvl = 0;
	/// <summary>
	/// Animated fill fraction of the before bar, stepped by 0.01 per frame. mAfterTuningSlideValue
	/// is the fill where it stops within the final level.
	/// </summary>
	private float		 mBeforeTuningSlideValue = 0;
	private float		 mAfterTuningSlideValue = 0;
	private bool		 mIsMissionSuccess = false;
	private bool		 mIsLvUp = false;
	/// <summary>
	/// Set when newExp is 0. It mutes the exp sounds and makes RunExpTimer skip the level table
	/// lookups.
	/// </summary>
	private bool		 mIsMaxLv = false;

	// 追加
	private PopupUIManager popupUIManager = null;
	public GameObject spriteButtonRetry = null;
	public GameObject spriteButtonOK = null;

	/// <summary>
	/// Input gate read by OnBackKey and every button handler. Each handler returns when it is false
	/// and clears it before acting, so double taps run only once.
	/// </summary>
	private bool		 m_clickEnable = false;
	/// <summary>
	/// The failed-mission path opens the limited shop only when both this and mLimitItemDetailInfo
	/// are non-null.
	/// </summary>
	private tellalix.protocol.game_limited_item_info mLimitItemInfo = null;
	private tellalix.protocol.game_item_info mLimitItemDetailInfo = null;

	private int			 m_coinValue = 0;
	private int			 m_expCardValue = 0;
	/// <summary>
	/// Counter shown during the coin count-up. It starts at 0 and is never reset, and
	/// SkipCoinAnimation can jump it forward.
	/// </summary>
	private int			 m_coinAniValue = 0;

	public bool clickEnable {
		get { return m_clickEnable; }
		set { m_clickEnable = value; }
	}

	private LimitShopUIManager limitShopManager = null;

	void Start()
	{
		// 広告ポップアップの取得
		var obj = GameObject.Find("Panel-Popup");
		Transform trans = obj.GetComponent<UIPanel>().transform;
		popupUIManager = trans.GetComponent<PopupUIManager>();
		// Paired with the removal in CloseMissionResultUI, so the handler stays registered only
		// while this screen is in use.
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}

	void Update()
	{
	}

	private void OnBackKey()
	{
		// Uses the same gate as the on-screen buttons, so the back key is ignored during
		// animations, popups and pending requests.
		if (!m_clickEnable)
			return;
		// Cleared before the checks below. Only the limited-shop branch gives it back.
		m_clickEnable = false;

		//レベルアップポップアップ表示中は閉じる
		if (m_goLevelUpPopup.activeInHierarchy) {
			// ボタン表示時の処理と終了処理を呼ぶ
			CloseLevelUpPopup ();
			return;
		}

		// 限定ショップ表示中は無視
		if (limitShopManager != null && limitShopManager.isOpenShop) {
			// While the limited shop is open, the back key does nothing, so the flag is restored.
			m_clickEnable = true;
			return;
		}

		// Calls the OK action directly, skipping the pressed-sprite delay that OnOKButtonClicked
		// adds.
		OkButtonAction ();
	}

    public void SetResult(RaceMode mode, bool success, int rank, int lap , 
						  int oldLv, int newLv, int oldExp, int newExp, 
						  int oldLimitExp, int curLimitExp, int newLimitExp, int coin, 
						  int conditionLap, int conditionRank, 
						  tellalix.protocol.game_limited_item_info limitedItemInfo,
						  tellalix.protocol.game_item_info limitedItemDetailInfo,
						  int lackTime, int expCardValue)
    {
		// Scaled by 1000 and truncated. For example, 83.4567 becomes 83456. This is the same unit
		// as lackTime, since both go through RaceTimeToString.
		int raceTime     = (int)(RaceManager.instance.raceData.raceTime[0]._PlainValue * 1000f);
		short stageIndex = (short)StageManager.instance.raceNo;

		mIsMissionSuccess = success;
		mLimitItemInfo = limitedItemInfo;
		mLimitItemDetailInfo = limitedItemDetailInfo;

		if (success) {
			int raceRank = 0;
			if (StageManager.instance.isSpecialMission) {
				int missionNo = StageManager.instance.selectedSpecialMissionNo;
				// Special missions read the rank from the progress table of the selected mission;
				// other races read it from the player's stage table. Both are indexed by
				// stageIndex.
				raceRank = StageManager.instance.specialMissionProgressTable.GetProgressTable()[(short)missionNo].GetRaceProgressTable()[stageIndex].GetPropTable((short)tellalix.protocol.game_player_extra_stage_current_data.PropTableIndex.RACE_RANK);
			} else {
				raceRank = StageManager.instance.player_stage_current_table.GetStageCurrentTable()[stageIndex].GetPropTable((short)tellalix.protocol.game_player_stage_current_data.PropTableIndex.RACE_RANK);
			}
			labelResultTime.text = Common.Util.RaceTimeToString(raceTime);
			// Badge mapping: RACERANK_S shows m_goResultRank_A with ms_rank_1. A, B and C show
			// m_goResultRank_BCD with ms_rank_2 to ms_rank_4. RACERANK_OVER shows m_goResultRank_S
			// with ms_rank_0. Any other value leaves the badges and the gap text unchanged.
			switch ((RaceRank)raceRank) {
			case RaceRank.RACERANK_S:
				m_spBCD.spriteName = "ms_rank_1";
				labelGapTime.text = string.Format(Localization.Localize("RUI_MISSION_RANKCOUNTER"), "S", Common.Util.RaceTimeToString(lackTime));
				m_goResultRank_A.SetActive(true);
				m_goResultRank_BCD.SetActive(false);
				m_goResultRank_S.SetActive(false);
				break;
			case RaceRank.RACERANK_A:
				m_spBCD.spriteName = "ms_rank_2";
				labelGapTime.text = string.Format(Localization.Localize("RUI_MISSION_RANKCOUNTER"), "A", Common.Util.RaceTimeToString(lackTime));
				m_goResultRank_A.SetActive(false);
				m_goResultRank_BCD.SetActive(true);
				m_goResultRank_S.SetActive(false);
				break;
			case RaceRank.RACERANK_B:
				m_spBCD.spriteName = "ms_rank_3";
				labelGapTime.text = string.Format(Localization.Localize("RUI_MISSION_RANKCOUNTER"), "B", Common.Util.RaceTimeToString(lackTime));
				m_goResultRank_A.SetActive(false);
				m_goResultRank_BCD.SetActive(true);
				m_goResultRank_S.SetActive(false);
				break;
			case RaceRank.RACERANK_C:
				m_spBCD.spriteName = "ms_rank_4";
				labelGapTime.text = string.Format(Localization.Localize("RUI_MISSION_RANKCOUNTER"), "C", Common.Util.RaceTimeToString(lackTime));
				m_goResultRank_A.SetActive(false);
				m_goResultRank_BCD.SetActive(true);
				m_goResultRank_S.SetActive(false);
				break;
			case RaceRank.RACERANK_OVER:
				m_spBCD.spriteName = "ms_rank_0";
				// An empty gap text stops ShowButtons from revealing the time gap panel for this
				// rank.
				labelGapTime.text = String.Empty;
				m_goResultRank_A.SetActive(false);
				m_goResultRank_BCD.SetActive(false);
				m_goResultRank_S.SetActive(true);
				break;
			default:
				break;
			}
			// Hidden for now. ShowButtons turns it on later, and only when labelGapTime has text.
			goAchieveTimeGap.SetActive(false);

			labelResult.text = Localization.Localize("RUI_MISSION_SUCCESS");
			labelResult.color = new Color(0.882352948f, 0.682352960f, 0.180392161f);
			labelButtonOk.text = Localization.Localize("RUI_BUTTON_OK");
		} else {
			// 失敗だったらエフェクトしないよ
			GameManager.needMissionAnimation = false;
			
			labelResult.text = Localization.Localize("RUI_MISSION_FAIL");
			labelResult.color = new Color(0.498039216f, 0.498039216f, 0.498039216f);
			labelButtonOk.text = Localization.Localize("RUI_BUTTON_COMPLETE");
			m_spBCD.spriteName = string.Empty;
		}

		// Both buttons stay hidden until the animation chain reaches ShowButtons or a popup
		// callback.
		spriteButtonRetry.SetActive(false);
		spriteButtonOK.SetActive(false);


		UILabel labelSuffix = null;

        switch (mode)
        {
            case RaceMode.Boss:
				labelGoalValue.text = string.Format(Localization.Localize("CONDITION_1"), conditionRank.ToString(), conditionLap.ToString());
				labelGoalResultValue.text = rank.ToString();

				// The ordinal suffix comes from the rank. For example, 1 gives ST, 2 gives ND and
				// 3 gives RD. Every other value, including 11 or 22, gives TH.
				labelSuffix = labelGoalResultValue.transform.Find("Label_suffix_th").GetComponent<UILabel>();
				labelSuffix.gameObject.SetActive(true);
				
				switch (rank) {
				case 1:
					labelSuffix.text = "ST";
					break;
				case 2:
					labelSuffix.text = "ND";
					break;
				case 3:
					labelSuffix.text = "RD";
					break;
				default:
					labelSuffix.text = "TH";
					break;
				}
				break;
            case RaceMode.Normal:
                labelGoalValue.text = string.Format(Localization.Localize("CONDITION_2"), conditionRank.ToString(), conditionLap.ToString());
				labelGoalResultValue.text = rank.ToString();

				labelSuffix = labelGoalResultValue.transform.Find("Label_suffix_th").GetComponent<UILabel>();
				labelSuffix.gameObject.SetActive(true);

				switch (rank) {
				case 1:
					labelSuffix.text = "ST";
					break;
				case 2:
					labelSuffix.text = "ND";
					break;
				case 3:
					labelSuffix.text = "RD";
					break;
				default:
					labelSuffix.text = "TH";
					break;
				}
				break;
			// Lap-based modes show the lap count with the lap suffix label, and the condition uses
			// only conditionLap.
			case RaceMode.Elimination:
			case RaceMode.TimeExtend:
			case RaceMode.Reverse:
                labelGoalValue.text = string.Format(Localization.Localize("CONDITION_3"), conditionLap.ToString());
				labelGoalResultValue.text = lap.ToString();

				labelSuffix = labelGoalResultValue.transform.Find("Label_suffix_lab").GetComponent<UILabel>();
				labelSuffix.gameObject.SetActive(true);
				break;
            default:
                // Only the goal text is cleared. The result value label and its suffixes keep
                // whatever they held before.
                labelGoalValue.text = String.Empty;
                break;
        }

		labelLVBefore.text = oldLv.ToString();
		mStaticBeforeLvl = oldLv;
		mBeforeLvl = oldLv;
		mAfterLvl = newLv;

		// 遷移前に新規レベルだったら最低値と最高値を変更する。
		if (newLv == 1) {
			// In this branch the numerator is newExp itself, not offset by oldLimitExp. For
			// example, oldLimitExp 0, newLimitExp 100, oldExp 20 and newExp 50 give "50/100" with
			// +30, a before bar of 0.2 and an after bar of 0.5.
			labelExpDetail.text = String.Format("{0}/{1} [5A99E8](+{2})[-]",
												newExp, (newLimitExp - oldLimitExp), (newExp - oldExp));
			sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (newLimitExp - oldLimitExp);
			sliderExpAfter.value  = (float)(newExp - oldLimitExp) / (newLimitExp - oldLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
		}else if (newExp == 0) {
			//経験値0(レベルMAX)なら評価しない
			labelExpDetail.text = String.Empty;
			// Both bars are full, so RunExpTimer finds the fill already at its target and goes
			// straight on to the coins.
			sliderExpBefore.value = 1f;
			sliderExpAfter.value = 1f;
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
			mIsMaxLv = true;
		} else if (oldLv == newLv) {
			// Same level. For example, oldLimitExp 100, newLimitExp 250, oldExp 130 and newExp 190
			// give "90/150" with +60, a before bar of 0.2 and an after bar of 0.6. The bracketed
			// tag is NGUI color markup around the gain.
			labelExpDetail.text = String.Format("{0}/{1} [5A99E8](+{2})[-]",
			                                    (newExp - oldLimitExp), (newLimitExp - oldLimitExp), (newExp - oldExp));
			sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (newLimitExp - oldLimitExp);
			sliderExpAfter.value = (float)(newExp - oldLimitExp) / (newLimitExp - oldLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = sliderExpBefore.value;
		} else {
			// Level up. The visible before bar starts at 0, but the animated fill starts at the
			// old progress inside the old level. For example, oldLimitExp 100, curLimitExp 250,
			// newLimitExp 450, oldExp 190 and newExp 300 give a start of 90/150 = 0.6, a target of
			// 50/200 = 0.25, and a label of "50/200" with +110.
			mIsLvUp = true;
			labelExpDetail.text = String.Format("{0}/{1} [5A99E8](+{2})[-]",
			                                    (newExp - curLimitExp), (newLimitExp - curLimitExp), (newExp - oldExp));
			sliderExpBefore.value = 0;
			sliderExpAfter.value = (float)(newExp - curLimitExp) / (newLimitExp - curLimitExp);
			mAfterTuningSlideValue = sliderExpAfter.value;
			mBeforeTuningSlideValue = (float)(oldExp - oldLimitExp) / (curLimitExp - oldLimitExp);
		}

		if (success) {
			m_goHeaderFail.SetActive(false);
			m_goHeaderSuccess.SetActive(true);
		} else {
			m_goHeaderFail.SetActive(true);
			m_goHeaderSuccess.SetActive(false);
			
			m_goResultRank_A.SetActive(false);
			m_goResultRank_BCD.SetActive(false);
			m_goResultRank_S.SetActive(false);
		}

		m_coinValue = coin;
		m_expCardValue = expCardValue;

		// Clicks are enabled as soon as the data is set, while the result animations are still to
		// run.
		clickEnable = true;
    }

	private void StartShakeAnimation()
	{
		// Plays the win or lose sound according to the stored mission outcome.
		if (mIsMissionSuccess) {
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.SUCCESS_WIN);
		} else {
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.FAIL_LOSE);
		}
	}

	public void EndSpriteResultAnimation() {
		// Starts the chain: exp bar (RunExpTimer), then coins, then exp cards, then the level-up
		// popup or the buttons.
		StartExpSlideEffect();
	}

	public void SkipCoinAnimation() {
		// 全部終了してたらスキップ無視

		if (m_coinAniValue == 0) {
			// Returns while the counter is still 0, before the count-up has advanced.
			return;
		}

		// スキップ
		m_coinAniValue = m_coinValue;
	}

	private IEnumerator StartCoinAnimation() {
		WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.GET_COIN_LOOP, 1f, gameObject);
		// Counts up by 5 per step. The 0.001 s wait resumes on a later frame, so the speed is
		// about 5 coins per frame. For coin 12 the label shows 0, 5 and 10, then the loop ends at
		// 15.
		while (m_coinAniValue <= m_coinValue) {
			yield return new WaitForSeconds(0.001f);

			labelGainCoinValue.text = m_coinAniValue.ToString();
			m_coinAniValue += 5;
		}
		// Steps overshoot the total, so the exact amount is written once the loop ends.
		labelGainCoinValue.text = m_coinValue.ToString();
		WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(gameObject);
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(StartExpCardAnimation());
	}

	private IEnumerator StartExpCardAnimation() {
		// A local counter with a step of 50, so SkipCoinAnimation has no effect on this count.
		int expCardAniValue = 0;
		WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.GET_COIN_LOOP, 1f, gameObject);
		while (expCardAniValue <= m_expCardValue) {
			yield return new WaitForSeconds(0.001f);
			
			labelGainExpCardValue.text = expCardAniValue.ToString();
			expCardAniValue += 50;
		}
		labelGainExpCardValue.text = m_expCardValue.ToString();
		WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(gameObject);

		//レベルアップポップアップ表示
		if(mIsLvUp){
			yield return new WaitForSeconds(0.3f);
			// With a level up, the buttons are shown only when the popup closes, through
			// CloseLevelUpPopup.
			ShowLevelUpPopup();
			
			//スターレーティングの表示
			bool isSetEvaluatedValue;
			bool isShown;
			// When the evaluated value is set but has not been shown, both flags are cleared.
			RankData.instance.GetIsEvaluatedValue(out isSetEvaluatedValue, out isShown);
			if (!isShown && isSetEvaluatedValue)
			{
				RankData.instance.SetIsEvaluatedValue(false, false);
			}
			
		}else{
			yield return new WaitForSeconds(0.3f);
			ShowButtons();		
		}
	}

	private void ShowButtons()
	{
		// Success shows only the OK button. The time gap panel appears when SetResult filled a gap
		// text.
		if (mIsMissionSuccess) {
			clickEnable = true;
			spriteButtonOK.SetActive(true);

			if (labelGapTime.text.Length > 0) {
				goAchieveTimeGap.SetActive(true);
			}

		} else if (mLimitItemInfo != null && mLimitItemDetailInfo != null) {
			// Input stays disabled while the limited shop is open, until ShowLimiteItemResult
			// restores it.
			ShowOpenLimitedShopPopup();
		} else if ((DataManager.instance.tutorial == 0) && DataManager.instance.tutorialEx == 1) {

			// 広告解放用のデリゲート設定
			popupUIManager.pushChoosePopupLeftBtn += OnLeftBtn;
			// All three handlers are added together, and each one calls RemoveChoosePopupDelegate
			// first, so one choice removes all of them.
			popupUIManager.pushChoosePopupRightBtn += OnRightBtn;
			popupUIManager.pushPopupCloseBtn += OnCloseBtn;

			// The choose popup holds input. OnRightBtn leaves the screen, and the other two
			// handlers end in CancelTuningTutorial.
			clickEnable = false;
			popupUIManager.OpenChoosePopup(Localization.Localize("TUTO_POPUP_TITLE"), string.Format(Localization.Localize("TUTO_POPUP_START"), 500), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)AdvertisementManager.POPUP_TYPE.RESULT_TUNING_START);
		} else {
			clickEnable = true;
			spriteButtonOK.SetActive(true);
			spriteButtonRetry.SetActive(true);
		}
	}

	public void CancelTuningTutorial(int result)
	{
		// Callback for RequestTutorialTuning. The result code is not checked; it always restores
		// OK and Retry.
		clickEnable = true;
		spriteButtonOK.SetActive(true);
		spriteButtonRetry.SetActive(true);
	}

	public void OnLeftBtn(int popupType)
	{
		RemoveChoosePopupDelegate();

		// The manager's events may fire for other popup types, so the type is checked after
		// unsubscribing.
		if(popupType == (int)AdvertisementManager.POPUP_TYPE.RESULT_TUNING_START){
			GarageDataManager.instance.RequestTutorialTuning(true, CancelTuningTutorial);
		}
	}

	public void OnRightBtn(int popupType)
	{
		RemoveChoosePopupDelegate();
		
		if(popupType == (int)AdvertisementManager.POPUP_TYPE.RESULT_TUNING_START){
			// Accepting sets the retry and tuning-tutorial flags before leaving, for whatever
			// reads them after the transition.
			GameManager.isRaceRetry = true;
			GarageDataManager.isStartTuningTutorial = true;

			CloseMissionResultUI();
			
		}
	}
	
	public void OnCloseBtn(int popupType)
	{
		RemoveChoosePopupDelegate();
		
		if(popupType == (int)AdvertisementManager.POPUP_TYPE.RESULT_TUNING_START){
			// Closing the popup is handled the same way as the left button.
			GarageDataManager.instance.RequestTutorialTuning(true, CancelTuningTutorial);
			
		}
	}

	// 広告で使用しているデリゲートの解除
	private void RemoveChoosePopupDelegate()
	{
		popupUIManager.pushChoosePopupLeftBtn -= OnLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= OnRightBtn;
		popupUIManager.pushPopupCloseBtn -= OnCloseBtn;
	}

	private void StartExpSlideEffect() {
		// Sounds are skipped at max level. The loop clip started here is stopped in RunExpTimer
		// once the fill reaches its target.
		if (mIsMaxLv == false) {
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_START);
			WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.EXP_LOOP, 1.0f, gameObject);
		}
		StartCoroutine("RunExpTimer");
	}

	/// <summary>
	/// Each call does one step, yields one frame, then starts a new RunExpTimer instead of looping.
	/// Progress therefore lives in mBeforeLvl and mBeforeTuningSlideValue. Level table entries must
	/// exist for both mBeforeLvl and mBeforeLvl + 1.
	/// </summary>
	private IEnumerator RunExpTimer() {
		Dictionary<short, game_player_level_info> levelTable = DataManager.instance.gamePlayerLevelInfo;
		float expectMaxExp = 0f;
		float expectMinExp = 0f;

		if (mIsMaxLv)
		{
			// At max level both bounds stay 0 and the level is pinned, so the else branch below
			// runs and the label shows "0/0".
			mAfterLvl = mBeforeLvl;
			labelExpDetail.text = string.Format("", new object[0]);
		}else{
			expectMinExp = levelTable[(short)mBeforeLvl].GetPropTable((short)game_player_level_info.PropTableIndex.NECESSARY_EXP);
			expectMaxExp = levelTable[(short)(mBeforeLvl + 1)].GetPropTable((short)game_player_level_info.PropTableIndex.NECESSARY_EXP);
			// The label shows the amount inside the current level. For example, bounds of 100 and
			// 250 at fill 0.4 show "60/150".
			labelExpDetail.text = String.Format("{0}/{1}",(int)((expectMaxExp - expectMinExp)*mBeforeTuningSlideValue), (expectMaxExp - expectMinExp));
		}

		if (mBeforeLvl < mAfterLvl) {
			// While levels remain, the after bar is held full and only the before bar climbs.
			sliderExpAfter.value = 1;
			if (mBeforeTuningSlideValue >= 1) {
				// A full bar resets to 0 and moves to the next level. For example, going from 5 to
				// 7 with a start of 0.6 fills level 5, then all of level 6, then climbs to the
				// target in level 7.
				mBeforeTuningSlideValue = 0;
				sliderExpBefore.value = mBeforeTuningSlideValue;
				yield return null;
				mBeforeLvl++;
				StartCoroutine("RunExpTimer");
			} else {
				sliderExpBefore.value = mBeforeTuningSlideValue;
				mBeforeTuningSlideValue += 0.01f;
				yield return null;
				StartCoroutine("RunExpTimer");
			}
		} else {
			sliderExpAfter.value = mAfterTuningSlideValue;
			if (mBeforeTuningSlideValue >= mAfterTuningSlideValue) {
				// Snaps to the exact target, because 0.01 steps can pass it.
				mBeforeTuningSlideValue = mAfterTuningSlideValue;
				sliderExpBefore.value = mBeforeTuningSlideValue;
				if (mIsMaxLv == false) {
					WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(gameObject);
					WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.EXP_END);
				}
				labelExpDetail.text = String.Format("{0}/{1}", (int)((expectMaxExp - expectMinExp) * mBeforeTuningSlideValue), 
				                                               (expectMaxExp - expectMinExp));
				yield return new WaitForSeconds(0.1f);
				labelExpDetail.text = string.Empty;
				// The level label switches to the final level only after the bar settles.
				labelLVBefore.text = mAfterLvl.ToString();

				if (mIsLvUp) {
					WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.USER_LEVEL_UP);

					spriteLvUp.gameObject.SetActive(true);
				}

				// Hands over to the coin count-up.
				StartCoroutine(StartCoinAnimation ());
			} else {
				sliderExpBefore.value = mBeforeTuningSlideValue;
				mBeforeTuningSlideValue += 0.01f;
				yield return null;
				StartCoroutine("RunExpTimer");
			}
		}
	}



	private void ShowOpenLimitedShopPopup()
	{
		// Looks the shop up by its full hierarchy path. The reference is kept, so OnBackKey can
		// check isOpenShop.
		limitShopManager = GameObject.Find("RaceResult(Clone)/UI Root/Camera/Panel-LimitSellerPopup").GetComponent<LimitShopUIManager>();
		limitShopManager.buyLimiteItemResult += ShowLimiteItemResult;
		limitShopManager.OpenLimiteShop(mLimitItemInfo, mLimitItemDetailInfo);
	}

	private void ShowLimiteItemResult()
	{
		// Unsubscribes on the first result, so each opened shop reports once, then restores OK and
		// Retry.
		limitShopManager.buyLimiteItemResult -= ShowLimiteItemResult;

		clickEnable = true;
		spriteButtonOK.SetActive(true);
		spriteButtonRetry.SetActive(true);
	}

	public void RetryReloadLeagueData() {
		StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadLeagueData));
	}

	private void RemovePopupDelegate()
	{
		// Paired with the subscription in ShowRaceErrorResult.
		popupUIManager.pushSinglePopupBtn -= OnOkBtn;
	}
	

	public void OnOkBtn(int popupType)
	{
		RemovePopupDelegate();
		// Each OK on the error popup retries the reload, which can show the error again. The cycle
		// repeats until the reload succeeds.
		RetryReloadLeagueData();
	}
	
	public void ShowRaceErrorResult(int result)
	{
		string title   = Localization.Localize("ERROR_POPUP_TITLE");
		string message = String.Format(Localization.Localize("ERROR_CODE"), result);

		popupUIManager.pushSinglePopupBtn += OnOkBtn;
		
		// Input stays off while the error popup is shown. The screen is left only after a
		// successful reload.
		clickEnable = false;
		popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)AdvertisementManager.POPUP_TYPE.ERROR_RACE);
	}

	public void OnReloadLeagueData(int result)
	{
		// Any code other than SUCCESS shows the error popup instead of leaving.
		if (result != Common.ErrorCode.SUCCESS) {
			ShowRaceErrorResult(result);
			return;
		}

		CloseMissionResultUI();
	}

	public void OnOKButtonClicked()
	{
		if (!clickEnable)
			return;
		clickEnable = false;

		StartCoroutine(OkButtonEffect());
	}

	private IEnumerator OkButtonEffect()
	{
		// Shows the pressed sprite for 0.3 s before acting.
		spriteOkButtonPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		spriteOkButtonPressed.gameObject.SetActive(false);
		OkButtonAction();
	}

	private void OkButtonAction()
	{
		// With league progress, league data is reloaded first, and OnReloadLeagueData leaves only
		// on success. At the result-ready tutorial step, a skip request is sent first. Otherwise
		// the screen closes at once.
		if (PlayerDataManager.instance.game_league_progress != 0) {
			StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadLeagueData));
		} else if (DataManager.instance.tutorial == (int)DataManager.TUTORIAL_STATUS_T.TUTORIAL_RACE_RESULT_READY) {
			// チュートリアル回避の場合はスキップ処理に進む
			DataManager.instance.RequestTutorialSkip(OnTutorialSkipComplete);
		} else {
			CloseMissionResultUI();
		}
	}


	public void OnTutorialSkipComplete(int result)
	{
		if (result == Common.ErrorCode.SUCCESS) {
			CloseMissionResultUI();
		} else {
			// On failure, input is restored so the player can press OK again.
			clickEnable = true;
		}
	}

	public void OnBuyPartsButtonClicked()
	{
		if (!clickEnable)
			return;

		// Sets the parts-purchase flag before leaving, for whatever reads it after the transition.
		GameManager.isGoPurchaseParts = true;
		CloseMissionResultUI();
	}


	public void OnRetryButtonClicked()
	{
		if (!clickEnable)
			return;
		clickEnable = false;

		StartCoroutine(RetryButtonEffect());
	}

	private IEnumerator RetryButtonEffect()
	{
		spriteRetryButtonPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		spriteRetryButtonPressed.gameObject.SetActive(false);
		// Retry sets GameManager.isRaceRetry after the 0.3 s pressed-sprite delay, then leaves.
		GameManager.isRaceRetry = true;
		CloseMissionResultUI();
	}

	public GameObject m_goLevelUpPopup;
	public UILabel m_lbLvPopupLevelValue;		//レベル表示更新
	public UILabel m_lbLvPopupRentalValue;		//レンタルパーツ表示更新
	public UILabel m_lbLvPopupCoinBonusValue;	//コインボーナス表示更新
	public UILabel m_lbLvPopupUnlockInfo;		//アイテム開放表示

	private void ShowLevelUpPopup()
	{
		m_lbLvPopupLevelValue.text = mAfterLvl.ToString();

		//表示するとこコインボーナスの実値
		float bonusCoinPlayer = PlayerDataManager.instance.bonusCoinPercentage / 10.0f;
		float bonusCoinRawdata = DataManager.instance.gameConfigInfo.GetPropTable((short)20077) / 10.0f ;
		string coinBonusInfo = bonusCoinPlayer.ToString() + "%(+" + bonusCoinRawdata.ToString() + ")";
		m_lbLvPopupCoinBonusValue.text = coinBonusInfo;

		//レンタルパーツの表示
		if (PlayerDataManager.instance.maxClanMissionNo >= 0) {
			// Integer division. For example, level 12 gives 12 / 5 + 3 = 5. Without clan progress,
			// a red join-clan prompt is shown instead.
			int rental = (mAfterLvl / 5) + 3;
			m_lbLvPopupRentalValue.text = rental.ToString();
		} else {
			m_lbLvPopupRentalValue.text = Localization.Localize("RUI_MISSION_JOIN_CLAN");
			m_lbLvPopupRentalValue.color = Color.red;
		}

		//アイテム開放表示
		string unlockInfo = String.Empty;
		// Later matches overwrite unlockInfo, so only the last one shows. The order of precedence
		// is coin shop part, then cup class, crew, league, clan and challenge cup.
		if (PlayerDataManager.instance.game_cup_progress != PlayerDataManager.instance.old_gameCupProgress) {
			unlockInfo = string.Format(Localization.Localize("RUI_MISSION_OPEN_MENU"), Localization.Localize("TITLE_CHALLENGE_CUP"));
		}
		if (PlayerDataManager.instance.game_clan_progress != PlayerDataManager.instance.old_gameClanProgress) {
			unlockInfo = string.Format(Localization.Localize("RUI_MISSION_OPEN_MENU"), Localization.Localize("CLAN_CLAN"));
		}
		if (PlayerDataManager.instance.game_league_progress != PlayerDataManager.instance.old_gameLeagueProgress) {
			unlockInfo = string.Format(Localization.Localize("RUI_MISSION_OPEN_MENU"), Localization.Localize("LEAGUE_LEAGUE"));
		}

		// Compares against mStaticBeforeLvl because RunExpTimer has already raised mBeforeLvl to
		// the new level.
		string beforeLevelCrew = CrewDataManager.instance.EnabledCrewMember(mStaticBeforeLvl);
		string currentLevelCrew = CrewDataManager.instance.EnabledCrewMember(mAfterLvl);
		if (!currentLevelCrew.Equals(beforeLevelCrew)) {
			unlockInfo = string.Format(Localization.Localize("RUI_MISSION_CREW_INFO"), currentLevelCrew);
		}
		
		string beforeLevelCup = CupManager.instance.GetEnabledCupClassString(mStaticBeforeLvl);
		string currentLevelCup = CupManager.instance.GetEnabledCupClassString(mAfterLvl);
		if (!beforeLevelCup.Equals(currentLevelCup)) {
			unlockInfo = string.Format(Localization.Localize("RUI_MISSION_CUP_INFO"), currentLevelCup);
		}

		foreach (KeyValuePair<short, player_card_coin_shop_info> kvp in GachaDataManager.instance.coinShopInfoDic) {
			// Takes the first entry whose part level equals the new level, in dictionary order. It
			// also records that part id in isCoinShopNeedNewBtn.
			if (kvp.Value.GetPropTable((short)player_card_coin_shop_info.PropTableIndex.PARTS_LEVEL) == mAfterLvl) {
				string name = GarageDataManager.GetCardName(kvp.Value.GetPropTable((short)player_card_coin_shop_info.PropTableIndex.PARTS_ID));
				unlockInfo = string.Format(Localization.Localize("RUI_MISSION_COIN_SHOP_INFO"), name);
				GachaDataManager.instance.isCoinShopNeedNewBtn = kvp.Value.GetPropTable((short)player_card_coin_shop_info.PropTableIndex.PARTS_ID);
				break;
			}
		}

		if (unlockInfo.Length > 0) {
			m_lbLvPopupUnlockInfo.text = unlockInfo;
			m_lbLvPopupUnlockInfo.gameObject.SetActive(true);
		} else {
			m_lbLvPopupUnlockInfo.gameObject.SetActive(false);
		}

		AudioSource[] audioSources = m_goLevelUpPopup.GetComponents<AudioSource>();
		foreach (AudioSource audio in audioSources) {
			// Volumes are set before the popup is activated, so its sounds follow the current
			// sound setting.
			audio.volume = GameSettings.instance.GetSoundPlayVol();
		}
		m_goLevelUpPopup.SetActive(true);
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.LEVEL_UP_POPUP_PAN);

	}

	public void OnLevelUpPopupOkBtnClicked()
	{
		if (!clickEnable)
			return;
		clickEnable = false;
		
		StartCoroutine(LevelUpPopupOkBtnEffect());
	}

	
	private IEnumerator LevelUpPopupOkBtnEffect()
	{
		// Waits 0.3 s before closing, to match the other button effects.
		yield return new WaitForSeconds(0.3f);
		CloseLevelUpPopup();
	}

	
	private void CloseLevelUpPopup()
	{
		//ボタン表示はレベルアップポップアップ消そうとしたときにしたときに表示
		ShowButtons();
		m_goLevelUpPopup.SetActive(false);
	}

	
	private void CloseMissionResultUI()
	{
		// Starts the transition to the main screen, then drops the back key handler so this screen
		// no longer reacts to it.
		TransitionManager.instance.TransitionRaceToMain();

		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}
}
