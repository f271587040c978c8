/*
 * Fills one practice tab's grid with track cells, four to a row. ShowMapItems walks the whole
 * track pool and keeps entries matching the weather and the road type's track list. It adds a row
 * prefab at every fourth match and fills that row's Toggle_0 to Toggle_3 cells one by one through
 * each cell's SetItem coroutine. It then repositions the grid, sets scrolling from the row count
 * and fires readyToShow once. StretchScrollView, run from Start, scales the clip region and
 * offsets by the popup panel's scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class PracticeMapListScrollView : MonoBehaviour {
	
	public delegate void ReadyToShow();
	/// <summary>
	/// Cleared after it fires, so each subscriber runs once per fill.
	/// </summary>
	public event ReadyToShow readyToShow;
	
	public GameObject m_mapListItem;
	
	// Use this for initialization
	void Start ()
	{
		StretchScrollView();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void StretchScrollView()
	{
		// Every layout constant below is multiplied by these scales, so clip and position follow
		// the popup panel's scale.
		float scaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
		float scaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;
		
		float x = 0 * scaleX;
		float y =0;
		
		transform.parent.localPosition = new Vector3(x,y,0);
		UIPanel panel = transform.parent.GetComponent<UIPanel>();
		// Before scaling the clip is 1200 by 370 centred at y -172.2; at scale 0.5 it becomes 600
		// by 185 centred at -86.1.
		panel.baseClipRegion = new Vector4(0, -172.2f*scaleY, 1200*scaleX, 370*scaleY);
		
		transform.localScale = new Vector3(scaleX,scaleY,0);
		transform.localPosition = new Vector3(-441.73f*scaleX,-172*scaleY,0);
	}
	
	public IEnumerator ShowMapItems(int roadType,int weatherType)
	{
		Dictionary<int,game_track_pool_info> maps = DataManager.instance.trackPoolTable.GetTrackTable();
		
		List<int> roadTypeList = PracticeManager.instance.GetTrackNoListByRoadType(roadType);
		
		int cnt = 0;
		GameObject items = null;
		foreach(KeyValuePair<int,game_track_pool_info> map in maps)
		{
			// 초급주행 제외.
			
			int obstracle = map.Value.GetPropTable((short)game_track_pool_info_key.GTP_obstacle_key);
			// Entries with obstacle value 1 or level 2 never appear in the list.
			if(obstracle == 1 || map.Value.GetPropTable((short)game_track_info_key.GTI_level_key) == 2)
			{
				continue;
			}
			
			
			int trackNo = map.Value.GetPropTable((short)game_track_info_key.GTI_no_key);
			// Weather must match exactly, and the track number must be in the road type's list.
			if(map.Value.GetPropTable((short)game_track_info_key.GTI_weather_key)==weatherType && roadTypeList.Contains(trackNo))
			{
				// Rows start at cnt 0, 4, 8 and so on, and a row is named by its first index, e.g.
				// the second row is "0004".
				if(cnt % 4 == 0)
				{
					// 라인 오브젝트아이템 생성
					items = NGUITools.AddChild(gameObject,m_mapListItem);
					items.name = cnt.ToString("0000");
				}
				
				// 한줄에 들어갈 리스트 아이템 4개
				Transform selectedItemTr = items.transform.Find("Toggle_" + (cnt % 4));

				// The slot is cnt % 4, so the fifth match (cnt 4) lands in Toggle_0 of the second
				// row.
				PracticeMapListItemManager item = selectedItemTr.GetComponent<PracticeMapListItemManager>();
				item.gameObject.SetActive(true);
				// Waiting here fills cells strictly in order, and readyToShow only fires after
				// every thumbnail load has finished.
				yield return StartCoroutine(item.SetItem(map.Value, roadType));
				
				cnt++;
			}
		}
		
		GetComponent<UIGrid>().Reposition();
		
		// (cnt+3)/4 rounds the row count up: up to 12 tracks (3 rows) give 3 or less
		// and turn scrolling off, while 13 or more turn it on.
		if((cnt+3)/4 <= 3)
		{
			transform.parent.GetComponent<UIScrollView>().enabled = false;
			
		}
		else
		{
			transform.parent.GetComponent<UIScrollView>().enabled = true;
		}
		
		if(readyToShow!=null)
		{
			readyToShow();
		}
		readyToShow=null;
	}
}
