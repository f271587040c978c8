using System.Collections.Generic;

/// <summary>
/// GameManager's songs by number: GetSong gives the same Song for the same number every time.
/// </summary>
public class SongTable
{
	private readonly Dictionary<short, Song> songs = new Dictionary<short, Song>();

	public Song GetSong(short no)
	{
		Song song;
		if (!songs.TryGetValue(no, out song))
		{
			song = new Song(no);
			songs[no] = song;
		}
		return song;
	}
}
