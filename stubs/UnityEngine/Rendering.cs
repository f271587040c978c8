// Stand-in for UnityEngine's rendering, audio and animation parts. Nothing is drawn, heard or animated
// here: each part keeps the state the code sets and answers from it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Material material { get { return mat ?? (mat = new Material((Shader)null) { name = name + " (Instance)" }); } set { mat = value; } }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static Shader() { EngineHost.OnReset += shaders.Clear; }
		public static Shader Find(string name)
		{
			// An unknown name makes a new shader here, while Unity's Shader.Find returns null.
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { name = shader != null ? shader.name : ""; }
		internal override Object Copy()
		{
			Material m = (Material)base.Copy();
			m.props = new Dictionary<string, object>(props);
			return m;
		}
		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; }
		public void SetColor(string propertyName, Color value) { props[propertyName] = value; }
		public Color GetColor(string propertyName) { return props.TryGetValue(propertyName, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// lays the textures side by side in this one (scaled down to the maximum size); returns each one's place (0..1)
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
		{
			float w = Math.Max(1, textures.Sum(t => t == null ? 0 : t.width + padding)), h = Math.Max(1, textures.Select(t => t == null ? 0 : t.height).DefaultIfEmpty(0).Max());
			width = (int)Math.Min(maximumAtlasSize, w);
			height = (int)Math.Min(maximumAtlasSize, h);
			Rect[] places = new Rect[textures.Length];
			float x = 0f;
			for (int i = 0; i < textures.Length; i++)
			{
				if (textures[i] == null) continue;
				places[i] = new Rect(x / w, 0f, textures[i].width / w, textures[i].height / h);
				x += textures[i].width + padding;
			}
			return places;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public sealed class Mesh : Object
	{
		public Vector2[] uv { get; set; } = new Vector2[0];
	}

	public sealed class MeshFilter : Component
	{
		Mesh shared;
		/// <summary>
		/// Unity gives null for an empty filter's sharedMesh and a per-filter copy from mesh, but
		/// here both give one mesh, made on first read.
		/// </summary>
		public Mesh sharedMesh { get { return shared ?? (shared = new Mesh { name = name }); } set { shared = value; } }
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }

		// a plain perspective camera looking along its forward axis
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * Screen.width / Screen.height;
			if (Mathf.Abs(p.z) < 1e-5f) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(0.5f + p.x / (p.z * w) * 0.5f, 0.5f + p.y / (p.z * h) * 0.5f, p.z);
		}

		// the first enabled camera tagged MainCamera; a scene always has one, so a blank one is made if none is there
		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = g.GetComponents<Camera>().FirstOrDefault(x => x.enabled);
					if (c != null) return c;
				}
				// Unity returns null when no enabled camera is tagged MainCamera, but this stub
				// makes one instead.
				GameObject made = new GameObject("Main Camera") { tag = "MainCamera" };
				return made.AddComponent<Camera>();
			}
		}
	}

	public enum LightShadows { None, Hard, Soft }
	public sealed class Light : Behaviour
	{
		public LightShadows shadows { get; set; }
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public float intensity { get; set; } = 1f;
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public void Emit() { }
		public void Emit(int count) { }
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float time { get; set; }
		public bool loop { get; set; }
		// nothing is heard here: a clip ends as soon as it starts
		public bool isPlaying { get { return false; } }
		public void Play() { time = 0f; }
		public void Stop() { time = 0f; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public sealed class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
		public void Play() { }
		public void Stop() { }
	}

	// Nothing animates here: Play runs the clip's events, each sent to the object's scripts at its time (a
	// clip-less animation starts and ends at once); the clip plays by itself when its object comes on.
	public sealed class Animation : Behaviour
	{
		bool wasOn;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;

		public bool Play()
		{
			if (clip != null)
				foreach (AnimationEvent e in clip.events)
					EngineHost.At(Time.time + e.time, () => { if (go.activeInHierarchy && !destroyed) go.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver); });
			return true;
		}

		internal void Sync()
		{
			bool on = enabled && go.live;
			if (on && !wasOn && playAutomatically) Play();
			wasOn = on;
		}
	}

	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> list = new List<AnimationEvent>();
		public AnimationEvent[] events { get { return list.ToArray(); } }
		public void AddEvent(AnimationEvent e) { list.Add(e); }
	}

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	public sealed class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}
		// straight lines between the keys
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public Vector2 pixelOffset { get; set; }
		public TextAnchor anchor { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
	}
}
