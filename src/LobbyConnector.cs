/*
 * Logs the player in to the lobby server and handles account unregistration. When no lobby link is
 * alive, it first goes through a new authentication login. Connect and Unregister chain
 * AuthConnector.Connect, which leaves the lobby address and session ids on the auth instance, into
 * ConnectLobby, which opens the socket, installs the 8-byte key and sends the lobby login. Each
 * request registers a one-shot handler for the compressed answer type, sets pendingReq and polls
 * WaitForComplete, and the handler records serverResult. LobbySender sends game messages on the
 * public connector once login succeeds.
 */
using UnityEngine;
using System.Collections;
using System;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;

public class LobbyConnector : MonoBehaviour
{
	public static LobbyConnector m_instance = null;
	
    /// <summary>
    /// Public because LobbySender adds dispatchers and sends on it directly. Disconnect replaces
    /// the component, so a reference kept across a Disconnect points at the closed one.
    /// </summary>
    public Connector connector;
	
	/// <summary>
	/// Stays 1 until the first lobby login request is built, then becomes 0. While it is 1,
	/// AuthConnector's login also sends it; after that, lobby logins send the cached table version
	/// instead.
	/// </summary>
	public static int m_isFirstLogin = 1;	

	private bool pendingReq = false;
	/// <summary>
	/// Lobby session id from the last lobby login answer, sent back in the unregister request.
	/// </summary>
	private uint lsSessionID = 0;
	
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

	void Start()
	{
        connector = gameObject.AddComponent< Connector>();
	}

	public static  LobbyConnector instance
    {
        get {
            return m_instance;
        }
    }
#endregion
	
	/// <summary>
	/// Same side effect as in AuthConnector: a dead link is replaced by a fresh Connector before
	/// false is returned.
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
	/// Drops the auth link first so that AuthConnector.Connect cannot short-circuit on an old
	/// connection; it runs a new login that yields a fresh lobby address and session ids. The
	/// address is read inside the callback, after the auth answer handler has stored it.
	/// </summary>
	public IEnumerator Connect(System.Action<bool,short> OnComplete)
	{
        yield return new WaitForEndOfFrame();
		
        if(IsConnected())
        {
			OnComplete(true, ErrorCode.SUCCESS);
			yield break;
		}
		
		AuthConnector.instance.Disconnect();
        yield return StartCoroutine(AuthConnector.instance.Connect((bool authRet, short authCode) => {
            string ip = AuthConnector.instance.lobbyIp;
            int port = AuthConnector.instance.lobbyPort;
            
 		    if(authRet && authCode == ErrorCode.SUCCESS)
			{
				StartCoroutine(ConnectLobby(ip,port,OnComplete));
			}
			else
			{
		        OnComplete(authRet, authCode);
			}
        }));
    }

#region Connect to lobby server
    /// <summary>
    /// Unlike the auth path, there is no end-of-frame wait here. A closed socket becomes
    /// LOBBY_CONNECT_FAIL and other connect errors pass through. The key bytes are laid out most
    /// significant first, as in AuthConnector.
    /// </summary>
    IEnumerator ConnectLobby(string ip, int port, System.Action<bool,short> OnComplete)
	{
		if(!connector.Connected)
		{
	        yield return StartCoroutine(connector.Connect(ip, port, Def.TIME_OUT, (bool ret, short errorCode) => {
			    if(ret && errorCode == ErrorCode.SUCCESS)
			    {
 		            ulong cryptoKey = Def.TELLALIX_LOBBY_CRYPTO_SEED();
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
				    if(errorCode == ErrorCode.CLOSED_SOCKET) OnComplete(ret, ErrorCode.LOBBY_CONNECT_FAIL);
				    else OnComplete(ret, errorCode);
			    }
		    }));
		}
        else
        {
            Certify(OnComplete);
        }
    }
#endregion
	
	public void Certify(System.Action<bool,short> OnComplete)
	{
		StartCoroutine(CertificationLobby(OnComplete));
    }

	/// <summary>
	/// Reports 10002 without sending when the socket or Link is missing; LobbySender treats 10002
	/// as a network failure and offers a retry.
	/// </summary>
	IEnumerator CertificationLobby(System.Action<bool,short> OnComplete)
	{
        if (!connector.Connected)
        {
            OnComplete(false, 10002);
            yield break;
        }

        if (connector.Link == null)
        {
            OnComplete(false, 10002);
            yield break;
        }
			
		gc_ls_player_login_req lobbyLoginReq = new gc_ls_player_login_req();
		lobbyLoginReq.GetRequestInfo().SetPropTable(PropColumn.session_id, (int)AuthConnector.instance.accessToken);
		lobbyLoginReq.GetRequestInfo().SetPropTable(PropColumn.chat_session_id, (int)AuthConnector.instance.asSessionID);
		
		// The first login of the process sends is_first_login and clears the flag. Later logins
		// send the table version cached in PlayerPrefs, or 0 if none was stored.
		if(m_isFirstLogin ==1)
		{
			lobbyLoginReq.GetRequestInfo().SetPropTable(PropColumn.is_first_login, m_isFirstLogin);
			m_isFirstLogin = 0;
		}
		else
		{
			lobbyLoginReq.GetRequestInfo().SetPropTable(PropColumn.table_version, PlayerPrefs.GetInt("game_const_table_ver", 0));
		}

		connector.AddDispatcher(gc_compressed_ans.StaticTypeInfo().Id, OnCompleteCertification);
           
        lobbyLoginReq.GetRequestInfo().SetPropTable(PropColumn.session_flag, PropDef.SESSION_RECONNECTION);
		
		bool ret = connector.Link.Send(lobbyLoginReq);
		pendingReq = true;
		
        float TIMEOUT = Def.TIME_OUT;
        yield return StartCoroutine("WaitForComplete", TIMEOUT);

        OnComplete(ret, serverResult);
	}

	/// <summary>
	/// Uses the live link when there is one. Otherwise it runs auth login, lobby login, then the
	/// unregister request, stops at the first failing step and passes that step's code to
	/// OnComplete. Unlike Connect, it does not drop the auth link first.
	/// </summary>
	public IEnumerator Unregister(System.Action<bool,short> OnComplete)
	{
        if (IsConnected()) {
            yield return StartCoroutine(UnregisterLobby(OnComplete));
        }
        else {
            yield return StartCoroutine(AuthConnector.instance.Connect((bool authRet, short authCode) =>
            {
                string ip = AuthConnector.instance.lobbyIp;
                int port = AuthConnector.instance.lobbyPort;
 
		        if(authRet && authCode == ErrorCode.SUCCESS)
			    {
				    StartCoroutine(ConnectLobby(ip,port, (bool lobbyRet, short lobbyCode) => {
					    if(lobbyRet && lobbyCode == ErrorCode.SUCCESS)
					    {
						    StartCoroutine(UnregisterLobby(OnComplete));
					    }
					    else
					    {
						    OnComplete(lobbyRet, lobbyCode);
					    }
				    }));
			    }
			    else
			    {
		            OnComplete(authRet, authCode);
			    }
            }));
        }
	}

	/// <summary>
	/// Sends the auth session id, the lobby session id from the last lobby login and the static
	/// access token. As with login, it reports 10002 when there is no usable link.
	/// </summary>
	IEnumerator UnregisterLobby(System.Action<bool,short> OnComplete)
	{
		if( !connector.Connected )
		{
			OnComplete(false, 10002);
		    yield break;
	    }
        if (connector.Link == null)
        {
            OnComplete(false, 10002);
            yield break;
        }
        		
		gc_ls_player_unregister_req unregisterReq = new gc_ls_player_unregister_req();
		unregisterReq.GetRequestInfo().SetPropTable(PropColumn.session_id, (int)AuthConnector.instance.accessToken);
		unregisterReq.GetRequestInfo().SetPropTable(PropColumn.ls_session_id, (int)lsSessionID);
        unregisterReq.SetTextTable(TextColumn.session_key, AuthConnector.cylarixAccessToken);

		connector.AddDispatcher(gc_compressed_ans.StaticTypeInfo().Id, OnCompleteUnregister);
        
        unregisterReq.GetRequestInfo().SetPropTable(PropColumn.session_flag, PropDef.SESSION_RECONNECTION);
                
		bool ret = connector.Link.Send(unregisterReq);
		pendingReq = true;

        float TIMEOUT = Def.TIME_OUT;
        yield return StartCoroutine("WaitForComplete", TIMEOUT);
        OnComplete(ret, serverResult);
    }

#region Wait for receive
    /// <summary>
    /// Unlike AuthConnector's version, it waits before the first check, so no answer is noticed in
    /// under 0.1 s. With 300: 200, 100, 0 after three waits, then timeout. On timeout both auth and
    /// lobby links are reset, so the next Connect runs a full auth login, and LOBBY_TIMEOUT is
    /// reported.
    /// </summary>
    IEnumerator WaitForComplete(float remainTime)
    {
        remainTime -= 100;
        yield return new WaitForSeconds(0.1f);

		if(pendingReq)
		{
			if (remainTime > 0)
			{
				yield return StartCoroutine("WaitForComplete", remainTime);
			}
			else
			{
				AuthConnector.instance.Disconnect();
				Disconnect();
                serverResult = ErrorCode.LOBBY_TIMEOUT;
				yield break; //TIMEOUT
			}
		}
		else
        {
            yield break;
        }
    }
	
#endregion

#region Receive function
    /// <summary>
    /// Stores the result and the lobby session id from an answer that parses, or
    /// LOBBY_DESERIALIZE_ERROR when unwrapping, decompression or parsing fails.
    /// </summary>
    public void OnCompleteCertification(Link link, System.IO.Stream stream)
	{
		gc_ls_player_login_ans answer = new gc_ls_player_login_ans();

        gc_compressed_ans gc_compressed_answer = new gc_compressed_ans();
        if (gc_compressed_answer.Deserialize(stream) && answer.Deserialize(Util.DecompressServerAnswer(gc_compressed_answer.GetData())))
        {
			serverResult = answer.GetResult();
			lsSessionID = (uint)answer.GetAnswerInfo().GetPropTable(PropColumn.ls_session_id);
		}
        else
        {
			serverResult = ErrorCode.LOBBY_DESERIALIZE_ERROR;
        }
		connector.RemoveDispatcher(gc_compressed_ans.StaticTypeInfo().Id);
		pendingReq = false;
	}	
	
	/// <summary>
	/// A parse failure is written as 10025, the same code LobbySender treats as a deserialize
	/// failure.
	/// </summary>
	public void OnCompleteUnregister(Link link, System.IO.Stream stream)
	{
		gc_ls_player_unregister_ans answer = new gc_ls_player_unregister_ans();

        gc_compressed_ans gc_compressed_answer = new gc_compressed_ans();
        if (gc_compressed_answer.Deserialize(stream) && answer.Deserialize(Util.DecompressServerAnswer(gc_compressed_answer.GetData())))
        {
			serverResult = answer.GetResult();
		}
        else
        {
			serverResult = 10025;
        }
		connector.RemoveDispatcher(gc_compressed_ans.StaticTypeInfo().Id);
		pendingReq = false;
	}
#endregion

	/// <summary>
	/// Same as AuthConnector.Disconnect: closes the socket and adds a fresh Connector, so connector
	/// is not null afterwards.
	/// </summary>
	public void Disconnect()
	{
		connector.Close();
		Destroy(connector);
		connector = null;
		connector = gameObject.AddComponent<Connector>();
	}
		
	void OnDestroy()
    {
        if(m_instance == this)
        {
            ReleaseSelf();
        }
    }

    /// <summary>
    /// Unlike AuthConnector's version, it checks connector for null before closing it.
    /// </summary>
    public void ReleaseSelf()
	{
		if(connector != null) {
			connector.Close();
			connector = null;
		}
		m_instance = null;
        System.GC.Collect();
    }	
}
