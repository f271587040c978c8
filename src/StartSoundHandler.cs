using UnityEngine;

/// <summary>
/// The race start countdown sound (Resources "Sounds/StartSound", put under the main camera by
/// BaseGameLogic): played with the countdown, silenced while the game is paused and dropped once the
/// race runs.
/// </summary>
public class StartSoundHandler : MonoBehaviour
{
	public void SoundTrigger()
	{
		ChangeVolume();
		audio.Play();
	}

	public void DestroyOneThing()
	{
		audio.Stop();
		audio.clip = null;
	}

	public void ChangeVolume()
	{
		audio.volume = GameSettings.instance.GetSoundPlayVol();
	}

	public void pauseAudio()
	{
		audio.volume = 0f;
	}
}
