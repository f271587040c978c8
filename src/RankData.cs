using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

using tellalix.protocol;

/// <summary>
/// The player's local records: last seen ranks and points (to show what changed since), screen
/// flags (tooltips, new badges, stamps), the best practice race with its ghost, and network error
/// counts. Everything lives in text files under persistentDataPath/RankData, so a later start
/// sees it; the rank tables are written by their Serialize calls, the rest at once.
/// </summary>
public class RankData : MonoBehaviour
{
	public static class ToolTipShow
	{
		public enum TIP
		{
			GASOLINE_CHARGE,
			CUP,
			CLAN_HELP,
			CLAN_MISSION_01,
		}
	}

	private static RankData m_instance = null;

	private Table values;
	private Table practice;
	private Table cupClassRank;
	private Table cupClassRankInTrack;
	private Table expertCupClassRank;
	private Table expertCupClassRankInTrack;
	private Table leagueRankForMain;
	private Table amateurLeagueRankForMain;
	private Dictionary<short, player_crew_info> oldPlayerAllCrewInfo;

	public static RankData instance
	{
		get { return m_instance; }
	}

	private static string Folder
	{
		get { return Path.Combine(Application.persistentDataPath, "RankData"); }
	}

	void Awake()
	{
		if (m_instance == null)
		{
			m_instance = this;
			DontDestroyOnLoad(gameObject);
			Load();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void Load()
	{
		values = new Table("Values");
		practice = new Table("Practice");
		cupClassRank = new Table("CupClassRank");
		cupClassRankInTrack = new Table("CupClassRankInTrack");
		expertCupClassRank = new Table("ExpertCupClassRank");
		expertCupClassRankInTrack = new Table("ExpertCupClassRankInTrack");
		leagueRankForMain = new Table("LeagueRankForMain");
		amateurLeagueRankForMain = new Table("AmateurLeagueRankForMain");
	}

	/// <summary>
	/// Deletes every record (account deletion); the running instance starts over empty.
	/// </summary>
	public static void DeleteAllFiles()
	{
		if (Directory.Exists(Folder))
			Directory.Delete(Folder, true);
		if (m_instance != null)
			m_instance.Load();
	}

	private void SetValue(string key, params int[] row)
	{
		values.Set(key, row);
		values.Save();
	}

	private void RemoveValues(Func<string, bool> match)
	{
		values.RemoveWhere(match);
		values.Save();
	}

	#region Network errors
	public void CountNetworkError(int code, string url, string error)
	{
		string key = "NetworkError." + code;
		SetValue(key, values.Get(key, 0) + 1);
		Debug.LogWarning("network error " + code + " (" + values.Get(key, 0) + " so far) " + url + " " + error);
	}

	public void ClearNetworkError()
	{
		RemoveValues(key => key.StartsWith("NetworkError."));
	}
	#endregion

	#region Cup ranks
	// Each call stores the rank and race time now shown and hands back the ones stored by the
	// call before, so the screen can show the change. The class list and the in-track detail
	// list keep separate records.
	public void CupClassRankData(int cupNo, int classNo, long userNo, int rank, int raceTime, out int prevRank, out int prevRaceTime)
	{
		cupClassRank.Swap(CupKey(cupNo, classNo, userNo), out prevRank, out prevRaceTime, rank, raceTime);
	}

	public void CupClassRankDataInTrack(int cupNo, int classNo, long userNo, int rank, int raceTime, out int prevRank, out int prevRaceTime)
	{
		cupClassRankInTrack.Swap(CupKey(cupNo, classNo, userNo), out prevRank, out prevRaceTime, rank, raceTime);
	}

	public void ExpertCupClassRankData(int cupNo, int classNo, long userNo, int rank, int raceTime, out int prevRank, out int prevRaceTime)
	{
		expertCupClassRank.Swap(CupKey(cupNo, classNo, userNo), out prevRank, out prevRaceTime, rank, raceTime);
	}

	public void ExpertCupClassRankDataInTrack(int cupNo, int classNo, long userNo, int rank, int raceTime, out int prevRank, out int prevRaceTime)
	{
		expertCupClassRankInTrack.Swap(CupKey(cupNo, classNo, userNo), out prevRank, out prevRaceTime, rank, raceTime);
	}

	private static string CupKey(int cupNo, int classNo, long userNo)
	{
		return cupNo + "." + classNo + "." + userNo;
	}

	public void SerializeCupClassRank()
	{
		cupClassRank.Save();
		cupClassRankInTrack.Save();
	}

	public void SerializeExpertCupClassRank()
	{
		expertCupClassRank.Save();
		expertCupClassRankInTrack.Save();
	}

	public int CupOldPointLv()
	{
		return values.Get("CupPointOld", 0);
	}

	public int CupOldPoint()
	{
		return values.Get("CupPointOld", 1);
	}

	public void SetCupPointOldData(int pointLv, int point)
	{
		SetValue("CupPointOld", pointLv, point);
	}

	/// <summary>
	/// True when the class has a cup other than the one the player last saw there.
	/// </summary>
	public bool IsCupButtonNew(short classNo, int cupNo)
	{
		string key = "RecentCup." + classNo;
		return !values.Has(key) || values.Get(key, 0) != cupNo;
	}

	public void SetRecentCupNo(int classNo, int cupNo)
	{
		SetValue("RecentCup." + classNo, cupNo);
	}

	/// <summary>
	/// Whether the "basic cup T1 closed" notice was shown before; the first call counts as showing it.
	/// </summary>
	public bool IsT1ClosedPopupShown()
	{
		if (values.Has("T1ClosedPopup"))
			return true;
		SetValue("T1ClosedPopup", 1);
		return false;
	}
	#endregion

	#region League
	public bool IsShowLeagueClass(int leagueNo)
	{
		return values.Has("RecentLeague") && values.Get("RecentLeague", 0) == leagueNo;
	}

	public bool IsLeagueButtonNew(int leagueNo)
	{
		return !IsShowLeagueClass(leagueNo);
	}

	public void SetRecentLeagueNo(int leagueNo)
	{
		SetValue("RecentLeague", leagueNo);
	}

	/// <summary>
	/// The league screen stamps the number of days left when it is entered; the main screen shows
	/// a reward badge until the stamp of the current day count is there.
	/// </summary>
	public void SetEnterStamp(int stamp)
	{
		SetValue("EnterStamp", stamp);
	}

	public bool GetEnterStamp(int stamp)
	{
		return values.Has("EnterStamp") && values.Get("EnterStamp", 0) == stamp;
	}

	public void ResetEnterStamp()
	{
		RemoveValues(key => key == "EnterStamp");
	}

	public bool IsPointChangedForMain(int divisionNo, int classNo, long ownerNo, int point)
	{
		string key = divisionNo + "." + classNo + "." + ownerNo;
		return !leagueRankForMain.Has(key) || leagueRankForMain.Get(key, 1) != point;
	}

	public void LeagueRankForMain(int divisionNo, int classNo, long ownerNo, int rank, int point, out int prevRank, out int prevPoint)
	{
		leagueRankForMain.Swap(divisionNo + "." + classNo + "." + ownerNo, out prevRank, out prevPoint, rank, point);
	}

	public void SerializeLeagueRankForMain()
	{
		leagueRankForMain.Save();
	}

	public void AmateurLeagueRankForMain(long ownerNo, int point, out int prevPoint)
	{
		prevPoint = amateurLeagueRankForMain.Get(ownerNo.ToString(), 0);
		amateurLeagueRankForMain.Set(ownerNo.ToString(), point);
	}

	public void SerializeAmateurLeagueRankForMain()
	{
		amateurLeagueRankForMain.Save();
	}
	#endregion

	#region Review prompt, tooltips
	public void GetIsEvaluatedValue(out bool isEvaluated, out bool isCanceled)
	{
		isEvaluated = values.Get("Evaluated", 0) != 0;
		isCanceled = values.Get("Evaluated", 1) != 0;
	}

	public void SetIsEvaluatedValue(bool isEvaluated, bool isCanceled)
	{
		SetValue("Evaluated", isEvaluated ? 1 : 0, isCanceled ? 1 : 0);
	}

	public bool IsToolTipShow(ToolTipShow.TIP tip)
	{
		return values.Has("ToolTip." + tip);
	}

	public void SetToolTipShow(ToolTipShow.TIP tip)
	{
		SetValue("ToolTip." + tip, 1);
	}
	#endregion

	#region Tracks
	/// <summary>
	/// Every track of the table starts as "new" (not raced yet, locked in practice) until
	/// SetMissionIsNewTrackTable clears it; tracks gone from the table are forgotten.
	/// </summary>
	public void UpdateMissionIsNewTrackTable(Dictionary<short, game_track_info> trackTable)
	{
		values.RemoveWhere(key => key.StartsWith("NewTrack.") && !trackTable.ContainsKey(short.Parse(key.Substring(9))));
		foreach (short trackNo in trackTable.Keys)
		{
			if (!values.Has("NewTrack." + trackNo))
				values.Set("NewTrack." + trackNo, 1);
		}
		values.Save();
	}

	public void SetMissionIsNewTrackTable(int trackNo)
	{
		SetValue("NewTrack." + trackNo, 0);
	}

	public bool GetMissionIsNewTrackTable(int trackNo)
	{
		return !values.Has("NewTrack." + trackNo) || values.Get("NewTrack." + trackNo, 0) != 0;
	}
	#endregion

	#region Practice
	/// <summary>
	/// The best practice record of a track key: its time twice (the record screens read the first,
	/// the garage gives the second to the ghost as its clear time), the car and the crew level.
	/// All zero when there is none.
	/// </summary>
	public void LoadRaceData(string key, out int raceTime, out int clearTime, out int carNo, out int crewLv)
	{
		raceTime = clearTime = practice.Get(key, 0);
		carNo = practice.Get(key, 1);
		crewLv = practice.Get(key, 2);
	}

	/// <summary>
	/// Keeps the record and its ghost (the recorded race as given, already compressed). The car
	/// level is not kept: nothing reads it back.
	/// </summary>
	public void SavePracticeData(string key, byte[] ghost, int raceTime, int carNo, int carLv, int crewLv)
	{
		practice.Set(key, raceTime, carNo, crewLv);
		practice.Save();
		File.WriteAllBytes(GhostPath(key), ghost);
	}

	public byte[] LoadGhostData(string key)
	{
		return File.Exists(GhostPath(key)) ? File.ReadAllBytes(GhostPath(key)) : null;
	}

	private static string GhostPath(string key)
	{
		return Path.Combine(Folder, "Ghost_" + key + ".bin");
	}
	#endregion

	#region Crew, clan
	public void SetOldPlayerALLCrewInfo(Dictionary<short, player_crew_info> crewTable)
	{
		oldPlayerAllCrewInfo = crewTable;
	}

	public void SetRecentClanMissionNo(int missionNo)
	{
		SetValue("RecentClanMission", missionNo);
	}

	/// <summary>
	/// When the clan member list was last visited (sent with the event polling while above 0).
	/// </summary>
	public int ClanMemberLastVisitedTime
	{
		get { return values.Get("ClanMemberLastVisitedTime", 0); }
	}

	/// <summary>
	/// Forgets what belonged to the previous clan.
	/// </summary>
	public void ResetClanData()
	{
		RemoveValues(key => key == "RecentClanMission" || key == "ClanMemberLastVisitedTime");
	}
	#endregion

	/// <summary>
	/// Rows of ints by key, kept in one text file (a "key TAB int TAB int ..." line per row).
	/// </summary>
	private class Table
	{
		private readonly string path;
		private readonly Dictionary<string, int[]> rows = new Dictionary<string, int[]>();

		public Table(string name)
		{
			path = Path.Combine(Folder, name + ".txt");
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] cols = line.Split('\t');
				rows[cols[0]] = cols.Skip(1).Select(int.Parse).ToArray();
			}
		}

		public bool Has(string key)
		{
			return rows.ContainsKey(key);
		}

		public int Get(string key, int column)
		{
			int[] row;
			return rows.TryGetValue(key, out row) && column < row.Length ? row[column] : 0;
		}

		public void Set(string key, params int[] row)
		{
			rows[key] = row;
		}

		/// <summary>
		/// Stores a pair and hands back the pair stored before (zeros when none).
		/// </summary>
		public void Swap(string key, out int prevFirst, out int prevSecond, int first, int second)
		{
			prevFirst = Get(key, 0);
			prevSecond = Get(key, 1);
			rows[key] = new int[] { first, second };
		}

		public void RemoveWhere(Func<string, bool> match)
		{
			foreach (string key in rows.Keys.Where(match).ToList())
				rows.Remove(key);
		}

		public void Save()
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllLines(path, rows.Select(row => row.Key + "\t" + string.Join("\t", row.Value)));
		}
	}
}
