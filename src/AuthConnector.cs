/*
 * Logs the player in to the authentication server through a singleton component that survives
 * scene loads, and leaves the lobby address and session values on it for the lobby login. A caller
 * starts Connect, SetRegisterNickName or SetRegisterPlayer. ConnectAuth opens the socket if
 * needed, installs the 8-byte key and calls Certify, which picks one of three request coroutines
 * from the static registerMode. Each request registers a one-shot handler for the compressed
 * answer type, sends, sets pendingReq and polls WaitForComplete; the handler stores serverResult
 * and clears pendingReq, and the coroutine then reports (sent, serverResult). Every answer shares
 * one type id, so only one request can be outstanding on the connector at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;

public class AuthConnector : MonoBehaviour
{
	private Connector connector;
	/// <summary>
	/// True from the moment a request is sent until its answer handler runs; WaitForComplete polls
	/// it to tell when the answer has arrived.
	/// </summary>
	private bool pendingReq = false;
	
	// for move after login
	[HideInInspector]
	public string lobbyIp;
	[HideInInspector]
	public int lobbyPort;
	/// <summary>
	/// Holds the outcome of the most recent request: the server's result code, or
	/// AUTH_DESERIALIZE_ERROR or AUTH_TIMEOUT set on this side.
	/// </summary>
	private short serverResult = -1;
		
	/// <summary>
	/// Static so other components can read it without the instance; Awake resets it to 0 when the
	/// first instance starts.
	/// </summary>
	public static long playerID = 0;
	public static short platformNo = 21;
	
	public static string countryCode = "KR";
	public static string cylarixAccessToken = string.Empty;
	
	public static string deviceUniqueIdentifier = string.Empty;
	
	public static int languageCode = 15301;
	public static bool isUnRegisted = false;
	public static bool isInvitedUser = false;	

	/// <summary>
	/// Chooses which request Certify sends. Only SetRegisterNickName, SetRegisterPlayer and a
	/// successful player registration change it.
	/// </summary>
	private static RegisterStatus registerMode = RegisterStatus.REGISTER_NONE;

#region Singleton DP
	private static AuthConnector m_instance = null;
    /// <summary>
    /// Keeps only the first instance alive across scene loads. Later copies destroy their whole
    /// GameObject, so any other components on it are lost too.
    /// </summary>
    void Awake() {
        if( m_instance == null ) {
			m_instance = this;
			deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
			playerID = 0;
			DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
		}
    }

	public static AuthConnector instance {
        get {
            return m_instance;
        }
    }
    #endregion
			
	private string ip;
	private int port;
    
	/// <summary>
	/// The Connector is added in Start, not Awake, so the connector field is still null if
	/// IsConnected or Connect runs before Start.
	/// </summary>
	void Start()
	{
        connector = gameObject.AddComponent<Connector>();
	}
	
	/// <summary>
	/// Auth server address used by Connect, SetRegisterNickName and SetRegisterPlayer; it has to be
	/// set before any of them runs.
	/// </summary>
	public string AuthIP
	{
		set { ip = value; }
		get { return ip; }
	}
	public int AuthPort
	{
		set { port = value; }
	}
    string crashLog;
    /// <summary>
    /// When set, each login request attaches it. OnCompleteCertification clears it once a login
    /// answer parses, whatever the result code.
    /// </summary>
    public string CrashLog
    {
        set { crashLog = value; }
    }
	public string CountryCode
	{
		get { return countryCode; }
		set { countryCode = value; }
	}

	/// <summary>
	/// Not a pure query: when the socket is down or has no Link it calls Disconnect, which swaps in
	/// a fresh Connector before the next connect.
	/// </summary>
	public bool IsConnected()
	{
		if(connector.Connected && connector.Link != null) return true;
		else
		{
			Disconnect();
			return false;
		}
	}
	
	/// <summary>
	/// Waits to the end of the frame, then reports SUCCESS at once if a live link exists, without
	/// logging in again. Otherwise it opens and certifies through ConnectAuth.
	/// </summary>
	public IEnumerator Connect(System.Action<bool,short> OnComplete)
	{
		yield return new WaitForEndOfFrame();
								
		if(IsConnected())
		{
			OnComplete(true, ErrorCode.SUCCESS);
			yield break;
		}
		yield return StartCoroutine(ConnectAuth(ip, port, OnComplete));
	}

	/// <summary>
	/// If the socket is already open it skips the connect and only re-runs Certify. Otherwise
	/// OnComplete is called from inside the connect callback, with either the login result or the
	/// connect error.
	/// </summary>
	IEnumerator ConnectAuth(string ip, int port, System.Action<bool,short> OnComplete)
	{
		yield return new WaitForEndOfFrame();
				  
		if(!connector.Connected)
		{
	        yield return StartCoroutine(connector.Connect(ip, port, Def.TIME_OUT, (bool ret, short errorCode) => {
			    if(ret && errorCode == ErrorCode.SUCCESS)
			    {
				    // The 64-bit value is split into bytes, most significant first; for example
				    // 0x0102030405060708 gives key[0]=0x01 through key[7]=0x08. The key is set
				    // before Certify sends, so the login request goes out under it.
				    ulong cryptoKey = Def.TELLALIX_AUTH_CRYPTO_KEY();
					byte[] key = new byte[8]; 
					key[0] = (byte)((cryptoKey >> 56) & 0xff); 
					key[1] = (byte)((cryptoKey >> 48) & 0xff); 
					key[2] = (byte)((cryptoKey >> 40) & 0xff); 
					key[3] = (byte)((cryptoKey >> 32) & 0xff); 
					key[4] = (byte)((cryptoKey >> 24) & 0xff); 
					key[5] = (byte)((cryptoKey >> 16) & 0xff); 
					key[6] = (byte)((cryptoKey >> 8) & 0xff); 
					key[7] = (byte)(cryptoKey & 0xFF); 
				    connector.Link.SetCryptoKey(key);
				    Certify(OnComplete);
			    }
			    else
			    {
				    // A closed socket is reported as AUTH_CONNECT_FAIL so callers see an
				    // auth-specific code; other errors pass through unchanged. Both cases are
				    // counted in RankData.
				    if(errorCode == ErrorCode.CLOSED_SOCKET)
                    {
					    OnComplete(ret, (short)ErrorCode.AUTH_CONNECT_FAIL);
						RankData.instance.CountNetworkError(ErrorCode.AUTH_CONNECT_FAIL, string.Empty, string.Empty);
				    }
				    else
                    {
					    OnComplete(ret, errorCode);
						RankData.instance.CountNetworkError(errorCode, string.Empty, string.Empty);
				    }
			    }
		    }));
		}
        else
        {
            Certify(OnComplete);
            yield break;
        }

    }

	/// <summary>
	/// Picks the request from registerMode: nickname verification, player registration, or a plain
	/// login. Each lambda only forwards the result to OnComplete.
	/// </summary>
	public void Certify(System.Action<bool,short> OnComplete)
	{
        if (registerMode == RegisterStatus.VERIFIRED_NICKNAME) {
            StartCoroutine(
                RegisterNickNameAuth((bool ret, short code)=> {
                OnComplete(ret, code);
            }));
        } else if (registerMode == RegisterStatus.REGISTER_PLAYER_INFO) {
            StartCoroutine(
                RegisterPlayerAuth((bool ret, short code) => {
                OnComplete(ret, code);
            }));
        } else {
            StartCoroutine(
                CertificationAuth((bool ret, short code)=> {
                OnComplete(ret, code);
            }));
        }
	}

    /// <summary>
    /// Written by the registration and login answers, and sent back as session_key_new in the next
    /// login request.
    /// </summary>
    public int asSessionKey = 0;
    /// <summary>
    /// Session id from the login answer. LobbyConnector sends it as session_id in the lobby login
    /// and in the unregister request.
    /// </summary>
    [HideInInspector]
    public uint accessToken = 0;
    /// <summary>
    /// Chat session id from the login answer, passed to the lobby login as chat_session_id.
    /// </summary>
    [HideInInspector]
    public uint asSessionID = 0;

    /// <summary>
    /// Stores the name, switches registerMode and reconnects; ConnectAuth ends in Certify, so the
    /// nickname request is what gets sent. The mode stays set afterwards, so later Certify calls
    /// verify the nickname again until SetRegisterPlayer changes it.
    /// </summary>
    public void SetRegisterNickName(string nickName, System.Action<bool, short> OnComplete)
    {
        registerMode = RegisterStatus.VERIFIRED_NICKNAME;
        registerNickName = nickName;
        StartCoroutine(ConnectAuth(ip, port, OnComplete)); 
    }

    private string registerNickName;
    private string flagCode;

    IEnumerator RegisterNickNameAuth(System.Action<bool, short> OnComplete) 
    {
        gc_as_player_verify_nickname_req authNickNameReq = new gc_as_player_verify_nickname_req();
        authNickNameReq.SetPlayerNo(playerID);

        authNickNameReq.SetTextTable(TextColumn.nickname, registerNickName);

        // Added before Send so the handler is already in place when the answer is dispatched.
        connector.AddDispatcher(gc_compressed_ans.StaticTypeInfo().Id, OnCompleteSetNickName);

        authNickNameReq.GetRequestInfo().SetPropTable(PropColumn.session_flag, PropDef.SESSION_RECONNECTION);

        bool ret = connector.Link.Send(authNickNameReq);
        pendingReq = true;

        float TIMEOUT = Def.TIME_OUT;
        // Started by name so WaitForComplete can restart itself by name. The yield returns only
        // after the handler cleared pendingReq or the timeout branch ran.
        yield return StartCoroutine("WaitForComplete", TIMEOUT);
        OnComplete(ret, serverResult);
    }

    /// <summary>
    /// The stream holds a compressed wrapper, which is unwrapped, decompressed and parsed as the
    /// nickname answer. A failure at any step gives AUTH_DESERIALIZE_ERROR. Removing the dispatcher
    /// makes the handler one-shot.
    /// </summary>
    void OnCompleteSetNickName(Link link, System.IO.Stream stream)
    {
        gc_as_player_verify_nickname_ans answer = new gc_as_player_verify_nickname_ans();

        gc_compressed_ans gc_compressed_answer = new gc_compressed_ans();
        if (gc_compressed_answer.Deserialize(stream) && answer.Deserialize(Util.DecompressServerAnswer(gc_compressed_answer.GetData())))
        {
            serverResult = answer.GetResult();
        }
        else
        {
            serverResult = ErrorCode.AUTH_DESERIALIZE_ERROR;
        }

        connector.RemoveDispatcher(gc_compressed_ans.StaticTypeInfo().Id);
        pendingReq = false;
    }

    /// <summary>
    /// Switches to player registration and reconnects. The request is filled from the static
    /// country, language, device and token fields, so those have to be set first.
    /// </summary>
    public void SetRegisterPlayer(System.Action<bool, short> OnComplete)
    {
        registerMode = RegisterStatus.REGISTER_PLAYER_INFO;
        StartCoroutine(ConnectAuth(ip, port, OnComplete));
    }

    IEnumerator RegisterPlayerAuth(System.Action<bool, short> OnComplete)
    {
        gc_as_player_register_req authCountryCodeReq = new gc_as_player_register_req();
        authCountryCodeReq.SetPlayerNo(playerID);
        authCountryCodeReq.GetRequestInfo().SetPropTable(PropColumn.platformno, platformNo);
        // CertificationAuth sends the same literal version, 72.
        authCountryCodeReq.GetRequestInfo().SetPropTable(PropColumn.version, 72);

        authCountryCodeReq.GetRequestInfo().SetPropTable(PropColumn.language_code, languageCode);
        authCountryCodeReq.SetTextTable(TextColumn.country_code, countryCode);

        authCountryCodeReq.SetTextTable(TextColumn.device_id, deviceUniqueIdentifier);
        authCountryCodeReq.SetTextTable(TextColumn.device_model, SystemInfo.deviceModel);
        authCountryCodeReq.SetTextTable(TextColumn.device_os, SystemInfo.operatingSystem);

        authCountryCodeReq.SetTextTable(TextColumn.session_key, cylarixAccessToken);

        connector.AddDispatcher(gc_compressed_ans.StaticTypeInfo().Id, OnCompleteSetCountryCode);

        authCountryCodeReq.GetRequestInfo().SetPropTable(PropColumn.session_flag, PropDef.SESSION_RECONNECTION);

        bool ret = connector.Link.Send(authCountryCodeReq);
        pendingReq = true;

        float TIMEOUT = Def.TIME_OUT;
        yield return StartCoroutine("WaitForComplete", TIMEOUT);
		// Only a successful registration returns registerMode to REGISTER_NONE, so the next
		// Certify sends an ordinary login; after a failure, a retry repeats the registration.
		if (serverResult == ErrorCode.SUCCESS)
		{
			registerMode = RegisterStatus.REGISTER_NONE;			
		}
        OnComplete(ret, serverResult);
    }
	
    /// <summary>
    /// Parses the registration answer the same way as the nickname handler and keeps the new
    /// session key, which CertificationAuth later sends as session_key_new.
    /// </summary>
    void OnCompleteSetCountryCode(Link link, System.IO.Stream stream)
    {
        gc_as_player_register_ans answer = new gc_as_player_register_ans();

        gc_compressed_ans gc_compressed_answer = new gc_compressed_ans();
        if (gc_compressed_answer.Deserialize(stream) && answer.Deserialize(Util.DecompressServerAnswer(gc_compressed_answer.GetData())))
        {
            serverResult = answer.GetResult();
        }
        else
        {
            serverResult = ErrorCode.AUTH_DESERIALIZE_ERROR;
        }

        asSessionKey = answer.GetAnswerInfo().GetPropTable(PropColumn.session_key_new);

        connector.RemoveDispatcher(gc_compressed_ans.StaticTypeInfo().Id);
        pendingReq = false;
    }

	/// <summary>
	/// Builds the login request from the static identity fields, the last session key and the
	/// device info. While LobbyConnector.m_isFirstLogin is 1 the request also carries
	/// is_first_login. Only the first lobby login clears that flag, so every auth login before it
	/// carries the flag.
	/// </summary>
	IEnumerator CertificationAuth(System.Action<bool,short> OnComplete)
	{
        gc_as_player_login_req authLoginReq = new gc_as_player_login_req();
        authLoginReq.SetPlayerNo(playerID);
		authLoginReq.SetTextTable(TextColumn.session_key, cylarixAccessToken);


        authLoginReq.GetRequestInfo().SetPropTable(PropColumn.platformno, platformNo);
        authLoginReq.GetRequestInfo().SetPropTable(PropColumn.version, 72);        
        authLoginReq.GetRequestInfo().SetPropTable(PropColumn.session_key_new, asSessionKey);

        //collect and send device info
        authLoginReq.SetTextTable(TextColumn.device_id, deviceUniqueIdentifier);
        authLoginReq.SetTextTable(TextColumn.device_model, SystemInfo.deviceModel);
        authLoginReq.SetTextTable(TextColumn.device_os, SystemInfo.operatingSystem);

		if (LobbyConnector.m_isFirstLogin == 1)
        {
			authLoginReq.GetRequestInfo().SetPropTable(PropColumn.is_first_login, LobbyConnector.m_isFirstLogin);
        }

        // crash log
        if (crashLog != null)
        {
            authLoginReq.SetTextTable(TextColumn.client_error_log, crashLog);
        }

		connector.AddDispatcher(gc_compressed_ans.StaticTypeInfo().Id, OnCompleteCertification);

        authLoginReq.GetRequestInfo().SetPropTable(PropColumn.session_flag, PropDef.SESSION_RECONNECTION);

		bool ret = connector.Link.Send(authLoginReq);        
        pendingReq = true;

        float TIMEOUT = Def.TIME_OUT;
        yield return StartCoroutine("WaitForComplete", TIMEOUT);
		OnComplete(ret, serverResult);
	}

    /// <summary>
    /// Polls every 0.1 s by restarting itself, subtracting 100 from the budget before each check,
    /// so the budget behaves like milliseconds. With 300: 200 left, wait; 100 left, wait; 0 left,
    /// timeout after about 0.2 s. On timeout it disconnects and writes AUTH_TIMEOUT, which the
    /// waiting request then reports.
    /// </summary>
    IEnumerator WaitForComplete(float remainTime)
    {
        remainTime -= 100;

        if (pendingReq)
        {
            if (remainTime > 0) //TIMEOUT
            {
                yield return new WaitForSeconds(0.1f);

                yield return StartCoroutine("WaitForComplete", remainTime);
            }
            else
            {
                instance.Disconnect();
                serverResult = ErrorCode.AUTH_TIMEOUT;
                yield break;
            }
        }
        else
        {
            yield break;
        }
    }
	
	/// <summary>
	/// The language code is taken only on success, but session ids, lobby address and port are
	/// copied from any answer that parses. LobbyConnector reads lobbyIp and lobbyPort as soon as
	/// this login completes.
	/// </summary>
	void OnCompleteCertification(Link link, System.IO.Stream stream)
	{
		gc_as_player_login_ans answer = new gc_as_player_login_ans();
        
        gc_compressed_ans gc_compressed_answer = new gc_compressed_ans();
        if (gc_compressed_answer.Deserialize(stream) && answer.Deserialize(Util.DecompressServerAnswer(gc_compressed_answer.GetData())))
        {
            serverResult = answer.GetResult();
            
            if (serverResult == ErrorCode.SUCCESS)
            {
				languageCode = answer.GetAnswerInfo().GetPropTable(PropColumn.language_code);
			}

			accessToken = (uint)answer.GetAnswerInfo().GetPropTable(PropColumn.session_id);
            asSessionID = (uint)answer.GetAnswerInfo().GetPropTable(PropColumn.chat_session_id);
            asSessionKey = answer.GetAnswerInfo().GetPropTable(PropColumn.session_key_new); //chat session key

            lobbyIp = answer.GetLobbyIp();
            lobbyPort = answer.GetAnswerInfo().GetPropTable(PropColumn.tcp_port);
			crashLog = null;
		}
        else
        {
            serverResult = ErrorCode.AUTH_DESERIALIZE_ERROR;
        }
		connector.RemoveDispatcher(gc_compressed_ans.StaticTypeInfo().Id);		
        pendingReq = false;
    }

	/// <summary>
	/// Closes the socket and puts a new Connector component in place, so the field is not null
	/// afterwards and the next connect starts on a fresh component.
	/// </summary>
	public void Disconnect()
	{
		connector.Close();
		Destroy(connector);
		connector = null;
		connector = gameObject.AddComponent<Connector>();
	}

    /// <summary>
    /// Duplicates destroyed in Awake never became m_instance, so only the live instance releases
    /// the singleton.
    /// </summary>
    void OnDestroy()
    {
        if (m_instance == this)
        {
            ReleaseSelf();
        }
    }

	/// <summary>
	/// Closes the socket and clears the singleton, so instance returns null afterwards. Unlike
	/// Disconnect, it leaves connector null.
	/// </summary>
	public void ReleaseSelf()
	{
		connector.Close();
		connector = null;
		m_instance = null;
        System.GC.Collect();
    }

    /// <summary>
    /// Values of registerMode: VERIFIRED_NICKNAME makes Certify run nickname verification and
    /// REGISTER_PLAYER_INFO makes it run player registration.
    /// </summary>
    public enum RegisterStatus
    {
        REGISTER_NONE,
        VERIFIRED_NICKNAME,
        REGISTER_PLAYER_INFO
    }

}
