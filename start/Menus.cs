// The start: the other menus' prefabs and panels: the invite screen (UIFriend/Friend), the options (the
// menu scene's GameOptions); the parts the code shows on
// each panel under it, the inspector lists as long as the code reads them, and the panels that open on
// demand hidden.
using System;
using System.Linq;
using UnityEngine;

namespace GameStart
{
	public static partial class Scenes
	{
		// the invite list's panel (shown once the list is in), the channel buttons (one per invite way, in the
		// order of the channel codes), the contacts' page with its rows and arrows, the compose popup, and
		// the reward rows' three layouts (currency, chest, car) as templates
		static void Friend(GameObject prefab)
		{
			FriendUIManager friend = prefab.GetComponent<FriendUIManager>();
			GameObject list = friend.panelFriend.gameObject, templates = Part(prefab, "templates");
			Under(list, friend.labelSuccessInviteCount, friend.labelRewardPerInvite, friend.tableItemList, friend.panelFriendScrollView);
			friend.objEmptyList = Parts(list, "objEmptyList", 2);
			friend.rewardTable = Parts(templates, "rewardTable", 3);
			friend.channelButtonObj = new[] { "KakaoInvite", "FacebookInvite", "LineInvite", "EmailInvite", "SMSInvite" }.Select(way =>
			{
				GameObject button = Part(friend.panelChannel.gameObject, way);
				Button(button.GetComponent<UIButton>(), friend, way);
				return button;
			}).ToArray();
			GameObject contacts = friend.panelContent.gameObject;
			Under(contacts, friend.contentTitleIcon);
			friend.objContentList = Parts(contacts, "objContentList", FriendDataManager.SMALL_CONTACT_MAX);
			foreach (GameObject row in friend.objContentList) Button(row.GetComponent<UIButton>(), row.GetComponent<FriendItemTrigger>(), "SelectFriend");
			friend.btnArrow = Parts<UIButton>(contacts, "btnArrow", 2);
			Button(friend.btnArrow[0], friend, "PrevContent");
			Button(friend.btnArrow[1], friend, "NextContent");
			Under(friend.panelInvitePopup.gameObject, friend.labelSender, friend.labelSendComment, friend.inputNickName, friend.inputComment);
			foreach (GameObject go in new[] { list, templates, friend.panelChannel.gameObject, contacts, friend.panelInvitePopup.gameObject })
				go.SetActive(false);
		}

		// the options: three tabs (sound, controls, common; the sound tab opens first), each with its parts,
		// the toggles and sliders telling the screen of a change as the code reads them, the language
		// toggles named after their language (in the code's order), the nickname popup closed
		static void Options(GameObject options)
		{
			GameOptionsUIManager o = options.GetComponent<GameOptionsUIManager>();
			GameObject panel = Part(options, "Panel-Options");
			Under(panel, o.trSound, o.trControls, o.trCommon, o.panelNickName.transform);
			Toggles(o, 1, o.toggleSound, "OnSoundTab", o.toggleControl, "OnControlTab", o.toggleCommon, "OnCommonlTab");
			o.toggleSound.value = true;
			Under(o.trSound.gameObject, o.bgmSlider, o.soundSlider, o.trToggleBgmMute, o.trToggleSoundMute);
			Toggles(o, 0, o.trToggleBgmMute.GetComponent<UIToggle>(), "OnBGMMute", o.trToggleSoundMute.GetComponent<UIToggle>(), "OnSoundMute");
			Under(o.trControls.gameObject, o.toggleTop, o.toggleBehind, o.toggleFlip, o.toggleMPH, o.sensitivitySlider, o.trControlMode,
				o.trControlPre, o.trControlNext, o.trTopWheelControl, o.trTopArrowControl, o.trTopSliderControl, o.m_txViewTopSample, o.m_txViewBackSample);
			Toggles(o, 2, o.toggleTop, "OnCamearaTop", o.toggleBehind, "OnCamearaBehind");
			EventDelegate.Add(o.sensitivitySlider.onChange, o.OnSensitivityChange);
			Button(o.trControlPre.GetComponent<UIButton>(), o, "OnControlPre");
			Button(o.trControlNext.GetComponent<UIButton>(), o, "OnControlNext");
			Under(o.facebookObj, o.labelFB);
			Under(o.trCommon.gameObject, o.labelPlayerID, o.labelNickname, o.btnNickName, o.trPush, o.togglePush, o.facebookObj.transform, o.trQuestion);
			o.toggleLanguage = new[] { "Korean", "Chinese", "Japanese", "English", "French", "German", "Italian", "Spanish", "Taiwanese" }
				.Select(language => Part(o.trCommon.gameObject, "toggleLanguage/" + language).GetComponent<UIToggle>()).ToArray();
			foreach (UIToggle language in o.toggleLanguage) language.group = 3;
			Button(o.btnNickName, o, "ShowNickNamePopup");
			Button(o.facebookObj.GetComponent<UIButton>(), o, "OnFacebookLogin");
			Button(o.trQuestion.GetComponent<UIButton>(), o, "OnQuestion");
			o.inputNickName.label = o.labelInputNickName;
			Under(o.panelNickName, o.labelNickNameWarning, o.inputNickName, o.labelNickNameCost);
			Under(o.inputNickName.gameObject, o.labelInputNickName);
			foreach (Component c in new Component[] { o.trSound, o.trControls, o.trCommon, o.panelNickName.transform }) c.gameObject.SetActive(false);
			options.SetActive(false);
		}

		// toggles (in a group unless 0) each telling the screen of its change
		static void Toggles(MonoBehaviour screen, int group, params object[] toggleAndMethod)
		{
			for (int i = 0; i < toggleAndMethod.Length; i += 2)
			{
				UIToggle toggle = (UIToggle)toggleAndMethod[i];
				toggle.group = group;
				toggle.onChange.Add(new EventDelegate(screen, (string)toggleAndMethod[i + 1]));
			}
		}

		// another player's profile: its parts on the popup, closed until a ranking row's tap opens it
		static void UserInfo(GameObject panel)
		{
			UIUserInfoPopupManager info = panel.GetComponent<UIUserInfoPopupManager>();
			Under(info.m_goUserInfo, info.m_goBaseInfo.transform, info.m_goLeagueInfo.transform, info.m_goClanInfo.transform, info.m_txDriverIcon, info.m_txMechanicIcon);
			info.m_goUserInfo.SetActive(false);
		}
	}
}
