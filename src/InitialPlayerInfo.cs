/*
 * Lets a new player choose a nickname at startup and then registers the player. The name field is
 * seeded from the first comma-separated part of the Google account ID, filtered by the same
 * character check that the input box uses. The button handler then checks for spaces, length and a
 * clash with the hub player ID before sending the name. An accepted nickname leads straight to
 * player registration, whose success hands control to GameManager and destroys this object.
 * enabledClick blocks repeat presses while a request is pending and is set again wherever the
 * player may try once more.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class InitialPlayerInfo : MonoBehaviour
{
    public GameObject uiPlayerNickName;
    public UIInput inputNickName; //? 닉네임 입력창?
    public UILabel labelNickNameWarning; //? 오버라이트 경고 확인 가능
    public UILabel labelNickName;

    /// <summary>
    /// Built in Start before InitValue runs, because InitValue calls NameValidate, which needs it.
    /// </summary>
    private Regex rx;
    
	/// <summary>
	/// False until InitValue finishes and while a nickname request is pending; the button does
	/// nothing while it is false.
	/// </summary>
	private bool enabledClick;

    void Start()
    {
        // The input box runs each typed character through NameValidate.
        inputNickName.onValidate = NameValidate;
        rx = new Regex(@"^[0-9a-zA-Zᄀ-ᇸㄱ-ㆍ가-힣一-龥Ａ-Ｚａ-ｚｦ-ﾝぁ-ゔァ-ヴー々〆〤ÁÉÍÓÚ-áéíóu-ñÑàâçéèêëîïôûùüÿñæœ\s]*$");

        InitValue();
    }

    /// <summary>
    /// 닉네임 입력시 제한조건 : 한글 영문 숫자 최대 9
    /// </summary>
    public char NameValidate(string text, int charIndex, char ch)
    {
        char ret = ch;

        // A character must pass both tests: first a category check (letter, digit, whitespace,
        // punctuation, '$' or '^'), then the regex on that character alone. For example, '#'
        // counts as punctuation but is outside the regex set, so it becomes '\0', which rejects
        // it.
        if (char.IsLetterOrDigit(ch) || char.IsWhiteSpace(ch) || char.IsPunctuation(ch) || ch.Equals('$') || ch.Equals('^'))
        {
            if (rx.IsMatch(ch.ToString()))
            {
                ret = ch;
            }
            else
            {
                ret = '\0';
            }
        }
        else
        {
            ret = '\0';
        }

        return ret;
    }

    private void InitValue()
    {
        labelNickNameWarning.text = Localization.Localize("ACCOUNT_NICKNAME_DESC");

        string googleAccountId = GooglePlayServiceHelper.GetGoogleAccountId();

        if (string.IsNullOrEmpty(googleAccountId))
        {
            labelNickName.text = Localization.Localize("NICKNAME_INPUT");
        }
        else
        {
            char[] seps = { ',' };
            // Only the text before the first comma is used; with no comma the whole ID is used.
            string[] googleAccountInfo = googleAccountId.Split(seps);

            string name = string.Empty;

            var tempChars = googleAccountInfo[0].ToCharArray();
            for (int i=0; i<tempChars.Length; ++i)
            {
                // Reuses the input filter so the seeded name holds only characters the input box
                // would accept.
                if (NameValidate(string.Empty, 0, tempChars[i]) != '\0')
                {
                    name += tempChars[i];
                }
            }

            // Fewer than 2 kept characters falls back to the localized prompt; more than 9 are cut
            // to the first 9, so "abcdefghijkl" becomes "ABCDEFGHI".
            if (name == string.Empty || name.Length < 2)        					//? 아무이름도 없거나, 두글자 미만이면?
            {
                name = Localization.Localize("NICKNAME_INPUT");
            }
            else if (name.Length > 9)       										//? 열자 이상이면?
            {
                name = name.Substring(0, 9);
            }

            // Whitespace passes the filter, so a seeded name with a space is rejected later by
            // SetPlayerNickName.
            labelNickName.text = name.ToUpper();
        }
		
		enabledClick = true;	
    }

    //Action of button
    public void SetPlayerNickName()
    {
        if (enabledClick == false)
            return;

		// Cleared before validation so a second press is ignored; each failed local check sets it
		// again.
		enabledClick = false;
        // The name is upper-cased before every check and is sent in that form.
        string nickNameText = labelNickName.text.ToUpper();		//? 스트링 "대문자"로 변환

        if (nickNameText.Contains(" ") || nickNameText.Contains("\n")) 				//? contains? 공백에 "개행문자"까지..?
        {

            labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_SPACE");
            enabledClick = true;

        }
        else if (nickNameText.Length < 2 || nickNameText.Length > 9)
        {

            labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_LENGTH");
            enabledClick = true;

        }
        else if (nickNameText == WRTCylarixHubListener.hubPlayerID)
        {

            labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_OVERWRITE");
            enabledClick = true;

        }
        else
        {

            // The panel is hidden before the request; only the final fallback branch shows it
            // again.
            NGUITools.SetActive(uiPlayerNickName.gameObject, false);

            AuthConnector.instance.SetRegisterNickName(nickNameText, (bool ret, short code) =>
                {
                    // Registration starts only after the nickname is accepted; the hub nickname is
                    // set once registration has been requested, not when it completes.
                    if (code == Common.ErrorCode.SUCCESS)
                    {
                        RequestErrorHandler.instance.SetDisableScreen(false);
                        SetPlayerRegistor();

                        WRTCylarixHubListener.instance.SetCylarixHubNickName(nickNameText);
                    }
                    else if (code == 10002)
                    {
                        // For 10002 the message depends on device reachability: no network at all,
                        // or a network that is reachable but unstable.
                        string msg;
                        if (Application.internetReachability == NetworkReachability.NotReachable)
                        {
                            msg = Localization.Localize("ERROR_NETWORK_DISABLED");
                        }
                        else
                        {
                            msg = Localization.Localize("ERROR_NETWORK_UNSTABLE");
                        }

                        RequestErrorHandler.instance.ShowInitialPlayerInfoRetryPopup(this, RequestErrorHandler.errorType.NICKNAME_NETWORK_DISABLE, msg);
                        enabledClick = true;
                    }
                    else if (code == 10012 || code == 10011)
                    {
                        //time out
                        RequestErrorHandler.instance.ShowInitialPlayerInfoRetryPopup(this, RequestErrorHandler.errorType.NICKNAME_TIMEOUT, Localization.Localize("ERROR_TIMEOUT"));
                        enabledClick = true;
                    }
                    else if (code == 10013)
                    {
                        //deserialize
                        RequestErrorHandler.instance.ShowInitialPlayerInfoRetryPopup(this, RequestErrorHandler.errorType.NICKNAME_DESERIALIZE_FAIL, Localization.Localize("ERROR_DESERIALIZE_FAIL"));
                        enabledClick = true;
                    }

                    else if (code == 20001)
                    {
                        // These three system codes open a system popup and leave enabledClick
                        // false and the panel hidden.
                        RequestErrorHandler.instance.ShowSystemErrorPopup(string.Empty, true);
                    }
                    else if (code == 21001)
                    {
                        RequestErrorHandler.instance.ShowSystemErrorPopup("ERROR_UNDER_MAINTENANCE", true);
                    }
                    else if (code == 21002)
                    {
                        RequestErrorHandler.instance.ShowSystemErrorPopup("ERROR_CLIENT_VERSION_MISMATCH", true);
                    }
                    else
                    {
                        // Any code not handled above is shown as a name clash, and the panel and
                        // the button come back so the player can edit the name.
                        labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_OVERWRITE");
                        NGUITools.SetActive(uiPlayerNickName.gameObject, true);

                        RequestErrorHandler.instance.SetDisableScreen(false);
                        enabledClick = true;
                    }
                });
        }
    }

    public void SetPlayerRegistor()
    {
        // Runs after a successful nickname request; its retry popups pass COUNTRY error types
        // instead of the NICKNAME ones.
        AuthConnector.instance.SetRegisterPlayer((bool ret2, short code2) =>
            {
                // Success here is the literal 1; the object is destroyed last, after GameManager
                // is told the player info is complete.
                if (code2 == 1)
                {
                    RequestErrorHandler.instance.SetDisableScreen(false);
                    GameManager.instance.CompletePlayerInfo();

                    NGUITools.Destroy(gameObject);
                }
                else if (code2 == 10002)
                {
                    string msg;
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        msg = Localization.Localize("ERROR_NETWORK_DISABLED");
                    }
                    else
                    {
                        msg = Localization.Localize("ERROR_NETWORK_UNSTABLE");
                    }

                    RequestErrorHandler.instance.ShowInitialPlayerInfoRetryPopup(this, RequestErrorHandler.errorType.COUNTRY_NETWORK_DISABLE, msg);
                }
                else if (code2 == 10012 || code2 == 10011)
                {
                    //time out
                    RequestErrorHandler.instance.ShowInitialPlayerInfoRetryPopup(this, RequestErrorHandler.errorType.COUNTRY_TIMEOUT, Localization.Localize("ERROR_TIMEOUT"));
                }
                else if (code2 == 10013)
                {
                    //deserialize
                    RequestErrorHandler.instance.ShowInitialPlayerInfoRetryPopup(this, RequestErrorHandler.errorType.COUNTRY_DESERIALIZE_FAIL, Localization.Localize("ERROR_DESERIALIZE_FAIL"));
                }

                else if (code2 == 20001)
                {
                    RequestErrorHandler.instance.ShowSystemErrorPopup(string.Empty, true);
                }

                else if (code2 == 21001)
                {
                    RequestErrorHandler.instance.ShowSystemErrorPopup("ERROR_UNDER_MAINTENANCE", true);
                }
                else if (code2 == 21002)
                {
                    RequestErrorHandler.instance.ShowSystemErrorPopup("ERROR_CLIENT_VERSION_MISMATCH", true);
                }
            });
    }
}
