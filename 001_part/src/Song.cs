using tellalix.protocol;

/// <summary>
/// A special mission race as the mission stage list shows it. Each race of a special mission
/// names its song by a music number (game_mission_race_info.GetMusic), unique within the mission;
/// GameManager's song table finds the race again by that number.
/// </summary>
public class Song
{
	public game_mission_race_info raceInfo;

	/// <summary>
	/// The songs of the special mission the player selected, read from StageManager's mission table.
	/// </summary>
	public class Table
	{
		/// <summary>
		/// Null when no race of the selected mission has this music number.
		/// </summary>
		public Song GetSong(short music)
		{
			foreach (game_mission_race_info race in StageManager.instance.selectedSpecialMissionInfo.GetRaceTableInfo().GetMissionRaceTable().Values)
			{
				if (race.GetMusic() == music)
				{
					return new Song { raceInfo = race };
				}
			}
			return null;
		}
	}
}
