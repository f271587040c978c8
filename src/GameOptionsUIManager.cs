/*
 * Runs the options popup, which has three tabs. The common tab shows the player ID and nickname
 * and holds the language and push settings. The controls tab sets camera view, control mode,
 * sensitivity, flip and speed unit, and the sound tab sets volumes and mutes. OnEnable subscribes
 * to shop, popup and back-key events, and RemoveDelegate unsubscribes them on the close paths. The
 * enableClick flag serializes user actions: handlers that start a popup, login, network request or
 * close clear it, and the matching callback or popup button handler sets it again. Closing runs
 * SaveLocalValue to write settings, then asks the server to change language only when the chosen
 * language differs from the current one.
 */
using UnityEngine;
using System.Collections;
using WrtSoundEffect;
using System.Text.RegularExpressions;

/// <summary>
/// Lives on the options root object and expects a child named Panel-Options; its parent must hold a
/// child named Main(Clone) carrying UIMain.
/// </summary>
public class GameOptionsUIManager : MonoBehaviour {

    public delegate void ChangePlayerInfo();
    public delegate void CloseGameOptionPopup();
    /// <summary>
    /// Shared across all instances and filled from the Panel-Shop object the first time OnEnable
    /// runs; later opens reuse the cached component.
    /// </summary>
    static ShopUIManager shopUIManager = null;

    /// <summary>
    /// Raised after a nickname change succeeds, so listeners can refresh their player info.
    /// </summary>
    public event ChangePlayerInfo changePlayerInfo;
    /// <summary>
    /// Raised at the end of ChangeCloseButton, after the panel is hidden; skipped when nothing has
    /// subscribed.
    /// </summary>
    public event CloseGameOptionPopup closeGameOptionPopup;

    public UILabel labelPlayerID;
    public UILabel labelNickname;

    public UISlider bgmSlider;
    public UISlider soundSlider;
    public UISlider sensitivitySlider;

    public UIToggle[] toggleLanguage;

    public UISprite spriteLeave;

    public UIToggle togglePush;
    public GameObject facebookObj;
    public UILabel labelFB;

    public UIToggle toggleTop;
    public UIToggle toggleBehind;
    public UIToggle toggleFlip;
    public UIToggle toggleMPH;

    public Transform trQuestion;
    public Transform trPush;
    public Transform trToggleBgmMute;
    public Transform trToggleSoundMute;
    public Transform trCommon;
    public Transform trControls;
    public Transform trSound;
    public Transform trControlNext;
    public Transform trControlPre;
    public UIToggle toggleControl;
    public UIToggle toggleCommon;
    public UIToggle toggleSound;

    public Transform trTopWheelControl;
    public Transform trTopArrowControl;
    public Transform trTopSliderControl;

    public Transform trControlMode;

    public UITexture m_txViewBackSample;
    public UITexture m_txViewTopSample;

    private int curLanguage = 0;
    private UILocalize localWarning;
    /// <summary>
    /// Shared by all instances and set once in Awake; OnEnable and RemoveDelegate attach and detach
    /// the popup button handlers on it.
    /// </summary>
    private static PopupUIManager popupUIManager;
    /// <summary>
    /// Server language code picked from the language toggles in SaveLocalValue; ChangeCloseButton
    /// compares it with AuthConnector.languageCode to decide whether to send a change request.
    /// </summary>
    private int currentLanguage;
    /// <summary>
    /// Highlight colour for the control-mode arrow that can still be pressed, while the other arrow
    /// is greyed; the components work out to 1, about 0.737 and 0.
    /// </summary>
    private Color orange = new Color(255 / 255.0f, 188 / 255.0f, 0 / 255.0f);
    private bool pushEnable;
    /// <summary>
    /// Busy flag: false while a popup, login, nickname request or close is in progress, which makes
    /// the click handlers and the back key return early.
    /// </summary>
    private bool enableClick;
    private bool mIsFBprocess;
    /// <summary>
    /// Becomes true once the controls tab has been opened; SaveLocalValue copies flip and MPH back
    /// to the settings only then, because before that tab loads them the toggles do not hold the
    /// stored values.
    /// </summary>
    private bool controlChange;

    void Awake()
    {
        // Panel-Popup must exist in the scene when Awake runs; its component is only taken while
        // the static cache is still null.
        UIPanel popupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();

        if (popupUIManager == null)
        {
            popupUIManager = popupPanel.GetComponent<PopupUIManager>();
        }
    }

    /// <summary>
    /// Built in Start and read by NameValidate, so NameValidate must not run before Start.
    /// </summary>
    Regex rx = null;

    void Start()
    {
        // Every typed character goes through NameValidate before the input field accepts it.
        inputNickName.onValidate = NameValidate;
        // Whitelist of allowed characters (digits, ASCII letters, whitespace and the listed script
        // ranges and accented letters); NameValidate matches it against one character at a time.
        rx = new Regex(@"^[0-9a-zA-Zᄀ-ᇸㄱ-ㆍ가-힣一-龥Ａ-Ｚａ-ｚｦ-ﾝぁ-ゔァ-ヴー々〆〤ÁÉÍÓÚ-áéíóu-ñÑàâçéèêëîïôûùüÿñæœ\s]*$");
    }

    public char NameValidate(string text, int charIndex, char ch)
    {
        // A character is kept only if it passes two filters: first a category check (letter,
        // digit, whitespace, punctuation, or $ and ^), then the regex. Returning '\0' makes the
        // input field drop it. A symbol such as '+' is a math symbol, not punctuation, so it is
        // dropped before the regex runs, while a Hangul syllable passes both filters.
        if (char.IsLetterOrDigit(ch)
            || char.IsWhiteSpace(ch)
            || char.IsPunctuation(ch)
            || ch.Equals('$')
            || ch.Equals('^'))
        {
            Match match = rx.Match(ch.ToString());
            if (match.Success)
            {
                return ch;
            }
            else
            {
                return '\0';
            }
        }
        return '\0';
    }

    void OnEnable()
    {
        // Panel-Shop must exist when the options open; as with the popup manager, the component is
        // fetched only while the static cache is null.
        UIPanel shopPanel = GameObject.Find("Panel-Shop").GetComponent<UIPanel>();

        if (shopUIManager == null)
        {
            shopUIManager = shopPanel.GetComponent<ShopUIManager>();
        }

        // These subscriptions are paired with RemoveDelegate; enabling again without a close in
        // between adds each handler a second time.
        shopUIManager.shopCloseButtnClicked += ShopCloseButtonClicked;
        popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;
        popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
        popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;
        popupUIManager.pushPopupCloseBtn += PushPopupCloseBtn;
        // A fresh open starts unlocked, whatever state the last close left the flag in.
        enableClick = true;
        BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
        this.transform.Find("Panel-Options").gameObject.SetActive(true);
        // Facebook button visibility follows GameManager.isEnableInviteFriend, and its label names
        // the action the button will take: logout when logged in, login otherwise.
        facebookObj.SetActive(GameManager.isEnableInviteFriend);
        if (CylarixFBHelper.Instance.IsFBLoggedin())
        {
            labelFB.text = Localization.Localize("MAIN_BTN_LOGOUT");
        }
        else
        {
            labelFB.text = Localization.Localize("MAIN_BTN_LOGIN");
        }
    }

    private void BackEvent()
    {
        // The back key does nothing while another action holds the lock or the shop is open over
        // the options; otherwise it goes through OnClose like the close button.
        if (enableClick == false)
            return;
        if (shopUIManager.isOpenShop == true)
            return;
        OnClose();
    }

    public void ShopCloseButtonClicked()
    {
        // The shop is opened from PushSinglePopupBtn after the insufficient-gem popup, and closing
        // it releases the lock ChangeNickName took.
        enableClick = true;
    }

    public void PushSinglePopupBtn(int popupType)
    {
        // Popup type 4 is the insufficient-gem popup from ChangeNickName. Its button hides the
        // nickname panel and opens the trophy shop while keeping the lock, which
        // ShopCloseButtonClicked later releases. Every other type, including 28, 0 and 1 used in
        // this class, just unlocks.
        if (popupType == 28)
        {
            enableClick = true;
        }
        else
        {
            if (popupType.Equals(4))
            {
                panelNickName.SetActive(false);
                shopUIManager.OpenTrophyShop();
            }
            else
                enableClick = true;
        }
    }

    public void PushChoosePopupLeftBtn(int popupType)
    {
        // Type 28 is the unregister confirmation opened by ChangeLeaveButton, whose left button is
        // Cancel; both branches release the lock, so the left button of any choose popup unlocks.
        if (popupType == 28)
        {
            enableClick = true;
        }
        else
        {
            enableClick = true;
        }
    }

    public void PushChoosePopupRightBtn(int popupType)
    {
        // The right button (OK) of the unregister confirmation starts the server call, and the
        // lock stays taken until StartUnregister's callback; other popup types are ignored.
        if (popupType == 28)
        {
            StartUnregister();
        }
    }

    public void PushPopupCloseBtn(int popupType)
    {
        // Closing any popup without pressing a button also releases the lock.
        if (popupType == 28)
        {
            enableClick = true;
        }
        else
        {
            enableClick = true;
        }
    }

    public void OnSensitivityChange()
    {
        // The slider value goes into one of four slots, picked by view (top toggle on or off) and
        // control mode. For example, top view with ARROW writes TopArrowSensitivity. A control
        // mode other than WHEEL or ARROW stores nothing.
        if (toggleTop.value)
        {
            if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
            {
                GameSettings.instance.TopWheelSensitivity = sensitivitySlider.value;
            }
            else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
            {
                GameSettings.instance.TopArrowSensitivity = sensitivitySlider.value;
            }
        }
        else
        {
            if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
            {
                GameSettings.instance.BehindArrowSensitivity = sensitivitySlider.value;
            }
            else if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
            {
                GameSettings.instance.BehindWheelSensitivity = sensitivitySlider.value;
            }
        }
    }

    public void OnControlNext()
    {
        // Moves only from WHEEL to ARROW; in ARROW or any other mode it returns before touching
        // the slider. After the switch the Pre arrow is highlighted, Next is greyed, the arrow
        // control sample is shown and the slider loads the stored sensitivity for the new mode.
        if (toggleTop.value)
        {
            if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
            {
                GameSettings.instance.controlMode = GameSettings.ControlMode.ARROW;
                trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
                trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
                trTopWheelControl.gameObject.SetActive(false);
                trTopArrowControl.gameObject.SetActive(true);
                trTopSliderControl.gameObject.SetActive(false);
            }
            else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
            {
                return;
            }
            else
            {
                return;
            }

            // This is always true after the WHEEL branch above, since the other branches return,
            // so the slider picks up TopArrowSensitivity.
            if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
            {
                sensitivitySlider.value = GameSettings.instance.TopArrowSensitivity;
            }
        }
        else
        {
            // Behind view switches the same sample objects as top view; only the sensitivity slot
            // read afterwards differs.
            if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
            {
                GameSettings.instance.controlMode = GameSettings.ControlMode.ARROW;
                trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
                trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
                trTopWheelControl.gameObject.SetActive(false);
                trTopArrowControl.gameObject.SetActive(true);
                trTopSliderControl.gameObject.SetActive(false);
            }
            else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
            {
                return;
            }
            else
            {
                return;
            }

            if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
            {
                sensitivitySlider.value = GameSettings.instance.BehindArrowSensitivity;
            }
        }
    }

    public void OnControlPre()
    {
        // Mirror of OnControlNext: moves only from ARROW to WHEEL, greys Pre, highlights Next,
        // shows the wheel sample and loads the wheel sensitivity for the current view.
        if (toggleTop.value)
        {
            if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
            {
                return;
            }
            else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
            {
                GameSettings.instance.controlMode = GameSettings.ControlMode.WHEEL;
                trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
                trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
                trTopWheelControl.gameObject.SetActive(true);
                trTopArrowControl.gameObject.SetActive(false);
                trTopSliderControl.gameObject.SetActive(false);
            }
            else
            {
                return;
            }

            if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
            {
                sensitivitySlider.value = GameSettings.instance.TopWheelSensitivity;
            }
        }
        else
        {
            if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
            {
                return;
            }
            else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
            {
                GameSettings.instance.controlMode = GameSettings.ControlMode.WHEEL;
                trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
                trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
                trTopWheelControl.gameObject.SetActive(true);
                trTopArrowControl.gameObject.SetActive(false);
                trTopSliderControl.gameObject.SetActive(false);
            }
            else
            {
                return;
            }

            if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
            {
                sensitivitySlider.value = GameSettings.instance.BehindWheelSensitivity;
            }
        }
    }

    public void OnCamearaTop()
    {
        // Returns unless the top toggle is now checked, so when the view toggles switch, only the
        // call for the newly checked one changes settings.
        if (toggleTop.value == false)
            return;

        m_txViewTopSample.gameObject.SetActive(true);
        m_txViewBackSample.gameObject.SetActive(false);

        // The view mode is written straight into the settings and is persisted when SaveLocalValue
        // calls SavePrefs on close.
        GameSettings.instance.viewMode = GameSettings.ViewMode.TOP_VIEW;

        // Refreshes the sample, slider and arrow colours so they match the view just chosen: WHEEL
        // greys Pre and highlights Next, ARROW does the reverse.
        if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
        {
            trTopWheelControl.gameObject.SetActive(true);
            trTopArrowControl.gameObject.SetActive(false);
            trTopSliderControl.gameObject.SetActive(false);
            sensitivitySlider.value = GameSettings.instance.TopWheelSensitivity;

            trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
            trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
        }
        else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
        {
            trTopWheelControl.gameObject.SetActive(false);
            trTopArrowControl.gameObject.SetActive(true);
            trTopSliderControl.gameObject.SetActive(false);
            sensitivitySlider.value = GameSettings.instance.TopArrowSensitivity;

            trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
            trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
        }

        // The control mode row is shown once either view is chosen.
        trControlMode.gameObject.SetActive(true);
    }

    public void OnCamearaBehind()
    {
        // Same steps as OnCamearaTop, but reads the behind-view sensitivity slots.
        if (toggleBehind.value == false)
            return;
        m_txViewTopSample.gameObject.SetActive(false);
        m_txViewBackSample.gameObject.SetActive(true);

        GameSettings.instance.viewMode = GameSettings.ViewMode.BEHIND_VIEW;

        if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
        {
            trTopWheelControl.gameObject.SetActive(true);
            trTopArrowControl.gameObject.SetActive(false);
            trTopSliderControl.gameObject.SetActive(false);
            sensitivitySlider.value = GameSettings.instance.BehindWheelSensitivity;

            trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
            trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
        }
        else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
        {
            trTopWheelControl.gameObject.SetActive(false);
            trTopArrowControl.gameObject.SetActive(true);
            trTopSliderControl.gameObject.SetActive(false);
            sensitivitySlider.value = GameSettings.instance.BehindArrowSensitivity;

            trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
            trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
        }

        trControlMode.gameObject.SetActive(true);
    }

    public void OnCommonlTab()
    {
        if (toggleCommon.value == false)
            return;
        trCommon.gameObject.SetActive(true);
        trControls.gameObject.SetActive(false);
        trSound.gameObject.SetActive(false);

        // Player ID and nickname are read fresh each time the tab opens, and the edit button is
        // then moved to sit after the nickname text.
        string strPlayerID = AuthConnector.playerID.ToString();

        labelPlayerID.text = strPlayerID;
        labelNickname.text = DataManager.instance.playerNickName;

        RefreshIconPosition();

        // Checks the toggle that matches the current server language code, using the same
        // index-to-code table as SaveLocalValue; for example 15303 checks index 2. A code not in
        // the list leaves the toggles as they were.
        if (AuthConnector.languageCode == 15302)
        {
            toggleLanguage[0].value = true;
        }
        else if (AuthConnector.languageCode == 15304)
        {
            toggleLanguage[1].value = true;
        }
        else if (AuthConnector.languageCode == 15303)
        {
            toggleLanguage[2].value = true;
        }
        else if (AuthConnector.languageCode == 15301)
        {
            toggleLanguage[3].value = true;
        }
        else if (AuthConnector.languageCode == 15305)
        {
            toggleLanguage[4].value = true;
        }
        else if (AuthConnector.languageCode == 15306)
        {
            toggleLanguage[5].value = true;
        }
        else if (AuthConnector.languageCode == 15307)
        {
            toggleLanguage[6].value = true;
        }
        else if (AuthConnector.languageCode == 15308)
        {
            toggleLanguage[7].value = true;
        }
        else if (AuthConnector.languageCode == 15309)
        {
            toggleLanguage[8].value = true;
        }

        // The push toggle mirrors the plugin's current Android push state, and SaveLocalValue
        // writes the toggle back on close.
        pushEnable = CylarixHubPlugin.IsAndroidPushEnabled();
        if (pushEnable == true)
            togglePush.value = true;
        else
            togglePush.value = false;
        trPush.gameObject.SetActive(true);
    }

    public void OnFacebookLogin()
    {
        // Locks clicks until the login or logout callback runs. When logged in, this button logs
        // out; otherwise it starts the chain OnConnectFacebook, then onUpdateFriendsFromFacebook.
        if (enableClick == false)
            return;
        enableClick = false;

        mIsFBprocess = true;

        if (CylarixFBHelper.Instance.IsFBLoggedin())
        {
            CylarixFBHelper.Instance.LogoutFacebook(OnDisconnectFacebook);
        }
        else
        {
            CylarixFBHelper.Instance.LoginFacebook(OnConnectFacebook);
        }

    }

    public void OnBGMVolumeChange()
    {
        // Music volume is saved right away and pushed to the BGMPlayer object if one exists.
        GameSettings.instance.user_settings_MusicVolume = bgmSlider.value;
        GameSettings.instance.SavePrefs();

        GameObject bgmPlayer = GameObject.Find("BGMPlayer");
        if (bgmPlayer != null)
        {
            bgmPlayer.GetComponent<UIBGMPlayer>().ChangeVolume();
        }

        // Keeps the mute toggle in step with the slider: dragging to 0 checks mute, moving above 0
        // unchecks it, and any other combination leaves it alone.
        if (bgmSlider.value == 0 && trToggleBgmMute.GetComponent<UIToggle>().value == false)
        {
            trToggleBgmMute.GetComponent<UIToggle>().value = true;
        }
        else if (bgmSlider.value > 0 && trToggleBgmMute.GetComponent<UIToggle>().value == true)
        {
            trToggleBgmMute.GetComponent<UIToggle>().value = false;
        }

        return;
    }

    public void OnSoundVolumeChange()
    {
        // Same mute sync as for music, but the sound volume is only stored here; SaveLocalValue
        // applies it to active sound players and saves prefs on close.
        if (soundSlider.value == 0 && trToggleSoundMute.GetComponent<UIToggle>().value == false)
        {
            trToggleSoundMute.GetComponent<UIToggle>().value = true;
        }
        else if (soundSlider.value > 0 && trToggleSoundMute.GetComponent<UIToggle>().value == true)
        {
            trToggleSoundMute.GetComponent<UIToggle>().value = false;
        }

        GameSettings.instance.user_settings_SoundVolume = soundSlider.value;
    }

    public void OnSoundTab()
    {
        if (toggleSound.value == false)
            return;
        trCommon.gameObject.SetActive(false);
        trControls.gameObject.SetActive(false);
        trSound.gameObject.SetActive(true);

        bgmSlider.value = GameSettings.instance.user_settings_MusicVolume;
        soundSlider.value = GameSettings.instance.user_settings_SoundVolume;

        // The stored flags can only check the mute toggles here, never uncheck them.
        if (GameSettings.instance.bgmMute == true)
        {
            trToggleBgmMute.GetComponent<UIToggle>().value = true;
        }
        if (GameSettings.instance.soundMute == true)
        {
            trToggleSoundMute.GetComponent<UIToggle>().value = true;
        }

        // The change handlers are attached only after a 0.3 second delay. On the first opening,
        // the slider values assigned above are therefore set before OnBGMVolumeChange and
        // OnSoundVolumeChange are in the sliders' lists.
        Invoke("SetOnChange", 0.3f);
    }

    void SetOnChange()
    {
        EventDelegate.Add(bgmSlider.onChange, OnBGMVolumeChange);
        EventDelegate.Add(soundSlider.onChange, OnSoundVolumeChange);
    }

    public void OnBGMMute()
    {
        // Mirrors the toggle into the setting, saves prefs and tells the BGM player, if present,
        // to apply the new volume.
        if (trToggleBgmMute.GetComponent<UIToggle>().value == true)
        {
            GameSettings.instance.bgmMute = true;
        }
        else if (trToggleBgmMute.GetComponent<UIToggle>().value == false)
        {
            GameSettings.instance.bgmMute = false;
        }

        GameSettings.instance.SavePrefs();

        GameObject bgmPlayer = GameObject.Find("BGMPlayer");
        if (bgmPlayer != null)
        {
            bgmPlayer.GetComponent<UIBGMPlayer>().ChangeVolume();
        }
    }

    public void OnSoundMute()
    {
        // Only updates the setting; it is saved with the other prefs when the options close.
        if (trToggleSoundMute.GetComponent<UIToggle>().value == true)
        {
            GameSettings.instance.soundMute = true;
        }
        else if (trToggleSoundMute.GetComponent<UIToggle>().value == false)
        {
            GameSettings.instance.soundMute = false;
        }

    }

    void RequestChangeLanguage()
    {
        // Sends the chosen code in request property 121, together with the player's money info and
        // the ENVIRONMENT property set to 1.
        tellalix.protocol.player_request_info requestInfo = new tellalix.protocol.player_request_info();
        var sender = new NetSender<tellalix.protocol.gc_ls_player_language_set_req, tellalix.protocol.gc_ls_player_language_set_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        requestInfo.SetPropTable((short)121, currentLanguage);
        sender.GetReq().SetRequestInfo(requestInfo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);

        // Runs when the answer arrives, after ChangeCloseButton has already hidden the panel; only
        // a SUCCESS result changes anything.
        sender.Send((ans) =>
        {
            var result = ans.GetResult();
            if (result == Common.ErrorCode.SUCCESS)
            {
                // The language code is taken from the answer rather than from currentLanguage and
                // is then mapped to a hub plugin language string; a code with no branch of its
                // own, such as 15301, falls to the last one.
                AuthConnector.languageCode = ans.GetAnswerInfo().GetPropTable((short)121);
                if (AuthConnector.languageCode == 15303)
                {
                    CylarixHubPlugin.SetLanguage("ja");
                }
                else if (AuthConnector.languageCode == 15302)
                {
                    CylarixHubPlugin.SetLanguage("ko");
                }
                else if (AuthConnector.languageCode == 15305)
                {
                    CylarixHubPlugin.SetLanguage("fr");
                }
                else if (AuthConnector.languageCode == 15306)
                {
                    CylarixHubPlugin.SetLanguage("de");
                }
                else if (AuthConnector.languageCode == 15307)
                {
                    CylarixHubPlugin.SetLanguage("it");
                }
                else if (AuthConnector.languageCode == 15308)
                {
                    CylarixHubPlugin.SetLanguage("es");
                }
                else if (AuthConnector.languageCode == 15304)
                {
                    CylarixHubPlugin.SetLanguage("zh-rcn");
                }
                else if (AuthConnector.languageCode == 15309)
                {
                    CylarixHubPlugin.SetLanguage("zh-ttw");
                }
                else
                {
                    CylarixHubPlugin.SetLanguage("en");
                }

                // After the switch the game reloads localized text, and the main screen shows its
                // league tooltip, the same call ChangeCloseButton makes when the language is
                // unchanged. The realtime notification is then hidden and shown again.
                GameManager.instance.ChangeLanguage();
                this.transform.parent.Find("Main(Clone)").GetComponent<UIMain>().DisplayLeaueTooltip();
                GameObject.Find("Panel-RealTimeNotification").GetComponent<UIRealTimeNotificationManager>().HideRealTimeNotification();
                GameObject.Find("Panel-RealTimeNotification").GetComponent<UIRealTimeNotificationManager>().ShowRealTimeNotification();
            }

        });
    }

    public void OnControlTab()
    {
        if (toggleControl.value == false)
            return;
        trCommon.gameObject.SetActive(false);
        trControls.gameObject.SetActive(true);
        trSound.gameObject.SetActive(false);

        // Loads the view toggle and slider from settings. In top view the matching sample and
        // arrow colours are set too. In behind view only the toggle and slider are set; the
        // ternary picks the wheel slot for WHEEL and the arrow slot for any other mode.
        if (GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW)
        {
            toggleTop.value = true;

            if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
            {
                sensitivitySlider.value = GameSettings.instance.TopWheelSensitivity;
                trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
                trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
                trTopWheelControl.gameObject.SetActive(true);
            }
            else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
            {
                sensitivitySlider.value = GameSettings.instance.TopArrowSensitivity;

                trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
                trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
                trTopArrowControl.gameObject.SetActive(true);
            }
        }
        else if (GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
        {
            toggleBehind.value = true;
            sensitivitySlider.value = GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL ? GameSettings.instance.BehindWheelSensitivity : GameSettings.instance.BehindArrowSensitivity;
        }

        if (GameSettings.instance.flip == true)
        {
            toggleFlip.value = true;
        }
        else
        {
            toggleFlip.value = false;
        }

        if (GameSettings.instance.MPH == true)
        {
            toggleMPH.value = true;
        }
        else
        {
            toggleMPH.value = false;
        }

        // Marks that the flip and MPH toggles now hold the stored values, so SaveLocalValue may
        // copy them back.
        controlChange = true;

    }

    void SaveLocalValue()
    {
        // Applies the sound volume to every active sound effect player before saving, since
        // OnSoundVolumeChange only stores the value.
        foreach (UISoundEffectPlayer player in NGUITools.FindActive<UISoundEffectPlayer>())
            player.ChangeVolume(GameSettings.instance.GetSoundPlayVol());

        if (controlChange == true)
        {
            GameSettings.instance.flip = toggleFlip.value;
            GameSettings.instance.MPH = toggleMPH.value;
        }

        GameSettings.instance.SavePrefs();
        int langCode = 0;

        // Picks the first checked language toggle; if none is checked, langCode stays 0. The index
        // is then turned into a server code, so index 2 gives 15303. An index of 9 or more matches
        // no case and leaves currentLanguage unchanged.
        for (int i = 0; i < toggleLanguage.Length; ++i)
        {
            if (toggleLanguage[i].value)
            {
                langCode = i;
                break;
            }
        }

        switch (langCode)
        {
            case 0:
                currentLanguage = 15302;
                break;
            case 1:
                currentLanguage = 15304;
                break;
            case 2:
                currentLanguage = 15303;
                break;
            case 3:
                currentLanguage = 15301;
                break;
            case 4:
                currentLanguage = 15305;
                break;
            case 5:
                currentLanguage = 15306;
                break;
            case 6:
                currentLanguage = 15307;
                break;
            case 7:
                currentLanguage = 15308;
                break;
            case 8:
                currentLanguage = 15309;
                break;
        }
        // The push preference goes to the plugin, then CloseOption unsubscribes the events and
        // hides the panel; ChangeCloseButton keeps running after this returns.
        CylarixHubPlugin.SetAndroidPushEnabled(togglePush.value);
        CloseOption();
    }

    public void OnConnectFacebook(bool isOpen)
    {
        // After a successful login the friend list is fetched, and the lock is released in
        // onUpdateFriendsFromFacebook; when isOpen is false the lock is released here.
        if (isOpen == true)
        {
            CylarixFBHelper.Instance.UpdateFriendsFromFacebook(onUpdateFriendsFromFacebook);
        }
        else
        {
            mIsFBprocess = false;
            enableClick = true;
        }
    }

    public void onUpdateFriendsFromFacebook(bool isSuccess, long status)
    {
        // A failed friend update still counts as logged in: auto-login is turned on, stored as
        // FacebookAutoLogin = 1 in PlayerPrefs, and the label switches to logout. Only success
        // marks the player as an invited user.
        if (isSuccess == true)
        {
            AuthConnector.isInvitedUser = true;
        }

        GameSettings.instance.isAutoConnectFB = true;
        PlayerPrefs.SetInt("FacebookAutoLogin", 1);
        labelFB.text = Localization.Localize("MAIN_BTN_LOGOUT");
        mIsFBprocess = false;
        enableClick = true;
    }

    public void OnDisconnectFacebook()
    {
        // Logout clears auto-login in both the settings and PlayerPrefs and turns the label back
        // to login.
        GameSettings.instance.isAutoConnectFB = false;

        PlayerPrefs.SetInt("FacebookAutoLogin", 0);

        labelFB.text = Localization.Localize("MAIN_BTN_LOGIN");
        mIsFBprocess = false;
        enableClick = true;
    }

    void CloseOption()
    {
        // Unsubscribes before hiding, so events from the shop, popups or back key stop reaching
        // these handlers while the options are closed.
        RemoveDelegate();

        this.transform.Find("Panel-Options").gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void OnQuestion()
    {
        if (enableClick == false)
            return;
        enableClick = false;

        StartCoroutine(ChangeQuestionButton());
    }

    IEnumerator ChangeQuestionButton()
    {
        // Opens the help FAQ page, passing game code, language, player ID, device model, OS,
        // market number and version as query parameters. The device model is Base64 of its UTF-8
        // bytes before URL escaping; for example "AB" becomes "QUI=", and the escape step then
        // encodes the '='.
        string deviceModel = SystemInfo.deviceModel;

        string url = "http://m.cs.helpdesk.example/FaQ?" +
            "code="		    +     WWW.EscapeURL("YOUR_CS_GAME_CODE") +
            "&lang="		+     WWW.EscapeURL(AuthConnector.countryCode.ToLower()) +
            "&id="          +     WWW.EscapeURL(AuthConnector.playerID.ToString()) +
            "&devicemodel="	+     WWW.EscapeURL(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(deviceModel))) +
            "&os="		    +     WWW.EscapeURL(SystemInfo.operatingSystem) +
            "&market="		+     WWW.EscapeURL(AuthConnector.platformNo.ToString()) +
            "&gameVersion="	+     WWW.EscapeURL("1.4.2");

        Application.OpenURL(url);

        // The lock is released straight after OpenURL, and the coroutine ends in the same frame.
        enableClick = true;
        yield break;
    }

    public void OnClose()
    {
        // The lock is not released on this path; OnEnable resets it on the next open. The back-key
        // handler is removed here already, so a second back press cannot start another close.
        if (enableClick == false)
            return;
        enableClick = false;
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        
        StartCoroutine(ChangeCloseButton());
    }

    IEnumerator ChangeCloseButton()
    {
        // SaveLocalValue must run first, because it fills currentLanguage from the toggles for the
        // comparison below. It also calls CloseOption, so the panel is already hidden and the
        // delegates removed. The steps below repeat that work and run in the same call, because
        // nothing yields before yield break.
        SaveLocalValue();

        // For example, a current code of 15302 with toggle index 2 checked gives currentLanguage
        // 15303, so the server request is sent; equal codes skip it and only show the league
        // tooltip.
        if (AuthConnector.languageCode != currentLanguage)
        {
            enableClick = false;
            RequestChangeLanguage();
        }
        else
        {
            this.transform.parent.Find("Main(Clone)").GetComponent<UIMain>().DisplayLeaueTooltip();
        }
        RemoveDelegate();

        this.transform.Find("Panel-Options").gameObject.SetActive(false);
        this.gameObject.SetActive(false);

        if(closeGameOptionPopup != null){
            closeGameOptionPopup();
        }

        yield break;
    }

    /// <summary>
    /// Undoes every subscription made in OnEnable; removing a handler that is not attached does
    /// nothing, so repeated calls on the close paths have no further effect.
    /// </summary>
    void RemoveDelegate(){
        shopUIManager.shopCloseButtnClicked -= ShopCloseButtonClicked;

        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
        popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
        popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
        popupUIManager.pushPopupCloseBtn -= PushPopupCloseBtn;
    }

    IEnumerator ChangeLeaveButton()
    {
        // Type 28 ties this popup to the handlers above: Cancel is the left button and OK the
        // right one, which starts StartUnregister.
        popupUIManager.OpenChoosePopup(Localization.Localize("POPUPTITLE_UNREGISTER"), Localization.Localize("POPUPSTRING_UNREGISTER"), Localization.Localize("CANCEL"), Localization.Localize("OK"), 28);
        yield break;
    }

    public void RefreshIconPosition()
    {
        UISprite sprite = btnNickName.gameObject.transform.Find("Background").GetComponent<UISprite>();
        // Sets x to the label's x plus its width, plus half the button sprite's width, plus 10,
        // and keeps y and z unchanged. For example, label x 100, width 80 and sprite width 41 give
        // 100 + 80 + 20 + 10 = 210, since the integer division drops the half.
        btnNickName.gameObject.transform.localPosition = new Vector3(labelNickname.transform.localPosition.x + labelNickname.width + sprite.width / 2 + 10, btnNickName.gameObject.transform.localPosition.y, btnNickName.gameObject.transform.localPosition.z);
    }

    /// <summary>
    /// Widgets of the nickname change popup; inputNickName gets its validator in Start, and
    /// labelInputNickName holds the text that ChangeNickName reads.
    /// </summary>
    public GameObject panelNickName;
    public UIInput inputNickName;
    public UILabel labelNickNameWarning;
    public UILabel labelInputNickName;
    public UILabel labelNickNameCost;
    public UIButton btnNickName;

    public void ShowNickNamePopup()
    {
        if (enableClick == false)
            return;
        panelNickName.SetActive(true);
        labelNickNameWarning.text = Localization.Localize("ACCOUNT_NICKNAME_DESC");
        labelInputNickName.text = string.Empty;
        // The cost is shown with thousands grouping and no decimals, so 1500 appears as 1,500
        // under a culture that groups with commas.
        labelNickNameCost.text = string.Format("{0:n0}", DataManager.instance.changeNicknameCost);
    }

    public void ChangeNickName()
    {
        if (enableClick == false)
            return;
        enableClick = false;

        // Not having enough stars opens popup type 4 and keeps the lock; PushSinglePopupBtn then
        // opens the trophy shop, and ShopCloseButtonClicked unlocks. Each later check that fails
        // shows a warning and unlocks.
        if (PlayerDataManager.instance.GetPlayerStar() < DataManager.instance.changeNicknameCost)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_GEM_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_GEM_DESC"), Localization.Localize("OK"), 4);
            return;
        }

        // Names are compared and sent in upper case, so typing "ab" counts as the same name when
        // the label shows "AB".
        string nickNameText = labelInputNickName.text.ToUpper();

        if (nickNameText == labelNickname.text)
        {
            labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_OVERWRITE");
            enableClick = true;
            return;
        }

        if (nickNameText.Contains(" ") || nickNameText.Contains("\n"))
        {
            labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_SPACE");
            enableClick = true;
            return;
        }

        // Length must be 2 to 9 characters inclusive: "AB" passes and a 10-character name fails.
        if (nickNameText.Length < 2 || nickNameText.Length > 9)
        {
            labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_LENGTH");
            enableClick = true;
            return;
        }

        var sender = new NetSender<tellalix.protocol.gc_ls_player_set_nickname_req, tellalix.protocol.gc_ls_player_set_nickname_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        var requestInfo = sender.GetReq().GetRequestInfo();
        // The request carries the cost in property 22400 and the new name in text slot 403.
        requestInfo.SetPropTable((short)22400, DataManager.instance.changeNicknameCost);

        sender.GetReq().SetTextTable((short)403, nickNameText);   //요청할 닉네임

        sender.GetReq().SetRequestInfo(requestInfo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);

        sender.Send((ans) =>
        {
            var result = ans.GetResult();

            if (result == Common.ErrorCode.SUCCESS)
            {
                // The displayed and stored nickname come from the server's answer, while the hub
                // plugin gets the upper-cased text that was sent.
                string pNickName = ans.GetTextTable((short)403);   //서버에서 다시 받아온 결과
                WRTCylarixHubListener.instance.SetCylarixHubNickName(nickNameText);
                DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                labelNickname.text = DataManager.instance.playerNickName = pNickName;

                if (changePlayerInfo != null)
                {
                    changePlayerInfo();
                }

                RefreshIconPosition();
                panelNickName.SetActive(false);
                // Success popup type 0 unlocks through PushSinglePopupBtn or PushPopupCloseBtn.
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_NICKNAME_CHANGE_TITLE"), Localization.Localize("POPUP_NICKNAME_CHANGE_COMPLETE"), Localization.Localize("OK"), 0);
            }
            else if (result == 23003)
            {
                // Server result 23003 gets the same warning as choosing the current name, and the
                // popup stays open for another try.
                labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_OVERWRITE");
                enableClick = true;
            }
            else
            {
                // Other results show their code in an error popup of type 1, whose button or close
                // unlocks.
                popupUIManager.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"), string.Format(Localization.Localize("ERROR_CODE"), result), Localization.Localize("OK"), 1);
            }   
        }
        );

    }

    public void CloseNicknamePopup()
    {
        // Ignored while a nickname request is pending, so the panel stays open until the answer
        // arrives.
        if (enableClick == false)
            return;
        panelNickName.SetActive(false);
    }

    // 탈퇴
    public void Unregister()
    {
        // Locks and opens the confirmation; the lock stays taken until a popup button handler or
        // StartUnregister's callback releases it.
        if (enableClick == false)
            return;
        enableClick = false;

        StartCoroutine(ChangeLeaveButton());
    }

    public void StartUnregister()
    {
        // On success, local rank and party track files are deleted and events unsubscribed. The
        // hub account is then unregistered, the player ID reset to 0 and the game sent back to
        // login with isDirectReLogin off.
        StartCoroutine(LobbyConnector.instance.Unregister((bool ret, short code) =>
        {
            if (ret == true && code == Common.ErrorCode.SUCCESS)
            {
                RankData.DeleteAllFiles();
                Party.PartytrackData.DeleteAllFiles();
                RemoveDelegate();
                GameManager.isDirectReLogin = false;
                CylarixHubPlugin.UnRegister();
                AuthConnector.playerID = 0;
                GameManager.instance.ReLogin();
            }
            else
            {
                // Failure codes map to retry popups. 10002 is a network problem, with the text
                // chosen by current reachability. 10011, 10012, 10021 and 10022 are timeouts,
                // 10013 and 10023 are deserialize failures, and 21001 shows the maintenance popup.
                // Any other code shows nothing.
                if (code == 10002)
                {
                    string msg;
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                        msg = Localization.Localize("ERROR_NETWORK_DISABLED");
                    else
                        msg = Localization.Localize("ERROR_NETWORK_UNSTABLE");

                    RequestErrorHandler.instance.ShowUnregistRetryPopup(this, RequestErrorHandler.errorType.UNREGIST_NETWORK_DISABLE, msg);
                }
                else if (code == 10022 || code == 10012 || code == 10011 || code == 10021)
                {
                    RequestErrorHandler.instance.ShowUnregistRetryPopup(this, RequestErrorHandler.errorType.UNREGIST_TIMEOUT, Localization.Localize("ERROR_TIMEOUT"));
                }
                else if (code == 10013 || code == 10023)
                {
                    RequestErrorHandler.instance.ShowUnregistRetryPopup(this, RequestErrorHandler.errorType.UNREGIST_DESERIALIZE_FAIL, Localization.Localize("ERROR_DESERIALIZE_FAIL"));
                }
                else if (code == 21001)
                {
                    RequestErrorHandler.instance.ShowSystemErrorPopup("ERROR_UNDER_MAINTENANCE", true);
                }
            }

            // Runs for every outcome, success included.
            enableClick = true;
        }));
    }
}
