/*
 * Runs the amateur league main screen. Once the league atlas texture has loaded, it requests the
 * player's race-rank summary. The result code then picks one path: reload league data, show an
 * error popup, show the season's final-reward panel, or build the reward rows and league summary
 * and start accepting clicks. Button clicks arrive through OnClick, which the enableClick flag
 * gates. Choosing a track slides the league-rank panel out and the track-rank panel in, and the
 * choice is kept in LeagueManager.instance.selectTrackNo, where 0 means none. Popup handlers are
 * subscribed just before a popup opens and are all removed together in RemovePopupDelegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class UILeagueAmateur : MonoBehaviour
{
	public GameObject prefTrackInfo;
	public GameObject prefLeagueRank;
	public GameObject prefTrackRank;
	public GameObject goLeagueRank;
	public GameObject goTrackList;
	public GameObject goLeagueRankList;
	public GameObject goPanelLeagueRank;
	public GameObject goPanelTop;
	public GameObject goPanelLeft;
	public GameObject goTrackRankList;
	public GameObject goPanelTrackRank;
	public GameObject goPanelAmateurReward;
	public GameObject m_goWorldRankButton;
	/// <summary>
	/// Its x scale, multiplied by 800, sets screenWidth, the distance the slide panels travel.
	/// </summary>
	public Transform trPanelBackground;
	public Transform trGO;
	public Transform trPanelFinalReward;

	public UIAtlas atlasLeague;

	/// <summary>
	/// Off-screen x offset for the slide panels, set in OnSummary; for example, a background scale
	/// of 1.2 gives 960.
	/// </summary>
	float screenWidth = 0f;
	/// <summary>
	/// Gate for OnClick and the world-rank button. It stays false until the summary succeeds, is
	/// cleared while a transition or popup runs, and is set again by the tween-finish and close
	/// callbacks.
	/// </summary>
	bool enableClick = false;

	PopupUIManager popupUIManager;

	/// <summary>
	/// Stays true until an error or league-end path clears it; while it is true, ShowFinalReward
	/// waits 0.2 seconds before filling the panel.
	/// </summary>
	bool isShowLoadingScreen = true;

	/// <summary>
	/// True while the world-rank screen is open, so BackEvent ignores the back key.
	/// </summary>
	bool isShowWroldRank;

	/// <summary>
	/// Track entry positions keyed by race number from leagueRaceInfo; a race number outside 1 to 4
	/// makes InitTrack throw KeyNotFoundException.
	/// </summary>
	public  Dictionary<int, Vector3> racePos = new Dictionary<int, Vector3>
	{
		{1, new Vector3(-323f, 70f, -1f)},
		{2, new Vector3(-323f, -50f, -1f)},
		{3, new Vector3(-323f, -170f, -1f)},
		{4, new Vector3(-323f, -290f, -1f)}
	};

	/// <summary>
	/// Reward row positions keyed by rank from reward_table_info, 100 units apart; a rank outside 1
	/// to 6 throws KeyNotFoundException in InitLeagueRewardInfo.
	/// </summary>
	public Dictionary<int, Vector3> leagueRankPos = new Dictionary<int, Vector3>
	{
		{1, new Vector3(270f, 200f, -1f)},
		{2, new Vector3(270f, 100f, -1f)},
		{3, new Vector3(270f, 0f, -1f)},
		{4, new Vector3(270f, -100f, -1f)},
		{5, new Vector3(270f, -200f, -1f)},
		{6, new Vector3(270f, -300f, -1f)}
	};

	/// <summary>
	/// Row positions 90 units apart, keyed 1 to 6.
	/// </summary>
	public Dictionary<int, Vector3> trackRankPos = new Dictionary<int, Vector3>
	{
		{1, new Vector3(170f, 220f, -1f)},
		{2, new Vector3(170f, 130f, -1f)},
		{3, new Vector3(170f, 40f, -1f)},
		{4, new Vector3(170f, -50f, -1f)},
		{5, new Vector3(170f, -140f, -1f)},
		{6, new Vector3(170f, -230f, -1f)}
	};

	private Color colorActiveYellow = new Color(225f/255f, 174f/255f, 46f/255f);
	private Color colorDeactiveYellow = new Color(130f/255f, 95f/255f, 27f/255f);
	/// <summary>
	/// Dimmed color for unselected track labels, and for the league-rank label while its panel is
	/// slid away.
	/// </summary>
	private Color colorLightGray = new Color(193f/255f, 193f/255f, 193f/255f);

	void Awake()
	{
		// Requires an object named Panel-Popup in the scene; if none exists, Find returns null and
		// GetComponent throws.
		UIPanel popup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		popupUIManager = popup.GetComponent<PopupUIManager>();

		// Starts with no track selected, so the league-rank panel is the active view and track
		// clicks take the first-selection path in OnClick.
		LeagueManager.instance.selectTrackNo = 0;
	}

	private IEnumerator LoadAtlas()
	{
		// Start2 runs only after the texture is assigned, so everything built from the summary
		// draws with the loaded atlas.
		yield return StartCoroutine (LoadAtlasTexture (atlasLeague, "UILeagueAtlas"));
		Start2 ();
		PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_LEAGUE_MAIN_ENTER);
	}

	private IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
	{
		// The callback puts the loaded texture on the atlas material, so every sprite using
		// atlasLeague picks it up.
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, texture => {
				atlas.spriteMaterial.mainTexture = texture;
			}));
	}

	private void Start()
	{
		// The atlas load runs alongside the check below. The dark loading overlay shows only when
		// coming back from a league race, and clearing the flag keeps it from showing again.
		StartCoroutine (LoadAtlas ());

		if(GameManager.isPlayLeague == true)
		{
			LoadMenuManager.instance.ShowDarkLoadingProgress();
			GameManager.isPlayLeague = false;
		}
	}

	private void Start2()
	{
		StartCoroutine(RequestSummary());
	}

	private IEnumerator RequestSummary()
	{
		// The request is asynchronous and its result code arrives in OnSummary; the coroutine
		// itself ends after one frame.
		LeagueManager.instance.RequestPlayerLeagueRaceRankSummaryInLeague (OnSummary);
		yield return null;
	}

	public void OnSummary(int result)
	{
		// This one result code triggers a reload of league data instead of an error; on success,
		// OnReloadLeagueData then shows a league-end popup.
		if(result == 23203)
		{
			StartCoroutine (LeagueManager.instance.ReloadLeagueDataInLeague(OnReloadLeagueData));
			return;
		}

		// Any other failure shows a type 15 error popup, whose OK returns to the main menu. This
		// screen is never built, and clicks and the back key stay off.
		if(result != Common.ErrorCode.SUCCESS)
		{
			ShowErrorResult(result, true);

			LoadMenuManager.instance.DestroyBeforeMenu (atlasLeague.name);
			isShowLoadingScreen = false;
			return;
		}

		// When both final tables are present, the final-reward panel replaces the normal screen;
		// enableClick stays false and no back-key handler is added.
		if (LeagueManager.instance.final_reward_table != null && LeagueManager.instance.league_final_rank_table != null) 
		{
			StartCoroutine (ShowFinalReward ());
			LoadMenuManager.instance.DestroyBeforeMenu (atlasLeague.name);
			return;
		}

		InitLeagueRewardInfo();

		// For example, a background scale of 1.5 gives 1200, so the track-rank panel starts that
		// far to the right, off screen, until TweenPanelTrackRank slides it in.
		screenWidth = 800f * trPanelBackground.localScale.x;
		goPanelTrackRank.transform.localPosition = new Vector3(screenWidth, 0f, 0f);

		StartCoroutine (OnSetLeagueSummary());

		// Clicks are accepted only after the panels are placed. The back-key handler added next is
		// removed again in LoadPanel.
		enableClick = true;

		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
	}

	public void OnCarIconClick(GameObject go)
	{
		// Expects the clicked object to carry CarDetailInfoScrollItemTrigger; without it,
		// GetComponent returns null and the next line throws.
		CarDetailInfoScrollItemTrigger trigger = go.GetComponent<CarDetailInfoScrollItemTrigger>();
		
		trigger.OnCarIconClicked();
	}

	private IEnumerator ShowFinalReward()
	{
		// The short delay applies only while isShowLoadingScreen is still set.
		if(isShowLoadingScreen == true)
		{
			yield return new WaitForSeconds(0.2f);
		}

		int playerRank = 0;

		UITexture texFlag;

		// Each entry fills the prebuilt child under RankList named after its rank; a rank with no
		// such child makes Find return null and the lookups throw.
		foreach(KeyValuePair<short, tellalix.protocol.player_league_rank_info> rankInfo in LeagueManager.instance.league_final_rank_table.GetLeagueRankTable())
		{
			int rank = rankInfo.Key;
			uint leagueRankHigh = (uint)rankInfo.Value.GetPropTable((short)tellalix.protocol.PropertyIndex.PLAYER_NO_HIGH);
			uint leagueRankLow = (uint)rankInfo.Value.GetPropTable((short)tellalix.protocol.PropertyIndex.PLAYER_NO_LOW);
			// The player number is split across two 32-bit properties. Casting each half to uint
			// first stops the low half from sign-extending; for example, high 1 and low 5 give
			// 4294967301.
			long playerNo = (long)leagueRankHigh << 32 | leagueRankLow;
			int point = rankInfo.Value.GetPropTable ((short)tellalix.protocol.PropertyIndex.LEAGUE_POINT);
			string nickname = rankInfo.Value.GetTextTable ((short)tellalix.protocol.PropertyIndex.PLAYER_SNS_NAME);
			string countryCode = rankInfo.Value.GetTextTable ((short)tellalix.protocol.PropertyIndex.PLAYER_COUNTRY);

			trPanelFinalReward.Find("RankList/" + rank).GetComponent<UserDetailInfoScrollItemTrigger>().playerNo = playerNo;

			texFlag = trPanelFinalReward.Find("RankList/" + rank + "/Flag").GetComponent<UITexture>();
			// Each flag load is awaited before the loop moves on and reassigns texFlag, so the
			// callback sets this row's flag and the rows fill one after another.
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryCode, texture => {
					texFlag.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					texFlag.mainTexture = texture;
					texFlag.gameObject.SetActive(true);
				}));
			
			trPanelFinalReward.Find("RankList/" + rank + "/Name").GetComponent<UILabel>().text = nickname;

			trPanelFinalReward.Find("RankList/" + rank + "/Point").GetComponent<UILabel>().text = point.ToString();
			
			// Only the logged-in player's row gets the selected background; every other row gets
			// the dimmed one.
			if(playerNo == AuthConnector.playerID)
			{
				playerRank = rank;
				trPanelFinalReward.Find("RankList/" + rank + "/prefab_lgue_main_list/92_select").gameObject.SetActive(true);
			}
			else
			{
				trPanelFinalReward.Find("RankList/" + rank + "/prefab_lgue_main_list/92_dim").gameObject.SetActive(true);
			}
		}

		Transform trReward = trPanelFinalReward.Find("Reward");

		// If no row matches the logged-in player, playerRank stays 0, which gives the
		// lgue_letset_0 sprite and a reward lookup for rank 0.
		trReward.Find("RankLine/Rank").GetComponent<UISprite>().spriteName = "lgue_letset_" + playerRank;

		tellalix.protocol.game_item_info itemInfo;
		
		// Only clover, trophy and e-ticket items have widgets, so other item kinds are skipped;
		// each one shown gets an x-prefixed count, for example 3 becomes x3.
		if(LeagueManager.instance.final_reward_table.GetRewardItemTable((short)playerRank, out itemInfo) == true)
		{
			foreach(KeyValuePair<short, int> item in itemInfo.GetItemTable())
			{
				if(item.Key == (int)tellalix.protocol.ItemIndex.CLOVER)
				{
					trReward.Find("Clover/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
					trReward.Find("Clover").gameObject.SetActive(true);
				}
				else if (item.Key == (int)tellalix.protocol.ItemIndex.TROPHY)
				{
					trReward.Find("Trophy/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
					trReward.Find("Trophy").gameObject.SetActive(true);
				}
				else if (item.Key == (int)tellalix.protocol.ItemIndex.MONEY_E_TICKET)
				{
					trReward.Find("Coupon/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
					trReward.Find("Coupon").gameObject.SetActive(true);
				}
			}
		}

		// The panel is shown only after every row and the reward have been filled.
		trPanelFinalReward.gameObject.SetActive(true);
	}

	public void OnFinalRewardClose()
	{
		// Touch stays off until LoadPanel turns it back on, so nothing else can be tapped while
		// the league screen reloads.
		MainMenuManager.EnableTouch(false);
		StartCoroutine(ChangeFinalRewardOkButton());
	}

	private IEnumerator ChangeFinalRewardOkButton()
	{
		// Disabling the OK collider blocks repeat taps, and the reward sound plays during the
		// short wait before loading.
		trPanelFinalReward.Find("OK").GetComponent<BoxCollider>().enabled = false;
		
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.REWARD);
		yield return new WaitForSeconds(0.1f);
		
		yield return new WaitForEndOfFrame();

		// Loads the UILeague asset to replace this screen.
		StartCoroutine(LoadPanel("UILeague", "League"));
	}

	private void BackEvent()
	{
		// While the world-rank screen is open the back key does nothing; OnWorldRankClose clears
		// the flag.
		if (isShowWroldRank == true)
						return;

		// Acts only if the Back button exists under the top panel; it then blocks clicks and loads
		// the main menu as the Back button would.
		Transform trButton = goPanelTop.transform.Find ("Texture/Back");
		
		if (trButton != null) {
			enableClick = false;
			StartCoroutine (ChangeBackButton (trButton.gameObject));
		}
	}

	/// <summary>
	/// For each track's rank table, finds the logged-in player's row and shows that rank on the
	/// matching Track entry; a row whose race time counts as empty shows the zero-rank sprite.
	/// </summary>
	private void ShowLeagueRaceRank()
	{
		Transform trCurTrack;

		foreach(KeyValuePair<short, tellalix.protocol.player_league_race_rank_table_info> data in LeagueManager.instance.all_race_rank_table.GetAllRaceRankTable())
		{
			int iMyRank = 0;
			long playerNo = 0;
			int iMyRaceTime = 0;
			
			foreach(KeyValuePair<short, tellalix.protocol.player_league_race_rank_info> item in data.Value.GetLeagueRaceRankTable())
			{
				uint raceRankHigh = (uint)item.Value.GetPropTable((short)tellalix.protocol.PropertyIndex.PLAYER_NO_HIGH);
				uint raceRankLow = (uint)item.Value.GetPropTable((short)tellalix.protocol.PropertyIndex.PLAYER_NO_LOW);
				playerNo = (long)raceRankHigh << 32 | raceRankLow;
				int raceTime = item.Value.GetPropTable ((short)tellalix.protocol.PropertyIndex.RACE_TIME);
				
				if(playerNo == AuthConnector.playerID)
				{
					iMyRank = item.Key;
					iMyRaceTime = raceTime;

					// Entries are named Track plus the table key, as InitTrack creates them; a key
					// with no entry is skipped.
					trCurTrack = goTrackList.transform.Find("Track" + data.Key.ToString());

					if(trCurTrack == null)
						continue;

					if(Common.Util.IsEmptyRaceTime(iMyRaceTime) == true)
					{
						trCurTrack.Find("Rank/RankNum").GetComponent<UISprite>().spriteName = "lgue_letset_0";
					}
					else
					{
						trCurTrack.Find("Rank/RankNum").GetComponent<UISprite>().spriteName = "lgue_letset_" + iMyRank.ToString();
					}

					trCurTrack.Find("Rank").gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Builds one row per rank in the reward table and shows a widget for each known reward item
	/// kind that rank awards.
	/// </summary>
	void InitLeagueRewardInfo()
	{
		foreach(KeyValuePair<short, tellalix.protocol.game_item_info> reward in LeagueManager.instance.reward_table_info.GetRewardItemTable())
		{
			GameObject goRank = NGUITools.AddChild(goLeagueRankList, prefLeagueRank);
			goRank.name = reward.Key.ToString();
			goRank.transform.localPosition = leagueRankPos[reward.Key];

			// The first pass only records whether the rank awards clovers; if so, the second pass
			// moves the trophy widget to x 130 before showing it.
			bool bExcludeCount = false;
			foreach(KeyValuePair<short, int> item in reward.Value.GetItemTable())
			{
				if(item.Key == (int)tellalix.protocol.ItemIndex.CLOVER)
				{
					bExcludeCount = true;
					continue;
				}
			}

			foreach(KeyValuePair<short, int> item in reward.Value.GetItemTable())
			{
				if(item.Key == (int)tellalix.protocol.ItemIndex.MONEY_REAL_1)
				{
					goRank.transform.Find("RewardCoin/Label").GetComponent<UILabel>().text = item.Value.ToString();
					goRank.transform.Find("RewardCoin").gameObject.SetActive(true);
				}
				else if (item.Key == (int)tellalix.protocol.ItemIndex.TROPHY)
				{
					goRank.transform.Find("RewardTrophy/Label").GetComponent<UILabel>().text = item.Value.ToString();
					if(bExcludeCount)
						goRank.transform.Find("RewardTrophy").localPosition = new Vector3(130f, 0f, 0f);
					goRank.transform.Find("RewardTrophy").gameObject.SetActive(true);
					
				}
				else if (item.Key == (int)tellalix.protocol.ItemIndex.CLOVER)
				{
					goRank.transform.Find("RewardClover/Label").GetComponent<UILabel>().text = item.Value.ToString();
					goRank.transform.Find("RewardClover").gameObject.SetActive(true);
				}
				else if (item.Key == (int)tellalix.protocol.ItemIndex.MONEY_E_TICKET)
				{
					goRank.transform.Find("RewardCoupon/Label").GetComponent<UILabel>().text = item.Value.ToString();
					goRank.transform.Find("RewardCoupon").gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Collects the logged-in player's time from each track table, in table order. A time that
	/// counts as empty is stored as 0 and counted in iNullCount.
	/// </summary>
	void InitRecord()
	{
		List<int> raceTime = new List<int>();
		int iNullCount = 0;

		foreach(KeyValuePair<short, tellalix.protocol.player_league_race_rank_table_info> data in LeagueManager.instance.all_race_rank_table.GetAllRaceRankTable())
		{
			foreach(KeyValuePair<short, tellalix.protocol.player_league_race_rank_info> info in data.Value.GetLeagueRaceRankTable())
			{
				uint raceRankHigh = (uint)info.Value.GetPropTable((short)tellalix.protocol.PropertyIndex.PLAYER_NO_HIGH);
				uint raceRankLow = (uint)info.Value.GetPropTable((short)tellalix.protocol.PropertyIndex.PLAYER_NO_LOW);
				long playerNo = (long)raceRankHigh << 32 | raceRankLow;
				int raceTime_ = info.Value.GetPropTable ((short)tellalix.protocol.PropertyIndex.RACE_TIME);
				
				if(AuthConnector.playerID == playerNo)
				{
					if(Common.Util.IsEmptyRaceTime(raceTime_))
					{
						raceTime_ = 0;
						++iNullCount;
					}

					// raceTime[0] and raceTime[1] are later shown under the Track1 and Track2
					// names, so the table order is assumed to match those entries.
					raceTime.Add(raceTime_);
				}
			}
		}

		Transform trRecord = goPanelLeft.transform.Find("TrackRecord");

		// Needs the Track1 and Track2 entries that InitTrack builds under goTrackList to already
		// exist.
		trRecord.Find("1/TrackName").GetComponent<UILabel>().text = goTrackList.transform.Find("Track1/TrackName").GetComponent<UILabel>().text;
		trRecord.Find("2/TrackName").GetComponent<UILabel>().text = goTrackList.transform.Find("Track2/TrackName").GetComponent<UILabel>().text;

		int sum = 0;
		
		// With fewer than two times, the time labels keep their prefab text and sum stays 0.
		if(raceTime.Count >= 2)
		{
			if(Common.Util.IsEmptyRaceTime(raceTime[0]) == true)
			{
				trRecord.Find("1/RaceTime").GetComponent<UILabel>().text = Localization.Localize("LUI_AMA_NORECORD");
			}
			else
			{
				trRecord.Find("1/RaceTime").GetComponent<UILabel>().text = Common.Util.RaceTimeToString(raceTime[0]);
			}

			if(Common.Util.IsEmptyRaceTime(raceTime[1]) == true)
			{
				trRecord.Find("2/RaceTime").GetComponent<UILabel>().text = Localization.Localize("LUI_AMA_NORECORD");
			}
			else
			{
				trRecord.Find("2/RaceTime").GetComponent<UILabel>().text = Common.Util.RaceTimeToString(raceTime[1]);
			}

			// The total goes through the same empty check, showing the no-record text when it
			// counts as empty.
			sum = raceTime[0] + raceTime[1];

			if(Common.Util.IsEmptyRaceTime(sum) == true)
			{
				trRecord.Find("Sum/RaceTime").GetComponent<UILabel>().text = Localization.Localize("LUI_AMA_NORECORD");
			}
			else
			{
				trRecord.Find("Sum/RaceTime").GetComponent<UILabel>().text = Common.Util.RaceTimeToString(sum);
			}
		}

		int multiiply = 5; //Max
		
		int rewardCount = 0;
		// Tiers are walked in table order, and the first whose time limit is at least the sum
		// wins; for example, limits 60000 and 90000 with a sum of 75000 pick the second tier.
		// rewardCount holds the trophy count of the last tier read, which is the chosen tier when
		// the loop breaks.
		foreach(KeyValuePair<short, tellalix.protocol.game_amateur_achieve_table_info> item in LeagueManager.instance.reward_table_info.GetAchieveTable())
		{
			foreach(KeyValuePair<short, int> trophyItem in item.Value.GetItemTable())
			{
				if(trophyItem.Key == (int)tellalix.protocol.ItemIndex.TROPHY)
				{
					rewardCount = trophyItem.Value;
				}
			}

			if(sum <= item.Value.GetPropTable ((short)tellalix.protocol.PropertyIndex.RACE_TIME))
			{
				multiiply = item.Key;
				break;
			}
		}
		
		// With one or both tracks missing a record, or fewer than two entries, the sum would look
		// faster than a full run. So the tier is forced back to the no-reward value.
		if(iNullCount == 1 || iNullCount == 2 || raceTime.Count < 2)
		{
			multiiply = 5;
		}
		
		// The sprite index is the tier minus one, so tier 5, the no-reward tier, gives ms_rank_4.
		string spriteName = "ms_rank_" + (multiiply -1);
		
		trRecord.Find("Rank/Sprite").GetComponent<UISprite>().spriteName = spriteName;
		
		// Tier 5 always shows x0, even if rewardCount was set during the walk; any matched tier
		// shows its trophy count.
		if(multiiply == 5)
		{
			trRecord.Find("Reward/Label").GetComponent<UILabel>().text = "x0";
		}
		else
		{
			trRecord.Find("Reward/Label").GetComponent<UILabel>().text = "x" + rewardCount;
		}
	}

	/// <summary>
	/// Colors the lap count and name of the entry named Track plus trackNo white and all others
	/// light gray; 0 matches no entry, so every track is dimmed.
	/// </summary>
	void ActivateTrackInfo(int trackNo)
	{
		foreach(Transform tr in goTrackList.transform)
		{
			UILabel labelLapCount = tr.Find("Lap/LapCount").GetComponent<UILabel>();
			UILabel labelTrackName = tr.Find("TrackName").GetComponent<UILabel>();
			
			if(tr.name == "Track" + trackNo)
			{
				labelLapCount.color = new Color(0xff / 255f, 0xff / 255f, 0xff / 255f);
				labelTrackName.color = new Color(0xff / 255f, 0xff / 255f, 0xff / 255f);
			}
			else
			{
				labelLapCount.color = colorLightGray;
				labelTrackName.color = colorLightGray;
			}
		}
	}

	private IEnumerator InitTrack()
	{
		ActiveLeagueRankBG(true);

		// Destroy takes effect at the end of the frame, so an old child with the same name can
		// still be found by name until then.
		foreach(Transform tr in goTrackList.transform)
		{
			Destroy(tr.gameObject);
		}
		
		foreach(KeyValuePair<short, tellalix.protocol.game_league_race_info> raceInfo in LeagueManager.instance.leagueRaceInfo)
		{
			int raceNo = raceInfo.Key;
			
			int trackNo = raceInfo.Value.GetTrackInfo().GetPropTable((short)tellalix.protocol.PropertyIndex.TRACK_NO);
			int weather = raceInfo.Value.GetTrackInfo().GetPropTable((short)tellalix.protocol.PropertyIndex.WEATHER);
			int direction = raceInfo.Value.GetTrackInfo().GetPropTable((short)tellalix.protocol.PropertyIndex.DIRECTION);
			int road = raceInfo.Value.GetTrackInfo().GetPropTable((short)tellalix.protocol.PropertyIndex.ROAD);
			int lap = raceInfo.Value.GetTrackInfo().GetPropTable((short)tellalix.protocol.PropertyIndex.LAP);
			int hurdle = raceInfo.Value.GetTrackInfo().GetPropTable((short)tellalix.protocol.PropertyIndex.HURDLE);

			GameObject goTrack = NGUITools.AddChild(goTrackList, prefTrackInfo);
			// racePos places the entry by race number, and the name Track plus that number is what
			// OnClick and ChangeTrackBG look up.
			goTrack.transform.localPosition = racePos[raceNo];

			goTrack.name = "Track" + raceNo;
			
			// The added UIButtonMessage sends this entry's clicks to OnClick on this object.
			UIButtonMessage uiMessage = goTrack.AddComponent<UIButtonMessage>();
			uiMessage.target = gameObject;
			uiMessage.functionName = "OnClick";
			
			UILabel labelLap = goTrack.transform.Find("Lap/Label").GetComponent<UILabel>();
			UILabel labelLapCount = goTrack.transform.Find("Lap/LapCount").GetComponent<UILabel>();
			UILabel labelTrack = goTrack.transform.Find("TrackName").GetComponent<UILabel>();
			UISprite spriteRoad1 = goTrack.transform.Find("Road1").GetComponent<UISprite>();
			UISprite spriteRoad2 = goTrack.transform.Find("Road2").GetComponent<UISprite>();
			UITexture texTrack = goTrack.transform.Find("Thumbnail").GetComponent<UITexture>();
			
			labelTrack.text = GarageDataManager.GetTrackName(trackNo, direction, weather, hurdle);
			
			labelTrack.gameObject.SetActive(true);
			
			labelLapCount.text = lap.ToString();
			labelLap.text = "Lap";
			goTrack.transform.Find("Lap").gameObject.SetActive(true);

			if(hurdle > (int)tellalix.protocol.OnOffIndex.NO)
			{
				goTrack.transform.Find("Hurdle").gameObject.SetActive(true);
			}
			else
			{
				goTrack.transform.Find("Hurdle").gameObject.SetActive(false);
			}
			
			if(weather == (int)tellalix.protocol.WeatherIndex.RAINY)
			{
				goTrack.transform.Find("Rain").gameObject.SetActive(true);
			}
			else
			{
				goTrack.transform.Find("Rain").gameObject.SetActive(false);
			}
			
			// Road sprites depend on both road condition and weather. Weather other than clear or
			// rainy gives empty sprite names. Good and bad roads use info6 as the second sprite,
			// and mixed roads use a second condition sprite; any other road value leaves both
			// sprites as in the prefab.
			if(road == (int)tellalix.protocol.RoadConditionIndex.GOOD)
			{
				if(weather == (int)tellalix.protocol.WeatherIndex.CLEAR)
				{
					spriteRoad1.spriteName = "comm_trac_m_info3";
				}
				else if(weather == (int)tellalix.protocol.WeatherIndex.RAINY)
				{
					spriteRoad1.spriteName = "comm_trac_m_info1";
				}
				else
				{
					spriteRoad1.spriteName = "";
				}
				
				spriteRoad1.gameObject.SetActive(true);
				
				spriteRoad2.spriteName = "comm_trac_m_info6";
				spriteRoad2.gameObject.SetActive(true);
			}
			else if(road == (int)tellalix.protocol.RoadConditionIndex.BAD)
			{
				if(weather == (int)tellalix.protocol.WeatherIndex.CLEAR)
				{
					spriteRoad1.spriteName = "comm_trac_m_info2";
				}
				else if(weather == (int)tellalix.protocol.WeatherIndex.RAINY)
				{
					spriteRoad1.spriteName = "comm_trac_m_info0";
				}
				else
				{
					spriteRoad1.spriteName = "";
				}
				
				spriteRoad1.gameObject.SetActive(true);
				
				spriteRoad2.spriteName = "comm_trac_m_info6";
				spriteRoad2.gameObject.SetActive(true);
			}
			else if(road == (int)tellalix.protocol.RoadConditionIndex.MIX)
			{
				if(weather == (int)tellalix.protocol.WeatherIndex.CLEAR)
				{
					spriteRoad1.spriteName = "comm_trac_m_info3";
					spriteRoad2.spriteName = "comm_trac_m_info2";
				}
				else if(weather == (int)tellalix.protocol.WeatherIndex.RAINY)
				{
					spriteRoad1.spriteName = "comm_trac_m_info1";
					spriteRoad2.spriteName = "comm_trac_m_info0";
				}
				else
				{
					spriteRoad1.spriteName = "";
					spriteRoad2.spriteName = "";
				}
				
				spriteRoad2.gameObject.SetActive(true);
				
				spriteRoad1.gameObject.SetActive(true);
			}

			// Each thumbnail is awaited before the next track, so entries get their images in
			// order; the asset name comes from the track number, for example track 7 gives
			// league_stage_7_s.
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_" + trackNo + "_s", texture => {
					texTrack.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					texTrack.mainTexture = texture;
					texTrack.MakePixelPerfect();
					texTrack.gameObject.SetActive(true);
				}));
		}
	}

	/// <summary>
	/// Removes all four popup handlers together; removing a handler that was never added leaves the
	/// event unchanged.
	/// </summary>
	private void RemovePopupDelegate()
	{
		popupUIManager.pushSinglePopupBtn -= OnOkBtn;
		popupUIManager.pushPopupCloseBtn -= OnOkBtn;
		popupUIManager.pushChoosePopupLeftBtn -= OnLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= OnRightBtn;
	}

	public void OnOkBtn(int popupType)
	{
		RemovePopupDelegate();
		
		// Type 15, used for leaving errors and the league-end notice, returns to the main menu.
		// Type 0 only closes the popup. Any other type, such as the 1 from ShowErrorResult with
		// isBack false, requests the summary again.
		if(popupType == 15)
		{
			StartCoroutine(LoadPanel("UIMain", "Main"));
			return;
		}
		else if(popupType == 0)
		{
			return;
		}
		
		StartCoroutine(RequestSummary());
	}
	
	public void OnLeftBtn(int popupType)
	{
		enableClick = true;
		
		RemovePopupDelegate();
	}
	
	public void OnRightBtn(int popupType)
	{
		enableClick = true;
		
		RemovePopupDelegate();
	}

	/// <summary>
	/// isBack chooses popup type 15, whose OK leaves for the main menu, or type 1, whose OK retries
	/// the summary through OnOkBtn.
	/// </summary>
	public void ShowErrorResult(int resultCode, bool isBack)
	{
		string strMessage = Localization.Localize("ERROR_POPUP_TITLE");
		string strDescription = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
		
		popupUIManager.pushSinglePopupBtn += OnOkBtn;
		
		if(isBack == true)
		{
			popupUIManager.OpenSinglePopup(strMessage, strDescription, Localization.Localize("OK"), 15);
		}
		else
		{
			popupUIManager.OpenSinglePopup(strMessage, strDescription, Localization.Localize("OK"), 1);	
		}
	}

	public void OnReloadLeagueData(int result)
	{
		// On success, the league-end popup wires both OK and close to OnOkBtn with type 15, so
		// either one returns to the main menu; on failure, an error popup of the same type is
		// shown.
		if(result == Common.ErrorCode.SUCCESS)
		{
			string strDescription = Localization.Localize("LUI_LEAGUE_END");
			string message = Localization.Localize("TITLE_LEAGUE");
			
			popupUIManager.pushSinglePopupBtn += OnOkBtn;
			popupUIManager.pushPopupCloseBtn += OnOkBtn;
			popupUIManager.OpenSinglePopup(message, strDescription, Localization.Localize("OK"), 15);
			
			LoadMenuManager.instance.DestroyBeforeMenu (atlasLeague.name);
			isShowLoadingScreen = false;
			return;
		}
		
		ShowErrorResult(result, true);
		
		LoadMenuManager.instance.DestroyBeforeMenu (atlasLeague.name);
		isShowLoadingScreen = false;
	}

	public void OnClickWorldRankDetailButton()
	{
		// Shares the enableClick gate with OnClick; isShowWroldRank also blocks the back key until
		// OnWorldRankClose clears it.
		if( !enableClick ) return;
		enableClick = false;
		isShowWroldRank = true;

		MainMenuManager.EnableTouch(false);

		StartCoroutine(ShowWorldRankDetailButtonEffect());

	}

	private IEnumerator ShowWorldRankDetailButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		StartCoroutine(LoadWorldRank("UIWorldRank", "LeagueWorldRank"));
	}

	public void OnWorldRankClose()
	{
		enableClick = true;
		isShowWroldRank = false;
	}

	/// <summary>
	/// Updates the world-rank button from the local rank table for the given track: a nonzero
	/// player rank shows a # label with the suffix, and rank 0 shows the unranked label.
	/// </summary>
	private void ShowWorldRank(int trackUniqNo)
	{
		tellalix.protocol.player_world_rank_table_info worldRankData_Top = new tellalix.protocol.player_world_rank_table_info();
		
		// If the key is missing, TryGetValue sets the out value to null, replacing the new
		// instance made above. A missing local entry counts as unranked below.
		if(!LeagueManager.instance.leagueWorldRankTopDic.TryGetValue( trackUniqNo, out worldRankData_Top))
		{
		}
		
		tellalix.protocol.player_world_rank_table_info worldRankData_Local = new tellalix.protocol.player_world_rank_table_info();
		if(!LeagueManager.instance.leagueWorldRankLocalDic.TryGetValue( trackUniqNo, out worldRankData_Local))
		{
		}
				
		int iMyRank = worldRankData_Local != null ? worldRankData_Local.GetPlayerRank() : 0;
		
		if(iMyRank != 0)
		{
			// The labels change only when the player's own row is in the local table; a nonzero
			// rank without that row leaves the button as it was.
			foreach(KeyValuePair<int, tellalix.protocol.player_world_rank_info> rankInfo in worldRankData_Local.GetRankTable())
			{
				uint raceRankLow = (uint)rankInfo.Value.GetPropTable((short)tellalix.protocol.PropertyIndex.PLAYER_NO_LOW);
				uint raceRankHigh = (uint)rankInfo.Value.GetPropTable((short)tellalix.protocol.PropertyIndex.PLAYER_NO_HIGH);
				long playerNo = (long)raceRankHigh << 32 | raceRankLow;
				
				if(playerNo == AuthConnector.playerID)
				{
					UILabel labelWorldRankCount = m_goWorldRankButton.transform.Find("Label_worldRank_cnt").GetComponent<UILabel>();
					GameObject goSuffix = m_goWorldRankButton.transform.Find("Label_suffix").gameObject;
					GameObject goUnRanked = m_goWorldRankButton.transform.Find("Label_unRanked").gameObject;
					
					labelWorldRankCount.text = "#" + iMyRank.ToString();
					labelWorldRankCount.gameObject.SetActive(true);
					goSuffix.SetActive(true);
					goUnRanked.SetActive(false);
				}
			}
		}
		else
		{
			GameObject goWorldRankCount = m_goWorldRankButton.transform.Find("Label_worldRank_cnt").gameObject;
			GameObject goSuffix = m_goWorldRankButton.transform.Find("Label_suffix").gameObject;
			GameObject goUnRanked = m_goWorldRankButton.transform.Find("Label_unRanked").gameObject;
			
			goWorldRankCount.SetActive(false);
			goSuffix.SetActive(false);
			goUnRanked.SetActive(true);
		}
	}


	/// <summary>
	/// The highlighted header marks the league-rank view, used when no track is selected.
	/// </summary>
	private void ActiveLeagueRankBG(bool active)
	{
		UISprite sprite = goLeagueRank.GetComponent<UISprite>();

		if(active == true)
		{
			sprite.spriteName = "lgue_main_title_on";
		}
		else
		{	
			sprite.spriteName = "lgue_main_title";
		}
	}

	/// <summary>
	/// Moves the highlighted tab from one track entry to another; 0 on either side is skipped, so
	/// (0, 2) only highlights Track2 and (3, 0) only clears Track3.
	/// </summary>
	private void ChangeTrackBG(int currentActiveNo , int newActiveNo)
	{
		if(currentActiveNo > 0)
		{
			Transform trCurrentTrack = goTrackList.transform.Find("Track" + currentActiveNo);
	
			UISprite sprite = trCurrentTrack.Find("Background").GetComponent<UISprite>();
		
			sprite.spriteName = "lgue_main_tab";
		}

		if(newActiveNo > 0)
		{
	
			Transform trNewTrack = goTrackList.transform.Find("Track" + newActiveNo);

			UISprite sprite = trNewTrack.Find("Background").GetComponent<UISprite>();

			sprite.spriteName = "lgue_main_tab_on";
		}
	}

	/// <summary>
	/// Sets league race mode and leaves garage mode before loading the dual garage screen;
	/// LoadPanel turns touch back on.
	/// </summary>
	private IEnumerator StartButtonEffect()
	{
		MainMenuManager.EnableTouch(false);

		GameManager.raceMode = GameManager.RaceMode.RACE_LEAGUE;
		GameManager.isGarageMode = false;

		yield return StartCoroutine(LoadPanel("UIDualGarage", "DualGarage"));
	}

	private IEnumerator ChangeBackButton(GameObject goButton)
	{
		MainMenuManager.EnableTouch(false);

		yield return StartCoroutine(LoadPanel("UIMain", "Main"));
	}

	private void TweenPanelLeagueRank(bool forward)
	{
		// One TweenPosition on the panel is reused. It is disabled while from, to and duration are
		// set, then enabled. Forward slides the panel from 0 out to screenWidth; reverse brings it
		// back, and a one-shot finish callback reopens clicks.
		TweenPosition tpLeagueRank = NGUITools.AddMissingComponent<TweenPosition>(goPanelLeagueRank);
		tpLeagueRank.enabled = false;
		tpLeagueRank.from = new Vector3 (0f, 0f, 0f);
		tpLeagueRank.to = new Vector3 (screenWidth, 0f, 0f);
		tpLeagueRank.duration = 0.1f;

		tpLeagueRank.enabled = true;

		if(forward == true)
		{
			tpLeagueRank.PlayForward();

			UILabel labelLeagueRank = goPanelLeft.transform.Find("LeagueRank/Label").GetComponent<UILabel>();

			labelLeagueRank.color = colorLightGray;
		}
		else
		{
			EventDelegate.Add(tpLeagueRank.onFinished, OnTweenPalenLeagueRankFinish, true);
			tpLeagueRank.PlayReverse();

			UILabel labelLeagueRank = goPanelLeft.transform.Find("LeagueRank/Label").GetComponent<UILabel>();

			labelLeagueRank.color = new Color(1f, 1f, 1f);
		}
	}

	private void OnTweenPalenLeagueRankFinish()
	{
		enableClick = true;
	}

	private void TweenPanelTrackRank(bool forward)
	{
		// Does nothing while the panel object is inactive.
		if(goPanelTrackRank.activeSelf == false)
			return;

		TweenPosition tpTrackRank = NGUITools.AddMissingComponent<TweenPosition>(goPanelTrackRank);
		tpTrackRank.enabled = false;
		// Here forward moves the panel from screenWidth into view at 0, and only forward
		// completion reopens clicks.
		tpTrackRank.from = new Vector3 (screenWidth, 0f, 0f);
		tpTrackRank.to = new Vector3 (0f, 0f, 0f);
		tpTrackRank.duration = 0.1f;

		tpTrackRank.enabled = true;

		if(forward == true)
		{
			EventDelegate.Add(tpTrackRank.onFinished, OnTweenPanelTrackRankFinish, true);
			tpTrackRank.PlayForward();
		}
		else
		{
			tpTrackRank.PlayReverse();
		}
	}

	private void OnTweenPanelTrackRankFinish()
	{
		enableClick = true;
	}

	public void OnAmateurRewardClose()
	{
		StartCoroutine(CloseAmateurReward());
	}

	/// <summary>
	/// Clicks come back only after the panel closes; OnClick cleared them when it opened the reward
	/// view.
	/// </summary>
	private IEnumerator CloseAmateurReward()
	{
		yield return new WaitForSeconds(0.1f);

		goPanelAmateurReward.SetActive(false);

		enableClick = true;
	}

	private IEnumerator ShowReward()
	{
		yield return new WaitForSeconds(0.1f);

		GameObject goRewardList = goPanelAmateurReward.transform.Find("RewardList").gameObject;

		// The reward list is filled on the first opening only; later openings show it as already
		// filled.
		if(goRewardList.activeSelf == false)
		{
			string rankCRaceTime = string.Empty;
			
			// Each achieve tier fills the row named by its key with its trophy count and its time
			// limit, followed by the within label.
			foreach(KeyValuePair<short, tellalix.protocol.game_amateur_achieve_table_info> rewardPair in LeagueManager.instance.reward_table_info.GetAchieveTable())
			{
				UILabel labelItemCount = goRewardList.transform.Find(rewardPair.Key + "/ItemCount").GetComponent<UILabel>();
				UILabel labelRaceTime = goRewardList.transform.Find(rewardPair.Key + "/RaceTime").GetComponent<UILabel>();
				UILabel labelRaceTimeSuffix = goRewardList.transform.Find(rewardPair.Key + "/RaceTime/Label").GetComponent<UILabel>();
			
				
				foreach(KeyValuePair<short, int> item in rewardPair.Value.GetItemTable())
				{
					if(item.Key == (int)tellalix.protocol.ItemIndex.TROPHY)
					{
						labelItemCount.text = item.Value.ToString();
					}
				}

				rankCRaceTime = Common.Util.RaceTimeToString(rewardPair.Value.GetPropTable ((short)tellalix.protocol.PropertyIndex.RACE_TIME));
				
				labelRaceTime.text = rankCRaceTime;
				labelRaceTimeSuffix.text = Localization.Localize("LUI_AMA_WITHIN");
			}

			// Row 5, the no-reward tier, reuses the last time read in the loop, paired with the
			// exceed label.
			goRewardList.transform.Find("5/RaceTime").GetComponent<UILabel>().text = rankCRaceTime;
			goRewardList.transform.Find("5/RaceTime/Label").GetComponent<UILabel>().text = Localization.Localize("LUI_AMA_EXCEED");
			
			goRewardList.SetActive(true);
		}
		
		goPanelAmateurReward.SetActive(true);
	}

	/// <summary>
	/// Runs as a coroutine with the clicked object, and its name picks the action; nothing happens
	/// while enableClick is false.
	/// </summary>
	private IEnumerator OnClick(GameObject goButton)
	{
		string btnName = goButton.name;

		if(enableClick == false)
		{
			yield break;
		}

		string bundleName = string.Empty;
		string assetName = string.Empty;

		// GO leaves for the garage without clearing enableClick; StartButtonEffect turns touch off
		// instead.
		if(btnName == "GO")
		{
			StartCoroutine(StartButtonEffect());
			yield break;
		}
		else if(btnName.StartsWith("Reward"))
		{
			enableClick = false;
			StartCoroutine(ShowReward());
			yield break;
		}
		else if(btnName.StartsWith("LeagueRank"))
		{
			// Ignored when no track is selected. Otherwise, the track-rank panel slides out, and
			// after 0.3 seconds the league-rank panel slides back, with its finish callback
			// reopening clicks.
			if(LeagueManager.instance.selectTrackNo == 0)
			{
				yield break;
			}
			enableClick = false;

			ActiveLeagueRankBG(true);
			ActivateTrackInfo(0);
			
			ChangeTrackBG(LeagueManager.instance.selectTrackNo, 0);
			LeagueManager.instance.selectTrackNo = 0;
			
			TweenPanelTrackRank(false);
			
			yield return new WaitForSeconds(0.3f);
			
			TweenPanelLeagueRank(false);
			yield break;
		}
		else if(btnName.StartsWith("Track"))
		{
			enableClick = false;
			
			// A name starting with Track that is not Track1 to Track4 falls back to track 1.
			int selectTrackNo = 1;
			
			switch(btnName)
			{
			case "Track1":
				selectTrackNo = 1;
				break;
			case "Track2":
				selectTrackNo = 2;
				break;
			case "Track3":
				selectTrackNo = 3;
				break;
			case "Track4":
				selectTrackNo = 4;
				break;
			}
			
			// Clicking the track that is already selected only reopens clicks.
			if(LeagueManager.instance.selectTrackNo == selectTrackNo)
			{
				enableClick = true;
				yield break;
			}

			GameManager.raceMode = GameManager.RaceMode.RACE_LEAGUE;

			ActiveLeagueRankBG(false);
			
			ChangeTrackBG(LeagueManager.instance.selectTrackNo, selectTrackNo);
			
			// Coming from the league view, the league panel slides away first. Coming from another
			// track, the track panel slides out. In both cases ShowTrackRank runs for the new
			// track, and the panel slides in, reopening clicks when it finishes.
			if(LeagueManager.instance.selectTrackNo == 0 && selectTrackNo > 0)
			{
				TweenPanelLeagueRank(true);
				
				yield return StartCoroutine(ShowTrackRank(selectTrackNo));
				
				yield return new WaitForSeconds(0.1f);
				
				TweenPanelTrackRank(true);
			}
			else if(LeagueManager.instance.selectTrackNo > 0 && selectTrackNo > 0)
			{
				TweenPanelTrackRank(false);
				
				yield return StartCoroutine(ShowTrackRank(selectTrackNo));
				
				yield return new WaitForSeconds(0.1f);
				
				TweenPanelTrackRank(true);
			}
			
			// Updated last, because the branches above compare against the previous selection.
			LeagueManager.instance.selectTrackNo = selectTrackNo;
			yield break;
		}
		else if(btnName == "Back")
		{
			StartCoroutine(ChangeBackButton(goButton));
			enableClick = false;
			yield break;
		}
		
		yield return StartCoroutine(LoadPanel(bundleName, assetName));
	}
	
	/// <summary>
	/// Every screen change here except the world-rank overlay goes through this method. The
	/// back-key handler is removed before the next UI loads, and touch is turned back on.
	/// </summary>
	private IEnumerator LoadPanel(string bundleName, string assetName)
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		MainMenuManager.EnableTouch(true);
		yield return StartCoroutine (LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasLeague, null, true));
	}

	/// <summary>
	/// Unlike LoadPanel, this keeps BackEvent subscribed, and BackEvent returns early while
	/// isShowWroldRank is set. The loaded object's UILeagueWorldRank receives this instance.
	/// </summary>
	private IEnumerator LoadWorldRank(string bundleName, string assetName)
	{
		MainMenuManager.EnableTouch(true);
		yield return StartCoroutine (LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject , atlasLeague, null, false, (GameObject newGo) =>
                                                        {
               								newGo.GetComponent<UILeagueWorldRank>().uiLeagueAmateur = this;
               							} ));
	}
}
