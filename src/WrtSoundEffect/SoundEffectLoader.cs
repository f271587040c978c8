using System.Collections.Generic;
using UnityEngine;

namespace WrtSoundEffect
{
	/// <summary>
	/// The UI sound effect clips, one per EffectName (a clip named after it in Resources'
	/// Sounds/SoundEffect folder); they are all taken in once the asset bundles are in, and any other
	/// is loaded when first asked for.
	/// </summary>
	public class SoundEffectLoader : MonoBehaviour
	{
		private const string Folder = "Sounds/SoundEffect";

		private static SoundEffectLoader m_instance = null;

		private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

		public static SoundEffectLoader instance
		{
			get { return m_instance; }
		}

		void Awake()
		{
			if (m_instance == null)
			{
				m_instance = this;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}

		public void OnAssetComplete()
		{
			StartCoroutine(AssetBundleManager.instance.LoadSoundEffect(Folder, loaded =>
			{
				foreach (Object clip in loaded)
					clips[clip.name] = (AudioClip)clip;
			}));
		}

		public AudioClip LoadClip(EffectName effectName)
		{
			AudioClip clip;
			if (!clips.TryGetValue(effectName.ToString(), out clip))
				clips[effectName.ToString()] = clip = Resources.Load<AudioClip>(Folder + "/" + effectName);
			return clip;
		}
	}
}
