/*
 * Runs game requests to the lobby server one at a time. Each Send waits until no other request is
 * in flight and no error popup is up, connects and logs in through LobbyConnector if needed, then
 * sends and waits for the answer. The caller's dispatch function handles the compressed answer
 * type for the span of one request. Within this class the wait is released by OnReceived, by the
 * timeout, or by a failed connect. Failures raise popup events that receive the original request;
 * other results go to OnComplete.
 */
using UnityEngine;
using System.Collections;
using System;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;


public class LobbySender : MonoBehaviour
{
    public static LobbySender m_instance = null;
    /// <summary>
    /// isBusy covers the whole request, including reconnect and result handling; pendingReq covers
    /// only the span until an answer or timeout. While either is set, new Sends wait.
    /// </summary>
    private bool isBusy = false;
    private bool pendingReq = false;
    private IObjectBase pendingMsg = null;
    private DispatchFunction pendingDispatchFunc = null;
    private short serverResult = -1;

	#region Singleton DP
    void Awake() {
        if( m_instance == null ) {
            m_instance = this;
			DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
		}
    }

	public static  LobbySender instance {
        get {
            return m_instance;
        }
    }
    #endregion
	
	public delegate void ShowSystemErrorPopup(string msg_key = "", bool needTerminate = true);
	public event ShowSystemErrorPopup showSystemErrorPopup;
	
	public delegate void ShowMissMatchPopup(); 
	public event ShowMissMatchPopup showMissMatchPopup;
		
	/// <summary>
	/// Receives everything needed to resend the same request, so a retry can call Send again with
	/// the original arguments.
	/// </summary>
	public delegate void ShowRetryPopup(IObjectBase msg, uint ansTypeId, DispatchFunction func, System.Action<bool,short> OnComplete, string popup_msg);
	public event ShowRetryPopup showRetryPopup;

	public delegate void SetDisableScreen(bool turnOn);
	public event SetDisableScreen setDisableScreen;

	/// <summary>
	/// isDisabled is invoked on every attempt without a null check, so a handler has to be attached
	/// before the first Send.
	/// </summary>
	public delegate bool IsDisabled();
	public event IsDisabled isDisabled;
	
    /// <summary>
    /// Returns at once. The request runs in a coroutine, and its outcome reaches OnComplete or one
    /// of the popup events.
    /// </summary>
    public void Send(IObjectBase msg, uint ansTypeId, DispatchFunction func, System.Action<bool, short> OnComplete)
    {
		StartCoroutine(ConnectionCheck(msg, ansTypeId, func, OnComplete));
    }
	
	public IEnumerator ConnectionCheck(IObjectBase msg, uint ansTypeId, DispatchFunction func, System.Action<bool, short> OnComplete)
	{
        yield return new WaitForFixedUpdate();
        yield return new WaitForEndOfFrame();

        bool isErrorPopupOn = isDisabled();

        // When another request is running or an error popup is up, this attempt waits 0.1 s and
        // starts a new ConnectionCheck, so requests queue by polling instead of failing.
        if (!pendingReq && !isBusy && !isErrorPopupOn)
		{
			isBusy = true;
			pendingReq = true;
			pendingDispatchFunc = func;
			pendingMsg = msg;
			// With no live lobby link, a full auth and lobby login runs first. On success the
			// message is sent; on failure the code selects a popup or is passed to OnComplete.
			if(!LobbyConnector.instance.IsConnected())
			{
	            yield return StartCoroutine(LobbyConnector.instance.Connect((bool ret, short code) => {
					if(ret && code == ErrorCode.SUCCESS)
					{
						StartCoroutine(SendToLobbyServer(msg, ansTypeId, func, OnComplete));
					}
					else
					{
						#region Reconnection
						if(showRetryPopup != null && code == 10002)
						{
							RankData.instance.CountNetworkError(code, string.Empty, string.Empty);
							if(Application.internetReachability == NetworkReachability.NotReachable)
							{
								showRetryPopup(msg, ansTypeId, func, OnComplete, "ERROR_NETWORK_DISABLED");
							}
							else
							{	// network exist, but cannot connect auth/lobby
								showRetryPopup(msg, ansTypeId, func, OnComplete, "ERROR_NETWORK_UNSTABLE");
							}
						}
						else if(showRetryPopup != null && (code == ErrorCode.AUTH_TIMEOUT || code == ErrorCode.AUTH_CONNECT_FAIL || code == ErrorCode.LOBBY_TIMEOUT || code == ErrorCode.LOBBY_CONNECT_FAIL))
						{
							RankData.instance.CountNetworkError(code, string.Empty, string.Empty);
							showRetryPopup(msg, ansTypeId, func, OnComplete, "ERROR_TIMEOUT");
						}
						else if(showRetryPopup != null && (code == ErrorCode.AUTH_DESERIALIZE_ERROR || code == ErrorCode.LOBBY_DESERIALIZE_ERROR))
						{
							RankData.instance.CountNetworkError(code, string.Empty, string.Empty);
							showRetryPopup(msg, ansTypeId, func, OnComplete, "ERROR_DESERIALIZE_FAIL");
						}
						#endregion
						else if(code == ErrorCode.UNDER_MAINTENANCE)
						{
							showSystemErrorPopup("ERROR_UNDER_MAINTENANCE");
						}
                        else if(code == ErrorCode.PLAYER_BLOCKED)
                        {
                            showSystemErrorPopup("ERROR_BLOCKED_PLAYER");
                        }
                        else if(code == ErrorCode.SESSION_KEY_MISMATCH)
                        {
                            showSystemErrorPopup("ERROR_LOST_SESSION");
                        }
						else if(code == ErrorCode.VERSION_NOT_MATCH)
						{
							showSystemErrorPopup("ERROR_CLIENT_VERSION_MISMATCH");
						}
						else if(showMissMatchPopup != null && code == ErrorCode.ENUM_MISMATCH)
						{
							/// enum value mismatch, so if the game tried to read new enum value, then throw error. block for safety.
							showMissMatchPopup();
						}
						else
						{					
							OnComplete(ret, code);
						}					

						// Every failure branch frees the sender here. On success,
						// SendToLobbyServer clears isBusy itself.
						pendingReq = false;
						isBusy = false;
					}
				}));
			}
			else
			{
				StartCoroutine(SendToLobbyServer(msg, ansTypeId, func, OnComplete));
			}
		}
        else
        {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(ConnectionCheck(msg, ansTypeId, func, OnComplete));
        }
	}
	
    /// <summary>
    /// The caller's dispatch function becomes the answer handler for the compressed answer type. It
    /// is removed after the wait, whether the answer came or the wait timed out.
    /// </summary>
    private IEnumerator SendToLobbyServer(IObjectBase msg, uint ansTypeId, DispatchFunction func, System.Action<bool, short> OnComplete)
    {
        LobbyConnector.instance.connector.AddDispatcher(gc_compressed_ans.StaticTypeInfo().Id, func);

        bool ret = LobbyConnector.instance.connector.Link.Send(msg);

        float TIMEOUT = Def.TIME_OUT;
        yield return new WaitForSeconds(0.1f);
        // Stops any earlier name-started WaitForComplete chain, so two timers never run against
        // the same pendingReq.
        StopCoroutine("WaitForComplete");       
        yield return StartCoroutine("WaitForComplete", TIMEOUT);
        LobbyConnector.instance.connector.RemoveDispatcher(gc_compressed_ans.StaticTypeInfo().Id);

        // 10024 is the code WaitForComplete below writes on timeout; like 10025, it leads to a
        // retry popup carrying the original request.
        if (showRetryPopup != null && serverResult == 10024)
        {
			RankData.instance.CountNetworkError(serverResult, string.Empty, string.Empty);
			showRetryPopup(msg, ansTypeId, func, OnComplete, "ERROR_TIMEOUT");
        }
        else if(showMissMatchPopup != null && serverResult == ErrorCode.ENUM_MISMATCH)
        {
			/// enum value mismatch, so if the game tried to read new enum value, then throw error. block for safety.
			showMissMatchPopup();
        }
		else if(showSystemErrorPopup != null && serverResult == ErrorCode.WS_PID_ERR)
		{
			showSystemErrorPopup(string.Empty, true);
		}
		else if(showRetryPopup != null && serverResult == 10025)
		{
			RankData.instance.CountNetworkError(serverResult, string.Empty, string.Empty);
			showRetryPopup(msg, ansTypeId, func, OnComplete, "ERROR_DESERIALIZE_FAIL");
		}
        else if(serverResult == ErrorCode.UNDER_MAINTENANCE)
        {
			showSystemErrorPopup("ERROR_UNDER_MAINTENANCE");
        }
		else
		{
			// Only the normal path re-enables the screen and calls OnComplete; popup paths leave
			// both to the popup handlers.
			if(setDisableScreen != null) setDisableScreen(false);
	        OnComplete(ret, serverResult);
		}
		
		// Cleared on every path after sending so the next queued ConnectionCheck can go ahead; by
		// now pendingReq is already false from OnReceived or the timeout.
		isBusy = false;
    }
	
    /// <summary>
    /// Polls like LobbyConnector's version, but on timeout it resets both connections, writes 10024
    /// and clears pendingReq itself.
    /// </summary>
    IEnumerator WaitForComplete(float remainTime)
    {
        remainTime -= 100;
        yield return new WaitForSeconds(0.1f);
      
        if (pendingReq)
        {	
			if (remainTime > 0) //TIMEOUT
            {				
                yield return StartCoroutine("WaitForComplete", remainTime);
            }
            else
            {
                AuthConnector.instance.Disconnect();
                LobbyConnector.instance.Disconnect();
				serverResult = 10024;
                pendingReq = false;
                yield break;
            }
        }
        else
        {			
            yield break;
        }
    }
	
    /// <summary>
    /// Records the code for SendToLobbyServer and clears pendingReq, which ends its wait at the
    /// next 0.1 s check.
    /// </summary>
    public void OnReceived(uint ansTypeId, short code)
    {
        serverResult = code;
        pendingReq = false;
    }

    void OnDestroy()
    {
        if(m_instance == this)
        {
            ReleaseSelf();
        }
    }

	/// <summary>
	/// Stops every coroutine of this sender, including queued checks and pending waits, then clears
	/// the singleton.
	/// </summary>
	public void ReleaseSelf()
	{
		StopAllCoroutines();
		m_instance = null;
        System.GC.Collect();
    }
}
