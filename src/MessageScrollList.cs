/*
 * Builds and clears the rows of the message list. ShowMessageScrollList first destroys the old
 * rows through RemoveScrollList and sizes the clip region and the grid by the scale of
 * Panel-Popup. It then spawns one Item prefab per dictionary entry, fills in its icon, title and
 * subtitle, and starts its remain-time clock. mScrollList keeps each spawned row so
 * RemoveScrollList can close its clock and destroy it, and UIGrid.Reposition lays the rows out
 * once all of them are parented.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 메시지 스크롤 목록 컨트롤러 입니다.
/// 스크롤 목록의 생성, 파괴 등을 담당합니다.
/// </summary>

public class MessageScrollList : MonoBehaviour 
{
	
	private static MessageDataManager msgDataMgrInstance = null;

    public GameObject Item;

    void Start()
    {
    }

    /// <summary>
    /// Clearing the static field makes the next InitInstance on any instance fetch
    /// MessageDataManager.instance again.
    /// </summary>
    void OnDestroy()
    {
		Item = null;
		mScrollList = null;
		msgDataMgrInstance = null;
		NGUITools.Destroy(gameObject);
    }

    void InitInstance()
    {
		if(msgDataMgrInstance == null)
			msgDataMgrInstance = MessageDataManager.instance;

        if (mScrollList == null)
            mScrollList = new List<GameObject>();
    }

	/// <summary>
	/// Every row spawned since the last RemoveScrollList; null until InitInstance first runs.
	/// </summary>
	private List<GameObject> mScrollList;
	private float ratioScaleX;
	private float ratioScaleY;
    public void ShowMessageScrollList(Dictionary<int, tellalix.protocol.player_message_box_info> msgDic)
    {
        InitInstance();
        RemoveScrollList();

		// With a Panel-Popup scale of 0.5, the clip region becomes 600 by 260 and the grid sits at
		// y 103.
		ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
		ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;
		// This is zero for any scale, so the parent panel is always placed at x 0.
		float scTempX = 0 * ratioScaleX;
		transform.parent.localPosition = new Vector3(scTempX, 0, 0);
		UIPanel panel = transform.parent.GetComponent<UIPanel>();
		panel.baseClipRegion = new Vector4(0, 0, 1200 * ratioScaleX, 520 * ratioScaleY);
		transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0);
		transform.localPosition = new Vector3(0, (206) * ratioScaleY, 0);


        int cnt = 0;

		foreach (KeyValuePair<int, tellalix.protocol.player_message_box_info> pair in msgDic)
		{
			cnt++;
			GameObject item = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			item.transform.parent = transform;
			item.transform.localScale = new Vector3(1f, 1f, 1f);
			
			MessageItemTrigger trigger = item.GetComponent<MessageItemTrigger>();
			// The dictionary key, not the MSGBOX_NO property, is what a click hands to
			// SelectMessage as its lookup key.
			trigger.msgNo = pair.Key;

			UISprite iconMsg = item.transform.FindChild("Icon").GetComponent<UISprite>();

			int msgType = pair.Value.GetPropTable((short) PropertyCodeEx.CDN_MAILBOX_MSG_TYPE);
			if (msgType == (int)PlayerMessageBoxManager.MSG_TYPE.REWARD_NO_REPLY)
			{
				iconMsg.spriteName = "box_list_text";
			}
			else
			{
				iconMsg.spriteName = "box_list_item";
			}

            int msgNo = pair.Value.GetPropTable((short) PropertyCodeEx.MSGBOX_NO);
			
            UILabel labelTitle = item.transform.FindChild("Label-Title").GetComponent<UILabel>();
            UILabel labelDesc = item.transform.FindChild("Label-Desc").GetComponent<UILabel>();

            int timeVal = pair.Value.GetPropTable((short) PropertyCodeEx.CDN_MAILBOX_ENDTIME);

            // message
            Dictionary<short, string> M_textTable = new Dictionary<short, string>(pair.Value.GetTextTable());

            // The indexer throws KeyNotFoundException when the text table has no title or subtitle
            // entry.
            labelTitle.text = M_textTable[(short)PropertyCodeEx.CDN_MAILBOX_TITLE];
			labelDesc.text = M_textTable[(short)PropertyCodeEx.CDN_MAILBOX_SUBTITLE];

			GameObject Time_UI = item.transform.FindChild("UI-Time").gameObject;
			GameObject ClockTime = Time_UI.transform.FindChild("Icon").gameObject;
			RemainTimeClockManager remainTimeCtrl = ClockTime.gameObject.GetComponent<RemainTimeClockManager>();
			// The clock coroutine runs on this component, so it stops when this list object is
			// destroyed.
			StartCoroutine(remainTimeCtrl.StartRemainClockAnimation(timeVal, false));

			mScrollList.Add(item);

		}

		GetComponent<UIGrid>().Reposition();
    }

    public void RemoveScrollList()
    {
        if (mScrollList != null)
        {
            foreach (GameObject go in mScrollList)
            {

				GameObject Time_UI = go.transform.FindChild("UI-Time").gameObject;
				GameObject ClockTime = Time_UI.transform.FindChild("Icon").gameObject;
				RemainTimeClockManager remainTimeCtrl = ClockTime.gameObject.GetComponent<RemainTimeClockManager>();
				if(remainTimeCtrl != null )
				{
					remainTimeCtrl.CloseTimeObject();
					remainTimeCtrl = null;
				}

                NGUITools.Destroy(go);
            }

            mScrollList.Clear();
        }
		
		//스크롤 맨 위로...
		UIScrollView scrollView = transform.parent.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
	}
}
