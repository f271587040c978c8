/*
 * Fills one row of a cup ranking scroll list from a server rank record, in three variants: the
 * current cup class, the expert cup class and cup history. Each variant is a coroutine that reads
 * the record's properties and stores the car and player numbers on the row's detail trigger
 * components. It then looks up the selected class's cup and asks RankData for the player's
 * in-track standing to work out a rank change. Finally it toggles sprites and labels and loads the
 * car and flag textures. The caller must run these through StartCoroutine on an active object, and
 * should subscribe to onItemReady before starting, since the event fires once after the flag
 * texture load has been awaited and is then cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using tellalix.protocol;
using SpringCat.NET.Logging;

/// <summary>
/// Component on a scroll row. The row must also carry CarDetailInfoScrollItemTrigger and
/// UserDetailInfoScrollItemTrigger, because every Set method writes to both through GetComponent.
/// </summary>
public class CupDetailScrollItemManager : MonoBehaviour
{
	/// <summary>
	/// Car column: grade sprite, level label and car icon. All three are cleared or hidden when the
	/// record has an empty race time.
	/// </summary>
	public GameObject	m_goCarInfo		= null;
	public UISprite		m_spGrade		= null;
	public UILabel		m_lbCarLv		= null;
	public UITexture	m_txCarIcon		= null;

	/// <summary>
	/// Rank column. When the record's prize count is above zero, the rank label is hidden and a
	/// prize sprite with an "x"-count label is shown instead. The diff arrow and label show the
	/// rank change worked out from RankData.
	/// </summary>
	public GameObject	m_goRankInfo	= null;
	public UISprite		m_spDiffArrow	= null;
	public UISprite		m_spPrizeExp	= null;
	public UISprite		m_spPrizeCoupon	= null;
	public UISprite		m_spPrizeCoin	= null;
	public UISprite		m_spPrizeTrophy	= null;
	public UISprite		m_spPrizeCnt	= null;
	public UILabel		m_lbRank		= null;
	public UILabel		m_lbDiff		= null;
	public UILabel		m_lbPrizeCnt	= null;

	/// <summary>
	/// Shared row widgets. m_spBg and m_spBgOn are alternatives: the highlighted background is used
	/// for the row whose player number equals the logged-in player's.
	/// </summary>
	public UITexture	m_txFlag		= null;
	public UISprite		m_spBg			= null;
	public UISprite		m_spBgOn		= null;
	public UILabel		m_lbPlayerName	= null;
	public UILabel		m_lbRaceTime	= null;
	public UILabel		m_lbPoint		= null;
	/// <summary>
	/// Shown by SetRankInfo, hidden by SetExpertRankInfo and left untouched by SetHistoryRankInfo.
	/// </summary>
	public GameObject	m_goPointGroup	= null;

	public delegate void OnItemReady();
	/// <summary>
	/// Raised at the end of whichever Set coroutine runs, then set to null, so each subscription
	/// fires at most once; subscribe again before reusing the row.
	/// </summary>
	public event OnItemReady onItemReady;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Fills the row for the current cup class list. rank is the row's position, rankInfo the row's
	/// record, and rankTable the whole list, which is used only to count ranked entries below this
	/// one.
	/// </summary>
	public IEnumerator SetRankInfo(int rank, player_cup_class_rank_info rankInfo, player_cup_class_rank_table_info rankTable)
	{
		Int64 myPlayerNo = AuthConnector.playerID;
		uint userNoFormatAPIHigh	= (uint)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_HIGH);
		uint userNoFormatAPILow		= (uint)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_LOW);
		// The player number arrives as two 32-bit halves. The high half is widened to 64 bits
		// before shifting so it is not lost; for example high 1 and low 5 give 4294967296 + 5 =
		// 4294967301.
		Int64 userNo				= (Int64)userNoFormatAPIHigh << 32 | userNoFormatAPILow;
		int carNo					= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.CAR);
		int carLevel				= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.CAR_LEVEL);
		int raceTime				= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.RACE_TIME);
		int prizeCount				= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.PRIZE_COUNT);
		int prizeType				= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.PRIZE_TYPE);
		string userName				= rankInfo.GetTextTable(player_cup_class_rank_info.PROPERTY.OTHER_PLAYER_NAME);
		string countryName			= rankInfo.GetTextTable(player_cup_class_rank_info.PROPERTY.OTHER_PLAYER_COUNTRY);

		// These let a tap on the row open car or player details. The casts to short keep only the
		// low 16 bits of larger values.
		gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carNo		= (short)carNo;
		gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carLv		= (short)carLevel;
		gameObject.GetComponent<UserDetailInfoScrollItemTrigger>().playerNo	= userNo;

		game_cup_class_info	classInfo	= null;
		int					cupNo		= 0;
		// The cup number is the first key the class's cup table yields. If the selected class is
		// not found, the error is logged and cupNo stays 0, which is still passed on to RankData.
		if(CupManager.instance.CupClassInfo.GetClassTable((Int16)CupManager.instance.SelectClassNo, out classInfo))
		{
			foreach(var kvp in classInfo.GetCupTable())
			{
				cupNo	= kvp.Key;
				break;
			}
		}
		else
		{
			Log.Error("getRankInfo - Wrong class no");
		}

		//---- PLAYER RANK ----//
		int playerRankInTrack	= 0;
		int pointInTrack = 0;
		
		int dummy		= 0;
		RankData.instance.CupClassRankData(cupNo, CupManager.instance.SelectClassNo, userNo, rank, raceTime, out dummy, out dummy);
		
		// Fills pointInTrack and playerRankInTrack for this player; these two values decide how
		// rankDiff is computed next.
		RankData.instance.CupClassRankDataInTrack(cupNo, CupManager.instance.SelectClassNo, userNo, rank, raceTime, out pointInTrack, out playerRankInTrack);
		
		int rankDiff	= 0;
		// When playerRankInTrack counts as empty to Util.IsEmptyRaceTime, rankDiff becomes the
		// number of rankTable entries with a key above this rank that have a race time. For
		// example, with rank 3 and entries 4, 5 and 6 where only 5 and 6 have times, rankDiff is
		// 2. Otherwise rankDiff is pointInTrack minus rank, but only when pointInTrack is
		// positive; if not, it stays 0.
		if(Util.IsEmptyRaceTime(playerRankInTrack))
		{
			foreach(var item in rankTable.GetRankTable())
			{
				if(item.Key <= rank)
					continue;
				
				if(Util.IsEmptyRaceTime(item.Value.GetPropTable(player_cup_class_rank_info.PROPERTY.RACE_TIME)) == false)
					rankDiff ++;
			}
		}
		else
		{
			if(pointInTrack > 0)
			{
				rankDiff	= pointInTrack - rank;
			}
		}
		
		if(myPlayerNo == userNo)
		{
			m_spBg.gameObject.SetActive(false);
			m_spBgOn.gameObject.SetActive(true);
		}
		else
		{
			m_spBg.gameObject.SetActive(true);
			m_spBgOn.gameObject.SetActive(false);
		}

		// A positive prize count replaces the rank label with a prize sprite. Each recognised
		// prize type switches on exactly one of the four prize sprites; any other type leaves them
		// in whatever state the row already had.
		if(prizeCount > 0)
		{
			m_lbRank.gameObject.SetActive(false);
			
			if(prizeType == 765)
			{
				m_spPrizeExp.gameObject.SetActive(true);
				m_spPrizeCoupon.gameObject.SetActive(false);
				m_spPrizeCoin.gameObject.SetActive(false);
				m_spPrizeTrophy.gameObject.SetActive(false);
			}
			else if(prizeType == 320)
			{
				m_spPrizeExp.gameObject.SetActive(false);
				m_spPrizeCoupon.gameObject.SetActive(true);
				m_spPrizeCoin.gameObject.SetActive(false);
				m_spPrizeTrophy.gameObject.SetActive(false);
			}
			else if(prizeType == 314)
			{
				m_spPrizeExp.gameObject.SetActive(false);
				m_spPrizeCoupon.gameObject.SetActive(false);
				m_spPrizeCoin.gameObject.SetActive(false);
				m_spPrizeTrophy.gameObject.SetActive(true);
			}
			else if(prizeType == 315)
			{
				m_spPrizeExp.gameObject.SetActive(false);
				m_spPrizeCoupon.gameObject.SetActive(false);
				m_spPrizeCoin.gameObject.SetActive(true);
				m_spPrizeTrophy.gameObject.SetActive(false);
			}
			
			m_spPrizeCnt.gameObject.SetActive(true);
			
			// For example, prizeCount 3 gives "x3".
			m_lbPrizeCnt.text	= "x" + prizeCount.ToString();
		}
		else
		{
			// Without a prize the rank label comes back. The coin and trophy sprites are not
			// touched here.
			m_lbRank.gameObject.SetActive(true);
			m_spPrizeExp.gameObject.SetActive(false);
			m_spPrizeCoupon.gameObject.SetActive(false);
			m_spPrizeCnt.gameObject.SetActive(false);
			m_lbPrizeCnt.gameObject.SetActive(false);
		}
		
		// An empty race time means the player has no result: rank shows "-", car details are
		// blanked and points show 0 regardless of rank.
		if(Util.IsEmptyRaceTime(raceTime))
		{
			m_lbRank.text	= "-";
			m_lbCarLv.text = string.Empty;
			m_spGrade.spriteName = string.Empty;
			m_spDiffArrow.gameObject.SetActive(false);

			// Waits one fixed-update step before hiding the car icon and setting the points label.
			yield return new WaitForFixedUpdate();

			m_txCarIcon.gameObject.SetActive(false);
			m_lbPoint.text = "0";
		}
		else
		{
			// The label shows the size of the change and the arrow shows its direction. For
			// example, pointInTrack 7 and rank 4 give 3 with the up arrow, while pointInTrack 2
			// and rank 5 give -3, shown as 3 with the down arrow. With no change only the arrow is
			// hidden.
			if(rankDiff != 0)
			{
				m_lbDiff.text	= Mathf.Abs(rankDiff).ToString();
				if(rankDiff > 0)
				{
					m_spDiffArrow.spriteName	= "comm_rank_up";
				}
				else if(rankDiff < 0)
				{
					m_spDiffArrow.spriteName	= "comm_rank_down";
				}
				
				m_lbDiff.gameObject.SetActive(true);
				m_spDiffArrow.gameObject.SetActive(true);
			}
			else
			{
				m_spDiffArrow.gameObject.SetActive(false);
			}
			
			m_lbRank.text	= rank.ToString();
			m_lbCarLv.text = carLevel.ToString();
			// Points come from CupManager for this rank in the current class, not from the record.
			m_lbPoint.text = CupManager.instance.GetCurrentClassRankPoint(rank).ToString();

			// The grade sprite index is the thousands part of the car number minus one; for
			// example car 3012 gives tier 3 and sprite "cup_list_car_c2".
			int tier = carNo / 1000;
			m_spGrade.spriteName = "cup_list_car_c" + (tier - 1).ToString();

			// Waits for the car texture load to finish. The callback gives the icon a new material
			// each time it runs and shows the icon only then.
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + carNo.ToString(),
			delegate(Texture2D texture)
			{
				m_txCarIcon.material	= new Material(Shader.Find("Unlit/Transparent Colored"));
				m_txCarIcon.mainTexture	= texture;
				m_txCarIcon.gameObject.SetActive(true);
			}));
		}

		// Race time text is set for every record, including records with an empty time.
		m_lbRaceTime.text		= Util.RaceTimeToString(raceTime);

		m_lbPlayerName.text		= userName;

		// The country name from the record is used as the texture name in the flag bundle, and the
		// flag is resized to the texture's pixel size.
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryName,
		delegate(Texture2D texture)
		{
			m_txFlag.material		= new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txFlag.mainTexture	= texture;
			m_txFlag.MakePixelPerfect();
			m_txFlag.gameObject.SetActive(true);
		}));

		m_goPointGroup.SetActive(true);

		// Fired only after both texture loads have been awaited, so listeners see a fully filled
		// row.
		if( onItemReady != null )
		{
			onItemReady();
		}
		
		onItemReady	= null;
	}
	
	
	
    
    /// <summary>
    /// Same flow as SetRankInfo but for the expert cup class: class and rank data come from
    /// ExpertCupManager and RankData's expert methods, and the row shows no points.
    /// </summary>
    public IEnumerator SetExpertRankInfo(int rank, player_expert_cup_class_rank_info rankInfo, player_expert_cup_class_rank_table_info rankTable)
	{
		Int64	myPlayerNo	= AuthConnector.playerID;
		uint	userNoFormatAPIHigh	= (uint)rankInfo.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_HIGH);
		uint	userNoFormatAPILow	= (uint)rankInfo.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_LOW);
		Int64	userNo				= (Int64)userNoFormatAPIHigh << 32 | userNoFormatAPILow;
		int		carNo				= (int)rankInfo.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.CAR);
		int		carLevel			= (int)rankInfo.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.CAR_LEVEL);
		int		raceTime			= (int)rankInfo.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.RACE_TIME);
		int		prizeCount			= (int)rankInfo.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.PRIZE_COUNT);
		int		prizeType			= (int)rankInfo.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.PRIZE_TYPE);
		string  userName			= rankInfo.GetTextTable(player_expert_cup_class_rank_info.PROPERTY.OTHER_PLAYER_NAME);
		string  countryName			= rankInfo.GetTextTable(player_expert_cup_class_rank_info.PROPERTY.OTHER_PLAYER_COUNTRY);
		
		gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carNo		= (short)carNo;
		gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carLv		= (short)carLevel;
		gameObject.GetComponent<UserDetailInfoScrollItemTrigger>().playerNo	= userNo;
		
		game_expert_cup_class_info	classInfo	= null;
		int							cupNo		= 0;
		// As in SetRankInfo, the first key of the expert cup table is used; a missing class logs
		// an error and leaves cupNo at 0.
		if(ExpertCupManager.instance.CupClassInfo.GetExpertClassTable((Int16)ExpertCupManager.instance.SelectClassNo, out classInfo))
		{
			foreach(var kvp in classInfo.GetExpertCupTable())
			{
				cupNo	= kvp.Key;
				break;
			}
		}
		else
		{
			Log.Error("getRankInfo - Wrong class no");
		}
		
		//---- PLAYER RANK ----//
		int playerRankInTrack = 0;
		int pointInTrack = 0;

		int dummy		= 0;
		RankData.instance.ExpertCupClassRankData(cupNo, ExpertCupManager.instance.SelectClassNo, userNo, rank, raceTime, out dummy, out dummy);
		
		// Supplies pointInTrack and playerRankInTrack for the same rankDiff rule used in
		// SetRankInfo.
		RankData.instance.ExpertCupClassRankDataInTrack(cupNo, ExpertCupManager.instance.SelectClassNo, userNo, rank, raceTime, out pointInTrack, out playerRankInTrack);
		
		int rankDiff	= 0;
		if(Util.IsEmptyRaceTime(playerRankInTrack))
		{
			foreach(var item in rankTable.GetRankTable())
			{
				if(item.Key <= rank)
					continue;
				
				if(Util.IsEmptyRaceTime(item.Value.GetPropTable(player_expert_cup_class_rank_info.PROPERTY.RACE_TIME)) == false)
					rankDiff ++;
			}
		}
		else
		{
			if(pointInTrack > 0)
			{
				rankDiff		= pointInTrack - rank;
			}
		}
		
		if(myPlayerNo == userNo)
		{
			m_spBg.gameObject.SetActive(false);
			m_spBgOn.gameObject.SetActive(true);
		}
		else
		{
			m_spBg.gameObject.SetActive(true);
			m_spBgOn.gameObject.SetActive(false);
		}
		
		if(prizeCount > 0)
		{
			m_lbRank.gameObject.SetActive(false);
			
			if(prizeType == 765)
			{
				m_spPrizeExp.gameObject.SetActive(true);
				m_spPrizeCoupon.gameObject.SetActive(false);
				m_spPrizeCoin.gameObject.SetActive(false);
				m_spPrizeTrophy.gameObject.SetActive(false);
			}
			else if(prizeType == 320)
			{
				m_spPrizeExp.gameObject.SetActive(false);
				m_spPrizeCoupon.gameObject.SetActive(true);
				m_spPrizeCoin.gameObject.SetActive(false);
				m_spPrizeTrophy.gameObject.SetActive(false);
			}
			else if(prizeType == 314)
			{
				m_spPrizeExp.gameObject.SetActive(false);
				m_spPrizeCoupon.gameObject.SetActive(false);
				m_spPrizeCoin.gameObject.SetActive(false);
				m_spPrizeTrophy.gameObject.SetActive(true);
			}
			else if(prizeType == 315)
			{
				m_spPrizeExp.gameObject.SetActive(false);
				m_spPrizeCoupon.gameObject.SetActive(false);
				m_spPrizeCoin.gameObject.SetActive(true);
				m_spPrizeTrophy.gameObject.SetActive(false);
			}
			
			m_spPrizeCnt.gameObject.SetActive(true);
			
			m_lbPrizeCnt.text	= "x" + prizeCount.ToString();
		}
		else
		{
			m_lbRank.gameObject.SetActive(true);
			m_spPrizeExp.gameObject.SetActive(false);
			m_spPrizeCoupon.gameObject.SetActive(false);
			m_spPrizeCnt.gameObject.SetActive(false);
			m_lbPrizeCnt.gameObject.SetActive(false);
		}
		
		// For an empty race time the car icon is hidden before the one-step wait, and no points
		// label is written.
		if(Util.IsEmptyRaceTime(raceTime))
		{
			m_lbRank.text	= "-";
			m_lbCarLv.text	= string.Empty;
			m_spGrade.spriteName = string.Empty;
			m_spDiffArrow.gameObject.SetActive(false);
			m_txCarIcon.gameObject.SetActive(false);

			yield return new WaitForFixedUpdate();
		}
		else
		{
			if(rankDiff != 0)
			{
				m_lbDiff.text	= Mathf.Abs(rankDiff).ToString();
				if(rankDiff > 0)
				{
					m_spDiffArrow.spriteName	= "comm_rank_up";
				}
				else if(rankDiff < 0)
				{
					m_spDiffArrow.spriteName	= "comm_rank_down";
				}
				
				m_lbDiff.gameObject.SetActive(true);
				m_spDiffArrow.gameObject.SetActive(true);
			}
			else
			{
				m_spDiffArrow.gameObject.SetActive(false);
			}
			
			m_lbRank.text	= rank.ToString();
			m_lbCarLv.text = carLevel.ToString();

			int tier = carNo / 1000;
			m_spGrade.spriteName = "cup_list_car_c" + (tier - 1).ToString();

			// Same car texture load as SetRankInfo; the coroutine resumes only after it completes.
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + carNo.ToString(),
			delegate(Texture2D texture)
			{
				m_txCarIcon.material	= new Material(Shader.Find("Unlit/Transparent Colored"));
				m_txCarIcon.mainTexture	= texture;
				m_txCarIcon.gameObject.SetActive(true);
			}));
		}
		
		m_lbRaceTime.text		= Util.RaceTimeToString(raceTime);
		
		m_lbPlayerName.text		= userName;
		
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryName,
		delegate(Texture2D texture)
		{
			m_txFlag.material		= new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txFlag.mainTexture	= texture;
			m_txFlag.MakePixelPerfect();
			m_txFlag.gameObject.SetActive(true);
		}));
		
		// Expert rows have no points, so the group is hidden.
		m_goPointGroup.SetActive(false);
		
		if( onItemReady != null )
		{
			onItemReady();
		}
		
		onItemReady	= null;
	}
	

	/// <summary>
	/// History variant. It uses the current cup class selection and RankData's cup class methods
	/// like SetRankInfo, but counts entries below this rank in a history rank table.
	/// </summary>
	public IEnumerator SetHistoryRankInfo(int rank, player_cup_class_rank_info rankInfo, player_cup_history_rank_table_info rankTable)
	{
		Int64	myPlayerNo	= AuthConnector.playerID;
		uint	userNoFormatAPIHigh	= (uint)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_HIGH);
		uint	userNoFormatAPILow	= (uint)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.USER_NO_FORMAT_API_LOW);
		Int64	userNo				= (Int64)userNoFormatAPIHigh << 32 | userNoFormatAPILow;
		int		carNo				= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.CAR);
		int		carLevel			= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.CAR_LEVEL);
		int		raceTime			= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.RACE_TIME);
		int		prizeCount			= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.PRIZE_COUNT);
		int		prizeType			= (int)rankInfo.GetPropTable(player_cup_class_rank_info.PROPERTY.PRIZE_TYPE);
		string  userName			= rankInfo.GetTextTable(player_cup_class_rank_info.PROPERTY.OTHER_PLAYER_NAME);
		string  countryName			= rankInfo.GetTextTable(player_cup_class_rank_info.PROPERTY.OTHER_PLAYER_COUNTRY);

		gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carNo		= (short)carNo;
		gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carLv		= (short)carLevel;
		gameObject.GetComponent<UserDetailInfoScrollItemTrigger>().playerNo	= userNo;

		game_cup_class_info	classInfo	= null;
		int					cupNo		= 0;
		if(CupManager.instance.CupClassInfo.GetClassTable((Int16)CupManager.instance.SelectClassNo, out classInfo))
		{
			foreach(var kvp in classInfo.GetCupTable())
			{
				cupNo	= kvp.Key;
				break;
			}
		}
		else
		{
			Log.Error("getRankInfo - Wrong class no");
		}

		//---- PLAYER RANK ----//
		int playerRankInTrack = 0;
		int pointInTrack = 0;

		int dummy		= 0;
		RankData.instance.CupClassRankData(cupNo, CupManager.instance.SelectClassNo, userNo, rank, raceTime, out dummy, out dummy);
		
		// Same in-track lookup as SetRankInfo, keyed by the currently selected class rather than
		// by anything in the history table.
		RankData.instance.CupClassRankDataInTrack(cupNo, CupManager.instance.SelectClassNo, userNo, rank, raceTime, out pointInTrack, out playerRankInTrack);
		
		int rankDiff	= 0;
		if(Util.IsEmptyRaceTime(playerRankInTrack))
		{
			foreach(var item in rankTable.GetRankTable())
			{
				if(item.Key <= rank)
					continue;
				
				if(Util.IsEmptyRaceTime(item.Value.GetPropTable(player_cup_class_rank_info.PROPERTY.RACE_TIME)) == false)
					rankDiff ++;
			}
		}
		else
		{
			if(pointInTrack > 0)
			{
				rankDiff		= pointInTrack - rank;
			}
		}

		// Only switches the highlighted background on for the own row. For other rows both
		// backgrounds are left as they are, so a reused row keeps its last state.
		if(myPlayerNo == userNo)
		{
			m_spBg.gameObject.SetActive(false);
			m_spBgOn.gameObject.SetActive(true);
		}
		
		if(prizeCount > 0)
		{
			// Only two prize types are handled here, and the coin and trophy sprites are never
			// changed in this variant.
			if(prizeType == 765)
			{
				m_spPrizeExp.gameObject.SetActive(true);
				m_spPrizeCoupon.gameObject.SetActive(false);
			}
			else if(prizeType == 320)
			{
				m_spPrizeExp.gameObject.SetActive(false);
				m_spPrizeCoupon.gameObject.SetActive(true);
			}
			
			m_lbRank.gameObject.SetActive(false);
			m_spPrizeCnt.gameObject.SetActive(true);
			
			m_lbPrizeCnt.text	= "x" + prizeCount.ToString();
		}
		else
		{
			m_lbRank.gameObject.SetActive(true);
			m_spPrizeExp.gameObject.SetActive(false);
			m_spPrizeCoupon.gameObject.SetActive(false);
			m_spPrizeCnt.gameObject.SetActive(false);
			m_lbPrizeCnt.gameObject.SetActive(false);
		}
		
		// No fixed-update wait and no points label in the empty case of this variant.
		if(Util.IsEmptyRaceTime(raceTime))
		{
			m_lbRank.text	= "-";
			m_lbCarLv.text = string.Empty;
			m_spGrade.spriteName = string.Empty;
			m_spDiffArrow.gameObject.SetActive(false);
			m_txCarIcon.gameObject.SetActive(false);
		}
		else
		{
			if(rankDiff != 0)
			{
				m_lbDiff.text	= Mathf.Abs(rankDiff).ToString();
				if(rankDiff > 0)
				{
					m_spDiffArrow.spriteName	= "comm_rank_up";
				}
				else if(rankDiff < 0)
				{
					m_spDiffArrow.spriteName	= "comm_rank_down";
				}
				
				m_lbDiff.gameObject.SetActive(true);
				m_spDiffArrow.gameObject.SetActive(true);
			}
			else
			{
				m_spDiffArrow.gameObject.SetActive(false);
			}

			m_lbRank.text	= rank.ToString();
			m_lbCarLv.text = carLevel.ToString();

			int tier = carNo / 1000;
			m_spGrade.spriteName = "cup_list_car_c" + (tier - 1).ToString();

			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + carNo.ToString(),
			delegate(Texture2D texture)
			{
				m_txCarIcon.material	= new Material(Shader.Find("Unlit/Transparent Colored"));
				m_txCarIcon.mainTexture	= texture;
				m_txCarIcon.gameObject.SetActive(true);
			}));
		}

		m_lbRaceTime.text		= Util.RaceTimeToString(raceTime);
		
		m_lbPlayerName.text		= userName;
		
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryName,
		delegate(Texture2D texture)
		{
			m_txFlag.material		= new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txFlag.mainTexture	= texture;
			m_txFlag.MakePixelPerfect();
			m_txFlag.gameObject.SetActive(true);
		}));

		// The point group is not touched in this variant; the event fires after the flag load as
		// in the others.
		if( onItemReady != null )
		{
			onItemReady();
		}
		
		onItemReady	= null;
	}
}
