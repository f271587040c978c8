/*
 * Holds server configuration as static state: CheckAssetBundles fetches the server info JSON,
 * parses it with MiniJSON into dict, and copies the asset URL, server name, record flag, language
 * info and request timeout out of it, while the accessors below read other sections of dict
 * afterwards. GetBundleList and SetAuthIP therefore work only after a successful
 * CheckAssetBundles, and the language download reports back through the stored _onComplete
 * callback.
 */
using Common;
using MiniJSON;
using System.Collections.Generic;
using System;

public class BundleData
{
    public static Dictionary<string, string> languageFiles = new Dictionary<string, string>();
    public static string jsonString = null;
    public static string assetUrl;
    public static string languageUrl;
    public static string serverName = string.Empty;
	public static bool recordEnable = false;

    public static Dictionary<string, object> fontInfo;
    public static OnLanguageComplete _onComplete;
    public delegate void OnLanguageComplete();

    public static void OnLanguageDownloaded(string lanugage)
    {
        // Invokes whatever callback GetLanguageFile stored; the language argument is not used.
        _onComplete();
    }

    public static void GetLanguageFile(OnLanguageComplete onComplete)
    {
        // fontInfo is set by CheckAssetBundles, which must run first, and its language_info
        // section must hold a Language list.
        List<object> languageList = fontInfo["Language"] as List<object>;

        WWWDownloader.instance.GetLanguage(languageList, OnLanguageDownloaded);

        _onComplete = onComplete;
    }

    private static Dictionary<string, object> dict;
    public static int requestTimeout;
    public static Dictionary<string, object> GetBundleList()
    {
        // Throws if dict is null or lacks bundle_list; returns null when bundle_list is not a JSON
        // object.
        Dictionary<string, object> list = dict["bundle_list"] as Dictionary<string, object>;
        return list;
    }

    public static void SetAuthIP()
    {
        try {
            Dictionary<string, object> auth_server = dict["auth_server"] as Dictionary<string, object>;
            string ip = auth_server["ip"] as string;
            // The port arrives as Int64 from MiniJSON; any missing field leaves the AuthConnector
            // address unchanged.
            int port = (int)(Int64)auth_server["port"];
            AuthConnector.instance.AuthIP = ip;
            AuthConnector.instance.AuthPort = port;
        } catch (Exception) {
        }
    }

    public static string GetEmergencyMessage()
    {
        try {
            Dictionary<string, object> emergency = dict["emergency"] as Dictionary<string, object>;
            string message = emergency["message"] as string;
            return message;
        } catch (Exception)
        {
            return null;
        }
    }

    public static Dictionary<string, object> GetUpdateInfo()
    {
        try {
            Dictionary<string, object> update = dict["update"] as Dictionary<string, object>;
            return update;
        } catch (Exception)
        {
            return null;
        }
    }

    public static bool CheckAssetBundles() {
        GameManager.instance.ShowDownloadList(1, 1, "bundle list");
        string url = "https://game-api.example/api/v1/ServerInfo?platform_no=" + AuthConnector.platformNo + "&lang_no=" + AuthConnector.languageCode + "&client_ver=" + 72 + "&device_id=" + AuthConnector.deviceUniqueIdentifier + "&country_code=" + AuthConnector.countryCode;

        jsonString = WWWDownloader.instance.LoadServerString(url, null);
        // A null reply means the request failed, and the method returns false.
        if (jsonString == null)
        {
            return false;
        }
        // 通信によるデータ取得の場合、もし、通信失敗した場合、ここに飛んでくる。
        try
        {
            dict = Json.Deserialize(jsonString) as Dictionary<string, object>;
            try {
                assetUrl = dict["asset_url"] as string;
            } catch (Exception) {
            }
            try {
                serverName = dict["server_name"] as string;
            } catch (Exception) {
            }
            try
            {
                recordEnable = (bool)dict["record_enable"];
            }
            catch (Exception)
            {
            }
            fontInfo = dict["language_info"] as Dictionary<string, object>;
            // language_info and request_timeout are required; a missing one jumps to the catch
            // below even though the optional fields above were already set.
            requestTimeout = (int)(Int64)dict["request_timeout"];
            Def.SetTimeOut(requestTimeout);
            SetAuthIP();
            RankData.instance.ClearNetworkError();
        } catch (Exception)
        {
            // A reply that fails to parse fully still returns true when it carries an emergency
            // message or update info, so the caller can act on those; otherwise false.
            if (GetEmergencyMessage() != null && GetEmergencyMessage() != string.Empty)
            {
                return true;
            }
            if (GetUpdateInfo() != null)
            {
                return true;
            }
            return false;
        }
        return true;
    }
}
