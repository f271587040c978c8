using UnityEngine;

/// <summary>
/// An AudioSource of the track (the main camera's race music, ambience) that follows the player's
/// volume settings: music sources take the music volume, the others the sound volume.
/// </summary>
public class AudioHandler : MonoBehaviour
{
	public bool isMusic;

	void Start()
	{
		if (isMusic)
			changeMusicVolume(GameSettings.instance.GetMusicPlayVol());
		else
			changeSoundVolume(GameSettings.instance.GetSoundPlayVol());
	}

	public void changeMusicVolume(float volume)
	{
		if (isMusic)
			audio.volume = volume;
	}

	public void changeSoundVolume(float volume)
	{
		if (!isMusic)
			audio.volume = volume;
	}
}
