using System.Collections.Generic;
using UnityEngine;

namespace WrtSoundEffect
{
	/// <summary>
	/// UI sound effects at the sound volume of the settings. As a component it plays its effect when
	/// its button is clicked; the static calls play an effect once (on the loader's object) or in a
	/// loop on a given object until it is stopped.
	/// </summary>
	public class UISoundEffectPlayer : MonoBehaviour
	{
		private static readonly Dictionary<EffectName, AudioSource> clipSources = new Dictionary<EffectName, AudioSource>();
		private static readonly Dictionary<GameObject, AudioSource> loopSources = new Dictionary<GameObject, AudioSource>();

		public EffectName effectName;

		private AudioSource source;

		public static void PlayClip(EffectName name)
		{
			AudioSource clipSource;
			if (!clipSources.TryGetValue(name, out clipSource) || clipSource == null)
				clipSources[name] = clipSource = NewSource(SoundEffectLoader.instance.gameObject, name);
			clipSource.volume = GameSettings.instance.GetSoundPlayVol();
			clipSource.Play();
		}

		public static void StopClip(EffectName name)
		{
			AudioSource clipSource;
			if (clipSources.TryGetValue(name, out clipSource) && clipSource != null)
				clipSource.Stop();
		}

		/// <summary>
		/// volume is relative to the settings' sound volume.
		/// </summary>
		public static void PlayLoopClip(EffectName name, float volume, GameObject target)
		{
			StopLoopClip(target);
			AudioSource loopSource = NewSource(target, name);
			loopSource.loop = true;
			loopSource.volume = volume * GameSettings.instance.GetSoundPlayVol();
			loopSource.Play();
			loopSources[target] = loopSource;
		}

		public static void StopLoopClip(GameObject target)
		{
			AudioSource loopSource;
			if (!loopSources.TryGetValue(target, out loopSource))
				return;
			loopSources.Remove(target);
			if (loopSource != null)
			{
				loopSource.Stop();
				Destroy(loopSource);
			}
		}

		private static AudioSource NewSource(GameObject owner, EffectName name)
		{
			AudioSource newSource = owner.AddComponent<AudioSource>();
			newSource.clip = SoundEffectLoader.instance.LoadClip(name);
			newSource.volume = GameSettings.instance.GetSoundPlayVol();
			return newSource;
		}

		private AudioSource Source
		{
			get
			{
				if (source == null)
					source = NewSource(gameObject, effectName);
				return source;
			}
		}

		public void ChangeClip(EffectName name)
		{
			effectName = name;
			Source.clip = SoundEffectLoader.instance.LoadClip(name);
		}

		public void ChangeVolume(float volume)
		{
			Source.volume = volume;
		}

		void OnClick()
		{
			if (enabled)
				Source.Play();
		}
	}
}
