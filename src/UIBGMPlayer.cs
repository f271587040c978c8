using UnityEngine;

/// <summary>
/// The menu's background music (on the BGMPlayer object): it loops its AudioSource's clip at the
/// music volume of the settings, 0 when the music is muted.
/// </summary>
public class UIBGMPlayer : MonoBehaviour
{
	void Start()
	{
		AudioSource source = GetComponent<AudioSource>();
		source.loop = true;
		ChangeVolume();
		source.Play();
	}

	public void ChangeVolume()
	{
		GetComponent<AudioSource>().volume = GameSettings.instance.GetMusicPlayVol();
	}
}
