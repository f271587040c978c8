using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using tellalix.protocol;

public partial class CupClassScrollItemManager : MonoBehaviour {

	/// <summary>
	/// Puts a challenge class's values on the entry's trigger before the entry shows them.
	/// </summary>
	void SetClassValues(int classNo, game_cup_class_info classInfo)
	{
		foreach (KeyValuePair<short, game_cup_info> cup in classInfo.GetCupTable())
		{
			SetClassValues(classNo, cup.Key, cup.Value.GetPropTable(), classInfo.GetPropTable((short)198), (int)RewardSummaryInfo.ItemType.COIN);
		}
	}

	/// <summary>
	/// Puts an expert class's values on the entry's trigger (its cup costs trophies).
	/// </summary>
	void SetClassValues(int classNo, game_expert_cup_class_info classInfo)
	{
		foreach (KeyValuePair<short, game_expert_cup_info> cup in classInfo.GetExpertCupTable())
		{
			SetClassValues(classNo, cup.Key, cup.Value.GetPropTable(), classInfo.GetPropTable((short)198), (int)RewardSummaryInfo.ItemType.CUP_POINT);
		}
	}

	/// <summary>
	/// The class's cup (a class runs one): its number, what joining it costs, the car grade and
	/// player level it needs, its chances (all of them left once joined), close time and retry price,
	/// and the class's prize type.
	/// </summary>
	void SetClassValues(int classNo, short cupNo, Dictionary<short, int> cup, int prizeType, int costType)
	{
		m_trigger.classNum = classNo;
		m_trigger.cupNum = cupNo;
		m_trigger.classCost = cup.GetValueOrDefault(tellalix.prop.cup_cost);
		m_trigger.classCostType = costType;
		m_trigger.classRewardType = prizeType;
		m_trigger.classChance = cup.GetValueOrDefault(tellalix.prop.chance);
		m_trigger.remainChance = m_trigger.classChance;	// a join gives them all; the summary tells a joined entry's
		m_trigger.classCloseTime = cup.GetValueOrDefault(tellalix.prop.close_time);
		m_trigger.limitCarGrade = cup.GetValueOrDefault(tellalix.prop.car_grade_limit);
		m_trigger.joinLimitLevel = cup.GetValueOrDefault(tellalix.prop.level_limit);
		m_trigger.retryItemType = cup.GetValueOrDefault(tellalix.prop.retry_item_no);
		m_trigger.retryItemCnt = cup.GetValueOrDefault(tellalix.prop.retry_item_count);
	}

	/// <summary>
	/// A challenge entry's state from the player's cup rank summary.
	/// </summary>
	void ShowClassState(int classNo)
	{
		player_cup_rank_table_info rankTable;
		bool joined = CupManager.instance.CupRankSummaryTable.GetRankSummaryTable((short)classNo, out rankTable) && HasPlayerRow(rankTable.GetRankTable().Values.Select(row => row.GetPropTable()));
		ShowClassState(joined, () => SetJoinedInfo(classNo, m_trigger.cupNum, rankTable));
	}

	/// <summary>
	/// An expert entry's state from the player's expert cup rank summary.
	/// </summary>
	void ShowExpertClassState(int classNo)
	{
		player_expert_cup_rank_table_info rankTable;
		bool joined = ExpertCupManager.instance.CupRankSummaryTable.GetRankSummaryTable((short)classNo, out rankTable) && HasPlayerRow(rankTable.GetRankTable().Values.Select(row => row.GetPropTable()));
		ShowClassState(joined, () => SetExpertJoinedInfo(classNo, m_trigger.cupNum, rankTable));
	}

	/// <summary>
	/// True when the player has a row in the entry's cup (the summary lists the cups joined).
	/// </summary>
	bool HasPlayerRow(IEnumerable<Dictionary<short, int>> rows)
	{
		foreach (Dictionary<short, int> row in rows)
		{
			long playerNo = (long)(uint)row.GetValueOrDefault(tellalix.prop.player_no_high) << 32 | (uint)row.GetValueOrDefault(tellalix.prop.player_no_low);
			if (playerNo == AuthConnector.playerID && row.GetValueOrDefault(tellalix.prop.cup_no) == m_trigger.cupNum)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Joined (the player's chances and rank), locked below the cup's level, else open to join;
	/// then the entry shows, its tap reaches the cup screen three parents up, and the list hears
	/// that it is ready.
	/// </summary>
	void ShowClassState(bool joined, System.Action showJoined)
	{
		if (joined)
		{
			m_trigger.state = CupClassScrollItemTrigger.classState.JOINED;
			SetJoinedState();
			showJoined();
		}
		else if (PlayerDataManager.instance.GetPlayerLevel() < m_trigger.joinLimitLevel)
		{
			m_trigger.state = CupClassScrollItemTrigger.classState.LOCKED;
			m_goLocked.SetActive(true);
		}
		else
		{
			m_trigger.state = CupClassScrollItemTrigger.classState.NOT_JOINED;
			m_goLocked.SetActive(false);
		}

		this.gameObject.SetActive(true);

		UIButtonMessage message = this.gameObject.GetComponent<UIButtonMessage>();
		message.target = this.transform.parent.parent.parent.gameObject;
		message.functionName = m_trigger.state == CupClassScrollItemTrigger.classState.LOCKED ? "OnLockedClassClicked" : "OnClassSelected";

		if (onItemReady != null)
		{
			onItemReady();
		}

		onItemReady = null;
	}
}
