/*
 * Pairs an IP address string with a network view id.
 */
using UnityEngine;

public class NetConnectionInfo 
{
	public string ip;
	public NetworkViewID nvid;
	public NetConnectionInfo (string _ip , NetworkViewID _nvid)
	{
		ip = _ip;
		nvid = _nvid;
	}
}
