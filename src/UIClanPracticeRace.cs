using UnityEngine;
using tellalix;
using tellalix.protocol;

/// <summary>
/// The clan's record races (UIClan/PracticeRace, from the clan home and again after a record
/// race): the clan match's record entries, a row each with its race's track, the clan's best time
/// on it and who holds it. A row's button chooses its race and opens the race's garage.
/// </summary>
public class UIClanPracticeRace : UIClanRace
{
	public UIGrid gridRecord;

	protected override bool BackFromRace()
	{
		bool back = GameManager.isPlayClanMatchRecord;
		GameManager.isPlayClanMatchRecord = false;
		return back;
	}

	protected override void ShowEntries()
	{
		clan_match_record_info[] records = match.GetRecordList().GetRecordList();
		for (int i = 0; i < records.Length; i++)
		{
			Transform row = AddEntry(gridRecord, i, records[i].GetPropTable(prop.uniq_no), records[i].GetTextTable(prop.nickname));
			int time = records[i].GetPropTable(prop.race_time);
			row.Find("Time").GetComponent<UILabel>().text = time > 0 ? Common.Util.RaceTimeToString(time) : "-";
		}
	}

	protected override void SelectEntry(Transform list, int index)
	{
		int uniqNo = match.GetRecordList().GetRecordList(index).GetPropTable(prop.uniq_no);
		clanMgr.SelectMatchRace(GameManager.RaceMode.RACE_CLAN_MATCH_RECORD, uniqNo, Race(uniqNo));
	}
}
