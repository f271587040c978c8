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
	}
}
