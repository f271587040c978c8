// The start: the clan prefabs (UIClan/*, UIClanMission/ClanMission, the clan races' results): their
// buttons, the row templates the screens copy, the inputs with their labels, and the panels and popups
// that open when asked, closed.
using System;
using UnityEngine;

namespace GameStart
{
	public static partial class Scenes
	{
		static void RegisterClan()
		{
			EngineHost.RegisterPrefab("prefabs/UIClan/NonClanner", prefab =>
			{
				UINonClanner screen = prefab.GetComponent<UINonClanner>();
				Taps(screen, "trPanel/Create", "OnClanCreate", "trPanel/Recommend", "OnClanRecommend", "trTop/Back", "OnBack");
				Closed(screen.trPanel, screen.trTop);
			});
			EngineHost.RegisterPrefab("prefabs/UIClan/ClanCreate", prefab =>
			{
				// the name and level inputs show in their labels; public or private, attending or not
				UIClanCreate create = prefab.GetComponent<UIClanCreate>();
				InputShown(create.goPanel, create.inputName, create.labelClanName);
				InputShown(create.goPanel, create.inputRank, create.labelClanRank).onSubmit.Add(new EventDelegate(create, "OnClanLimitLevelSubmit"));
				Under(create.goPanel, create.labelCoin, create.labelClanMakeCostCoin, create.togglePublic, create.togglePrivate, create.toggleAttendance, create.toggleAbsence);
				create.togglePublic.group = create.togglePrivate.group = 30;
				create.toggleAttendance.group = create.toggleAbsence.group = 31;
				create.togglePublic.value = create.toggleAttendance.value = true;
				Taps(create, "goPanel/Create", "OnClanCreateBtn", "trPanelBack/Back", "OnBack");
				Closed(create.goPanel.transform, create.trPanelBack);
			});
			EngineHost.RegisterPrefab("prefabs/UIClan/Clanner", Clanner);
			EngineHost.RegisterPrefab("prefabs/UIClan/ClanDailyReward", prefab =>
			{
				// the popup's panel, closed until it starts
				UIClanDailyReward reward = prefab.GetComponent<UIClanDailyReward>();
				NoOwner(ref reward.clanner);
				Taps(reward, "Panel/OK", "OnOk", "Panel/Close", "OnClose");
				Part(prefab, "Panel").SetActive(false);
			});
			EngineHost.RegisterPrefab("prefabs/UIClan/ClanInfo", prefab =>
			{
				UIClanInfoPopup info = prefab.GetComponent<UIClanInfoPopup>();
				Under(info.trPanel.gameObject, info.labelName, info.labelGrade, info.labelRank, info.labelPoint, info.labelMember, info.labelWelcome);
				Taps(info, "trPanel/Join", "OnJoin", "trPanel/Refuse", "OnRefuse", "trPanel/Close", "OnClose");
				info.trPanel.gameObject.SetActive(false);
			});
			EngineHost.RegisterPrefab("prefabs/UIClanMission/ClanMission", ClanMission);
			EngineHost.RegisterPrefab("prefabs/UIClan/ClanRace", prefab =>
			{
				UIClanRace race = ClanMatch(prefab.GetComponent<UIClanRace>());
				Under(race.trPanel.gameObject, race.gridAttack, race.gridDefence);
				Taps(race, "trPanel/Detail", "OnDetail", "trPanel/Result", "OnResult");
			});
			EngineHost.RegisterPrefab("prefabs/UIClan/PracticeRace", prefab =>
			{
				UIClanPracticeRace race = ClanMatch(prefab.GetComponent<UIClanPracticeRace>());
				Under(race.trPanel.gameObject, race.gridRecord);
			});
			EngineHost.RegisterPrefab("prefabs/UIClan/ClanDetail", ClanDetail);
			EngineHost.RegisterPrefab("prefabs/UIClan/ClanResult", prefab =>
			{
				// the result popup over the screen that opens it
				UIClanResultPopup result = prefab.GetComponent<UIClanResultPopup>();
				NoOwner(ref result.clanner);
				foreach (string closed in new[] { "MyClanInfo/Rank/RankNone", "EnemyClanInfo/Rank/RankNone", "UnknownEnemy", "Unearned" })
					Part(result.trPanel.gameObject, closed).SetActive(false);
				Taps(result, "trPanel/Close", "OnClose");
			});
			// the clan races' result screens (see Race.cs): an OK, and a retry but after an attack
			EngineHost.RegisterPrefab("Race/ClanMission", RetryResult<ClanMissionResultHandler>);
			EngineHost.RegisterPrefab("Race/ClanRecord", RetryResult<ClanRecordResultHandler>);
			EngineHost.RegisterPrefab("Race/ClanDefence", RetryResult<ClanDefenceResultHandler>);
			EngineHost.RegisterPrefab("Race/ClanAttack", prefab =>
			{
				ClanAttackResultHandler result = Result(prefab.GetComponent<ClanAttackResultHandler>());
				Button(Part(prefab, "OK"), prefab, "OnOkButtonClicked");
				Under(Part(prefab, "OK"), result.m_spOkButtonPressed);
				result.m_spOkButtonPressed.gameObject.SetActive(false);
			});
		}

		// a clan race's result screen with its OK and retry buttons (each handler names them alike)
		static void RetryResult<T>(GameObject prefab) where T : MonoBehaviour
		{
			T result = Result(prefab.GetComponent<T>(), "StartShakeAnimation", "EndSpriteResultAnimation");
			Func<string, UISprite> sprite = name => (UISprite)typeof(T).GetField(name).GetValue(result);
			ResultButtons(result, Part(prefab, "OK"), sprite("m_spOkButtonPressed"), "OnOkButtonClicked", sprite("m_spRetryButton").gameObject, sprite("m_spRetryButtonPressed"), "OnRetryButtonClicked");
		}

		// the clan match screens: the two clans, the entries' rows (each with its button), back to the clan home
		static T ClanMatch<T>(T race) where T : UIClanRace
		{
			Under(race.trPanel.gameObject, race.labelMyClan, race.labelMyPoint, race.labelEnemyClan, race.labelEnemyGrade, race.labelEnemyPoint, race.labelResult);
			race.prefEntry.SetActive(false);
			Button(Part(race.prefEntry, "Button"), race.gameObject, "OnEntry");
			Taps(race, "Back", "OnBack");
			race.trPanel.gameObject.SetActive(false);
			return race;
		}

		// the clan match detail: the tabs of the two clans, a member's row, the clan's info; closed until the answer
		static void ClanDetail(GameObject prefab)
		{
			UIClanDetail detail = prefab.GetComponent<UIClanDetail>();
			Part(detail.goScroll, "UIGrid", typeof(UIClanRankingGrid));
			// the rows are copies of the member's row, which the screen does not switch on: it stays open
			Part(detail.prefMemberItem, "Dim").SetActive(false);
			Under(detail.trPanel.gameObject, detail.trClanInfo, detail.goScroll.transform);
			Taps(detail, "trTab/MyClan", "OnMyClanTab", "trTab/EnemyClan", "OnEnemyClanTab", "trPanelBack/Back", "OnBack");
			Closed(detail.trPanelTop, detail.trPanelBack);
		}

		// the clan home: its ranking rows, the timeline chat (closed, its bubbles' templates), the popups' marks
		static void Clanner(GameObject prefab)
		{
			UIClanner clanner = prefab.GetComponent<UIClanner>();
			Under(clanner.trTop.gameObject, clanner.labelClanName, clanner.labelClanGrade, clanner.labelClanPoint, clanner.labelClanRank);
			Under(clanner.trPanel.gameObject, clanner.gridRanking, clanner.timeLine);
			clanner.prefRankItem.SetActive(false);
			Taps(clanner, "trTop/Back", "OnBack", "trPanel/ClanMission", "OnClanMission", "trPanel/ClanRace", "OnClanRace", "trPanel/PracticeRace", "OnPracticeRace");
			clanner.goNewMessage.SetActive(false);
			Closed(clanner.trPanel, clanner.trTop);
			UIClanTimeLine chat = clanner.timeLine;
			Under(chat.goChatBase, chat.goScroll.transform, chat.trInput, chat.goPanelSending.transform, chat.goPanelInitializing.transform);
			Under(chat.goScroll, chat.trGrid);
			chat.trInput.GetComponent<UIInput>().onSubmit.Add(new EventDelegate(chat, "OnInput"));
			Taps(chat, "Open", "OnChatOpen", "goChatBase/Close", "OnChatClose");
			foreach (GameObject go in new[] { chat.goChatBase, chat.goPanelSending, chat.goPanelInitializing, chat.prefMyMsg, chat.prefOtherMsg }) go.SetActive(false);
		}

		// the clan mission screen: the detail panel (its three result parts with their buttons, two car type
		// icons), the push option and the reward popup; the detail and the popup closed
		static void ClanMission(GameObject prefab)
		{
			UIClanMissionMain mission = prefab.GetComponent<UIClanMissionMain>();
			GameObject detail = mission.panelDetail.gameObject;
			mission.detailResultObject = Parts(detail, "detailResultObject", 3);
			mission.spriteCarTypeIcon = Array.ConvertAll(Parts(detail, "spriteCarTypeIcon", 2), g => g.GetComponent<UISprite>());
			// not raced yet, raced: the race's button; cleared: the reward's
			Button(Part(mission.detailResultObject[0], "Button").GetComponent<UIButton>(), mission, "StartClanMissionRace");
			Button(Part(mission.detailResultObject[1], "Button").GetComponent<UIButton>(), mission, "StartClanMissionRace");
			Button(Part(mission.detailResultObject[2], "Button").GetComponent<UIButton>(), mission, "RequestReward");
			Under(mission.pushOption, mission.togglePush);
			mission.togglePush.onChange.Add(new EventDelegate(mission, "SetPushOption"));
			Taps(mission, "panelRewardPopup/OK", "CloseRewardPopup", "Back", "OnBack");
			detail.SetActive(false);
			mission.panelRewardPopup.gameObject.SetActive(false);
		}

		// buttons of a screen: pairs of a part's path and the method its tap calls
		static void Taps(MonoBehaviour screen, params string[] pathsAndMethods)
		{
			for (int i = 0; i < pathsAndMethods.Length; i += 2)
				Button(Part(screen.gameObject, pathsAndMethods[i]).GetComponent<UIButton>(), screen, pathsAndMethods[i + 1]);
		}

		// a popup's clan home, which the home that opens it hands over (the blank one the engine made goes)
		static void NoOwner(ref UIClanner clanner)
		{
			Drop(clanner);
			clanner = null;
		}

		// panels that the screen opens once it is ready
		static void Closed(params Transform[] panels)
		{
			foreach (Transform panel in panels) panel.gameObject.SetActive(false);
		}

		// an input under its panel that shows its value in its label
		static UIInput InputShown(GameObject panel, UIInput input, UILabel label)
		{
			input.label = label;
			Under(input.gameObject, label);
			Under(panel, input);
			return input;
		}
	}
}
