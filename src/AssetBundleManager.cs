/*
 * Loads game assets through coroutines that pass the result to a callback, drawing either from
 * Resources folders or from versioned asset bundles whose URL, version, CRC and cache flag come
 * from the BundleData bundle list. DownloadAssetBundle unloads everything, walks that list and
 * queues uncached bundles for StartBundleDownload, which fetches them in order. Later loaders get
 * a bundle through GetAssetBundle, which reuses dictAssetBundleRefs or fetches through
 * ReloadAssetBundle. Bundle loaders take turns through the shared pendingReq flag, downloads
 * report into the shared mProgress field, and car numbers ending in 2 are mapped to the one ending
 * in 1.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using MiniJSON;
using UnityEngine;
using Common;

public class AssetBundleManager : MonoBehaviour
{
    /// <summary>
    /// Pairs a loaded bundle with its URL and version; instances live in dictAssetBundleRefs under
    /// the URL with the version digits appended.
    /// </summary>
    private class AssetBundleRef{
        public AssetBundle assetBundle;
        public int version;
        public string url;
        public AssetBundleRef(string cdnURL, int ver) { url = cdnURL; version = ver; }
    };

    /// <summary>
    /// Names of resources or bundles currently being fetched; each bundle loader adds its name on
    /// entry and removes it when the fetch finishes.
    /// </summary>
    public List<string> loadAssetList = new List<string>();
    public List<int> loadAssetIDList = new List<int>();

    /// <summary>
    /// Singleton set by the first Awake; later copies destroy themselves, so callers reach the one
    /// object through instance.
    /// </summary>
    public static AssetBundleManager m_instance;
    public bool LocalLoad = false;
    private string PlatformDir;
	// Use this for initialization
	void Awake () {
        // The first instance survives scene loads and creates the bundle cache in OnAwake;
        // LocalLoad is forced to false here, overriding any value set in the Inspector.
        if (m_instance == null)
        {
            m_instance = this;
            DontDestroyOnLoad(gameObject);
            OnAwake();

            LocalLoad = false;
            PlatformDir = "Android";
        } else {
            Destroy(gameObject);
        }
	}

    void Start()
    {
        // Only the surviving singleton runs OnStart; a duplicate that called Destroy in Awake
        // skips it.
        if (m_instance == this)
        {
            OnStart();
        }
    }

    public static AssetBundleManager instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Clears the shared busy flag and the in-flight counter, releasing any loader that is waiting
    /// on pendingReq; loadAssetList is left as it is.
    /// </summary>
    public void resetPendingReq() {
        pendingReq = false;
        m_numOfPendingRequest = 0;
    }

    #region property
    /// <summary>
    /// Progress of the current WWW download from 0 to 1, written by whichever download coroutine is
    /// running and set back to 0 when it finishes.
    /// </summary>
    private float mProgress = 0f;
    public float progress
    {
        get
        {
            return mProgress;
        }
    }
    /// <summary>
    /// Byte length from the bundle list, set by ReloadAssetBundle when the bundle it fetches is a
    /// listed track; reset to 0 at the start of every reload.
    /// </summary>
    private long mTrackLength = 0;
    public long trackLength
    {
        get
        {
            return mTrackLength;
        }
    }
    /// <summary>
    /// Number of tracks finished in the current DownloadTrackList run; reset to 0 when a run
    /// starts.
    /// </summary>
    private int mTrackDownloadCompleteCount = 0;
    public int trackDownloadCompleteCount
    {
        get
        {
            return mTrackDownloadCompleteCount;
        }
    }

    /// <summary>
    /// Set from outside to make DownloadTrackList stop at its next progress poll; DownloadTrackList
    /// clears it when it starts.
    /// </summary>
    private bool mRequestingStopTrackDownload = false;
    public bool requestingStopTrackDownload
    {
        get
        {
            return mRequestingStopTrackDownload;
        }
        set
        {
            mRequestingStopTrackDownload = value;
        }
    }

    /// <summary>
    /// Count of bundle requests in flight: incremented on entry by the bundle loaders, decremented
    /// on completion, and forced to 0 by the error paths.
    /// </summary>
    private int m_numOfPendingRequest = 0;
    public int numOfPendingRequest
    {
        get
        {
            return m_numOfPendingRequest;
        }
    }
    /// <summary>
    /// Car number substituted for 4291 when the account country code is CN.
    /// </summary>
    private const int kiaK2CarNo = 4292;
    #endregion property

    private void OnAwake()
    {
        // Created in Awake so the cache exists before any coroutine reads or clears it.
        dictAssetBundleRefs = new Dictionary<string, AssetBundleRef>();
    }

    private void OnStart()
    {

    }

    public IEnumerator UnloadUnusedAsset()
    {
        DateTime dtStart = DateTime.Now;

        // Waits frame by frame for Resources.UnloadUnusedAssets to finish, then forces a managed
        // garbage collection so objects released by the unload are reclaimed.
        AsyncOperation op = Resources.UnloadUnusedAssets();
        while (!op.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        System.GC.Collect();

        DateTime dtEnd = DateTime.Now;

        TimeSpan tsDiff = dtEnd - dtStart;
    }

    public IEnumerator LoadPrefab<T>(string bundleName, string assetName, Action<T> result) where T : UnityEngine.Object
    {
        // Loads synchronously from Resources/prefabs/<bundleName>/<assetName>; the callback
        // receives null when nothing of type T is there, and the coroutine ends without yielding a
        // frame.
        result(Resources.Load<T>("prefabs/" + bundleName + "/" + assetName));
        yield break;
    }

    public IEnumerator LoadCarMeshData(string bundleName, Action<Transform> result)
    {
        // bundleName must be a decimal car number or int.Parse throws. Example: 4292 becomes 4291
        // below, then the switch turns 4291 back into kiaK2CarNo (4292) for country code CN, so CN
        // loads Car/4292/Model and every other country loads Car/4291/Model.
        int carNoTemp = int.Parse(bundleName);
        if (carNoTemp % 10 == 2)
        {
            carNoTemp -= 1;
        }
        string countryCode = AuthConnector.instance.CountryCode;
        switch (carNoTemp)
        {
            case 4291:
                if (countryCode == "CN")
                {
                    carNoTemp = kiaK2CarNo;
                }
                break;
        }
        bundleName = carNoTemp.ToString();
        // A missing Model prefab makes the .transform access throw instead of passing null to the
        // callback.
        result(Resources.Load<GameObject>("Car/" + bundleName + "/Model").transform);
        yield break;
    }
    /// <summary>
    /// Same car number mapping as LoadCarMeshData, but loads the Data prefab and passes its
    /// CarPrefabData component, which is null if the prefab lacks one.
    /// </summary>
    public IEnumerator LoadCarMetaData(string bundleName, Action<CarPrefabData> result)
    {
        int carNoTemp = int.Parse(bundleName);
        if (carNoTemp % 10 == 2)
        {
            carNoTemp -= 1;
        }
        string countryCode = AuthConnector.instance.CountryCode;
        switch (carNoTemp)
        {
            case 4291:
                if (countryCode == "CN")
                {
                    carNoTemp = kiaK2CarNo;
                }
                break;
        }

        bundleName = carNoTemp.ToString();
        result(Resources.Load<GameObject>("Car/" + bundleName + "/Data").GetComponent<CarPrefabData>());
        yield break;
    }

    public IEnumerator LoadTexture(string bundleName, string resourceName, System.Action<Texture2D> result)
    {
        System.Random r = new System.Random();
        int id = r.Next(0, 99999999);

        string countryCode = AuthConnector.instance.CountryCode;

        // The bundle name picks the source: car icons and part images from Resources, track
        // thumbnails and crew icons from downloaded bundles, numeric names from per-car Resources
        // folders, anything else from Resources/<bundleName>/<resourceName>.
        if (bundleName == "CarIcon")
        {
            int carNoTemp = int.Parse(resourceName);
            if (carNoTemp % 10 == 2)
            {
                carNoTemp -= 1;
            }
            string path = "";
            switch (carNoTemp)
            {
                case 4291:
                    if (countryCode == "CN")
                    {
                        carNoTemp = kiaK2CarNo;
                    }
                    break;
            }
            resourceName = carNoTemp.ToString();
            path = bundleName + "/" + resourceName;
            result(Resources.Load<Texture2D>(path));
            yield break;
        } 
        else if (bundleName == "PartsCar")
        {
            // The first 10 characters are skipped, the length of the parts_car_ prefix rebuilt
            // below. Example: parts_car_4292 yields 4292, maps to 4291 (4292 for CN), and outside
            // CN loads PartsCar/parts_car_4291.
            string subString = resourceName.Substring(10);
            int carNoTemp = int.Parse(subString);
            if (carNoTemp % 10 == 2)
            {
                carNoTemp -= 1;
            }
            string path = "";
            switch (carNoTemp)
            {
                case 4291:
                    if (countryCode == "CN")
                    {
                        carNoTemp = kiaK2CarNo;
                    }
                    break;
            }
            resourceName = "parts_car_" + carNoTemp.ToString();
            path = bundleName + "/" + resourceName;
            result(Resources.Load<Texture2D>(path));
            yield break;
        }
        else if (bundleName == "TrackThumbnail" || bundleName == "CrewIcon")
        {
            // Waits a frame at a time until no other bundle loader holds pendingReq, then claims
            // it for this request.
            while (pendingReq)
            {
                yield return null;
            }
            pendingReq = true;

            m_numOfPendingRequest++;
            loadAssetList.Add(resourceName);

            // Version 0 means the bundle is not in the server list; that case goes straight to the
            // error report below.
            int version = GetLastetVersion(bundleName + ".unity3d");
            if (version > 0)
            {
                AssetBundle assetBundle = null;
                yield return StartCoroutine(GetAssetBundle(bundleName, version, bundle => assetBundle = bundle));
                if (assetBundle != null)
                {
                    // The asynchronous load is awaited by yielding the request; the asset is null
                    // if the name is absent or not a Texture2D.
                    AssetBundleRequest abr = assetBundle.LoadAsync(resourceName, typeof(Texture2D));
                    yield return abr;

                    Texture2D loaded = abr.asset as Texture2D;
                    m_numOfPendingRequest--;
                    loadAssetList.Remove(resourceName);
                    if (loaded != null) {
                        result(loaded);

                        // Bundles not flagged cache in the list are released after use;
                        // Unload(false) keeps the returned texture alive while freeing the bundle.
                        if (!Cacheable(bundleName + ".unity3d"))
                        {
                            assetBundle.Unload(false);
                        }
                        pendingReq = false;
                        yield break;
                    }
                    pendingReq = false;
                }
            }
            // Reached when the bundle is unlisted, fails to load, or lacks the texture; result is
            // never called and the pending counter is zeroed.
            GameManager.instance.OnAssetBundleLoadError(bundleName, resourceName);
            m_numOfPendingRequest = 0;
        } else {
            int carNoTemp = 0;
            // Numeric bundle names are car numbers loaded from
            // Resources/Car/<number>/<resourceName>.
            if (int.TryParse(bundleName, out carNoTemp))
            {
                // In test-bed mode a trailing 2 is always reduced to 1; otherwise only when
                // GarageDataManager accepts the number as a valid car card.
                if (GameSettings.instance.testBedLaunched == true)
                {
                    if (carNoTemp % 10 == 2)
                    {
                        carNoTemp -= 1;
                    }
                }
                else if (GarageDataManager.instance.IsValidCarCard((short)carNoTemp) == true)
                {
                    if (carNoTemp % 10 == 2)
                    {
                        carNoTemp -= 1;
                    }
                }
                bundleName = carNoTemp.ToString();

                string path = "";
                short carNo = 0;
                short.TryParse(bundleName, out carNo);
                if (GameSettings.instance.testBedLaunched == true)
                {
                    // In test-bed mode only numbers ending in 1 after the mapping load, so 4293
                    // ends the coroutine without calling result.
                    if (carNo % 10 == 1)
                    {
                        switch (carNo)
                        {
                            case 4291:
                                if (countryCode == "CN")
                                {
                                    bundleName = kiaK2CarNo.ToString();
                                }
                                break;
                        }
                        path = "Car/" + bundleName + "/" + resourceName;
                        result(Resources.Load<Texture2D>(path));
                        yield break;
                    }
                }
                else
                {
                    // Outside test-bed mode the car must be in DataManager.allCarList, otherwise
                    // the coroutine ends without calling result.
                    if (DataManager.instance.allCarList.Contains(carNo) == true)
                    {
                        switch (carNo)
                        {
                            case 4291:
                                if (countryCode == "CN")
                                {
                                    bundleName = kiaK2CarNo.ToString();
                                }
                                break;
                        }
                        path = "Car/" + bundleName + "/" + resourceName;
                        result(Resources.Load<Texture2D>(path));
                        yield break;
                    }
                }
            } else {
                // Non-numeric names not matched above load from
                // Resources/<bundleName>/<resourceName>.
                string path = bundleName + "/" + resourceName;
                result(Resources.Load<Texture2D>(path));
                yield break;
            }
        }
    }

    public IEnumerator LoadGachaTexture(string url, Action<Texture2D> result)
    {
        // A cached non-null texture is returned at once; a null entry, stored after a failed
        // download, makes the URL download again.
        if (gachaBGDic.ContainsKey(url) && gachaBGDic[url] != null)
        {
            Texture2D loaded = gachaBGDic[url];
            pendingReq = false;
            result(loaded);
            yield return null;
        }
        else
        {
            // pendingReq is set while the download runs so loaders that wait on it hold off,
            // though this method does not wait for it first.
            pendingReq = true;

            m_numOfPendingRequest++;
            WWW www = new WWW(url);
            yield return www;

            Texture2D loaded = www.texture;
            m_numOfPendingRequest--;
            pendingReq = false;

            // On a download error the callback gets null and null is cached under the URL.
            if (!string.IsNullOrEmpty(www.error))
            {
                loaded = null;
            }
            result(loaded);

            if (gachaBGDic.ContainsKey(url))
            {
                gachaBGDic[url] = loaded;
            }
            else
            {
                gachaBGDic.Add(url, loaded);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Gacha background textures keyed by their full URL, kept for the life of the manager.
    /// </summary>
    private Dictionary<string, Texture2D> gachaBGDic = new Dictionary<string, Texture2D>();
    /// <summary>
    /// With version zero it clears pendingReq, lowers the counter and passes an empty string to
    /// result.
    /// </summary>
    public IEnumerator LoadLanguageText(string bundleName, string fileName, System.Action<string> result)
    {
        // Waits for pendingReq like the other bundle loaders, then records the bundle name as in
        // flight.
        while (pendingReq)
        {
            yield return null;
        }
        pendingReq = true;

        m_numOfPendingRequest++;
        loadAssetList.Add(bundleName);

        int version = GetLastetVersion(bundleName + ".unity3d");
        if (version > 0) {
            AssetBundle assetBundle = null;
            yield return StartCoroutine(GetAssetBundle(bundleName, version, bundle => assetBundle = bundle));
            pendingReq = false;
            if (assetBundle != null)
            {
                m_numOfPendingRequest--;
                loadAssetList.Remove(bundleName);
                // Loads the text synchronously; the bundle is released afterwards unless it is
                // flagged cache.
                TextAsset languageText = assetBundle.Load(fileName, typeof(TextAsset)) as TextAsset;
                result(languageText.text);
                if (!Cacheable(bundleName + ".unity3d"))
                {
                    assetBundle.Unload(false);
                }
                yield break;
            }
        }
        // A failed bundle fetch, or a bundle that is not listed, returns an empty string instead of
        // text.
        pendingReq = false;
        m_numOfPendingRequest--;
        loadAssetList.Remove(bundleName);
        result("");
    }

    public IEnumerator LoadAtlasTexture(string bundleName, string resourceName, System.Action<Texture2D> result)
    {
        pendingReq = true;

        m_numOfPendingRequest++;
        loadAssetList.Add(resourceName);

        // Same flow as the bundle branch of LoadTexture: fetch the bundle, load the texture
        // asynchronously, release a non-cache bundle, and report any failure through GameManager
        // with the counter zeroed.
        int version = GetLastetVersion(bundleName + ".unity3d");
        if (version > 0) {
            AssetBundle assetBundle = null;
            yield return StartCoroutine(GetAssetBundle(bundleName, version, bundle => assetBundle = bundle));
            pendingReq = false;
            if (assetBundle != null)
            {
                AssetBundleRequest abr = assetBundle.LoadAsync(resourceName, typeof(Texture2D));
                yield return abr;

                Texture2D loaded = abr.asset as Texture2D;
                m_numOfPendingRequest--;
                loadAssetList.Remove(resourceName);
                if (loaded != null) 
                {
                    result(loaded);
                    if (!Cacheable(bundleName + ".unity3d"))
                    {
                        assetBundle.Unload(false);
                    }
                    yield break;
                }
            }
        }

        // ERROR - NON INCLUDE ASSET BUNDLE ( FOR-WARD NEGOTIATION )
        GameManager.instance.OnAssetBundleLoadError(bundleName, resourceName);
        m_numOfPendingRequest = 0;
    }

    public IEnumerator LoadSoundEffect(string bundleName, System.Action<UnityEngine.Object[]> result)
    {
        // Loads every AudioClip under Resources/<bundleName> at once; the array is empty if the
        // folder has none.
        result(Resources.LoadAll<AudioClip>(bundleName));
        yield break;
    }
    public IEnumerator LoadAudio(string bundleName, string resourceName, System.Action<AudioClip> result)
    {
        // Ambience clips ship in Resources; every other bundle name is fetched as a downloaded
        // bundle, taking its turn through pendingReq.
        if (bundleName == "Ambience")
        {
            result(Resources.Load<AudioClip>(bundleName + "/" + resourceName));
            yield break;
        }
        else
        {
            while (pendingReq)
            {
                yield return null;
            }
            pendingReq = true;

            m_numOfPendingRequest++;
            loadAssetList.Add(resourceName);

            int version = GetLastetVersion(bundleName + ".unity3d");
            if (version > 0)
            {
                AssetBundle assetBundle = null;
                yield return StartCoroutine(GetAssetBundle(bundleName, version, bundle => assetBundle = bundle));
                pendingReq = false;
                if (assetBundle != null)
                {
                    AssetBundleRequest abr = assetBundle.LoadAsync(resourceName, typeof(AudioClip));
                    yield return abr;

                    AudioClip loaded = abr.asset as AudioClip;
                    m_numOfPendingRequest--;
                    loadAssetList.Remove(resourceName);
                    if (loaded != null)
                    {
                        result(loaded);

                        if (!Cacheable(bundleName + ".unity3d"))
                        {
                            assetBundle.Unload(false);
                        }
                        yield break;
                    }
                }
            }

            // ERROR - NON INCLUDE ASSET BUNDLE ( FOR-WARD NEGOTIATION )
            GameManager.instance.OnAssetBundleLoadError(bundleName, resourceName);
            m_numOfPendingRequest = 0;
        }
    }

    public IEnumerator LoadTrack(string bundleName, System.Action<AssetBundle> result)
    {
        while (pendingReq)
        {
            yield return null;
        }
        pendingReq = true;

        m_numOfPendingRequest++;
        loadAssetList.Add(bundleName);

        // The whole bundle is handed to the caller and never unloaded here, so the caller decides
        // when to unload it.
        int version = GetLastetVersion(bundleName + ".unity3d");
        if (version > 0)
        {
            AssetBundle assetBundle = null;
            yield return StartCoroutine(GetAssetBundle(bundleName, version, bundle => assetBundle = bundle));
            pendingReq = false;
            if (assetBundle != null) {
                m_numOfPendingRequest--;
                loadAssetList.Remove(bundleName);
                result(assetBundle);
                yield break;
            }
            // A listed bundle that failed to download shows the retry popup and passes null,
            // unlike the unlisted case below, which reports through GameManager without calling
            // result.
            m_numOfPendingRequest--;
            loadAssetList.Remove(bundleName);
            RequestErrorHandler.instance.ShowAssetBundleRetryPopup("ERROR_TRACK_DOWN_FAIL");
            result(null);
            yield break;
        }

        // ERROR - NON INCLUDE ASSET BUNDLE ( FOR-WARD NEGOTIATION )
        GameManager.instance.OnAssetBundleLoadError(bundleName, "Track");
        m_numOfPendingRequest = 0;
        loadAssetList.Remove(bundleName);
    }

    IEnumerator GetAssetBundle(string bundleName, int version, Action<AssetBundle> result)
    {
        // The lookup key is the bundle URL followed by the version digits, so version 3 is stored
        // under the URL with 3 appended, and a new version in the list misses the old entry and
        // triggers a fresh fetch.
        string url = GetUrl(bundleName) + ".unity3d";

        string keyName = url + version.ToString();
        AssetBundleRef abRef;
        if (dictAssetBundleRefs.TryGetValue(keyName, out abRef)) {
            result(abRef.assetBundle);
        } else {
            yield return StartCoroutine(ReloadAssetBundle(bundleName, version, result));
        }
    }

    void UnloadAll() {
        foreach (var item in dictAssetBundleRefs) {
            // Unload(true) also destroys objects loaded from each bundle, so anything still using
            // them loses its assets.
            item.Value.assetBundle.Unload(true);
            item.Value.assetBundle = null;
        }
        dictAssetBundleRefs.Clear();
    }

    public void Unload(string bundleName, bool allObjects)
    {
        string url = string.Empty;
        int version = 1;
        url = GetUrl(bundleName) + ".unity3d";
        // The key uses the version currently listed, so a bundle kept under another version is not
        // found and stays loaded.
        version = GetLastetVersion(bundleName + ".unity3d");

        string keyName = url + version.ToString();
        AssetBundleRef abRef;

        if (dictAssetBundleRefs.TryGetValue(keyName, out abRef))
        {
            abRef.assetBundle.Unload(allObjects);
            abRef.assetBundle = null;
            dictAssetBundleRefs.Remove(keyName);
        }
    }

    /// <summary>
    /// Loaded bundles kept for reuse, keyed by URL plus version.
    /// </summary>
    Dictionary<string, AssetBundleRef> dictAssetBundleRefs;
    /// <summary>
    /// Server bundle list from BundleData: each key is a file name ending in .unity3d, mapped to a
    /// dictionary with ver, cache, crc and optionally InitDownload and length.
    /// </summary>
    Dictionary<string, object> bundleVersionList;
    /// <summary>
    /// Bundles still to download during startup, filled by DownloadAssetBundle and walked in the
    /// order of progressList.
    /// </summary>
    Dictionary<string, object> downloadList;
    string[] progressList;
    /// <summary>
    /// True while a bundle loader owns the download path; loaders that wait check it once per
    /// frame.
    /// </summary>
    private bool pendingReq = false;

    public IEnumerator DownloadAssetBundle()
    {
        // Every kept bundle is dropped before the list is read, so bundles are reloaded at the
        // list's current versions.
        UnloadAll();

        downloadList = new Dictionary<string, object>();
        int alreadyHaveCount = 0;
        bundleVersionList = BundleData.GetBundleList();

        // With LocalLoad nothing is checked or downloaded and startup continues at once.
        if (LocalLoad == true)
        {
            GameManager.instance.OnCheckAssetBundleCompleted();
            yield break;
        }

        foreach (var pair in bundleVersionList)
        {
            string url = GetUrl(pair.Key);
            // MiniJSON returns JSON integers as Int64, hence the double cast; a missing ver or
            // cache key throws here and ends the coroutine.
            int ver = (int)(Int64)((Dictionary<string, object>)pair.Value)["ver"];
            bool cache = (bool)((Dictionary<string, object>)pair.Value)["cache"];
            // A missing or non-bool InitDownload is swallowed, so such bundles count as part of
            // the initial download; only an explicit false skips one.
            try
            {
                bool initDownload = (bool)((Dictionary<string, object>)pair.Value)["InitDownload"];
                if (initDownload == false)
                {
                    continue;
                }
            } catch
            {
            }

            // Bundles already in Unity's cache at this version are not queued; cacheable ones are
            // still loaded now so they sit in dictAssetBundleRefs, and their success flag is
            // ignored.
            if (Caching.IsVersionCached(url, ver))
            {
                if (cache)
                {
                    GameManager.instance.ShowStorageLoadList(pair.Key);
                    yield return StartCoroutine(DownloadAssetBundle(pair, success =>
                    {
                    }));
                }
                alreadyHaveCount++;
            }
            else
            {
                downloadList.Add(pair.Key, pair.Value);
            }
        }

        int downloadCount = downloadList.Count;
        
        // With something to fetch, downloading starts with no prompt; otherwise startup completes
        // immediately.
        if (downloadCount > 0)
        {
            PendingUserConfirm();
        }
        else
        {
            GameManager.instance.OnCheckAssetBundleCompleted();
        }
    }

    public string GetUrl(string bundleName)
    {
        // assetUrl is prefixed as-is, so callers either include the .unity3d extension in
        // bundleName or append it to the result.
        string Url = BundleData.assetUrl + bundleName;
        return Url;
    }

    void PendingUserConfirm()
    {
        // progressList fixes an index order over downloadList so a retry can restart at a given
        // position.
        progressList = new string[downloadList.Count];
        int index = 0;
        foreach (var pair in downloadList)
        {
            progressList[index++] = pair.Key;
        }

        if (downloadList.Count > 0)
        {
            StartDownload();
        }
    }

    public void StartDownload()
    {
        // Started by method name with index 0, the same way StartBundleDownload restarts itself
        // after a failure.
        StartCoroutine("StartBundleDownload", 0);
    }

    IEnumerator StartBundleDownload(int startIndex)
    {
        int length = downloadList.Count;
        for (int i = startIndex; i < length; i++)
        {
            string key = progressList[i];
            mProgress = 0.0f;
            KeyValuePair<string, object> pair = new KeyValuePair<string, object>(key, downloadList[key]);
            bool result = false;

            GameManager.instance.ShowDownloadList(length, i + 1, key);
            // Shows overall progress as the fraction of bundles started: with 4 bundles the bar
            // reads 0.25, 0.5, 0.75 and 1.0.
            GameObject.Find("/UI/Camera/Panel/DownloadProgress").GetComponent<DownloadProgressManager>().ShowInitialLoadingProgress((float)(i + 1) / length);

            yield return StartCoroutine(DownloadAssetBundle(pair, success =>
            {
                result = success;
            }));

            // A failed bundle starts a new run from the same index and ends this one, so the
            // bundle is fetched again while the ones before it are not.
            if (result == false)
            {
                StartCoroutine("StartBundleDownload", i);
                yield break;
            }

            // After the last bundle the bar is filled and GameManager is told downloading is
            // complete; OnCheckAssetBundleCompleted is not called on this path.
            if (i == length - 1)
            {
                GameObject.Find("/UI/Camera/Panel/DownloadProgress").GetComponent<DownloadProgressManager>().ShowInitialLoadingProgress(1.0f);
                GameObject.Find("/UI/Camera/Panel/DownloadProgress").GetComponent<DownloadProgressManager>().StopShowInitialLoadingTips();
                GameManager.instance.ShowDownloadComplete();
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Lists tracks from DataManager's track table that have a bundle in the list but are not
    /// cached at the listed version, summing their listed lengths into size; tracks of 10 and 25
    /// bytes give 35. Requires bundleVersionList to be loaded.
    /// </summary>
    public void GetDownloadableTrack(out List<short> downloadableList, out long size)
    {
        downloadableList = new List<short>();
        size = 0;

        foreach (short key in DataManager.instance.trackTableDic.Keys)
        {
            if (bundleVersionList.ContainsKey(key + ".unity3d") == true)
            {
                string url = GetUrl(key + ".unity3d");
                Dictionary<string, object> bundle = bundleVersionList[key + ".unity3d"] as Dictionary<string, object>;
                int ver = (int)(Int64)bundle["ver"];

                if (Caching.IsVersionCached(url, ver) == false)
                {
                    downloadableList.Add(key);
                    size += (Int64)bundle["length"];
                }
            }
        }
    }

    public IEnumerator DownloadTrackList(List<short> tList)
    {
        mTrackDownloadCompleteCount = 0;
        mRequestingStopTrackDownload = false;
        for (short i = 0; i < tList.Count; i++)
        {
            short trackNo = tList[i];

            string url = GetUrl(trackNo + ".unity3d");
            Dictionary<string, object> bundle = bundleVersionList[trackNo + ".unity3d"] as Dictionary<string, object>;
            int ver = (int)(Int64)bundle["ver"];
            // Each track downloads by URL, version and CRC from the list, with progress polled
            // every 0.1 seconds; a stop request leaves at once and the using block disposes the
            // request.
            using (WWW www = WWW.LoadFromCacheOrDownload(url, ver, GetCrc(trackNo + ".unity3d")))
            {
                while (!www.isDone)
                {
                    if (mRequestingStopTrackDownload == true)
                    {
                        yield break;
                    }
                    mProgress = www.progress;
                    yield return new WaitForSeconds(0.1f);
                }

                if (www.error != null)
                {
                    // Stepping i back makes the loop's increment land on the same track, so a
                    // failed track is fetched again; only a stop request ends those repeats.
                    i--;
                } else
                {
                    mTrackDownloadCompleteCount++;
                }
                mProgress = 0.0f;
                www.Dispose();
            }
        }
    }

    IEnumerator ReloadAssetBundle(string bundleName, int version, Action<AssetBundle> result)
    {
        // Track length is cleared first so a fetch of a non-track bundle reports 0.
        mTrackLength = 0;
        string url = GetUrl(bundleName + ".unity3d");
        yield return null;

        string keyName = url + version.ToString();
        // If another coroutine stored this key meanwhile, this ends without calling result,
        // leaving the caller's bundle variable null.
        if (dictAssetBundleRefs.ContainsKey(keyName))
        {
            yield break;
        }

        using (WWW www = WWW.LoadFromCacheOrDownload(url, version, GetCrc(bundleName + ".unity3d")))
        {
            try
            {
                short trackNo = 0;
                // Only a bundle named by a track number present in both the track table and the
                // list sets trackLength; lookup errors are swallowed.
                if (short.TryParse(bundleName, out trackNo) && DataManager.instance.trackTableDic.ContainsKey(trackNo) && bundleVersionList.ContainsKey(bundleName + ".unity3d"))
                {
                    Dictionary<string, object> bundle = bundleVersionList[bundleName + ".unity3d"] as Dictionary<string, object>;
                    mTrackLength = (Int64)bundle["length"];
                }
            } catch(Exception)
            {
            }

            // ダウンロード状況を保持
            while (!www.isDone)
            {
                mProgress = www.progress;
                yield return null;
            }

            yield return www;
            // On error the callback gets null and the failure is counted with the URL and error
            // text.
            if (www.error != null)
            {
                result(null);
                RankData.instance.CountNetworkError(10032, url, www.error);
            }
            else
            {
                RequestErrorHandler.instance.SetDisableScreen(false);
                // The callback runs before the bundle is stored, and only bundles flagged cache
                // are stored for reuse.
                result(www.assetBundle);
                if (Cacheable(bundleName + ".unity3d"))
                {
                    SaveAssetBundleRef(url, version, www.assetBundle);
                }
            }
            www.Dispose();
            mProgress = 0.0f;
        }
    }

    IEnumerator DownloadAssetBundle(KeyValuePair<string, object> pair, Action<bool> success)
    {
        // Unity's cache must be ready before LoadFromCacheOrDownload can check or store versions.
        while (!Caching.ready)
        {
            yield return null;
        }

        string url = GetUrl(pair.Key);
        // The key appends the raw ver value, which prints the same digits as the int version
        // SaveAssetBundleRef uses, so both paths share keys.
        string keyName = url + ((Dictionary<string, object>)pair.Value)["ver"];
        bool cache = (bool)((Dictionary<string, object>)pair.Value)["cache"];

        // Load from keyName
        if (dictAssetBundleRefs.ContainsKey(keyName))
        {
            // An already kept bundle ends the coroutine here without calling success.
            yield break;
        }

        int ver = (int)(Int64)((Dictionary<string, object>)pair.Value)["ver"];
        string crc = ((Dictionary<string, object>)pair.Value)["crc"] as string;
        using (WWW www = WWW.LoadFromCacheOrDownload(url, ver, GetCrc(pair.Key)))
        {
            while (!www.isDone)
            {
                if (mProgress != www.progress)
                {
                    mProgress = www.progress;
                }
                yield return null;
            }

            yield return www;

            // Errors are counted, the request disposed and false reported so StartBundleDownload
            // can retry.
            if (www.error != null)
            {
                RankData.instance.CountNetworkError(10031, url, www.error);
                www.Dispose();
                success(false);
                yield break;
            }

            // Non-cache bundles stay in Unity's disk cache but are released from memory right
            // away.
            if (cache)
            {
                SaveAssetBundleRef(url, ver, www.assetBundle);
            } else
            {
                www.assetBundle.Unload(false);
            }

            success(true);
            yield return null;
            www.Dispose();
            mProgress = 0.0f;
        }
    }

    void SaveAssetBundleRef(string url, int version, AssetBundle assetBundle)
    {
        // Dictionary.Add throws if the key is already present; the download paths check
        // dictAssetBundleRefs before fetching.
        string keyName = url + version.ToString();
        AssetBundleRef abRef = new AssetBundleRef(url, version);
        abRef.assetBundle = assetBundle;
        dictAssetBundleRefs.Add(keyName, abRef);
    }

    public bool Cacheable(string bundleName) {
        // A missing list, entry or cache key, or a wrong type, yields false, so unknown bundles
        // are treated as not cacheable and released after use.
        try {
            Dictionary<string, object> bundle = bundleVersionList[bundleName] as Dictionary<string, object>;
            bool cache = (bool)bundle["cache"];
            return cache;
        } catch (Exception) {
            return false;
        }
    }

    public UInt32 GetCrc(string bundleName) {
        // bundleName must include .unity3d and be listed; crc is parsed as hexadecimal, so 1A
        // gives 26. A missing entry or an unparsable string throws.
        Dictionary<string, object> bundle = bundleVersionList[bundleName] as Dictionary<string, object>;
        string crcHex = bundle["crc"] as string;
        return Convert.ToUInt32(crcHex, 16);
    }

    int GetLastetVersion(string bundleName) {
        // Returns 0 when the list is not loaded, the name is empty, or the bundle is unlisted; the
        // loaders treat any version that is not positive as unavailable.
        if (bundleVersionList != null && !string.IsNullOrEmpty(bundleName) && bundleVersionList.ContainsKey(bundleName))
        {
            Dictionary<string, object> bundle = bundleVersionList[bundleName] as Dictionary<string, object>;
            return (int)(Int64)bundle["ver"];
        } else
        {
            return 0;
        }
    }
}
