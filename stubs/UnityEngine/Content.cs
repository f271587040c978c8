// Stand-in for UnityEngine's content loading: Resources, WWW over real HTTP (every request goes to the
// content server that GAME_CONTENT_URL names, path and query kept), Caching (kept in a file in
// Application.persistentDataPath) and AssetBundle. Missing art is a blank asset named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		static Resources() { EngineHost.OnReset += loaded.Clear; }

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>
		/// Never null here: an unknown path gives a blank asset named after it, where Unity returns
		/// null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!loaded.TryGetValue((path, systemTypeInstance), out Object o) || !o)
				loaded[(path, systemTypeInstance)] = o = Blank(path.Substring(path.LastIndexOf('/') + 1), systemTypeInstance, path);
			return o;
		}
		/// <summary>
		/// Always a single element here; Unity returns every asset of that type in the folder.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object { return new[] { Load<T>(path) }; }
		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (var k in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToArray()) loaded.Remove(k);
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }

		// a blank asset: a GameObject "prefab" (kept out of the scene; Instantiate makes live copies) with
		// what the host registered for its path, the component of such a prefab, or an empty asset of the asked type
		internal static Object Blank(string name, Type type, string path = null)
		{
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = new GameObject(name) { isPrefab = true };
				if (path != null && EngineHost.prefabs.TryGetValue(path, out Action<GameObject> build)) build(prefab);
				return type == typeof(GameObject) || type == typeof(Object) ? prefab : (Object)prefab.GetComponent(type);
			}
			Object asset = type == typeof(Texture2D) ? new Texture2D(2, 2) : type == typeof(Material) ? new Material(Shader.Find("Diffuse"))
				: (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
	}

	public sealed class TextAsset : Object
	{
		public string text { get; internal set; } = "";
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		readonly string url;
		volatile bool done;
		byte[] data = new byte[0];
		string failure;
		AssetBundle bundle;

		public WWW(string url) : this(url, -1) { }
		WWW(string url, int cacheVersion)
		{
			this.url = url;
			if (cacheVersion >= 0 && Caching.IsVersionCached(url, cacheVersion)) { done = true; return; }
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = await http.GetAsync(ContentUrl(url)))
					{
						data = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
						else if (cacheVersion >= 0) Caching.Record(url, cacheVersion);
					}
				}
				catch (Exception e) { failure = e.Message; }
				done = true;
			});
		}

		// the content server named by GAME_CONTENT_URL gets every request, path and query kept
		static string ContentUrl(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_CONTENT_URL");
			if (string.IsNullOrEmpty(server)) return url;
			string pathAndQuery = Uri.TryCreate(url, UriKind.Absolute, out Uri u) ? u.PathAndQuery : "/" + url.TrimStart('/');
			return server.TrimEnd('/') + pathAndQuery;
		}

		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
		/// <summary>
		/// Always a blank 2x2 texture here; Unity decodes the downloaded image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2) { name = url }; } }
		public AssetBundle assetBundle
		{
			get { return !done || failure != null ? null : bundle ?? (bundle = new AssetBundle { name = url.Substring(url.LastIndexOf('/') + 1) }); }
		}
		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		/// <summary>
		/// The crc is ignored here; Unity checks it against the download when it is not zero.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url, version); }
	}

	// which bundle url + version were downloaded: one "version<TAB>url" line each
	public static class Caching
	{
		static HashSet<string> versions;
		static readonly object gate = new object();
		static Caching() { EngineHost.OnReset += () => { lock (gate) versions = null; }; }

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "Caching.txt"); } }
		static HashSet<string> Versions
		{
			get { return versions ?? (versions = new HashSet<string>(File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0])); }
		}

		public static bool ready { get { return true; } }
		public static bool IsVersionCached(string url, int version) { lock (gate) return Versions.Contains(version + "\t" + url); }
		internal static void Record(string url, int version)
		{
			lock (gate) if (Versions.Add(version + "\t" + url)) File.WriteAllLines(FilePath, versions);
		}
		public static bool CleanCache()
		{
			lock (gate) { versions = new HashSet<string>(); File.Delete(FilePath); }
			return true;
		}
	}

	public sealed class AssetBundle : Object
	{
		readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();

		public Object Load(string name) { return Load(name, typeof(GameObject)); }
		public Object Load(string name, Type type)
		{
			if (!assets.TryGetValue((name, type), out Object o)) assets[(name, type)] = o = Resources.Blank(name, type);
			return o;
		}
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type), done = true }; }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in assets.Values) Destroy(o);
			assets.Clear();
		}
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
