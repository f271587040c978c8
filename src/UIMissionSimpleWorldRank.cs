/*
 * Fills a compact world-ranking panel for one stage race: three top rows, three rows around the
 * player, and the player's own name and rank. ShowSimpleWorldRank first clears every cell through
 * Init, which also caches this object, then asks StageManager for the ranking with OnWorldRank as
 * the callback. On success, OnWorldRank reads StageManager's stage ranking table, fills the rows
 * found in it and activates the panel. Rows whose rank is missing keep the cleared placeholder,
 * and a failed result leaves the panel untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMissionSimpleWorldRank : MonoBehaviour 
{
	/// <summary>
	/// Set in Init and used by OnWorldRank, so ShowSimpleWorldRank must run before the callback
	/// arrives.
	/// </summary>
	private GameObject m_goSimpleWorldRank;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update() 
	{

	
	}
	
	/// <summary>
	/// Resets cells 1 to 3 of TopRankList and PlayerRankList to a "LV. - " placeholder with empty
	/// texts. It also empties the PlayerRank labels, which the loop clears on every pass.
	/// </summary>
	private void Init()
	{
		m_goSimpleWorldRank = gameObject;
		
		for (int i = 1;i < 4;i++)
		{
			GameObject topListGameObject = m_goSimpleWorldRank.transform.Find("TopRankList").gameObject;
			GameObject rankCellGameObject = topListGameObject.transform.Find(i.ToString()).gameObject;
			UILabel labelCarLv = rankCellGameObject.transform.Find("Label_car_lv").GetComponent<UILabel>();
			UILabel labelNickName = rankCellGameObject.transform.Find("Label_nickname").GetComponent<UILabel>();
			UILabel labelRankValue = rankCellGameObject.transform.Find("Label_rank_value").GetComponent<UILabel>();
			UILabel labelTimeRecord = rankCellGameObject.transform.Find("Label_time_record").GetComponent<UILabel>();
			UISprite spriteCarGrade = rankCellGameObject.transform.Find("Sprite_carGrade").GetComponent<UISprite>();
			
			labelCarLv.text = "LV. - ";
			labelNickName.text = string.Empty;
			labelRankValue.text = string.Empty;
			labelTimeRecord.text = string.Empty;
			spriteCarGrade.spriteName = string.Empty;
			
			GameObject rankListGameObject = m_goSimpleWorldRank.transform.Find("PlayerRankList").gameObject;
			rankCellGameObject = rankListGameObject.transform.Find(i.ToString()).gameObject;
			labelCarLv = rankCellGameObject.transform.Find("Label_car_lv").GetComponent<UILabel>();
			labelNickName = rankCellGameObject.transform.Find("Label_nickname").GetComponent<UILabel>();
			labelRankValue = rankCellGameObject.transform.Find("Label_rank_value").GetComponent<UILabel>();
			labelTimeRecord = rankCellGameObject.transform.Find("Label_time_record").GetComponent<UILabel>();
			spriteCarGrade = rankCellGameObject.transform.Find("Sprite_carGrade").GetComponent<UISprite>();
			
			labelCarLv.text = "LV. - ";
			labelNickName.text = string.Empty;
			labelRankValue.text = string.Empty;
			labelTimeRecord.text = string.Empty;
			spriteCarGrade.spriteName = string.Empty;
			
			GameObject myRankGameObject = m_goSimpleWorldRank.transform.Find("PlayerRank").gameObject;
			labelNickName = myRankGameObject.transform.Find("Label_nickname").GetComponent<UILabel>();
			labelRankValue = myRankGameObject.transform.Find("Label_rank_value").GetComponent<UILabel>();
			
			labelNickName.text = string.Empty;
			labelRankValue.text = string.Empty;
		}
	}
	
	public void ShowSimpleWorldRank(int stage_no, int race_no)
	{
		Init();
		
		StageManager.instance.RequestStageRaceWorldRanking(stage_no, race_no, OnWorldRank);
	}
	
	public void OnWorldRank(int result)
	{
		if (result == Common.ErrorCode.SUCCESS)
		{
			int myRank = StageManager.instance.playerStageWorldRankInfo.GetPlayerRank();
			Dictionary<int, tellalix.protocol.player_world_rank_info> topRankTable = StageManager.instance.playerStageWorldRankInfo.GetRankTable();
			
			// Ranks 1 to 3 map directly to the child cells named 1, 2 and 3 of TopRankList.
			for (int i = 1;i < 4;i++)
			{
				// top rank list view
				if (topRankTable.ContainsKey(i))
				{
					// The 64-bit id is built from two 32-bit halves, key 213 high and key 212 low.
					// For example, high 1 and low 5 give 4294967301.
					uint hi32 = (uint)topRankTable[i].GetPropTable(213);
					uint lo32 = (uint)topRankTable[i].GetPropTable(212);
					long id64 = ((long)hi32 << 32 | lo32);
					
					int carRank = topRankTable[i].GetPropTable(435);
					int grade = topRankTable[i].GetPropTable(303);
					int level = topRankTable[i].GetPropTable(324);
					int bestLap = topRankTable[i].GetPropTable(361);
					string nickName = topRankTable[i].GetTextTable((short)403);
					string trackName = topRankTable[i].GetTextTable((short)356);
					
					GameObject topListGameObject = m_goSimpleWorldRank.transform.Find("TopRankList").gameObject;
					GameObject rankCellGameObject = topListGameObject.transform.Find(i.ToString()).gameObject;
					UILabel labelCarLv = rankCellGameObject.transform.Find("Label_car_lv").GetComponent<UILabel>();
					UILabel labelNickName = rankCellGameObject.transform.Find("Label_nickname").GetComponent<UILabel>();
					UILabel labelRankValue = rankCellGameObject.transform.Find("Label_rank_value").GetComponent<UILabel>();
					UILabel labelTimeRecord = rankCellGameObject.transform.Find("Label_time_record").GetComponent<UILabel>();
					UISprite spriteCarGrade = rankCellGameObject.transform.Find("Sprite_carGrade").GetComponent<UISprite>();
					
					labelCarLv.text = "LV. " + level.ToString();
					labelNickName.text = nickName;
					labelRankValue.text = carRank.ToString();
					labelTimeRecord.text = Common.Util.RaceTimeToString(bestLap);
					// Grade divided by 1000 picks the star sprite: 3500 gives 3 and the name
					// "car_star_s_03".
					int starGrade = grade / 1000;
					spriteCarGrade.spriteName = "car_star_s_0" + starGrade.ToString();
				}
			}
			
			// A rank of 0 skips the surrounding rows, leaving them as Init cleared them.
			if (myRank != 0)
			{
				for (int i = 1;i < 4;i++)
				{
					// myrank list view
					int tmpRank = myRank - 2 + i;
					
					if (topRankTable.ContainsKey(tmpRank))
					{
						uint hi32 = (uint)topRankTable[tmpRank].GetPropTable(213);
						uint lo32 = (uint)topRankTable[tmpRank].GetPropTable(212);
						long id64 = ((long)hi32 << 32 | lo32);
						
						int carRank = topRankTable[tmpRank].GetPropTable(435);
						int grade = topRankTable[tmpRank].GetPropTable(303);
						int level = topRankTable[tmpRank].GetPropTable(324);
						int bestLap = topRankTable[tmpRank].GetPropTable(361);
						string nickName = topRankTable[tmpRank].GetTextTable((short)403);
						string trackName = topRankTable[tmpRank].GetTextTable((short)356);
						
						
						GameObject myRankGameObject = m_goSimpleWorldRank.transform.Find("PlayerRank").gameObject;
						
						// The PlayerRank labels are filled only from the row whose combined id
						// equals AuthConnector.playerID.
						if (id64 == AuthConnector.playerID)
						{
							UILabel labelNickName = myRankGameObject.transform.Find("Label_nickname").GetComponent<UILabel>();
							UILabel labelRankValue = myRankGameObject.transform.Find("Label_rank_value").GetComponent<UILabel>();
	
							labelNickName.text = nickName;
							labelRankValue.text = carRank.ToString();
						}
						
						GameObject rankListGameObject = m_goSimpleWorldRank.transform.Find("PlayerRankList").gameObject;
						GameObject rankCellGameObject = rankListGameObject.transform.Find(i.ToString()).gameObject;
						UILabel labelCarLv = rankCellGameObject.transform.Find("Label_car_lv").GetComponent<UILabel>();
						UILabel labelCellNickName = rankCellGameObject.transform.Find("Label_nickname").GetComponent<UILabel>();
						UILabel labelCellRankValue = rankCellGameObject.transform.Find("Label_rank_value").GetComponent<UILabel>();
						UILabel labelTimeRecord = rankCellGameObject.transform.Find("Label_time_record").GetComponent<UILabel>();
						UISprite spriteCarGrade = rankCellGameObject.transform.Find("Sprite_carGrade").GetComponent<UISprite>();
						
						labelCarLv.text = "LV. " + level.ToString();
						labelCellNickName.text = nickName;
						labelCellRankValue.text = carRank.ToString();
						labelTimeRecord.text = Common.Util.RaceTimeToString(bestLap);
						int starGrade = grade / 1000;
						spriteCarGrade.spriteName = "car_star_s_0" + starGrade.ToString();
					}
				}
			}
			
			// Panel is activated only on success, after all rows are written.
			m_goSimpleWorldRank.SetActive(true);
		}
	}
}
