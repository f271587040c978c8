using System;
using SpringCat.NET.Wave;
using UnityEngine;

/// <summary>
/// Answers failed requests for the whole game: a screen blocker while a request runs, and an
/// error popup of its own (kept over scene changes) whose button retries what failed, or quits
/// after a fatal error. It serves the lobby sender's events and the screens' own calls.
/// </summary>
public class RequestErrorHandler : MonoBehaviour
{
	public enum errorType
	{
		UNREGIST_NETWORK_DISABLE,
		UNREGIST_TIMEOUT,
		UNREGIST_DESERIALIZE_FAIL,
		NICKNAME_NETWORK_DISABLE,
		NICKNAME_TIMEOUT,
		NICKNAME_DESERIALIZE_FAIL,
		COUNTRY_NETWORK_DISABLE,
		COUNTRY_TIMEOUT,
		COUNTRY_DESERIALIZE_FAIL,
	}

	private static RequestErrorHandler m_instance = null;

	public GameObject disableScreen;
	public PopupUIManager popup;

	/// <summary>
	/// What the open popup's button does; null while no popup is open.
	/// </summary>
	private Action onPopupButton = null;

	public static RequestErrorHandler instance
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

	void Start()
	{
		if (m_instance != this)
			return;

		LobbySender.instance.showRetryPopup += ShowRetryPopup;
		LobbySender.instance.showSystemErrorPopup += ShowSystemErrorPopup;
		LobbySender.instance.showMissMatchPopup += ShowMissMatchPopup;
		LobbySender.instance.setDisableScreen += SetDisableScreen;
		LobbySender.instance.isDisabled += IsPopupOpen;

		popup.pushSinglePopupBtn += OnPopupButton;
		popup.pushPopupCloseBtn += OnPopupButton;
	}

	public void SetDisableScreen(bool turnOn)
	{
		NGUITools.SetActive(disableScreen, turnOn);
	}

	private bool IsPopupOpen()
	{
		return onPopupButton != null;
	}

	private void ShowPopup(string message, Action onButton)
	{
		SetDisableScreen(false);
		onPopupButton = onButton;
		popup.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"), message, Localization.Localize("OK"), ApplicationConfig.POPUP_ERROR);
	}

	private void OnPopupButton(int popupType)
	{
		Action onButton = onPopupButton;
		onPopupButton = null;
		if (onButton != null)
			onButton();
	}

	/// <summary>
	/// A retry blocks the screen again; the retried request unblocks it when it succeeds.
	/// </summary>
	private void ShowRetry(string message, Action retry)
	{
		ShowPopup(message, () =>
		{
			SetDisableScreen(true);
			retry();
		});
	}

	private void ShowRetryPopup(IObjectBase msg, uint ansTypeId, DispatchFunction func, Action<bool, short> onComplete, string popupMsgKey)
	{
		ShowRetry(Localization.Localize(popupMsgKey), () => LobbySender.instance.Send(msg, ansTypeId, func, onComplete));
	}

	/// <summary>
	/// With needTerminate the button quits the game; without, it only closes the popup.
	/// </summary>
	public void ShowSystemErrorPopup(string msgKey, bool needTerminate)
	{
		string message = Localization.Localize(string.IsNullOrEmpty(msgKey) ? "ERROR_SYSTEM_ERROR" : msgKey);
		ShowPopup(message, () =>
		{
			if (needTerminate)
				Application.Quit();
		});
	}

	/// <summary>
	/// The server sent a value this client does not know: only an update helps.
	/// </summary>
	private void ShowMissMatchPopup()
	{
		ShowPopup(Localization.Localize("ERROR_CLIENT_VERSION_MISMATCH"), Application.Quit);
	}

	public void ShowLogInRetryPopup(string message)
	{
		ShowRetry(message, GameManager.instance.LoginRetry);
	}

	/// <summary>
	/// A track's bundle failed to download: the retry loads the race's track again.
	/// </summary>
	public void ShowAssetBundleRetryPopup(string msgKey)
	{
		ShowRetry(Localization.Localize(msgKey), TransitionManager.instance.OnInitialToRaceLoadingScreenComplete);
	}

	public void ShowUnregistRetryPopup(GameOptionsUIManager gameOptions, errorType type, string message)
	{
		ShowRetry(message, gameOptions.StartUnregister);
	}

	/// <summary>
	/// The retry sends the nickname again, or the player registration after it.
	/// </summary>
	public void ShowInitialPlayerInfoRetryPopup(InitialPlayerInfo playerInfo, errorType type, string message)
	{
		bool nickname = type == errorType.NICKNAME_NETWORK_DISABLE || type == errorType.NICKNAME_TIMEOUT || type == errorType.NICKNAME_DESERIALIZE_FAIL;
		ShowRetry(message, nickname ? (Action)playerInfo.SetPlayerNickName : playerInfo.SetPlayerRegistor);
	}
}
