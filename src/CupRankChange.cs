using UnityEngine;
using System;
using System.Collections;
using tellalix.protocol;

/// <summary>
/// Shown after a cup race that set the player's best time: the player's rank in the class before
/// the race and now, with the new and the previous best time. The rank animation plays when the
/// rank has changed; OK leaves the result.
/// </summary>
public class CupRankChange : MonoBehaviour
{
	public UILabel labelRankBeforeValue;
	public UILabel labelRankAfterValue;
	public UILabel labelRecordAfterValue;
	public UILabel labelRecordBeforeValue;
	public UISprite spriteButtonOkPressed;
	public RankChangeAnimationHandler rankChangeAnimation;

	private bool m_clickEnable = false;

	// =============================================
	// The rank before the race is the player's row in the table the race started with.
	public void ShowResult(player_cup_class_rank_table_info rankTable, int changeRankCondition, int recentRaceTime, int lastRaceTime)
	{
		ShowRank(FindRank(RaceManager.instance.raceData.cupRaceRankTable), FindRank(rankTable), recentRaceTime, lastRaceTime);
	}

	public void ShowExpertResult(player_expert_cup_class_rank_table_info rankTable, int changeRankCondition, int recentRaceTime, int lastRaceTime)
	{
		ShowRank(FindRank(RaceManager.instance.raceData.expertCupRaceRankTable), FindRank(rankTable), recentRaceTime, lastRaceTime);
	}

	// 0 when the player has no row in the table.
	int FindRank(player_cup_class_rank_table_info rankTable)
	{
		foreach (var item in rankTable.GetRankTable())
		{
			uint high = (uint)item.Value.GetPropTable(player_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_HIGH);
			uint low = (uint)item.Value.GetPropTable(player_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_LOW);
			if (((Int64)high << 32 | low) == AuthConnector.playerID)
				return item.Key;
		}
		return 0;
	}

	int FindRank(player_expert_cup_class_rank_table_info rankTable)
	{
		foreach (var item in rankTable.GetRankTable())
		{
			uint high = (uint)item.Value.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_HIGH);
			uint low = (uint)item.Value.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_LOW);
			if (((Int64)high << 32 | low) == AuthConnector.playerID)
				return item.Key;
		}
		return 0;
	}

	void ShowRank(int oldRank, int newRank, int recentRaceTime, int lastRaceTime)
	{
		labelRankBeforeValue.text = (oldRank > 0) ? oldRank.ToString() : "-";
		labelRankAfterValue.text = (newRank > 0) ? newRank.ToString() : "-";
		labelRecordAfterValue.text = Common.Util.RaceTimeToString(recentRaceTime);
		labelRecordBeforeValue.text = Common.Util.RaceTimeToString(lastRaceTime);

		if (newRank != oldRank)
		{
			rankChangeAnimation.Play();
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.RANK_PANEL);
		}

		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
		m_clickEnable = true;
	}

	// =============================================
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

		rankChangeAnimation.Stop();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
		TransitionManager.instance.TransitionRaceToMain();
	}
}
