/*
 * Builds the rows of a clan mission popup list from data the clan mission manager already holds:
 * either the member history of the selected mission, or the available and disabled missions
 * together. Each show method destroys the previous rows and sizes the list and its clip region to
 * the popup panel's scale. It then clones the row prefab once per entry and fills its labels and
 * sprites. Textures load through coroutines and are applied when they arrive, after the grid is
 * repositioned. For the mission list, the completion event fires once every track thumbnail is
 * applied, or at once when the list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Party;

using Util = Common.Util;

public class ClanMissionScrollList : MonoBehaviour
{
	/// <summary>
	/// Row prefab cloned once per list entry; it must contain the child paths looked up by name
	/// below.
	/// </summary>
	public GameObject Item;
	public delegate void ScrollListComplete();
	public event ScrollListComplete scrollListComplete;
	
	List <GameObject>		mScrollList;

	private float			ratioScaleX;
	private float			ratioScaleY;
	
	/// <summary>
	/// Number of rows in the current mission list and number of track thumbnails applied so far;
	/// LoadTrack raises the completion event when they become equal.
	/// </summary>
	private int				scrollItemCount;
	private int				curScrollItemIndex;
	
	public void InitInstance()
	{
		// Resets the thumbnail counter for a new list and creates the row list on first use, so
		// RemoveScrollList can clear it.
		curScrollItemIndex = 0;
		if(mScrollList == null)
		{
			mScrollList = new List<GameObject>();
		}
	}
	
	void OnDestroy()
	{
		Item = null;
		mScrollList = null;
		
		NGUITools.Destroy(this.gameObject);
	}

	public void ShowMissionHistoryList()
	{
		InitInstance();
		RemoveScrollList();

		ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
		ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

		// Used as the parent's x offset: with a popup scale of 0.5 the parent moves to (5, -172)
		// and the clip region below becomes 570 by 180.
		float contentPosY = 10.0f * ratioScaleX;
		transform.parent.localPosition = new Vector3(contentPosY, -172.0f, 0.0f);
		
		UIPanel panel  = transform.parent.GetComponent<UIPanel>();
		panel.baseClipRegion = new Vector4(0.0f, 0.0f, 1140.0f*ratioScaleX, 360.0f*ratioScaleY);
		
		transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0.0f);
		transform.localPosition = new Vector3(0.0f*ratioScaleX, 120.0f*ratioScaleY, 0.0f);
		
		// One row per history entry, in list order; mission details must have loaded successfully
		// first, since the history list is set only by RequestClanMissionDetail.
		foreach (tellalix.protocol.player_clan_mission_history_info missionStats in ClanMissionManager.instance.mMissionHistoryList.GetListInfo())
		{
			GameObject target = Instantiate(Item, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			target.transform.parent = this.transform;
			target.transform.localScale = new Vector3(1, 1, 1);
			
			int lv = missionStats.GetPropTable(313);
			long playerNo = missionStats.GetPlayerNo();
			int carNo = missionStats.GetPropTable(303);
			int carLv = missionStats.GetPropTable(324);
			int recordTime = missionStats.GetPropTable(361);
			int position = missionStats.GetPropTable(15110);
			int resultCode = missionStats.GetPropTable(606);
			
			string countryFlag = missionStats.GetTextTable(356);
			string nickName = missionStats.GetTextTable(403);
			
			UISprite positionBg = target.transform.Find ("PositionBG").GetComponent<UISprite>();
			// Position 0 gets the gold background and every other position gets silver; the same
			// value picks the authority text below.
			if( position == 0 )
			{
				positionBg.spriteName = "add_clan_member_gold";
			}
			else
			{
				positionBg.spriteName = "add_clan_member_silver";
			}
			
			// Stores the player number on the row so the detail trigger on the track background
			// knows which player the row shows.
			target.transform.Find ("Background-Track/Mid").GetComponent<UserDetailInfoScrollItemTrigger>().playerNo = playerNo;
			
			UILabel labelUserName = target.transform.Find ("Label-UserName").GetComponent<UILabel>();
			UILabel labelLV = target.transform.Find ("Label-Lv").GetComponent<UILabel>();
			UILabel labelPosition = target.transform.Find ("Label-Position").GetComponent<UILabel>();
			UILabel labelRecordTime = target.transform.Find ("Label-RecordTime").GetComponent<UILabel>();
			
			UITexture textureFlag = target.transform.Find("Texture-Flag").GetComponent<UITexture>();
			
			// The flag texture is named by the country code text and is applied whenever loading
			// finishes, possibly after the grid is repositioned.
			StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryFlag,
			                                                       (Texture2D texture) =>
			                                                       {
				textureFlag.material = new Material( Shader.Find("Unlit/Transparent Colored") );
				textureFlag.mainTexture = texture;
			}));
			
			UISprite resutlIcon = target.transform.Find ("ResultIcon").GetComponent<UISprite>();
			
			labelUserName.text = nickName;
			labelLV.text = lv.ToString();
			labelPosition.text = ClanManager.instance.GetClanAuthorityString(position);
			labelRecordTime.text = Util.RaceTimeToString(recordTime);
			
			// Result code 1 shows the success icon; any other value shows the lost icon.
			if( resultCode == 1)
			{
				resutlIcon.spriteName = "cn_battle_succ";
			}
			else
			{
				resutlIcon.spriteName = "add_clan_icon_lost";
			}
			
			GameObject carPopup = target.transform.Find ("UI-CarInfo").gameObject;

			UITexture textureCarIcon = carPopup.transform.Find("Texture-CarIcon").GetComponent<UITexture>();
			
			string fileCarNo = string.Format("parts_car_{0}", carNo);

			StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", fileCarNo,
			                                                       (Texture2D texture) =>
			                                                       {
				// Skips the row if its texture widget was destroyed before loading finished, as
				// happens when the list is rebuilt; the car number and level reach the icon's
				// trigger only after the texture arrives.
				if ( textureCarIcon != null)
				{
					textureCarIcon.gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carLv = (short)carLv;
					textureCarIcon.gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carNo = (short)carNo;
					
					textureCarIcon.material = new Material( Shader.Find("Unlit/Transparent Colored") );
					textureCarIcon.mainTexture = texture;
				}
			}));
			
			UILabel labelCarLv = carPopup.transform.Find("Label-CarLvl").GetComponent<UILabel>();
			labelCarLv.text = carLv.ToString();
			
			int carGrade = GarageDataManager.GetCarGrade((short)carNo);
			UISprite cgGrade = carPopup.transform.Find ("Grade").GetComponent<UISprite>();
			// Grades map to zero-based sprite names, so grade 3 selects cup_list_car_c2.
			cgGrade.spriteName = string.Format("cup_list_car_c{0}", carGrade-1);
			
			mScrollList.Add (target);
		}
		
		this.GetComponent<UIGrid>().Reposition();
	}
	
	public void ShowMissionScrollList()
	{
		InitInstance();
		RemoveScrollList();
		
		ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
		ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

		float contentPosY = 10.0f * ratioScaleX;
		
		transform.parent.localPosition = new Vector3(contentPosY, -82.0f, 0.0f);
		UIPanel panel  = transform.parent.GetComponent<UIPanel>();
		panel.baseClipRegion = new Vector4(0.0f, 0.0f, 1140.0f*ratioScaleX, 540.0f*ratioScaleY);


		transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0.0f);
		
		transform.localPosition = new Vector3(0.0f*ratioScaleX, 212.0f*ratioScaleY, 0.0f);

		// Available missions take keys from 0, and disabled ones continue the count: 3 available
		// and 2 disabled give keys 0 to 4 and a row count of 5.
		Dictionary<int, tellalix.protocol.game_clan_mission_summary_info> missionList = new Dictionary<int, tellalix.protocol.game_clan_mission_summary_info>();


		int i = 0;
		foreach(tellalix.protocol.game_clan_mission_summary_info missionStats in ClanMissionManager.instance.mClanMissionAvailableList.GetListInfo())
		{
			missionList.Add(i, missionStats);
			i++;
		}
		
		foreach(tellalix.protocol.game_clan_mission_summary_info missionStats in ClanMissionManager.instance.mClanMissionDisableList.GetListInfo())
		{
			missionList.Add(i, missionStats);
			i++;
		}

		scrollItemCount = i;
		
		foreach (KeyValuePair<int, tellalix.protocol.game_clan_mission_summary_info> pair in missionList)
		{
			GameObject target = Instantiate(Item, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			target.transform.parent = this.transform;
			target.transform.localScale = new Vector3(1, 1, 1);

			// The mission number from property 305 goes onto the row's trigger, which passes it on
			// when the row is tapped.
			ClanMissionItemTrigger uiTrigger = target.GetComponent<ClanMissionItemTrigger>();
			tellalix.protocol.game_clan_mission_summary_info missionStats = pair.Value;

			int missionNo = missionStats.GetPropTable(305);
			uiTrigger.itemNo = missionNo;

			int level = missionStats.GetPropTable( 615 );
			int missionCnt = missionStats.GetPropTable( 621 );
			int resultCode = missionStats.GetPropTable( 563 );
			int missionSecond = missionStats.GetPropTable( 15141 );
			int itemCnt = missionStats.GetPropTable( 374 );
			int trackNo = missionStats.GetPropTable( 308 );
			string trackName = missionStats.GetTextTable( 403 );

			GameObject remainTime = target.transform.Find ("UI-Time").gameObject;

			UISprite itemBox = target.transform.Find("GiftBox").GetComponent<UISprite>();
			// Hidden by default and shown only for result code 1.
			itemBox.gameObject.SetActive (false);
			
			UILabel labelLv = target.transform.Find ("Label-Level").GetComponent<UILabel>();
			UILabel labelMissionCnt = target.transform.Find ("Label-Count").GetComponent<UILabel>();
			UILabel labelMissionName = target.transform.Find ("Label-Name").GetComponent<UILabel>();
			UILabel labelKeyCnt = target.transform.Find ("Label-KeyCount").GetComponent<UILabel>();
			UILabel labelRemainHour = remainTime.transform.Find("Label-Hours").GetComponent<UILabel>();
			UILabel labelRemainMin = remainTime.transform.Find ("Label-Minute").GetComponent<UILabel>();
			UITexture texTrack = target.transform.Find ("Texture-Track").GetComponent<UITexture>();

			StartCoroutine(LoadTrack(texTrack, trackNo));

			labelLv.text = string.Format("Lv {0}", level);
			labelMissionCnt.text = string.Format("{0}", missionCnt);
			labelMissionName.text = trackName;
			// Formats the count with group separators, so 1500 becomes " x1,500" under a culture
			// that uses commas.
			labelKeyCnt.text = string.Format(" x{0:n0}", itemCnt);
			UILabel labelResult = target.transform.Find ("Label-Result").GetComponent<UILabel>();

			// Result 1 or 2 shows the success label and hides the timer. Result 0 with no seconds
			// left shows the timeout label. Result 0 with seconds left clears the label and starts
			// a countdown from that many seconds. Any other combination leaves the label and timer
			// as the prefab sets them.
			if(resultCode == 1 || resultCode == 2)
			{
				if(resultCode == 1)
				{
					itemBox.gameObject.SetActive (true);
				}
				labelResult.text = Localization.Localize( "RUI_SUCCESS" );
				NGUITools.SetActive(remainTime, false);
			}
			else if(resultCode == 0 && missionSecond == 0)
			{
				labelResult.text = Localization.Localize( "BTN_COMISSION_TIMEOUT" );
				NGUITools.SetActive(remainTime, false);
			}
			else if(missionSecond > 0 && resultCode == 0)
			{
				labelResult.text = string.Empty;
				UISprite timeIconSprite = remainTime.transform.Find ("TimeIcon").GetComponent<UISprite>();
				RemainTimeClockManager remainTimeClockManager = timeIconSprite.gameObject.GetComponent<RemainTimeClockManager>();
				StartCoroutine(remainTimeClockManager.StartRemainClockAnimation(missionSecond, false));
			}

			mScrollList.Add (target);
		}
		
		this.GetComponent<UIGrid>().Reposition();
		
		// 미션리스트에 아무 것도 없을 경우 스크롤 완료 체크를 미리 한다.
		if( scrollItemCount == 0 )
		{
			scrollListComplete();
		}
	}
	
	/// <summary>
	/// Loads league_stage_{trackNo}_s from the track thumbnail bundle and applies it. The counter
	/// moves only when the widget still exists and the event has a listener, so a row destroyed
	/// before its load finishes keeps the event from firing for that list.
	/// </summary>
	private IEnumerator LoadTrack(UITexture trackTexture, int trackNo)
	{
		string trackFileName = string.Format("league_stage_{0}_s", trackNo);

		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", trackFileName,
		                                                                     (Texture2D texture) =>
		                                                                     {
			if ( trackTexture != null)
			{
				trackTexture.material = new Material( Shader.Find("Unlit/Transparent Colored") );
				trackTexture.mainTexture = texture;
				
				if( scrollListComplete != null )
				{
					curScrollItemIndex++;
					if( curScrollItemIndex == scrollItemCount)
					{
						scrollListComplete();
					}
				}
			}
		}));
	}
	
	public void RemoveScrollList()
	{
		if(mScrollList != null)
		{
			foreach(GameObject target in mScrollList)
			{
				NGUITools.Destroy(target);
			}
			// Clearing after destroying keeps the list from holding destroyed rows; the scroll
			// view is then reset so the next list starts at its beginning.
			mScrollList.Clear();
		}
		
		UIScrollView drag = transform.parent.GetComponent<UIScrollView>();
		drag.ResetPosition();
	}
}
