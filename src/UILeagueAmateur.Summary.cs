using UnityEngine;
using tellalix.protocol;
using System.Collections;
using System.Collections.Generic;

public partial class UILeagueAmateur : MonoBehaviour
{
	/// <summary>
	/// Builds the screen from the summary LeagueManager holds: the tracks with the player's rank on
	/// each, the record on the first two tracks and its reward, the players on the ranking rows and
	/// the player's standing. Only then does the previous menu go.
	/// </summary>
	IEnumerator OnSetLeagueSummary()
	{
		yield return StartCoroutine(InitTrack());
		ShowLeagueRaceRank();
		InitRecord();

		foreach (KeyValuePair<short, player_league_rank_info> rankInfo in LeagueManager.instance.league_rank_table.GetLeagueRankTable())
		{
			// The rows are the reward rows InitLeagueRewardInfo made, named by rank.
			Transform trRank = goLeagueRankList.transform.Find(rankInfo.Key.ToString());
			if (trRank == null)
			{
				continue;
			}

			uint high = (uint)rankInfo.Value.GetPropTable((short)PropertyIndex.PLAYER_NO_HIGH);
			uint low = (uint)rankInfo.Value.GetPropTable((short)PropertyIndex.PLAYER_NO_LOW);
			long playerNo = ((long)high << 32) | (long)low;

			trRank.GetComponent<UserDetailInfoScrollItemTrigger>().playerNo = playerNo;
			trRank.Find("Name").GetComponent<UILabel>().text = rankInfo.Value.GetTextTable((short)PropertyIndex.PLAYER_SNS_NAME);
			trRank.Find("Point").GetComponent<UILabel>().text = rankInfo.Value.GetPropTable((short)PropertyIndex.LEAGUE_POINT).ToString();
			trRank.Find("prefab_lgue_main_list/92_select").gameObject.SetActive(playerNo == AuthConnector.playerID);
			trRank.Find("prefab_lgue_main_list/92_dim").gameObject.SetActive(playerNo != AuthConnector.playerID);

			UITexture texFlag = trRank.Find("Flag").GetComponent<UITexture>();
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", rankInfo.Value.GetTextTable((short)PropertyIndex.PLAYER_COUNTRY), (Texture2D texture) =>
			{
				texFlag.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				texFlag.mainTexture = texture;
				texFlag.gameObject.SetActive(true);
			}));
		}

		// The player's standing: rank and points, and the time left in the league.
		Transform trMyRank = goPanelLeft.transform.Find("MyRank");
		trMyRank.Find("Rank").GetComponent<UISprite>().spriteName = "lgue_letset_" + LeagueManager.instance.leagueRank;
		trMyRank.Find("Point").GetComponent<UILabel>().text = LeagueManager.instance.leaguePoint.ToString();
		goPanelTop.transform.Find("Texture/RemainTime/Hour").GetComponent<UILabel>().text = LeagueManager.instance.RemainHour;
		goPanelTop.transform.Find("Texture/RemainTime/Min").GetComponent<UILabel>().text = LeagueManager.instance.RemainMinute;

		LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);
		isShowLoadingScreen = false;
	}

	/// <summary>
	/// Fills the track ranking panel for race trackNo (1 to 4): each player's rank, name and best
	/// time on the track with the car raced, and the player's world rank there. The panel is made
	/// active so that it can slide in.
	/// </summary>
	IEnumerator ShowTrackRank(int trackNo)
	{
		ActivateTrackInfo(trackNo);

		foreach (Transform tr in goTrackRankList.transform)
		{
			NGUITools.Destroy(tr.gameObject);
		}

		// The world rank screen opened from here shows this track.
		int trackUniqNo = LeagueManager.instance.leagueRaceInfo[(short)trackNo].GetTrackInfo().GetPropTable(League.GAME_LEAGUE_RACE_TRACK_INFO_RACE_NO_ATTR_GROW__EQUAL_INDEX);
		LeagueManager.instance.selectTrackUniqNo = trackUniqNo;
		ShowWorldRank(trackUniqNo);

		goPanelTrackRank.SetActive(true);

		// Keyed by race number, as ShowLeagueRaceRank reads it.
		player_league_race_rank_table_info rankTable;
		if (!LeagueManager.instance.all_race_rank_table.GetAllRaceRankTable((short)trackNo, out rankTable))
		{
			yield break;
		}

		foreach (KeyValuePair<short, player_league_race_rank_info> rankInfo in rankTable.GetLeagueRaceRankTable())
		{
			int rank = rankInfo.Key;
			// trackRankPos has rows for ranks 1 to 6 only.
			if (!trackRankPos.ContainsKey(rank))
			{
				continue;
			}

			GameObject goRank = NGUITools.AddChild(goTrackRankList, prefTrackRank);
			goRank.name = rank.ToString();
			goRank.transform.localPosition = trackRankPos[rank];

			uint high = (uint)rankInfo.Value.GetPropTable((short)PropertyIndex.PLAYER_NO_HIGH);
			uint low = (uint)rankInfo.Value.GetPropTable((short)PropertyIndex.PLAYER_NO_LOW);
			long playerNo = ((long)high << 32) | (long)low;
			int recordTime = rankInfo.Value.GetPropTable((short)PropertyIndex.RACE_TIME);

			goRank.GetComponent<UserDetailInfoScrollItemTrigger>().playerNo = playerNo;
			goRank.transform.Find("Rank").GetComponent<UISprite>().spriteName = "lgue_letset_" + rank;
			goRank.transform.Find("Name").GetComponent<UILabel>().text = rankInfo.Value.GetTextTable((short)PropertyIndex.PLAYER_SNS_NAME);
			goRank.transform.Find("RaceTime").GetComponent<UILabel>().text = Common.Util.IsEmptyRaceTime(recordTime) ? "-" : Common.Util.RaceTimeToString(recordTime);
			goRank.transform.Find("Select").gameObject.SetActive(playerNo == AuthConnector.playerID);

			// A tap on the car shows its details through OnCarIconClick; a player without a car
			// on this track shows none.
			int carNo = rankInfo.Value.GetPropTable(tellalix.prop.car_no);
			GameObject goCar = goRank.transform.Find("Car").gameObject;
			goCar.SetActive(carNo > 0);
			if (carNo > 0)
			{
				CarDetailInfoScrollItemTrigger carTrigger = goCar.GetComponent<CarDetailInfoScrollItemTrigger>();
				carTrigger.carNo = (short)carNo;
				carTrigger.carLv = (short)rankInfo.Value.GetPropTable(tellalix.prop.car_lv);
				UIButtonMessage message = NGUITools.AddMissingComponent<UIButtonMessage>(goCar);
				message.target = gameObject;
				message.functionName = "OnCarIconClick";

				UITexture texCar = goCar.GetComponent<UITexture>();
				yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + carNo.ToString(), (Texture2D texture) =>
				{
					texCar.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					texCar.mainTexture = texture;
				}));
			}
		}
	}
}
