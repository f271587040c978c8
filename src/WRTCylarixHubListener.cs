/*
 * Bridges the hub plugin's callbacks into game state and keeps one persistent instance across
 * scenes. Init must run first: it registers the plugin's system-popup handling and pushes a
 * private listener onto the callback manager, and until then timeline registration is ignored.
 * Sign-in runs as a chain of callbacks. onInitialize restarts the session, an invalid session
 * leads to Login, and both the valid-session and login paths request the local user, whose handler
 * stores the player's ID, token and country and then queries the invite reward, whose reply calls
 * CheckAssetBundle. Friend and invite replies are parsed for statusCode and routed to
 * FriendDataManager, while timeline replies go to the registered ITimeline.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using MiniJSON;

    /// <summary>
    /// Persistent bridge between the Cylarix hub plugin and the game: it registers the callback
    /// listener and forwards timeline events to whatever UI is registered.
    /// </summary>
    public class WRTCylarixHubListener : MonoBehaviour
    {

        private static WRTCylarixHubListener m_instance;

        /// <summary>
        /// Holds the user_id text from the latest onLocalUser reply that has the key, and stays
        /// empty until then.
        /// </summary>
        public static string hubPlayerID = "";

        /// <summary>
        /// The first instance becomes the singleton and survives scene loads; any later copy
        /// destroys its GameObject.
        /// </summary>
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

        /// <summary>
        /// Null until Init runs; RegisterTimeline and UnregisterTimeline do nothing while it is
        /// null.
        /// </summary>
        private WRTCylarixHubListener.CylarixAPIListener listener;

        public static WRTCylarixHubListener instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// Registers for system popups, then creates the listener bound to this object and pushes
        /// it onto the callback manager, after which plugin replies reach the handlers below.
        /// </summary>
        public void Init()
        {
            CylarixHubPlugin.SetSystemPopupListener();
            listener = new WRTCylarixHubListener.CylarixAPIListener(this);
            CylarixAPICallbackMgr.Instance.PushListener(listener);
        }

        /// <summary>
        /// Only one timeline is held, so registering replaces any earlier one and later timeline
        /// callbacks go to the newest.
        /// </summary>
        public void RegisterTimeline(ITimeline timeline)
        {
            if (listener != null)
            {
                listener.RegisterTimeline(timeline);
            }
        }

        public void UnregisterTimeline()
        {
            if (listener != null)
            {
                listener.UnregisterTimeline();
            }
        }

        public void ShowEventPopup()
        {
            // The game-side flag is raised before the plugin page opens.
            GameManager.isShowEventPopup = true;
            CylarixHubPlugin.ShowEventPopupPage(true);
        }

        public void SetCylarixHubNickName(string nickName)
        {
            CylarixHubPlugin.ModifyNickName(nickName);
        }

        public void ShowClanArticle(int clanNo)
        {
            CylarixHubPlugin.ShowClanArticlePage(clanNo.ToString());
        }

        /// <summary>
        /// Queries the plugin only while the flag is false. The reply lands in onHasNewArticle,
        /// which sets the flag from the result, so once it is true further calls send nothing.
        /// </summary>
        public void HasNewArticle()
        {
            if (GameManager.isNewArticle == false)
                CylarixHubPlugin.HasNewArticle();
        }

        /// <summary>
        /// Uses the same guard for clan articles, sends the clan number as text and has its reply
        /// handled by onHasNewClanArticle.
        /// </summary>
        public void HasNewClanArticle(int clanNo)
        {
            if (GameManager.isNewClanArticle == false)
                CylarixHubPlugin.HasNewClanArticle(clanNo.ToString());
        }

        /// <summary>
        /// Acts only when the plugin reports a guest login: it clears the settings flag and opens
        /// the guide page, whose reply is handled by onShowLoginGuidePage. Other login types do
        /// nothing.
        /// </summary>
        public void ShowLogInGuidePage()
        {
            //Guest Login Check
            if(CylarixHubPlugin.GetLoginType() == (int)CylarixHubPlugin.LOGIN_TYPE.GUEST)
            {
                GameSettings.instance.isOpenLoginGuide = false;
                CylarixHubPlugin.ShowLoginGuidePage();
            }
        }



        /// <summary>
        /// Receives each plugin callback as a method taking the raw reply string, mostly JSON, and
        /// holds the single timeline that timeline replies are passed to.
        /// </summary>
        private class CylarixAPIListener : CylarixAPIInterface
        {
            private WRTCylarixHubListener parent;
            private ITimeline uiTimeline;

            public CylarixAPIListener(WRTCylarixHubListener _parent)
            {
                parent = _parent;
            }

            public void RegisterTimeline(ITimeline timeline)
            {
                uiTimeline = timeline;
            }

            public void UnregisterTimeline()
            {
                uiTimeline = null;
            }

            /// <summary>
            /// A system popup, whatever its message, sends the game back through ReLogin.
            /// </summary>
            public void onSystemPopup(string msg)
            {
                GameManager.instance.ReLogin();
            }

            public void onInitialize(string msg)
            {
                // Stopping before starting means each initialize begins a fresh session even if
                // one was already open; the title logo and network check follow.
                callBackMsg = "onInitialize";
                CylarixHubPlugin.CylarixStopSession();
                CylarixHubPlugin.CylarixStartSession();

                GameManager.instance.ShowTitleLogo();

                GameManager.instance.CheckNetwork();
            }

            public void onFailedToInitialize(string msg)
            {
                callBackMsg = "onFailedToInitialize\r\n" + msg;
            }

            public void onValidSession(string msg)
            {
                // A valid session skips Login and goes straight to the local-user query, the same
                // step onLogin ends with.
                callBackMsg = "onValidSession\r\n" + msg;

                    CylarixHubPlugin.GooglePlayOnStart();
                CylarixHubPlugin.LocalUser();
            }

            public void onInvalidSession(string msg)
            {
                // The login-start event is sent before Login is called, and onLogin sends the
                // matching end event.
                callBackMsg = "onInvalidSession\r\n" + msg;
				PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CYLARIX_LOGIN_START);
                CylarixHubPlugin.Login();
            }

            public void onLogin(string msg)
            {
				PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CYLARIX_LOGIN_END);
                callBackMsg = "onLogin\r\n" + msg;

                string test = CylarixHubPlugin.GetAccessToken();

                CylarixHubPlugin.LocalUser();
            }

            public void onFailedToLogin(string msg)
            {

                callBackMsg = "onFailedToLogin\r\n" + msg;
                var dic = Json.Deserialize(msg) as Dictionary<string, object>;

                string message = "Failed to login.";
                if (dic.ContainsKey("statusCode"))
                {
                    // This JSON parser returns whole numbers as long, so statusCode is unboxed as
                    // long; unboxing it as int would throw InvalidCastException.
                    long errcode = (long)dic["statusCode"];
                    // Error 954 quits the application with no dialog. Any other code goes into the
                    // message, so code 12 gives "Failed to login." followed by a new line and
                    // "Errorcode : 12". A reply without statusCode keeps the plain text.
                    if (errcode == 954)
                    {
                        Application.Quit();
                        return;
                    }
                    message = string.Format("Failed to login.\nErrorcode : {0}", errcode);
                }

                // The hub state is set before the one-button dialog with its Retry label is
                // activated and shown.
                GameManager.instance.hubState = GameManager.GameManagerState.CylarixHubLogin;
                NGUITools.SetActive(GameManager.instance.dialog.gameObject, true);
                GameManager.instance.dialog.TypeConvertTo(DialogController.DialogType.OneButton);
                GameManager.instance.dialog.ShowMessage(message, "Retry");
            }

            public void onLogout(string msg)
            {
                callBackMsg = "onLogout\r\n" + msg;
                // A logout leads to ReLogin, as a system popup, a reconnect request and a changed
                // account do.
                GameManager.instance.ReLogin();
            }


            public void onFailedToLogout(string msg)
            {
                callBackMsg = "onFailedToLogout\r\n" + msg;
            }

            public void onUnRegister(string msg)
            {
                callBackMsg = "onUnRegister\r\n" + msg;
            }

            public void onFailedToUnRegister(string msg)
            {
                callBackMsg = "onFailedToUnRegister\r\n" + msg;
            }

            public void onLocalUser(string msg)
            {
                callBackMsg = "onLocalUser";

                // Each key is read only if it is present. user_id is kept as text in hubPlayerID
                // and parsed as a 64-bit number for AuthConnector, so "40213" becomes 40213, and
                // the access token is fetched at the same moment. A non-numeric ID throws
                // FormatException after hubPlayerID is set but before the token is stored.
                var dic = Json.Deserialize(msg) as Dictionary<string, object>;
                if (dic.ContainsKey("result"))
                {
                    var result = (Dictionary<string, object>)dic["result"];
                    if (result.ContainsKey("user_id"))
                    {
                        hubPlayerID = result["user_id"] as String;
                        AuthConnector.playerID = Convert.ToInt64(hubPlayerID);
                        AuthConnector.cylarixAccessToken = CylarixHubPlugin.GetAccessToken();
                    }

                    if (result.ContainsKey("nick_name"))
                    {
                        string nick_name = result["nick_name"] as String;
                        GameManager.cylarixHubNickName = nick_name;
                    }
                }

                // The steps below run whether or not the keys were found: the description is set,
                // the country code feeds both the country group and AuthConnector, and Partytrack
                // starts with the player ID as its client ID.
                GameManager.instance.SetDescription("Login Complete.");
                
                string country = CylarixHubPlugin.GetCountry();
                GameManager.SetCountryGroup(country);
                AuthConnector.instance.CountryCode = country;

                Partytrack.start(0, "YOUR_PARTYTRACK_APP_KEY");
                Partytrack.setConfigure(Partytrack.ClientID, AuthConnector.playerID.ToString());

                // The invite-reward query is the last step of sign-in, and its reply in
                // onQueryInvitedUserReward continues the start-up.
                CylarixHubPlugin.QueryInvitedUserReward();
            }

            public void onFailedToLocalUser(string msg)
            {
                callBackMsg = "onFailedToLocalUser\r\n" + msg;
            }

            public void onSendMessage(string msg)
            {
                callBackMsg = "onSendMessage\r\n" + msg;
            }
            public void onFailedToSendMessage(string msg)
            {
                callBackMsg = "onFailedToSendMessage\r\n" + msg;
            }

            public void onQueryInvitedUserReward(string msg)
            {
                // isInvitedUser is set only when the reply has a result, but CheckAssetBundle runs
                // either way, so start-up moves on without it.
                var dic = Json.Deserialize(msg) as Dictionary<string, object>;
                long statusCode = (long)dic["statusCode"];
                if (dic.ContainsKey("result"))
                {
                    AuthConnector.isInvitedUser = (bool)dic["result"];
                }
                
                //Initialize ended
                GameManager.instance.CheckAssetBundle();
            }

            public void onFriends(string msg)
            {
                callBackMsg = "onFriends";
            }

            public void onFailedToFriends(string msg)
            {
                callBackMsg = "onFailedToFriends\r\n" + msg;
            }

            public void onInviteBySms(string msg)
            {
                callBackMsg = "onInviteBySms\r\n" + msg;
            }

            public void onFailedToInviteBySms(string msg)
            {
                callBackMsg = "onFailedToInviteBySms\r\n" + msg;
            }

            public void onShowProfilePage(string msg)
            {
                callBackMsg = "onShowProfile\r\n" + msg;
            }

            public void onShowArticlePage(string msg)
            {
                callBackMsg = "onShowArticlePage\r\n" + msg;
            }

            public void onShowArticleContentPage(string msg)
            {
                callBackMsg = "onShowArticleContentPage\r\n" + msg;
            }

            public void onShowLoginGuidePage(string msg)
            {
                callBackMsg = "onShowLoginGuidePage\r\n" + msg;

                // Only statusCode 1000 with a result is acted on. If the guide page reports a user
                // ID that differs from the old one, the new ID and a fresh token are stored and a
                // direct re-login follows. An unchanged ID, another status or a missing result
                // leaves everything as it is.
                var dic = Json.Deserialize(msg) as Dictionary<string, object>;
                long statusCode = (long)dic["statusCode"];
                if (statusCode == 1000)
                {
                    if (dic.ContainsKey("result"))
                    {
                        var result = (Dictionary<string, object>)dic["result"];
                        string oldUserId = (String)result["oldUserId"];
                        string newUserId = (String)result["newUserId"];

                        if (oldUserId != newUserId)
                        {
                            //userId Is Changed!!
                            AuthConnector.playerID = Convert.ToInt64(newUserId);
                            AuthConnector.cylarixAccessToken = CylarixHubPlugin.GetAccessToken();
                            GameManager.isDirectReLogin = true;
                            GameManager.instance.ReLogin();
                        }
                    }
                }
            }

            public void onShowAccountSettingPage(string msg)
            {
                callBackMsg = "onShowAccountSettingPage\r\n" + msg;
            }

            public void onAndroidPushMessage(string msg)
            {
                callBackMsg = "onAndroidPushMessage\r\n";
            }

            public void onIOSPushMessage(string msg)
            {
                callBackMsg = "onIOSPushMessage\r\n";
            }

            public void onRequestGameFriend(string msg)
            {
                callBackMsg = "onRequestGameFriend\r\n" + msg;
            }

            public void onFailedToRequestGameFriend(string msg)
            {
                callBackMsg = "onFailedToRequestGameFriend\r\n" + msg;
            }

            public void onAcceptFriend(string msg)
            {
                callBackMsg = "onAcceptFriend\r\n" + msg;
            }

            public void onFailedToAcceptFriend(string msg)
            {
                callBackMsg = "onFailedToAcceptFriend\r\n" + msg;
            }

            public void onRefuseFriend(string msg)
            {
                callBackMsg = "onRefuseFriend\r\n" + msg;
            }

            public void onFailedToRefuseFriend(string msg)
            {
                callBackMsg = "onFailedToRefuseFriend\r\n" + msg;
            }

            public void onGetFriendRequestList(string msg)
            {
                callBackMsg = "onGetFriendRequestList\r\n";

                // The raw reply is shown in a plugin dialog titled with the callback name, and
                // nothing here parses it.
                CylarixHubPlugin.ShowDialog("onGetFriendRequestList", msg);
            }

            public void onFailedToGetFriendRequestList(string msg)
            {
                callBackMsg = "onFailedToGetFriendRequestList\r\n";
            }

            public void onRandomGameUserList(string msg)
            {
                callBackMsg = "onRandomGameUserList\r\n";
                // Shows the raw reply the same way as onGetFriendRequestList.
                CylarixHubPlugin.ShowDialog("onRandomGameUserList", msg);
            }


            public void onFailedToRandomGameUserList(string msg)
            {
                callBackMsg = "onRandomGameUserList\r\n" + msg;
            }

            //friend invite
            public void onStoreLinkUrl(string msg)
            {
                callBackMsg = "onStoreLinkUrl\r\n" + msg;

                // Only statusCode 1000 with a result passes the download URL and recommend code to
                // FriendDataManager. Any other code, or 1000 without a result, is reported through
                // FailFriendError with that code.
                var dic = Json.Deserialize(msg) as System.Collections.Generic.Dictionary<string, object>;
                long statusCode = (long)dic["statusCode"];
                if (statusCode == 1000 && dic.ContainsKey("result"))
                {
                    var result = (Dictionary<string, object>)dic["result"];
                    string down_url = (String)result["down_url"];
                    string recommend_code = (String)result["recommend_code"];
                    FriendDataManager.instance.GetStoreLink(down_url, recommend_code);
                }
                else
                {
                    FriendDataManager.instance.FailFriendError(statusCode);
                }
            }


            public void onFailedToStoreLinkUrl(string msg)
            {
                callBackMsg = "onFailedToStoreLinkUrl\r\n" + msg;

                var dic = Json.Deserialize(msg) as System.Collections.Generic.Dictionary<string, object>;
                // Failure replies still carry a statusCode, which goes to the same error handler
                // the success callback uses for other codes.
                long statusCode = (long)dic["statusCode"];
                FriendDataManager.instance.FailFriendError(statusCode);
            }

            public void onSendSms(string msg)
            {
                callBackMsg = "onSendSms\r\n" + msg;

                var dic = Json.Deserialize(msg) as System.Collections.Generic.Dictionary<string, object>;
                long statusCode = (long)dic["statusCode"];
                // Code 1000 calls SendSmsSuccess, and any other code goes to FailFriendError.
                if (statusCode == 1000)
                {
                    FriendDataManager.instance.SendSmsSuccess();
                }
                else
                {
                    FriendDataManager.instance.FailFriendError(statusCode);
                }
            }

            public void onFailedToSendSms(string msg)
            {
                callBackMsg = "onFailedToSendSms\r\n" + msg;

                var dic = Json.Deserialize(msg) as System.Collections.Generic.Dictionary<string, object>;
                long statusCode = (long)dic["statusCode"];
                FriendDataManager.instance.FailFriendError(statusCode);
            }

            public void onModifyNickName(string msg)
            {
                callBackMsg = "onModifyNickName\r\n" + msg;
            }

            public void onFailedToModifyNickName(string msg)
            {
                callBackMsg = "onFailedToModifyNickName\r\n" + msg;
            }

            public void onGetSmsAuthCode(string msg)
            {
            }

            public void onFailedToGetSmsAuthCode(string msg)
            {
            }

            public void onGetRejoinTimestamp(string msg)
            {
            }

            public void onFailedToGetRejoinTimestamp(string msg)
            {
            }

            public void onVerifySmsCode(string msg)
            {
            }

            public void onFailedToVerifySmsCode(string msg)
            {
            }

            public void onQueryUserForReward(string msg)
            {
                callBackMsg = "onQueryUserForReward\r\n" + msg;
            }

            public void onFailedToQueryUserForReward(string msg)
            {
                callBackMsg = "onFailedToQueryUserForReward\r\n" + msg;
            }

            public void onOldUser(string msg)
            {
                callBackMsg = "onOldUser\r\n" + msg;
            }

            public void onFailedToOldUser(string msg)
            {
                callBackMsg = "onFailedToOldUser\r\n" + msg;
            }

            public void onShowClanArticlePage(string msg)
            {
                callBackMsg = "onShowClanArticlePage\r\n" + msg;
            }

            public void onGetRecommendCodeFromSMSMMS(string msg)
            {
                callBackMsg = "onGetRecommendCodeFromSMSMMS\r\n";
            }

            public void onFailedToGetRecommendCodeFromSMSMMS(string msg)
            {
                callBackMsg = "onFailedToGetRecommendCodeFromSMSMMS\r\n" + msg;
            }

            public void onHasNewArticle(string msg)
            {
                // Sets the new-article flag from result.isExist, which HasNewArticle checks before
                // querying again; a reply without a result leaves the flag as it was.
                var dic = Json.Deserialize(msg) as Dictionary<string, object>;
                if (dic.ContainsKey("result"))
                {
                    var result = (Dictionary<string, object>)dic["result"];
                    GameManager.isNewArticle = (bool)result["isExist"];
                }
            }

            public void onHasNewClanArticle(string msg)
            {
                // Works as onHasNewArticle does, but for the clan flag checked by
                // HasNewClanArticle.
                var dic = Json.Deserialize(msg) as Dictionary<string, object>;
                if (dic.ContainsKey("result"))
                {
                    var result = (Dictionary<string, object>)dic["result"];
                    GameManager.isNewClanArticle = (bool)result["isExist"];
                }
            }

            public void onRegistPhoneNumber(string msg)
            {

            }

            public void onFailedToRegistPhoneNumber(string msg)
            {

            }

            public void onQueryRegistedPhoneInfo(string msg)
            {

            }

            public void onFailedToQueryRegistedPhoneInfo(string msg)
            {

            }

            public void onGetFriendsEx(string msg)
            {

            }

            public void onFailedToGetFriendsEx(string msg)
            {

            }

            //invite
            public void onGetInvitationList(string msg)
            {
                // On code 1000 the result list is passed whole to FriendDataManager as the contact
                // list, and other codes go to FailFriendError.
                List<object> friends = null;

                var dic = Json.Deserialize(msg) as Dictionary<string, object>;
                long statusCode = (long)dic["statusCode"];
                if (statusCode == 1000)
                {
                    friends = (List<object>)dic["result"];
                    FriendDataManager.instance.LoadContactListComplete(friends);
                }
                else
                {
                    FriendDataManager.instance.FailFriendError(statusCode);
                }
            }

            public void onGetInflowFriends(string msg)
            {

                List<object> friends = null;

                var dic = Json.Deserialize(msg) as Dictionary<string, object>;
                long statusCode = (long)dic["statusCode"];
                // Unlike the contact list, a code other than 1000 here is reported through
                // LoadFriendListFail instead of FailFriendError.
                if (statusCode == 1000)
                {
                    friends = (List<object>)dic["result"];
                    FriendDataManager.instance.LoadInviteListComplete(friends);
                }
                else
                {
                    FriendDataManager.instance.LoadFriendListFail(statusCode);
                }
            }

            public void onSendTimelineMessage(string msg)
            {
                // Timeline replies are dropped while no timeline is registered, and the same check
                // guards each timeline callback.
                if(uiTimeline != null)
                {
                    uiTimeline.OnSendTimelineMessage(msg);
                }
            }

            public void onFailedToSendTimelineMessage(string msg)
            {
                if (uiTimeline != null)
                {
                    uiTimeline.OnFailedToSendTimelineMessage(msg);
                }
            }

            public void onGetTimelineList(string msg)
            {
                if (uiTimeline != null)
                {
                    uiTimeline.OnGetTimelineList(msg);
                }
            }

            public void onInitTimeline(string msg)
            {
                if (uiTimeline != null)
                {
                    uiTimeline.OnInitTimeline(msg);
                }
                // The ClanManager flags are updated even when no timeline is registered, so
                // initializing ends either way.
                ClanManager.instance.timeLineInitialized = true;
                ClanManager.instance.timeLineInitializing = false;
            }

            public void onNewTimeline(string msg)
            {
                if (uiTimeline != null)
                {
                    uiTimeline.OnNewTimeline(msg);
                }
            }

            public void onRefreshTimeline(string msg)
            {
                if (uiTimeline != null)
                {
                    uiTimeline.OnRefreshTimeline(msg);
                }
            }

            public void onInviteByIMessage(string msg)
            {
                callBackMsg = "onInviteByIMessage\r\n" + msg;

                var dic = Json.Deserialize(msg) as System.Collections.Generic.Dictionary<string, object>;
                long statusCode = (long)dic["statusCode"];
                // An iMessage invite reports through the same SendSmsSuccess and FailFriendError
                // paths as an SMS invite.
                if (statusCode == 1000)
                {
                    FriendDataManager.instance.SendSmsSuccess();
                }
                else
                {
                    FriendDataManager.instance.FailFriendError(statusCode);
                }
            }

            public void onFailedToInviteByIMessage(string msg)
            {
                callBackMsg = "onFailedToInviteByIMessage\r\n" + msg;

                var dic = Json.Deserialize(msg) as System.Collections.Generic.Dictionary<string, object>;
                long statusCode = (long)dic["statusCode"];
                FriendDataManager.instance.FailFriendError(statusCode);
            }

            public void onReconnectRequired(string msg)
            {                
                // A reconnect request is handled as a full re-login.
                GameManager.instance.ReLogin();
            }


        }

        /// <summary>
        /// Shared by the listener class, where many callbacks overwrite it with their name and
        /// often their reply, so it holds the most recent one recorded.
        /// </summary>
        private static string callBackMsg = "CylarixHub MMR Tellalix";
    }
