// The start: the Bluetooth race's screen (UIBlueTooth/BlueTooth), its result (Race/BlueToothResult) and
// the practice screen (UIPractice/Practice, where the host sets the track): their buttons, the parts each
// panel shows under it, and the practice screen's four track lists with the row of four cells that each
// list copies.
using UnityEngine;

namespace GameStart
{
	public static partial class Scenes
	{
		// create and join (until a link is up), the two names, the description box, the track's panel,
		// the track setting and next buttons (the host's, shown when the screen says)
		static void BlueTooth(GameObject prefab)
		{
			UIBlueToothMain bt = prefab.GetComponent<UIBlueToothMain>();
			Button(Part(bt.m_goButtons, "Btn-Create").GetComponent<UIButton>(), bt, "OnCreateButtonClicked");
			Button(Part(bt.m_goButtons, "Btn-Join").GetComponent<UIButton>(), bt, "OnJoinButtonClicked");
			Button(bt.m_goNextButton.GetComponent<UIButton>(), bt, "OnNextButtonClicked");
			Button(bt.m_goTrackSettingButton.GetComponent<UIButton>(), bt, "OnTrackSetttingButtonClicked");
			Under(bt.m_goNames, bt.m_lbHostName, bt.m_lbGuestName);
			Under(Part(prefab, "Desc"), bt.m_lbDesc);
			Under(bt.m_goTrackInfo, bt.m_lbTrackName, bt.m_lbLapCnt, bt.m_spTrackAttrib_Left, bt.m_spTrackAttrib_Right, bt.m_txThumnail);
			bt.m_goNames.SetActive(false);
			bt.m_goNextButton.SetActive(false);
			bt.m_goTrackSettingButton.SetActive(false);
		}

		// both times, the header that the result shows (won or lost, as art named after it), OK
		static void BlueToothResult(GameObject prefab)
		{
			BlueToothResultHandler result = prefab.GetComponent<BlueToothResultHandler>();
			Shown(result.m_goHeaderWin);
			Shown(result.m_goHeaderLose);
			GameObject ok = Part(prefab, "Btn-OK");
			Button(ok.GetComponent<UIButton>(), result, "OnOkButtonClicked");
			Under(ok, result.m_spOkButtonPressed);
			result.m_spOkButtonPressed.gameObject.SetActive(false);
		}

		// the tabs (road and weather), a list per tab under the screen (each cell reaches the screen four
		// levels up), the chosen track's panel, the reverse toggle, GO and back
		static void Practice(GameObject prefab)
		{
			UIPracticeMain practice = prefab.GetComponent<UIPracticeMain>();
			string[] tabs = { "onRoad", "offRoad", "onRain", "offRain" };
			practice.m_svMapList = new UIScrollView[tabs.Length];
			GameObject row = Template("MapListRow");
			for (int i = 0; i < 4; i++)
			{
				GameObject cell = Part(row, "Toggle_" + i);
				PracticeMapListItemManager item = cell.GetComponent<PracticeMapListItemManager>();
				Drop(item.m_button, item.m_toggle);
				item.m_button = cell.GetComponent<UIButton>();
				item.m_toggle = cell.GetComponent<UIToggle>();
				Under(cell, item.m_txTrackThumb, item.m_lbTrackName, item.m_spDisable);
				cell.SetActive(false);
			}
			for (int i = 0; i < tabs.Length; i++)
			{
				Button(Part(prefab, "Panel_top/Tab-" + tabs[i].ToLower()).GetComponent<UIButton>(), practice, "OnTabClicked");
				// the grid first: the screen picks a list's first track through its first child
				GameObject view = Part(prefab, "ScrollView-" + tabs[i], typeof(UIPanel));
				PracticeMapListScrollView list = Part(view, "Grid", typeof(UIGrid)).GetComponent<PracticeMapListScrollView>();
				practice.m_svMapList[i] = view.GetComponent<UIScrollView>();
				Drop(list.m_mapListItem.transform);	// the list's rows are all its grid holds
				list.m_mapListItem = row;
			}
			Under(Part(prefab, "Panel_mid"), practice.m_lbLap, practice.m_lbMapName, practice.m_lbRaceTime, practice.m_tgRevers,
				practice.m_txThumnail, practice.m_spTrackAttrib_Left, practice.m_spTrackAttrib_Right);
			practice.m_tgRevers.onChange.Add(new EventDelegate(practice, "OnReversClicked"));
			GameObject go = Part(prefab, "Panel_mid/Btn-Go");
			Under(go, practice.m_lbGobutton);
			Button(go.GetComponent<UIButton>(), practice, "OnGoButtonClicked");
			Button(Part(prefab, "Panel_top/Back").GetComponent<UIButton>(), practice, "OnBack");
		}
	}
}
