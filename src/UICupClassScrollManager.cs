/*
 * Fills a scroll grid with cup class items, one prefab per table entry, for regular, expert or
 * history data. Each Show method adds the children and hooks ItemReadyCheck to each item's
 * onItemReady. It then starts the item's setup coroutine and counts the item in totalClassCnt.
 * Once the ready count reaches that total, or when no item was created, onShowCupClassEnd fires
 * once and is cleared along with both counters, so listeners must subscribe again before the next
 * Show. Start rescales and positions the scroll view from the Panel-Popup scale.
 */
using UnityEngine;
using System;

using tellalix.protocol;
using Common;
using System.Collections.Generic;

public class UICupClassScrollManager : MonoBehaviour {

    public delegate void OnShowCupClassEnd();
    public event OnShowCupClassEnd onShowCupClassEnd;
    public GameObject m_goCupClassScrollItem;

    /// <summary>
    /// Items created by the latest Show call; ItemReadyCheck compares its ready count against this.
    /// </summary>
    int totalClassCnt = 0; // item count

    int itemReadyCallCnt = 0; //item ready count

    // Use this for initialization
    void Start()
    {
        StretchScrollView();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void StretchScrollView()
    {
        // The Panel-Popup scale is applied to the clip region and to this grid alike, so the clip
        // area and the items stay in proportion.
        float x = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        float y = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float parentX = 0 * x;
        float parentY = -12;

        transform.parent.localPosition = new Vector3(parentX, parentY, 0);

        UIPanel panel = transform.parent.GetComponent<UIPanel>();
        // NGUI reads baseClipRegion as centre x, centre y, width and height.
        panel.baseClipRegion = new Vector4(0, -12 * y, 1200 * x, 624 * y);

        transform.localScale = new Vector3(x, y, 0);
        transform.localPosition = new Vector3(-410 * x, -13 * y, 0);
    }

    public void ShowCupClass()
    {
        // Level threshold for class 5, read as prop 545 from the cups of class 3; with several
        // cups the last one iterated wins. It stays 0 when class 3 is absent, so class 5 is then
        // never hidden.
        int defaultLevel=0;
        foreach (KeyValuePair<short, game_cup_class_info> cup in CupManager.instance.CupClassInfo.GetClassTable())
        {
            if (cup.Key == 3)
            {
                foreach (KeyValuePair<short, game_cup_info> item in cup.Value.GetCupTable())
                {
                    defaultLevel = item.Value.GetPropTable((Int16)545);
                }
            }
        }

        foreach (KeyValuePair<short, game_cup_class_info> cup in CupManager.instance.CupClassInfo.GetClassTable())
        {
            if (cup.Key == 1)
            {
                int couponAmount = DataManager.instance.gameConfigInfo.GetPropTable((Int16)20076);
                // Class 1 is left out once the acquired coupon count reaches or exceeds config
                // prop 20076.
                if ((couponAmount - CupManager.instance.t1CouponAcquireCnt) <= 0)
                {
                    continue;
                }
            }

            if (cup.Key == 5 && PlayerDataManager.instance.GetPlayerLevel() < defaultLevel)
            {
                continue;
            }

            GameObject go = NGUITools.AddChild(gameObject, m_goCupClassScrollItem);
			CupClassScrollItemManager item = go.GetComponent<CupClassScrollItemManager>();
			// Every subscribed item later calls ItemReadyCheck once it has set itself up.
			item.onItemReady += ItemReadyCheck;
			StartCoroutine(item.SetCupInfo(cup.Key, cup.Value));

            totalClassCnt++;
        }

        gameObject.GetComponent<UIGrid>().Reposition();
		transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        // Runs after Reposition so the upward nudge for joined items is added to the grid's
        // positions and not overwritten by them.
        SetJoinedClassItemPosition();
        // With fewer than 4 items the scroll view is disabled.
        if (totalClassCnt < 4)
        {
            transform.parent.gameObject.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            transform.parent.gameObject.GetComponent<UIScrollView>().enabled = true;
        }

        // With no items, nothing would ever call ItemReadyCheck, so it is called here to raise the
        // end event anyway.
        if (totalClassCnt == 0)
        {
            ItemReadyCheck();
        }
    }

    public void ShowExpertCupClass() 
    {
		foreach (KeyValuePair<short, game_expert_cup_class_info> cup in ExpertCupManager.instance.CupClassInfo.GetExpertClassTable())
		{
			GameObject go = NGUITools.AddChild(gameObject, m_goCupClassScrollItem);
			CupClassScrollItemManager item = go.GetComponent<CupClassScrollItemManager>();
			item.onItemReady += ItemReadyCheck;
			StartCoroutine(item.SetExpertCupInfo(cup.Key, cup.Value));

			totalClassCnt++;
		}

		gameObject.GetComponent<UIGrid>().Reposition();
		transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
		SetJoinedClassItemPosition();
		if (totalClassCnt < 4)
		{
			transform.parent.gameObject.GetComponent<UIScrollView>().enabled = false;
		}
		else
		{ 
			transform.parent.gameObject.GetComponent<UIScrollView>().enabled = true;
		}

		if (totalClassCnt == 0)
		{
			ItemReadyCheck();
		}
    }

    public void ShowCupHistory(player_cup_history_rank_summary_table_info rankTable)
    {
        // A running index starting at 1 in table order, handed to each item's trigger.
        Int16 historyNum=0;
        foreach (KeyValuePair<short, player_cup_history_rank_summary_info> cup in rankTable.GetRankTable())
        {
            historyNum++;
            GameObject go = NGUITools.AddChild(gameObject, m_goCupClassScrollItem);
			CupClassScrollItemManager item = go.GetComponent<CupClassScrollItemManager>();
			item.onItemReady += ItemReadyCheck;
			StartCoroutine(item.SetHistoryInfo(cup.Value));

            CupClassScrollItemTrigger cupClassScrollItemTriger = go.GetComponent<CupClassScrollItemTrigger>();
            cupClassScrollItemTriger.historyNum = historyNum;

            totalClassCnt++;
        }

        gameObject.GetComponent<UIGrid>().Reposition();
		
        // This path only disables the scroll view; it neither re-enables it, resets its position
        // nor nudges joined items.
        if( totalClassCnt < 4 )
        {
            transform.parent.gameObject.GetComponent<UIScrollView>().enabled = false;
        }

        if (totalClassCnt == 0)
        {
			ItemReadyCheck();
        }
    }

	void ItemReadyCheck()
	{
		++itemReadyCallCnt;
		// With 3 items, the event fires on the third call. The totalClassCnt == 0 test covers the
		// direct call made for an empty list.
		if (itemReadyCallCnt == totalClassCnt || totalClassCnt == 0)
		{
			if (onShowCupClassEnd != null)
				onShowCupClassEnd();

			onShowCupClassEnd = null;
			itemReadyCallCnt = 0;
			totalClassCnt = 0;
		}
	}
    
    //joined class item position is slightly high
    void SetJoinedClassItemPosition()
    {
        // Every child is expected to carry a CupClassScrollItemTrigger; JOINED items are moved up
        // 10 local units.
        int itemCnt = transform.childCount;
        for (int i = 0; i < itemCnt; ++i)
        {
            GameObject go = transform.GetChild(i).gameObject;
            CupClassScrollItemTrigger itemTriger = go.GetComponent<CupClassScrollItemTrigger>();
            // Assumes every child has a CupClassScrollItemTrigger.
            if (itemTriger.state == CupClassScrollItemTrigger.classState.JOINED)
            {
                Vector3 itemPos = go.transform.localPosition;
                itemPos.Set(itemPos.x, itemPos.y + 10, itemPos.z);
                go.transform.localPosition = itemPos;
            }
        }
    }
}
