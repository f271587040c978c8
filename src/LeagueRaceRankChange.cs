using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

/// <summary>
/// Shown after a league race that set the player's best time on the track. First the player's rank
/// on this track before the race and now, with the new and the previous best time; OK then shows
/// the league standing after the race (the LeagueRankChange panel beside this one), and OK again
/// leaves the result.
/// </summary>
public class LeagueRaceRankChange : MonoBehaviour
{
	public UILabel labelRankBeforeValue;
	public UILabel labelRankAfterValue;
	public UILabel labelRecordAfterValue;
	public UILabel labelRecordBeforeValue;
	public UISprite spriteButtonOkPressed;
	public RankChangeAnimationHandler rankChangeAnimation;

	private tellalix.protocol.player_league_rank_table_info m_rank_table;
	private bool m_clickEnable = false;
	private bool m_isLeagueRankShown = false;

	/// <summary>
	/// The track rank before the race is the player's row in the table the race started with.
	/// </summary>
	public void ShowResult(
		tellalix.protocol.player_league_race_rank_table_info race_rank_table,
		tellalix.protocol.player_league_rank_table_info rank_table,
		int change_rank_condition,
		int recent_race_time,
		int last_race_time)
	{
		m_rank_table = rank_table;

		int oldRank = FindRank(RaceManager.instance.raceData.leagueRaceRankTable);
		int newRank = FindRank(race_rank_table);

		labelRankBeforeValue.text = (oldRank > 0) ? oldRank.ToString() : "-";
		labelRankAfterValue.text = (newRank > 0) ? newRank.ToString() : "-";
		labelRecordAfterValue.text = Common.Util.RaceTimeToString(recent_race_time);
		labelRecordBeforeValue.text = Common.Util.RaceTimeToString(last_race_time);

		if (newRank != oldRank)
		{
			rankChangeAnimation.Play();
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.RANK_PANEL);
		}

		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
		m_clickEnable = true;
	}

	// 0 when the player has no row in the table.
	int FindRank(tellalix.protocol.player_league_race_rank_table_info table)
	{
		foreach (KeyValuePair<short, player_league_race_rank_info> item in table.GetLeagueRaceRankTable())
		{
			uint high = (uint)item.Value.GetPropTable((short)GamePropType.PLAYER_NO_HIGH);
			uint low = (uint)item.Value.GetPropTable((short)GamePropType.PLAYER_NO);
			if (((long)high << 32 | low) == AuthConnector.playerID)
				return item.Key;
		}
		return 0;
	}

	/// <summary>
	/// Fills the standing panel row by row (RankList/rank: Name, Point, the player's row selected)
	/// and the player's class rating, and routes its OK button back here.
	/// </summary>
	void ShowLeagueRank()
	{
		Transform trLeagueRank = transform.parent.Find("LeagueRankChange(Clone)");

		foreach (KeyValuePair<short, player_league_rank_info> rankInfo in m_rank_table.GetLeagueRankTable())
		{
			Transform trRank = trLeagueRank.Find("RankList/" + rankInfo.Key);
			if (trRank == null)
			{
				continue;
			}
			uint high = (uint)rankInfo.Value.GetPropTable((short)GamePropType.PLAYER_NO_HIGH);
			uint low = (uint)rankInfo.Value.GetPropTable((short)GamePropType.PLAYER_NO);

			trRank.Find("Name").GetComponent<UILabel>().text = rankInfo.Value.GetTextTable((short)GameTextType.NICKNAME);
			trRank.Find("Point").GetComponent<UILabel>().text = rankInfo.Value.GetPropTable((short)GamePropType.POINT).ToString();
			trRank.Find("Select").gameObject.SetActive(((long)high << 32 | low) == AuthConnector.playerID);
		}
		trLeagueRank.Find("ClassRating").GetComponent<UILabel>().text = LeagueManager.instance.classRatingString;

		UIButtonMessage btnMsg = NGUITools.AddMissingComponent<UIButtonMessage>(trLeagueRank.Find("OK").gameObject);
		btnMsg.target = gameObject;
		btnMsg.functionName = "OnOKButtonClicked";

		trLeagueRank.gameObject.SetActive(true);
	}

	void OnBackKey()
	{
		OnOKButtonClicked();
	}

	public void OnOKButtonClicked()
	{
		if (!m_clickEnable) return;
		m_clickEnable = false;

		StartCoroutine(OkButtonEffect());
	}

	IEnumerator OkButtonEffect()
	{
		spriteButtonOkPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		spriteButtonOkPressed.gameObject.SetActive(false);

		if (!m_isLeagueRankShown)
		{
			m_isLeagueRankShown = true;
			rankChangeAnimation.Stop();
			ShowLeagueRank();
			m_clickEnable = true;
			yield break;
		}

		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
		TransitionManager.instance.TransitionRaceToMain();
	}
}
