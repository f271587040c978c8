using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Party
{
	/// <summary>
	/// Which tracked "first time" activities this player has done, kept in a file under
	/// persistentDataPath (one activity name a line) so each is reported once.
	/// </summary>
	public class PartytrackData
	{
		/// <summary>
		/// Names, not numbers, are stored in the file. Reordering members is harmless, but renaming
		/// one makes its saved lines stop parsing, so it counts as not played again.
		/// </summary>
		public enum Activity
		{
			FIRST_CYLARIX_LOGIN_START,
			FIRST_CYLARIX_LOGIN_END,
			FIRST_CDN_DOWNLOAD_START,
			FIRST_CDN_DOWNLOAD_END,
			FIRST_GAMEDATA_DOWNLOAD_START,
			FIRST_GAMEDATA_DOWNLOAD_END,
			FIRST_INPUT_NICKNAME,
			FIRST_INPUT_NICKNAME_COMPLETE,
			FIRST_TUTORIAL_START,
			FIRST_TUTORIAL_STAGE_A_READY,
			FIRST_TUTORIAL_STAGE_A_START,
			FIRST_TUTORIAL_STAGE_A_START_RACE,
			FIRST_TUTORIAL_STAGE_A_PUSH_TOUCH,
			FIRST_TUTORIAL_STAGE_A_PUSH_HANDLE,
			FIRST_TUTORIAL_STAGE_A_PUSH_COMMENT,
			FIRST_TUTORIAL_A_COMPLETE,
			FIRST_TUTORIAL_STAGE_B_START,
			FIRST_TUTORIAL_STAGE_B_START_RACE,
			FIRST_TUTORIAL_B_COMPLETE,
			FIRST_GARAGE_ENTER,
			FIRST_CAR_TUNE,
			FIRST_CAR_COMPOUND,
			FIRST_CAR_LIMIT_BREAK,
			FIRST_CAR_SPLIT,
			FIRST_CARD_PURCHASE,
			FIRST_COUPON_BUY,
			FIRST_PREMIUM_COUPON_BUY,
			FIRST_CHOROQ_COUPON_BUY,
			FIRST_ZENTEMEX_COUPON_BUY,
			FIRST_MISSION_ENTER,
			MISSION_NO1_START,
			FIRST_SPECIAL_MISSION_ENTER,
			FIRST_SPECIAL_MISSION_D1_START,
			FIRST_SPECIAL_MISSION_D2_START,
			FIRST_SPECIAL_MISSION_D3_START,
			FIRST_SPECIAL_MISSION_D4_START,
			FIRST_SPECIAL_MISSION_D5_START,
			FIRST_SPECIAL_MISSION_D6_START,
			FIRST_LEAGUE_MAIN_ENTER,
			FIRST_LEAGUE_ENTER,
			FIRST_CUP_ENTER,
			FIRST_CUP_JOIN,
			FIRST_CLAN_ENTER,
			FIRST_CLAN_MISSION_ENTER,
			FIRST_CLAN_MISSION_START,
			FIRST_CLAN_RECORD,
		}

		private static PartytrackData m_instance = null;

		private readonly HashSet<Activity> played = new HashSet<Activity>();

		public static PartytrackData instance
		{
			get
			{
				// DeleteAllFiles nulls this, so the next access builds a fresh instance from the
				// file.
				if (m_instance == null)
					m_instance = new PartytrackData();
				return m_instance;
			}
		}

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PartytrackData.txt"); }
		}

		private PartytrackData()
		{
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				Activity activity;
				// Lines that are not a member name are skipped, and duplicate lines collapse in
				// the set.
				if (Enum.TryParse(line, out activity))
					played.Add(activity);
			}
		}

		public bool IsItPlayedBefore(Activity activity)
		{
			return played.Contains(activity);
		}

		/// <summary>
		/// Records the activity; false when it was recorded already.
		/// </summary>
		internal bool MarkPlayed(Activity activity)
		{
			if (!played.Add(activity))
				return false;
			// Only new activities reach this line, so each name is written once per file. If the
			// write throws, the activity stays marked for this run only.
			File.AppendAllText(FilePath, activity + "\n");
			return true;
		}

		/// <summary>
		/// Forgets every activity (account deletion).
		/// </summary>
		public static void DeleteAllFiles()
		{
			// A missing file does not throw here. Callers still holding the old instance keep its
			// set.
			File.Delete(FilePath);
			m_instance = null;
		}
	}
}
