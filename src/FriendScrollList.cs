using UnityEngine;
using System.Collections.Generic;

using tellalix.protocol;

public class FriendScrollList : MonoBehaviour {

	public delegate void ScrollListComplete();
	public event ScrollListComplete scrollListComplete;
	
	public GameObject Item;

	//temporary container that holds all of our item instances that we instantiate
	//then destroy as they are replaced on the item list
	private List<GameObject> mScrollList = null;

	private float ratioScaleX = 0f;
	private float ratioScaleY = 0f;
	private int scrollItemCount = 0;
	private int curScrollItemIndex = 0;
	
	public void InitInstance()
	{
		curScrollItemIndex = 0;
		
		if(mScrollList == null)
			mScrollList = new List<GameObject>();
	}

	void OnDestroy() {
		Item = null;
		mScrollList = null;
	}
	
	/// <summary>
	/// Rebuilds the whole list from FriendDataManager.instance.inviteDictionary, which must have
	/// been filled by RequestInviteList first or this throws.
	/// </summary>
	public void ShowInviteScrollList()
	{
		InitInstance();

		//remove the previously instantiated items
		RemoveScrollList();
		
		scrollItemCount = -1;

		//determine the size of the scroll panel by going from our default size to our determined size
		ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
		ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

		// Grid 위치 조정
		float gridX = 210f * ratioScaleX;	// 210은 포스터 초대에 들어간값
		
		transform.parent.localPosition = new Vector3(gridX, -44, 0f);
		
		UIPanel panel = transform.parent.GetComponent<UIPanel>();
		panel.baseClipRegion = new Vector4(0f, 0f, 720f * ratioScaleX, 600f * ratioScaleY);
		
		transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0f);
		transform.localPosition = new Vector3(-100f * ratioScaleX, 250f * ratioScaleY, 0f);
		
		// Set before the loop so the completion check below compares it with the number of rows
		// actually created.
		scrollItemCount = FriendDataManager.instance.inviteDictionary.Count;

		foreach(KeyValuePair<short, player_invite_info> node in FriendDataManager.instance.inviteDictionary)
		{
			GameObject item = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			item.transform.parent = transform;
			item.transform.localScale = new Vector3(1f, 1f, 1f);
			
			UILabel txtName = item.transform.Find("Label-Name").GetComponent<UILabel>();
			
			txtName.text = node.Value.GetTextTable(403);
			
			UISprite snsIcon = item.transform.Find("SNSIcon").GetComponent<UISprite>();
			int curChannel = FriendDataManager.instance.GetCurPlayerChannel(node.Value.GetPlayerNo());
			switch(curChannel)
			{
			case (int)ProtocolDefine.FRIEND_INVITE_CHANAEL.SMS:
				snsIcon.spriteName = "sms";
				break;
			case (int)ProtocolDefine.FRIEND_INVITE_CHANAEL.KAKAOTALK:
				snsIcon.spriteName = "katalk";
				break;
			case (int)ProtocolDefine.FRIEND_INVITE_CHANAEL.LINE:
				snsIcon.spriteName = "line";
				break;
			case (int)ProtocolDefine.FRIEND_INVITE_CHANAEL.IMESSAGE:
				snsIcon.spriteName = "iMessage";
				break;
			case (int)ProtocolDefine.FRIEND_INVITE_CHANAEL.EMAIL:
				snsIcon.spriteName = "email";
				break;
			case (int)ProtocolDefine.FRIEND_INVITE_CHANAEL.FACEBOOK:
				snsIcon.spriteName = "facebook";
				break;
			default:
				snsIcon.spriteName = string.Empty;
				break;
			}
			
			curScrollItemIndex++;
			mScrollList.Add(item);
		}
		
		// Runs after all rows are parented so the grid lays them out together.
		GetComponent<UIGrid>().Reposition();
		
		//이벤트 체크
		if(scrollListComplete != null)
		{
			if(scrollItemCount == 0 || curScrollItemIndex == scrollItemCount)
			{
				scrollListComplete();
			}
		}
	}
	
	//this function will destroy all the instanced members in our temporary container and clear it
	public void RemoveScrollList()
	{
		if(mScrollList != null)
		{
			foreach(GameObject node in mScrollList)
			{
				if(node != null)
					NGUITools.Destroy(node);
			}
			mScrollList.Clear();
		}
		
		// Resets the scroll position even when nothing was removed, so a rebuilt list always
		// starts at the top.
		UIScrollView friendScrollView = transform.parent.GetComponent<UIScrollView>();
		friendScrollView.ResetPosition();
	}
}
