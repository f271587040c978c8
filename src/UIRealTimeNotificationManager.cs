/*
 * Polls for notices and shows them as labels that slide in and out near the top of goMessageList.
 * RunRealTimeNotificator waits 10 seconds, then every 300 seconds calls RequestNoticeMessage
 * unless a request is pending. Its reply sorts the notices into m_noticeInfoList and calls
 * OnMessage, which filters them, tweens one label per shown notice and flips
 * GameManager.isPrioty_1 so priority-1 and priority-2 rounds alternate. OnEndAllTweenPos destroys
 * the labels and stores the highest shown notice numbers.
 */
using UnityEngine;
using System.Collections;

public class UIRealTimeNotificationManager : MonoBehaviour {

	public GameObject goMessageList;
	public GameObject prefebItem;

	private tellalix.protocol.game_notice_info[] m_noticeInfoList;
	private GameObject[] labelMessage;
	/// <summary>
	/// Set before each request and cleared in the reply callback whatever the result, so at most
	/// one request is outstanding.
	/// </summary>
	private bool isPending = false;

	/// <summary>
	/// Highest notice numbers shown so far. They are written to GameManager only in
	/// OnEndAllTweenPos.
	/// </summary>
	private int lastPrioty1MsgNo = 0;
	private int lastPrioty2MsgNo = 0;

	private const int USER_ACTIVITY_MAX_COUNT = 5;
	private static UIRealTimeNotificationManager m_instace = null;

	void Start() {
		goMessageList.SetActive (false);
		ShowRealTimeNotification ();
	}

	void Update () {
	}

	void Awake() {
		
	}

	/// <summary>
	/// Finds and caches the first instance in the scene on first use, and returns null if none
	/// exists.
	/// </summary>
	public static UIRealTimeNotificationManager instance {
		get {
			if (m_instace == null) {
				m_instace = (UIRealTimeNotificationManager)FindObjectOfType(typeof(UIRealTimeNotificationManager));
			}

			return m_instace;
		}
	}

	public void HideRealTimeNotification() {
		goMessageList.SetActive (false);

		if (labelMessage != null) {
			for (int i = 0; i < labelMessage.Length; i++)
				NGUITools.Destroy(labelMessage[i]);

			// The string form matches the string-started coroutine in ShowRealTimeNotification.
			StopCoroutine("RunRealTimeNotificator");
		}
	}

	public void ShowRealTimeNotification() {
		goMessageList.SetActive (true);
		StartCoroutine ("RunRealTimeNotificator");
	}

	IEnumerator RunRealTimeNotificator() {
		yield return new WaitForSeconds (10.0f);

		while (true) {
			if(!isPending) {
                isPending = true;
				RequestNoticeMessage (OnMessage);
			}
			yield return new WaitForSeconds (300.0f);
		}
	}
	bool IsFinished(int closeTime) {

		long curTime = Common.Util.GetCurTime () + Common.Util.timeGap;
	
		if (closeTime <= curTime)
			return true;
		
		return false;
	}
	void OnMessage(int result) {

		// Unity's overloaded equality makes this true once the component is destroyed, since the
		// reply can arrive later.
		if (this == null)
			return;

		if (!this.gameObject.activeSelf)
			return;
			
		if (result == Common.ErrorCode.SUCCESS) {

			tellalix.protocol.game_notice_info[] temp1 = m_noticeInfoList;
			labelMessage = new GameObject[temp1.Length];

			int j = 0;
			bool isShowedList = false;

			for (int i = 0; i < temp1.Length; i++) {

				string message = temp1[i].GetNoticeMessage();
				int priory = temp1[i].GetPropTable(tellalix.protocol.game_notice_info.ETellalixProp.ERP_PRIORITY);
				int msgNo = temp1[i].GetPropTable(tellalix.protocol.game_notice_info.ETellalixProp.ERP_NOTICENO);
				int closeTime = -1;

				// Rounds alternate: a priority-1 round drops priority-2 notices, and the next
				// round drops priority-1 ones. Notices of any other priority pass both checks.
				if(GameManager.instance.isPrioty_1==true && priory==2)
					continue;

				if(GameManager.instance.isPrioty_1==false && priory==1)
					continue;

				// Only priority 1 and 2 carry a close time; others keep -1 and never expire.
				if(priory==1 || priory==2)
					closeTime = temp1[i].GetPropTable(tellalix.protocol.game_notice_info.ETellalixProp.ERP_CLOSETIME);

				if(closeTime!=-1 && IsFinished(closeTime))
					continue;
			
				// Notices at or below the number GameManager last stored were shown in an earlier
				// round.
				if (priory == 1 && msgNo <= GameManager.instance.prioty_1_last_no)
						continue;

				if (priory == 2 && msgNo <= GameManager.instance.prioty_2_last_no)
						continue;
					
				// isShowedList turns true after any shown notice, so a priority-2 notice is shown
				// only if it is the first one to pass this round.
				if(priory == 2 && isShowedList==true)
					continue;

				isShowedList = true;

				if(priory == 1 && msgNo > lastPrioty1MsgNo)
					lastPrioty1MsgNo = msgNo;

				if(priory == 2 && msgNo > lastPrioty2MsgNo)
					lastPrioty2MsgNo = msgNo;

				labelMessage[j] = NGUITools.AddChild(goMessageList,prefebItem);
				UILabel uiLabel = labelMessage[j].transform.Find("Label_desc").GetComponent<UILabel>();
				uiLabel.text = message;
				
				Vector3 startPos = new Vector3(0.0f, 390.0f,0.0f);
				labelMessage[j].transform.localPosition = startPos;
				
				TweenPosition upTween = labelMessage[j].AddComponent<TweenPosition>();
				upTween.from = new Vector3(0.0f,390.0f,0.0f);
				upTween.to = new Vector3(0.0f,339.0f,0.0f);
				upTween.duration = 0.7f;
				// Each label waits its turn. For j = 1 it slides from y 390 to 339 at 22 seconds
				// and back at 26, which is 20 seconds after the previous label.
				upTween.delay = 2.0f + j * 20.0f;

				TweenPosition downTween = labelMessage[j].AddComponent<TweenPosition>();
				downTween.from =  new Vector3(0.0f,339.0f,0.0f);
				downTween.to = new Vector3(0.0f,390.0f,0.0f);
				downTween.duration = 0.7f;
				downTween.delay = 6.0f + j * 20.0f;
				j++;
			}

			// Flipped after every successful reply, even when no notice passed the filters.
			if(GameManager.instance.isPrioty_1 == true)
				GameManager.instance.isPrioty_1 = false;
			else
				GameManager.instance.isPrioty_1 = true;

			if(j <= 0)
				return;
	
			// Finds which of the last label's two tweens is the return slide (from y 339), so
			// cleanup starts only after the final label is back.
			if(labelMessage[j-1].GetComponents<TweenPosition>()[0].from.y == 339.0f) {
				EventDelegate.Add (labelMessage[j-1].GetComponents<TweenPosition>()[0].onFinished, OnEndAllTweenPos);
			}
			else {
				EventDelegate.Add (labelMessage[j-1].GetComponents<TweenPosition>()[1].onFinished, OnEndAllTweenPos);
			}

		}
	}
	
	void OnEndAllTweenPos() {

		for (int i = 0; i < labelMessage.Length; i++)
			NGUITools.Destroy(labelMessage[i]);

		if(lastPrioty1MsgNo > 0)
			GameManager.instance.prioty_1_last_no = lastPrioty1MsgNo;

		if(lastPrioty2MsgNo > 0)
			GameManager.instance.prioty_2_last_no = lastPrioty2MsgNo;
	}
	
	void RequestNoticeMessage(System.Action<int> OnComplete) {

		NetSender<tellalix.protocol.gc_ls_player_notice_message_req,tellalix.protocol.gc_ls_player_notice_message_ans> sender 
		= new NetSender<tellalix.protocol.gc_ls_player_notice_message_req,tellalix.protocol.gc_ls_player_notice_message_ans>();

		// Asks for at most USER_ACTIVITY_MAX_COUNT (5) notices.
		sender.GetReq().GetRequestInfo().SetPropTable(
			tellalix.protocol.req_ls_player_notice_message_info.ETellalixProp.ERP_MAXNOTICE,
			USER_ACTIVITY_MAX_COUNT
			);

		sender.GetReq().GetRequestInfo().SetPropTable(
			tellalix.protocol.req_ls_player_notice_message_info.ETellalixProp.ERP_PRODUCT,
			(int)tellalix.Rpc.EGameProduct.EMP_HERO_PC_RPGTEST
			);

		sender.Send(
			(tellalix.protocol.gc_ls_player_notice_message_ans answer)
			=>
			{
				tellalix.protocol.gc_ls_player_notice_message_ans ans=answer;
				int result=ans.GetResult();
                isPending = false;
                if (result == Common.ErrorCode.SUCCESS) {
						
					tellalix.protocol.game_notice_info_list infoList = 
						new tellalix.protocol.game_notice_info_list(ans.GetNoticeInfoList());

					tellalix.protocol.game_notice_info[] newNoticeMessageInfos 
						= MessageSortingByID(infoList.GetInfoList());

					foreach(tellalix.protocol.game_notice_info noticInfo in newNoticeMessageInfos) {

					}

                    //우선순위 1, 2 메세지가 배열 상위로 가도록 정렬
                    tellalix.protocol.game_notice_info[] temp_HighPriority = new tellalix.protocol.game_notice_info[newNoticeMessageInfos.Length];
                    tellalix.protocol.game_notice_info[] temp_lowPriority = new tellalix.protocol.game_notice_info[newNoticeMessageInfos.Length];
                    int temp_lowPrinorityCount = 0;
                    int temp_highPriorityCount = 0;
                    int tempNoticPriory;

                    // Notices stay in ascending number order within each group. Numbers 3
                    // (priority 2), 5 (priority 0) and 7 (priority 1) come out as 3, 7, 5.
                    for (int i = 0; i < newNoticeMessageInfos.Length; i++)
                    {
                        tempNoticPriory = newNoticeMessageInfos[i].GetPropTable(tellalix.protocol.game_notice_info.ETellalixProp.ERP_PRIORITY);

                        if(tempNoticPriory == 1 || tempNoticPriory == 2)
                        {
                            temp_HighPriority[temp_highPriorityCount] = newNoticeMessageInfos[i];
                            temp_highPriorityCount += 1;
                        }
                        else
                        {
                            temp_lowPriority[temp_lowPrinorityCount] = newNoticeMessageInfos[i];
                            temp_lowPrinorityCount += 1;
                        }

                    }

                    tellalix.protocol.game_notice_info[] temp_startIdx = new tellalix.protocol.game_notice_info[newNoticeMessageInfos.Length];
                    for (int j = 0; j < temp_highPriorityCount; j++)
                    {
                        temp_startIdx[j] = temp_HighPriority[j];
                    }
                    for (int j = temp_highPriorityCount; j < temp_highPriorityCount + temp_lowPrinorityCount; j++)
                    {
                        temp_startIdx[j] = temp_lowPriority[j - temp_highPriorityCount];
                    }

                    m_noticeInfoList = (tellalix.protocol.game_notice_info[])temp_startIdx.Clone();

				}
				
				// Called for every result; OnMessage acts only on SUCCESS.
				OnComplete(result);
			}
			);
	}

	private tellalix.protocol.game_notice_info[] MessageSortingByID(
		tellalix.protocol.game_notice_info[] temp)
	{
		// SortedList orders by notice number ascending. Its Add throws ArgumentException if two
		// notices share a number.
		System.Collections.SortedList newList = new System.Collections.SortedList();
		tellalix.protocol.game_notice_info[] outResult = new tellalix.protocol.game_notice_info[temp.Length];

		for (int i = 0; i < temp.Length; i++) {
			newList.Add(temp[i].GetPropTable(tellalix.protocol.game_notice_info.ETellalixProp.ERP_NOTICENO) , temp[i]);
		}

		for (int i = 0; i < temp.Length; i++) {
			outResult[i] = (tellalix.protocol.game_notice_info)newList.GetByIndex(i);
		}
		
		return outResult;
	}
}
