using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public partial class UILeagueHistory : MonoBehaviour
{
    /// <summary>
    /// One row per past league the player took part in, newest first: the season, the class, the
    /// final rank and points, and a Detail button that opens that league's ranking. Input and the
    /// back key work once the list is built.
    /// </summary>
    private IEnumerator SetSummary()
    {
        foreach (KeyValuePair<short, player_league_history_summary_info> summary in leagueManager.historySummaryDic)
        {
            int leagueNo = summary.Key;
            int classNo = summary.Value.GetPropTable(tellalix.prop.class_no);

            // OnClick reads the league number from the row's name and the class from its ClassNo
            // label, and the grid orders the rows by name.
            GameObject goRow = NGUITools.AddChild(trGrid.gameObject, prefLeagueHistoryRank);
            goRow.name = leagueNo.ToString();

            goRow.transform.Find("Season").GetComponent<UILabel>().text = Localization.Localize("LABEL_SEASON") + leagueNo.ToString();
            goRow.transform.Find("Class").GetComponent<UILabel>().text = Localization.Localize(leagueManager.GetClassNoKey(classNo));
            goRow.transform.Find("ClassNo").GetComponent<UILabel>().text = classNo.ToString();
            goRow.transform.Find("Rank").GetComponent<UISprite>().spriteName = "lgue_letset_" + summary.Value.GetPropTable(tellalix.prop.league_rank);
            goRow.transform.Find("Point").GetComponent<UILabel>().text = summary.Value.GetPropTable(tellalix.prop.league_rank_point).ToString();

            UIButtonMessage message = NGUITools.AddMissingComponent<UIButtonMessage>(goRow.transform.Find("Detail").gameObject);
            message.target = gameObject;
            message.functionName = "OnClick";
        }

        trGrid.GetComponent<UILeagueHistoryGrid>().Reposition();

        LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);
        mIsEnableKey = true;
        BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
        yield break;
    }
}
