/// <summary>
/// A race's music in the mission stage list: the song number that the race info names
/// (game_mission_race_info.GetMusic).
/// </summary>
public class Song
{
	public readonly short no;

	public Song(short no)
	{
		this.no = no;
	}
}
