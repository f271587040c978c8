/*
 * Builds ranking rows in a sorted scroll grid from regular, expert or history rank tables, one
 * prefab per entry. Each Show method names every row after its key, hooks ItemReadyCheck to the
 * row's onItemReady and starts the row's setup coroutine. It then stores the row count,
 * repositions the grid, calls a RankData serialize method and resets the scroll view. onListReady
 * fires once when the ready count reaches the stored total, and is cleared with both counters.
 * Start positions and clips the view from the Panel-Popup scale.
 */
using UnityEngine;

using tellalix.protocol;
using Common;
using System.Collections.Generic;

public class UICupDetailScrollManager : MonoBehaviour {

    public delegate void OnListReady();
    public event OnListReady    onListReady;
    public GameObject m_goCupDetailScrollItem;
 
    /// <summary>
    /// Row count assigned after each Show loop; ItemReadyCheck compares against it.
    /// </summary>
    int                         totalRankTableCnt = 0; // item count

    int                         itemReadyCallCnt = 0; //item ready count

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
        float x = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        float y = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        // The parent's x offset grows with the popup scale, while its y stays fixed at -472.
        float parentX = 0 - 76 * x;
        float parentY = -472;

        transform.parent.localPosition = new Vector3(parentX, parentY, 0);

        UIPanel panel = transform.parent.GetComponent<UIPanel>();
        // Clip region as centre x, centre y, width and height, each scaled by the popup scale.
        panel.baseClipRegion = new Vector4(263 * x, -175 * y, 826 * x, 538 * y);
        
        transform.localScale = new Vector3(x, y, 0);
        transform.localPosition = new Vector3(169 * x, 47 * y, 0);
    }

    public void ShowDetailRankList(player_cup_class_rank_table_info rankTable)
    {
        int itemCnt = 0;
        foreach (KeyValuePair<short, player_cup_class_rank_info> info in rankTable.GetRankTable())
		{
            GameObject go = NGUITools.AddChild(gameObject, m_goCupDetailScrollItem);
			CupDetailScrollItemManager item = go.GetComponent<CupDetailScrollItemManager>();
			item.onItemReady += ItemReadyCheck;
			StartCoroutine(item.SetRankInfo(info.Key, info.Value, rankTable));
            // The four-digit name makes the sorted grid's name order match key order, for example
            // 7 becomes "0007" and 12 becomes "0012".
            go.name = info.Key.ToString("0000");
            itemCnt++;
		}

        totalRankTableCnt = itemCnt;

        gameObject.GetComponent<UIGrid>().sorted = true;
        gameObject.GetComponent<UIGrid>().Reposition();
        // Serialization runs after the rows are created and the grid is repositioned.
        RankData.instance.SerializeCupClassRank();


        transform.parent.GetComponent<UIScrollView>().ResetPosition();
        // With fewer than 5 rows the scroll view is disabled.
        if (itemCnt < 5)
        {
            transform.parent.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            transform.parent.GetComponent<UIScrollView>().enabled = true;
        }
    }

    public void ShowDetailExpertRankList(player_expert_cup_class_rank_table_info rankTable)
    {
        int itemCnt = 0;
        foreach (KeyValuePair<short, player_expert_cup_class_rank_info> info in rankTable.GetRankTable())
		{
			GameObject go = NGUITools.AddChild(gameObject, m_goCupDetailScrollItem);
			CupDetailScrollItemManager item = go.GetComponent<CupDetailScrollItemManager>();
			item.onItemReady += ItemReadyCheck;
			StartCoroutine(item.SetExpertRankInfo(info.Key, info.Value, rankTable));
            go.name = info.Key.ToString("0000");
            itemCnt++;
		}

        totalRankTableCnt = itemCnt;

        gameObject.GetComponent<UIGrid>().sorted = true;
        gameObject.GetComponent<UIGrid>().Reposition();
        RankData.instance.SerializeExpertCupClassRank();

        transform.parent.GetComponent<UIScrollView>().ResetPosition();
        if (itemCnt < 5)
        {
            transform.parent.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            transform.parent.GetComponent<UIScrollView>().enabled = true;
        }
    }

    public void ShowHistoryDetailRankList(player_cup_history_rank_table_info rankTable)
    {
        int itemCnt = 0;
        foreach (KeyValuePair<short, player_cup_class_rank_info> info in rankTable.GetRankTable())
        {
            GameObject go = NGUITools.AddChild(gameObject, m_goCupDetailScrollItem);
            CupDetailScrollItemManager item = go.GetComponent<CupDetailScrollItemManager>();
            item.onItemReady += ItemReadyCheck;
            StartCoroutine(item.SetHistoryRankInfo(info.Key, info.Value, rankTable));
            go.name = info.Key.ToString("0000");
            itemCnt++;
        }

        totalRankTableCnt = itemCnt;

        gameObject.GetComponent<UIGrid>().sorted = true;
        gameObject.GetComponent<UIGrid>().Reposition();
        // The history list uses the same serialize call as the regular class list.
        RankData.instance.SerializeCupClassRank();

        transform.parent.GetComponent<UIScrollView>().ResetPosition();
        if (itemCnt < 5)
        {
            transform.parent.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            transform.parent.GetComponent<UIScrollView>().enabled = true;
        }
    }

    void ItemReadyCheck()
    {
        ++itemReadyCallCnt;
        // There is no zero-row branch and no direct call for an empty table, so an empty table
        // does not raise onListReady from these methods.
        if (itemReadyCallCnt == totalRankTableCnt)
        {
			if (onListReady != null)
				onListReady();

			onListReady = null;
            itemReadyCallCnt = 0;
            totalRankTableCnt = 0;
        }
    }

}
