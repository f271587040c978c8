/*
 * Holds one friend row's data and, when selected with a non-empty address, forwards address and
 * nick name to the FriendUIManager on "Friend(Clone)", cached statically across rows.
 */
using UnityEngine;

public class FriendItemTrigger : MonoBehaviour 
{
	static FriendUIManager friendUIManager;
	
	public long selectedFriendNo;
	public string address;
	public string nickName;

	// Use this for initialization
	void Start () 
	{
		if (friendUIManager == null)
		{
			friendUIManager = GameObject.Find("Friend(Clone)").GetComponent<FriendUIManager>();
		}
	}
	
	public void SelectFriend()
	{
		if(address != string.Empty)
			friendUIManager.SelectFriend(address, nickName);
	}
}
