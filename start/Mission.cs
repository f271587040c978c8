// The start: the mission menus' prefabs (UIMission/Mission, MissionStage, UISpecialMissionMain): the items
// their lists copy, the marks a row or item shows, and the panels that open over them, closed.
using UnityEngine;

namespace GameStart
{
	public static partial class Scenes
	{
		// the stage map: a stage's car reward marker (its tap tells the map), the download popup and the
		// new stage's show, closed
		static void MissionMap(GameObject prefab)
		{
			UIMission map = prefab.GetComponent<UIMission>();
			Drop(map.m_preStageReward.transform);
			map.m_preStageReward = Template("m_preStageReward", typeof(StageRewardPopupTrigger));
			map.m_preStageReward.GetComponent<UIButtonMessage>().functionName = "OpenSpecialRewardBeforePopup";
			map.trPopupDownload.gameObject.SetActive(false);
			map.aniNewStageNormal.gameObject.SetActive(false);
			Tutorial(map.panelTutorial, map, map.labelTutorial, map.tutorialDimBG, 5);
		}

		// a menu's tutorial: its dialogue line and dim, the characters and the marks it shows, closed
		static void Tutorial(UIPanel panel, Component menu, UILabel line, UISprite dim, int marks)
		{
			Under(panel.gameObject, line, dim);
			if (menu.GetType().GetField("tutorialCharacter") != null) List(menu, "tutorialCharacter", 2, panel.gameObject);
			List(menu, "tutorialObject", marks, panel.gameObject);
			foreach (GameObject mark in (GameObject[])menu.GetType().GetField("tutorialObject").GetValue(menu)) Shown(mark);
			panel.gameObject.SetActive(false);
		}

		// a stage's (or special mission's) races: a row per race with its lock, cleared, rain and hurdle
		// marks; the clear info, stage clear and bonus panels and the tutorial, closed
		static void MissionStage(GameObject prefab)
		{
			UIMissionStage stage = prefab.GetComponent<UIMissionStage>();
			Drop(stage.m_goMissionStageItem.transform);
			stage.m_goMissionStageItem = Template("m_goMissionStageItem", typeof(MissionStageItemManager));
			MissionStageItemManager row = stage.m_goMissionStageItem.GetComponent<MissionStageItemManager>();
			foreach (GameObject mark in new[] { row.m_goDisable, row.m_goCleared, row.m_goRain, row.m_goHurdle }) Shown(mark);
			List(stage, "m_spBestClearRankDiamond", 5);
			// the stage clear: its rank, each race's rank, the diamonds, the coupons counted up once it has
			// shown a moment, the trophies or experience, the world rank, close and buy buttons
			GameObject clear = stage.panelStageClear.gameObject;
			Under(clear, stage.m_goClearRankAni_A.transform, stage.m_goClearRankAni_BCD.transform, stage.m_goClearRankAni_S.transform, stage.m_goReawrdCoupon.transform,
				stage.m_goSimpleWorldRankInStageClear.transform, stage.labelEnableCoupon, stage.btnClose, stage.btnBuyCard);
			Under(stage.m_goClearRankAni_BCD, stage.m_spBCD);
			foreach (GameObject rank in new[] { Shown(stage.m_goClearRankAni_S), Shown(stage.m_goClearRankAni_A), stage.m_goClearRankAni_BCD }) rank.SetActive(false);
			Under(stage.m_goReawrdCoupon, stage.m_lbRewardCouponCnt, stage.m_spRewardCoupon, stage.m_lbRewardTrophyCnt, stage.m_spRewardTrophy, stage.m_lbRewardExpCnt, stage.m_spRewardExp);
			List(stage, "uiTrackRankResult", 4, clear);
			List(stage, "m_goStageClearDiamonds", 5, clear);
			foreach (GameObject diamond in stage.m_goStageClearDiamonds) Shown(diamond);
			clear.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(stage, "StartCouponRewardCounting"));
			stage.btnClose.onClick.Add(new EventDelegate(stage, "CloseStageRanking"));
			stage.btnBuyCard.onClick.Add(new EventDelegate(stage, "BuyCarCard"));
			// the clear info: the coupons and trophies of each rank
			List(stage, "m_lbCICouponCnt", 5, stage.m_goPanelClearInfo);
			List(stage, "m_goCIRewardList", 5, stage.m_goPanelClearInfo);
			List(stage, "m_goCITrophyList", 5, stage.m_goPanelClearInfo);
			List(stage, "m_goCITrophySPMList", 4, stage.m_goPanelClearInfo);
			Under(stage.m_goPanelClearInfo, stage.m_goCITrophySPM.transform);
			Tutorial(stage.panelTutorial, stage, stage.labelTutorial, stage.tutorialDimBG, 3);
			foreach (Component c in new Component[] { stage.m_goPanelClearInfo.transform, stage.panelStageClear, stage.m_goSPMBonusPopup.transform, stage.panelTutorial })
				c.gameObject.SetActive(false);
		}

		// the special missions: an item per mission with its button and its cleared check
		static void SpecialMissions(GameObject prefab)
		{
			UISpecialMissionScrollList list = Part(prefab.GetComponent<UISpecialMissionMain>().m_goMissionScrollView, "Grid", typeof(UISpecialMissionScrollList)).GetComponent<UISpecialMissionScrollList>();
			Drop(list.prefScrollItem.transform);
			list.prefScrollItem = Template("prefScrollItem", typeof(SpecialMissionItemManager));
			SpecialMissionItemManager item = list.prefScrollItem.GetComponent<SpecialMissionItemManager>();
			Shown(item.m_goButton);
			Shown(item.m_goCheck);
			item.m_spButtonPressed.gameObject.SetActive(false);
		}

		// the head-up display's finish order of a mission race: its rows, and its Next button (off), which
		// shows once the list has been up a moment
		static void MissionRank(GameUIHandler hud)
		{
			Under(hud.goMissionRank, hud.goMissionRankList.transform);
			GameObject next = Shown(Part(hud.goMissionRank, "NextButton"));
			Button(next, hud.gameObject, "OnMissionRankNextButtonClicked");
			next.SetActive(false);
			hud.goMissionRank.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(hud, "ShowMissionRankNextButton"));
			hud.goMissionRank.SetActive(false);
			List(hud, "tutorialStep", 3, hud.panelTutorial.gameObject);
			foreach (GameObject step in hud.tutorialStep) Shown(step);
			hud.panelTutorial.gameObject.SetActive(false);
		}

		// a mission race's result: off until the server's answer fills it, then its clip; OK and retry, the
		// gap to the next rank, the level-up mark and popup (off)
		static void MissionResult(GameObject prefab)
		{
			MissionResultHandler result = Result(prefab.GetComponent<MissionResultHandler>(), "StartShakeAnimation", "EndSpriteResultAnimation");
			ResultButtons(result, result.spriteButtonOK, result.spriteOkButtonPressed, "OnOKButtonClicked", result.spriteButtonRetry, result.spriteRetryButtonPressed, "OnRetryButtonClicked");
			Under(result.spriteButtonOK, result.labelButtonOk);
			Under(result.goAchieveTimeGap, result.labelGapTime);
			Under(result.m_goLevelUpPopup, result.m_lbLvPopupLevelValue, result.m_lbLvPopupRentalValue, result.m_lbLvPopupCoinBonusValue, result.m_lbLvPopupUnlockInfo);
			Button(Shown(Part(result.m_goLevelUpPopup, "OK")), prefab, "OnLevelUpPopupOkBtnClicked");
			result.m_goLevelUpPopup.SetActive(false);
			result.spriteLvUp.gameObject.SetActive(false);
		}
	}
}
