/*
 * Builds the special mission grid. ShowSpecialMissionList starts a coroutine that adds one prefab
 * item per entry of StageManager's mission table and fills each through its SetMissionItem
 * coroutine in turn. It then repositions the grid, sets scrolling, fires onListReady once and, if
 * StageManager asks, plays the uncheck animation on the last selected mission. StretchScrollView
 * scales the panel's clip region by the popup panel's scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class UISpecialMissionScrollList : MonoBehaviour 
{
	public delegate void OnListReady();
	public event OnListReady onListReady;

	public GameObject prefScrollItem;
	
	GameObject goCamera;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void ShowSpecialMissionList()
	{
		// The coroutine runs up to its first yield before StretchScrollView, so an empty table
		// finishes before the layout is stretched.
		StartCoroutine(showMissionList());

		StretchScrollView();
	}

	void StretchScrollView()
	{
		float scaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
		float scaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;
		
		transform.parent.localPosition = new Vector3(0,0,0);
		UIPanel panel = transform.parent.GetComponent<UIPanel>();
		// Unscaled, the clip is 1200 by 550 at the origin; the y centre uses scaleX, so it stays 0
		// either way.
		panel.baseClipRegion = new Vector4(0 * scaleX, 0 * scaleX, 1200 * scaleX, 550 * scaleY);
		
		transform.localScale = new Vector3(scaleX,scaleY,0);
		transform.localPosition = new Vector3(0 * scaleX,192 * scaleY,0);
	}

	IEnumerator showMissionList()
	{
		int cnt = StageManager.instance.specialMissionTable.GetMissionTable().Count;
		foreach(KeyValuePair<short,game_mission_info> missionInfo in StageManager.instance.specialMissionTable.GetMissionTable())
		{
			int missionNo = missionInfo.Value.GetPropTable((short)missionPropKey.MPN_no_key);
			
			GameObject goMission = NGUITools.AddChild(gameObject,prefScrollItem);
			// Each item is named after its mission number.
			goMission.name = missionNo.ToString();
			
			SpecialMissionItemManager smim = goMission.GetComponent<SpecialMissionItemManager>();
			yield return StartCoroutine(smim.SetMissionItem(missionInfo.Value));
		}
		gameObject.GetComponent<UIGrid>().Reposition();

		// Scrolling is on only from four missions up, e.g. 3 missions turn it off and 4 turn it
		// on.
		if(cnt < 4)
		{
			transform.parent.gameObject.GetComponent<UIScrollView>().enabled = false;
		}
		else
		{
			transform.parent.gameObject.GetComponent<UIScrollView>().enabled = true;
		}

		if(onListReady!=null)
		{
			onListReady();
			// Cleared after firing, so the ready callback runs once per build.
			onListReady=null;
		}

		if(StageManager.instance.needSPMClearAnimation)
		{
			StartClearAnimation();
		}
	}


	void StartClearAnimation()
	{
		SpecialMissionItemManager[] smims = gameObject.GetComponentsInChildren<SpecialMissionItemManager>();
		foreach(SpecialMissionItemManager smim in smims)
		{
			if(smim.m_missionNo == StageManager.instance.selectedSpecialMissionNo)
			{
				StartCoroutine(smim.StartUnCheckAnimation());
			}
		}

		// Reset to -1 with the flag cleared, so the animation plays only once after a clear.
		StageManager.instance.selectedSpecialMissionNo = -1;
		StageManager.instance.needSPMClearAnimation = false;
	}
}
