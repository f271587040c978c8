/*
 * Fills one class entry of a cup list with its track, lap, cost, prize and rank widgets, and reads
 * per-class values from the sibling trigger component that Awake caches. SetCupInfo and
 * SetExpertCupInfo load the same widgets from normal or expert class info. Each waits for the
 * track thumbnail to load and then hands the class number to a state method. SetHistoryInfo builds
 * the entry from a finished-cup record instead and routes its click to an object three parents up.
 * The Set...State methods then switch which widget groups are visible, and SetSelectedState stores
 * a close time that OnEnable later uses to start the countdown coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

/// <summary>
/// Drives the visuals of one cup class entry; the sibling CupClassScrollItemTrigger holds the class
/// data it reads (cost, retry item, car grade, remaining chance).
/// </summary>
public partial class CupClassScrollItemManager : MonoBehaviour {
	public delegate void OnItemReady();
	
	/// <summary>
	/// Raised at the end of SetHistoryInfo, after the thumbnail has loaded, and cleared right
	/// after, so each subscription fires at most once.
	/// </summary>
	public event OnItemReady onItemReady;
	
	public GameObject		m_goChanceCounter = null;
	/// <summary>
	/// One sprite per chance; SetRemainChance shows the first remainChance of them in array order
	/// and hides the rest.
	/// </summary>
	public UISprite[]		m_splRemainParts;

	public UILabel			m_lbRemainCnt;
	
	public GameObject	    m_goRetryButton = null;
	
	public GameObject		m_goLocked;
	
	public TweenRotation	m_trLockerPivot;
	public UISprite			m_spLocker;
	
	public GameObject		m_goPrizeInfo;
	public UISprite			m_spContent;
	public UILabel			m_lbPrizeCnt;
	
	public GameObject		m_goT1CouponLimit;
	public UILabel			m_lbT1CouponRemainCnt;
	
	public GameObject		m_goRankInfo;
	public UISprite			m_spRankArrow;
	public UILabel			m_lbRankNum;
	public UILabel			m_lbRankDiff;
	
	public UISprite			m_spTrackAttrib_Left;
	public UISprite			m_spTrackAttrib_Right;
	public UISprite			m_spSuite_Left;
	public UISprite			m_spSuite_Right;
	public UISprite			m_spHurdle;
	public UISprite			m_spRain;
	
	public UILabel			m_lbHoure;
	public UILabel			m_lbMinuite;
	
	public UILabel			m_lbLap;
	public UILabel			m_lbLapCnt;
	
	public UILabel			m_lbTrackName;
	
	public UILabel			m_lbDate;
	
	public UISprite 		m_spCostInfo;
	public UILabel			m_lbCostCnt;
	
	public UISprite			m_spClassShield;
	
	public UISprite			m_spJoined;
	public UISprite			m_spSelectedLine;
	public UISprite			m_spClass;
	public UITexture		m_txTrackThumb;
	public UISprite			m_spSendClock;
	public UISprite 		m_spTimerBgNormal;
	public UISprite 		m_spTimerBgHistory;
	public UILabel			m_lbLimitLv;
	public UISprite			m_spPrizeIcon;
	
	public UISprite         m_spDim;
	
	public UILabel          m_lbClassNo;
	
	public UISprite			m_spExpertMidBg;
	public UISprite			m_spExpertBotBg;
	public WrtSoundEffect.UISoundEffectPlayer m_sePlayer;
	
	
	private CupClassScrollItemTrigger m_trigger;
	
	/// <summary>
	/// Zero means no countdown. OnEnable starts the timers only after SetSelectedState has stored a
	/// non-zero value.
	/// </summary>
	private int				m_closeTime;
	
	void Start()
	{
		
	}
	
	void Awake()
	{
		// Hides the selected line, timers, date and prize icon and stops the locker tween, so a
		// new entry starts in its plain look before any Set method runs.
		m_spSelectedLine.gameObject.SetActive(false);
		m_spTimerBgHistory.gameObject.SetActive(false);
		m_spTimerBgNormal.gameObject.SetActive(false);
		m_spSendClock.gameObject.SetActive(false);
		m_lbDate.gameObject.SetActive(false);
		m_trLockerPivot.enabled = false;
		
		// Must be on the same GameObject; nearly every Set method dereferences m_trigger and would
		// throw without it.
		m_trigger = this.gameObject.GetComponent<CupClassScrollItemTrigger>();
		
		m_closeTime = 0;
		
		m_spPrizeIcon.gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		// Checked on every enable because Unity stops coroutines when the object is deactivated,
		// so the countdown must be restarted. m_spSendClock must carry a SendClockManager or the
		// GetComponent result is null.
		if (m_closeTime != 0)
		{
			StartCoroutine(RefreshCloseTime());
			StartCoroutine(m_spSendClock.GetComponent<SendClockManager>().StartSendClockAnimation(m_closeTime));
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Runs once and ends. It fills the hour and minute labels from the gap between now and
	/// m_closeTime, as worked out by Common.Util, and does not update them again.
	/// </summary>
	IEnumerator RefreshCloseTime()
	{
		int hour = 0;
		int min = 0;
		
		Common.Util.GetCurTimeGapHourAndMin((long)m_closeTime ,ref hour ,ref min);
		
		m_lbHoure.text = hour.ToString() + "h";
		m_lbMinuite.text = min.ToString() + "m";
		m_lbHoure.gameObject.SetActive(true);
		m_lbMinuite.gameObject.SetActive(true);
		m_spTimerBgNormal.gameObject.SetActive(true);
		yield break;
	}
	
	
	/// <summary>
	/// Fills the entry from normal cup class info. SetClassValues runs first because the cost,
	/// retry item and car grade read below come from the trigger it is expected to fill.
	/// </summary>
	public IEnumerator SetCupInfo(int classNo, game_cup_class_info classInfo)
	{
		SetClassValues(classNo, classInfo);
		int retryCost = m_trigger.classCost;
		int retryGem = m_trigger.retryItemCnt;
		
		// In JPY mode a gem-priced retry shows its yen value, derived from retryItemCnt, in place
		// of classCost; every other case keeps classCost.
		if(Common.Util.IsUseJPYItem() == true)
		{
			if(m_trigger.retryItemType == (int)tellalix.ITEM_TYPE.GEM)
			{
				retryCost = Common.Util.GetJpyFromGem(retryGem);
			}
		}
		
		
		// The N0 format adds group separators with no decimals, so a cost of 12000 shows as
		// x12,000 under an English culture.
		m_lbCostCnt.text = "x" + retryCost.ToString("N0");		
		
		// Because of yield return, nothing below runs until the thumbnail load finishes. The
		// callback also sets the track name from the same property codes that SetHistoryInfo reads
		// as track, direction, weather and hurdle.
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_" + classInfo.GetPropTable((short)308), (texture) =>
		{
			m_txTrackThumb.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txTrackThumb.mainTexture = texture;
			
			m_lbTrackName.text = GarageDataManager.GetTrackName(classInfo.GetPropTable((short)308), classInfo.GetPropTable((short)191), classInfo.GetPropTable((short)182), classInfo.GetPropTable((short)477));
		}));
		
		m_spClassShield.spriteName = CupManager.instance.GetClassShieldName(classNo);
		
		m_lbLapCnt.text = classInfo.GetPropTable((short)357).ToString();
		
		if(classInfo.GetPropTable((short)477) == 1)
		{
			m_spHurdle.gameObject.SetActive(true);
		}
		else
		{
			m_spHurdle.gameObject.SetActive(false);
		}
		// Properties 476 and 182 are the same codes that SetHistoryInfo reads as road and weather
		// before it calls SetCarAttrib.
		SetCarAttrib(classInfo.GetPropTable((short)476), classInfo.GetPropTable((short)182));

		// A gem cost gets the ruby sprite in either mode; any other cost type depends on JPY mode.
		if (m_trigger.retryItemType == (int)tellalix.ITEM_TYPE.GEM)
		{
			m_spCostInfo.spriteName = "league_macha_ruby";
		}
		else
		{
			
			if(Common.Util.IsUseJPYItem() == true)
			{
				m_spCostInfo.spriteName = "maintenance_inform_money";
			}
			else
			{
				m_spCostInfo.spriteName = "league_macha_penny";
			}
			
		}
		
		m_goT1CouponLimit.SetActive(false);
		
		int retryRewardType = classInfo.GetPropTable((short)198);
		if (retryRewardType == (int)tellalix.ITEM_TYPE.NONE)
		{
			m_spPrizeIcon.spriteName = string.Empty;
			
		}
		else if (retryRewardType == (int)tellalix.ITEM_TYPE.COIN)
		{
			m_spPrizeIcon.spriteName = string.Empty;
		}
		else
		{
			
			Debug.LogWarning("!!!!! not defined retry reward type");
		}
		
		
		// The icon set here is the one that remains. In JPY mode it is always the money sprite;
		// otherwise CupManager maps the reward type.
		m_spPrizeIcon.spriteName = (Common.Util.IsUseJPYItem() == true) ? "league_macha_money" : CupManager.instance.GetPrizeIconName(retryRewardType);
			
		// Tries properties 1, 11, 21, 31 and 41 in turn (1 + 10 * i) and shows the first one that
		// is not -1. If all five are -1, the label keeps its old text.
		int count = 5;
		for(int i = 0; i < count; i ++)
		{
			string type=""+(1 +10 *(i));
			int lap = classInfo.GetPropTable(short.Parse(type));
			if(lap == -1)
				continue;
			
			m_lbPrizeCnt.text = lap.ToString("N0");
			// Setting i to count ends the loop after the first usable value.
			i = count;
		}
		
		// When property 225 is 1, the banner uses fixed sprites and colors and the level label
		// reads 0+. Otherwise the banner is tinted by the trigger's car grade limit.
		if (classInfo.GetPropTable((short)225) == 1)
		{
			int expertCupLimitLevel = 0;
			m_lbLimitLv.text = expertCupLimitLevel.ToString()+"+";
			m_spClass.spriteName="field_banner_reg";
			m_spExpertMidBg.spriteName="";
			m_spExpertBotBg.spriteName="field_banner_reg";
			m_spRankArrow.color=new Color32 (255,255,255,205);
			m_spLocker.color=new Color32 (190,190,255,255);
		}
		else
		{
			m_spClass.color = CupManager.instance.GetClassBgColor(m_trigger.limitCarGrade);
			// The grade replaces the {GRADE} placeholder, so grade 3 puts 3 in the format text.
			m_lbLimitLv.text = Common.TEXT_DETAIL.TEXT_CUP_CLASS_LEVEL_FORMAT.Replace("{GRADE}", m_trigger.limitCarGrade.ToString());
			m_spExpertMidBg.spriteName="";
			m_spExpertBotBg.spriteName="";
		}
		
		m_goPrizeInfo.SetActive(true);
		m_goRankInfo.SetActive(false);
		m_goChanceCounter.SetActive(false);
		
		m_spRankArrow.gameObject.SetActive(false);
		m_lbTrackName.gameObject.SetActive(true);
		
		int historyCount = classInfo.GetPropTable((short)466);
		
		int sessionCount = classInfo.GetPropTable((short)421);
		
		// Hides the joined mark if either count is zero or negative; otherwise its current
		// visibility stays as it is.
		if (historyCount <= 0 || sessionCount <= 0)
		{
			m_spJoined.gameObject.SetActive(false);
		}
		
		ShowClassState(classNo);
		yield break;
	}
	
	/// <summary>
	/// Finds the local player's row in the rank table and compares it with the previous rank stored
	/// in RankData to work out the up or down arrow. If no row matches, remaining chance, rank and
	/// race time all stay 0.
	/// </summary>
	private void SetJoinedInfo(int classNo, int cupNo, player_cup_rank_table_info playerCupRankTable)
	{
		int remainChance = 0;
		int myRank = 0;
		int raceTime = 0;
		
		foreach (KeyValuePair<short, player_cup_rank_info> item in playerCupRankTable.GetRankTable())
		{
			uint idHigh = (uint)item.Value.GetPropTable(tellalix.prop.player_no_high);
			uint idLow = (uint)item.Value.GetPropTable(tellalix.prop.player_no_low);
			// Rebuilds the 64-bit player id from two 32-bit halves; high 1 and low 5 give
			// 4294967301. The casts to uint keep a negative low half from sign-extending into the
			// high bits.
			long playerIdx = (long)idHigh << 32 | idLow;
			if (playerIdx == AuthConnector.playerID)
			{
				remainChance = item.Value.GetPropTable((short)533);
				myRank = item.Value.GetPropTable((short)434);
				raceTime = item.Value.GetPropTable(tellalix.prop.race_time);
				break;
			}
		}
		
		int prevRank = 0;
		int prevRaceTime = 0;
		// Passes the current rank and time to RankData and gets back the previous ones for this
		// cup and class.
		RankData.instance.CupClassRankData(cupNo, classNo, AuthConnector.playerID, myRank, raceTime, out prevRank, out prevRaceTime);
		
		int rankDiff = 0;
		// With no previous time, the gain counts the entries keyed above myRank that have a race
		// time. For myRank 2 with timed entries under keys 3 and 4, the gain is 2.
		if (Common.Util.IsEmptyRaceTime(prevRaceTime) == true)
		{
			foreach (KeyValuePair<short, player_cup_rank_info> item in playerCupRankTable.GetRankTable())
			{
				if (item.Key > myRank &&
					Common.Util.IsEmptyRaceTime(item.Value.GetPropTable(tellalix.prop.race_time)) == false)
					rankDiff++;
			}
		}
		else if (prevRank > 0)
		{
			// A positive difference means the rank number fell, which is an improvement; previous
			// 7 and now 4 give 3.
			rankDiff = prevRank - myRank;
		}
		
		SetRemainChance(remainChance);
		
		ShowRankDiff(myRank, raceTime, rankDiff);
	}
	
	/// <summary>
	/// Same steps as SetCupInfo, applied to expert class info, ending in ShowExpertClassState
	/// instead of ShowClassState.
	/// </summary>
	public IEnumerator SetExpertCupInfo(int classNo, game_expert_cup_class_info classInfo)
	{
		SetClassValues(classNo, classInfo);
		int retryCost = m_trigger.classCost;
		int retryGem = m_trigger.retryItemCnt;
		
		if(Common.Util.IsUseJPYItem() == true)
		{
			if(m_trigger.retryItemType == (int)tellalix.ITEM_TYPE.GEM)
			{
				retryCost = Common.Util.GetJpyFromGem(retryGem);
			}
		}
		
		
		m_lbCostCnt.text = "x" + retryCost.ToString("N0");		
		
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_" + classInfo.GetPropTable((short)308), (texture) =>
		{
			m_txTrackThumb.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txTrackThumb.mainTexture = texture;
			
			m_lbTrackName.text = GarageDataManager.GetTrackName(classInfo.GetPropTable((short)308), classInfo.GetPropTable((short)191), classInfo.GetPropTable((short)182), classInfo.GetPropTable((short)477));
		}));
		
		m_spClassShield.spriteName = CupManager.instance.GetClassShieldName(classNo);
		
		m_lbLapCnt.text = classInfo.GetPropTable((short)357).ToString();
		
		if(classInfo.GetPropTable((short)477) == 1)
		{
			m_spHurdle.gameObject.SetActive(true);
		}
		else
		{
			m_spHurdle.gameObject.SetActive(false);
		}
		SetCarAttrib(classInfo.GetPropTable((short)476), classInfo.GetPropTable((short)182));

		if (m_trigger.retryItemType == (int)tellalix.ITEM_TYPE.GEM)
		{
			m_spCostInfo.spriteName = "league_macha_ruby";
		}
		else
		{
			
			if(Common.Util.IsUseJPYItem() == true)
			{
				m_spCostInfo.spriteName = "maintenance_inform_money";
			}
			else
			{
				m_spCostInfo.spriteName = "league_macha_penny";
			}
			
		}
		
		m_goT1CouponLimit.SetActive(false);
		
		int retryRewardType = classInfo.GetPropTable((short)198);
		if (retryRewardType == (int)tellalix.ITEM_TYPE.NONE)
		{
			m_spPrizeIcon.spriteName = string.Empty;
			
		}
		else if (retryRewardType == (int)tellalix.ITEM_TYPE.COIN)
		{
			m_spPrizeIcon.spriteName = string.Empty;
		}
		else
		{
			
			Debug.LogWarning("!!!!! not defined retry reward type");
		}
		
		
		m_spPrizeIcon.spriteName = (Common.Util.IsUseJPYItem() == true) ? "league_macha_money" : CupManager.instance.GetPrizeIconName(retryRewardType);
			
		int count = 5;
		for(int i = 0; i < count; i ++)
		{
			string type=""+(1 +10 *(i));
			int lap = classInfo.GetPropTable(short.Parse(type));
			if(lap == -1)
				continue;
			
			m_lbPrizeCnt.text = lap.ToString("N0");
			i = count;
		}
		
		if (classInfo.GetPropTable((short)225) == 1)
		{
			int expertCupLimitLevel = 0;
			m_lbLimitLv.text = expertCupLimitLevel.ToString()+"+";
			m_spClass.spriteName="field_banner_reg";
			m_spExpertMidBg.spriteName="";
			m_spExpertBotBg.spriteName="field_banner_reg";
			m_spRankArrow.color=new Color32 (255,255,255,205);
			m_spLocker.color=new Color32 (190,190,255,255);
		}
		else
		{
			m_spClass.color = CupManager.instance.GetClassBgColor(m_trigger.limitCarGrade);
			m_lbLimitLv.text = Common.TEXT_DETAIL.TEXT_CUP_CLASS_LEVEL_FORMAT.Replace("{GRADE}", m_trigger.limitCarGrade.ToString());
			m_spExpertMidBg.spriteName="";
			m_spExpertBotBg.spriteName="";
		}
		
		m_goPrizeInfo.SetActive(true);
		m_goRankInfo.SetActive(false);
		m_goChanceCounter.SetActive(false);
		
		m_spRankArrow.gameObject.SetActive(false);
		m_lbTrackName.gameObject.SetActive(true);
		
		int historyCount = classInfo.GetPropTable((short)466);
		
		int sessionCount = classInfo.GetPropTable((short)421);
		
		if (historyCount <= 0 || sessionCount <= 0)
		{
			m_spJoined.gameObject.SetActive(false);
		}
		
		ShowExpertClassState(classNo);
		yield break;
	}
	
	/// <summary>
	/// Expert counterpart of SetJoinedInfo, using the expert rank table types and RankData's expert
	/// history.
	/// </summary>
	private void SetExpertJoinedInfo(int classNo, int cupNo, player_expert_cup_rank_table_info playerCupRankTable)
	{
		int remainChance = 0;
		int myRank = 0;
		int raceTime = 0;
		
		foreach (KeyValuePair<short, player_expert_cup_rank_info> item in playerCupRankTable.GetRankTable())
		{
			uint idHigh = (uint)item.Value.GetPropTable(tellalix.prop.player_no_high);
			uint idLow = (uint)item.Value.GetPropTable(tellalix.prop.player_no_low);
			long playerIdx = (long)idHigh << 32 | idLow;
			if (playerIdx == AuthConnector.playerID)
			{
				remainChance = item.Value.GetPropTable((short)533);
				myRank = item.Value.GetPropTable((short)434);
				raceTime = item.Value.GetPropTable(tellalix.prop.race_time);
				break;
			}
		}
		
		int prevRank = 0;
		int prevRaceTime = 0;
		RankData.instance.ExpertCupClassRankData(cupNo, classNo, AuthConnector.playerID, myRank, raceTime, out prevRank, out prevRaceTime);
		
		int rankDiff = 0;
		if (Common.Util.IsEmptyRaceTime(prevRaceTime) == true)
		{
			foreach (KeyValuePair<short, player_expert_cup_rank_info> item in playerCupRankTable.GetRankTable())
			{
				if (item.Key > myRank &&
					Common.Util.IsEmptyRaceTime(item.Value.GetPropTable(tellalix.prop.race_time)) == false)
					rankDiff++;
			}
		}
		else if (prevRank > 0)
		{
			rankDiff = prevRank - myRank;
		}
		
		SetRemainChance(remainChance);
		
		ShowRankDiff(myRank, raceTime, rankDiff);
	}
	
	/// <summary>
	/// With no race time the rank shows as a dash and no arrow. With a time but zero difference it
	/// shows the number alone; otherwise an up or down arrow shows the absolute difference.
	/// </summary>
	private void ShowRankDiff(int myRank, int raceTime, int rankDiff)
	{
		if (Common.Util.IsEmptyRaceTime(raceTime) == true)
		{
			m_lbRankNum.text = "-";
			m_lbRankNum.gameObject.SetActive(true);
			m_spRankArrow.gameObject.SetActive(false);
			return;
		}
		
		m_lbRankNum.text = myRank.ToString();
		m_lbRankNum.gameObject.SetActive(true);
		
		if (rankDiff == 0)
		{
			m_spRankArrow.gameObject.SetActive(false);
			return;
		}
		
		// A difference of -2 gives the down arrow with the label 2.
		m_spRankArrow.spriteName = rankDiff > 0 ? "comm_rank_up" : "comm_rank_down";
		m_spRankArrow.gameObject.SetActive(true);
		m_lbRankDiff.text = Mathf.Abs(rankDiff).ToString();
	}
	
	/// <summary>
	/// Builds a read-only entry from a finished cup's summary record, so it shows the rank and date
	/// instead of prize and cost.
	/// </summary>
	public IEnumerator SetHistoryInfo(tellalix.protocol.player_cup_history_rank_summary_info history)
	{
		int classNo = history.GetPropTable((short)396);		
		int rank = history.GetPropTable((short)434);		
		int raceTime = history.GetPropTable(tellalix.prop.race_time);		
		int closeTime = history.GetPropTable((short)359);
		// Must run before the date is formatted below, because TimeFormatStringDotVer is given
		// closeTime minus Common.Util.timeGap.
		Common.Util.SetTimeGap((long)history.GetPropTable((short)622));
		int trackNo = history.GetPropTable((short)308);
		int weather = history.GetPropTable((short)182);
		int direction = history.GetPropTable((short)191);
		int hurdle = history.GetPropTable((short)477);
		int lap = history.GetPropTable((short)357);		
		int road = history.GetPropTable((short)476);
		int costType = history.GetPropTable((short)512);
		
		
		m_spClassShield.spriteName = CupManager.instance.GetClassShieldName(classNo);
		
		if (hurdle == 1)
		{
			
			m_spHurdle.gameObject.SetActive(true);
		}
		else
		{
			m_spHurdle.gameObject.SetActive(false);
		}
		
		m_goT1CouponLimit.SetActive(false);
		if (costType == (int)tellalix.ITEM_TYPE.COIN)
		{
			m_spPrizeIcon.spriteName = string.Empty;
		}
		else if (costType == (int)tellalix.ITEM_TYPE.GEM)
		{
			m_spPrizeIcon.spriteName = string.Empty;
		}
		
		m_lbDate.text = Common.Util.TimeFormatStringDotVer(closeTime - Common.Util.timeGap); 
		
		m_lbDate.gameObject.SetActive(true);
		m_spTimerBgHistory.gameObject.SetActive(true);
		
		if (Common.Util.IsEmptyRaceTime(raceTime) == true)
		{
			m_lbRankNum.text = "-";
		}
		else
		{
			m_lbRankNum.text = rank.ToString();
		}
		m_lbClassNo.text = classNo.ToString();
		// Tints the banner by class number here, while the cup paths tint it by the trigger's car
		// grade limit.
		m_spClass.color = CupManager.instance.GetClassBgColor(classNo);
		m_lbLapCnt.text = lap.ToString();
		
		SetCarAttrib(road, weather);
		
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_" + trackNo.ToString(), (texture) =>
		{
			m_txTrackThumb.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txTrackThumb.mainTexture = texture;
			m_lbTrackName.text = GarageDataManager.GetTrackName(trackNo, direction, weather, hurdle);
			
		}));
		
		m_goPrizeInfo.SetActive(false);
		m_goRankInfo.SetActive(true);
		m_goLocked.SetActive(false);
		m_spJoined.gameObject.SetActive(false);
		m_goChanceCounter.SetActive(false);
		m_spRankArrow.gameObject.SetActive(false);
		m_lbTrackName.gameObject.SetActive(true);
		m_lbLapCnt.gameObject.SetActive(true);
		m_lbLap.gameObject.SetActive(true);
		
		// Activation comes after the widgets are filled, and after the thumbnail wait, so the
		// entry appears complete.
		this.gameObject.SetActive(true);
		
		UIButtonMessage message = this.gameObject.GetComponent<UIButtonMessage>();
		// The click target is three parents up, so the entry must stay at that depth in the list
		// hierarchy for OnClassSelected to arrive.
		message.target = this.transform.parent.parent.parent.gameObject;
		message.functionName = "OnClassSelected";
		
		if (onItemReady != null)
		{
			onItemReady();
		}
		
		onItemReady = null;
		yield break;
	}
	
	/// <summary>
	/// Picks track attribute sprites and suite property codes from the road type (1, 2 or 3) and
	/// the weather. It then shows a suite badge only when the player owns a car that meets the
	/// grade limit and has that suite flag set.
	/// </summary>
	private void SetCarAttrib(int road, int weather)
	{
		short val_left = -1;
		short val_right = -1;
		
		// Both badges start hidden, so badges from an earlier call do not remain when no car
		// qualifies.
		m_spSuite_Left.gameObject.SetActive(false);
		m_spSuite_Right.gameObject.SetActive(false);
		
		// Road values other than 1, 2 or 3 leave the attribute sprites and the rain sprite as they
		// were. Weather that is neither sunny nor rainy also leaves the rain sprite unchanged.
		if (road == 1)
		{
			if (weather == (int)WeatherMode.Sunny) // gb // suite_opencar = 472
			{
				val_left = 472;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info3";
				
				m_spRain.gameObject.SetActive(false);
			}
			else if (weather == (int)WeatherMode.Rainy) // rain // suite_wetcar = 474
			{
				val_left = 474;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info1";
				
				m_spRain.gameObject.SetActive(true);
			}
			else
			{
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info6";
			}

			m_spTrackAttrib_Right.spriteName = "comm_trac_m_info6";
			
			m_spTrackAttrib_Left.gameObject.SetActive(true);
			m_spTrackAttrib_Right.gameObject.SetActive(true);
		}
		else if (road == 2)
		{
			
			if (weather == (int)WeatherMode.Sunny) // gb // suite_opencar = 473
			{
				val_left = 473;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info2";
				
				m_spRain.gameObject.SetActive(false);
			}
			else if (weather == (int)WeatherMode.Rainy) // rain // suite_wetcar = 475
			{
				val_left = 475;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info0";
				
				m_spRain.gameObject.SetActive(true);
			}
			else
			{
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info6";
			}

			m_spTrackAttrib_Right.spriteName = "comm_trac_m_info6";
			
			m_spTrackAttrib_Left.gameObject.SetActive(true);
			m_spTrackAttrib_Right.gameObject.SetActive(true);
		}
		else if (road == 3)
		{
			if (weather == (int)WeatherMode.Sunny) // gb // suite_opencar = 472, 473
			{
				val_left = 472;
				val_right = 473;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info3";
				m_spTrackAttrib_Right.spriteName = "comm_trac_m_info2";
				
				m_spRain.gameObject.SetActive(false);
			}
			else if (weather == (int)WeatherMode.Rainy) // rain // suite_wetcar = 474, 475
			{
				val_left = 474;
				val_right = 475;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info1";
				m_spTrackAttrib_Right.spriteName = "comm_trac_m_info0";
				
				m_spRain.gameObject.SetActive(true);
			}
			else
			{
				m_spTrackAttrib_Left.spriteName = "";
				m_spTrackAttrib_Right.spriteName = "";
			}
			
			m_spTrackAttrib_Left.gameObject.SetActive(true);
			m_spTrackAttrib_Right.gameObject.SetActive(true);
		}
		
		// The player's car keys carry the grade in the thousands, found by integer division: key
		// 3012 gives grade 3 and matches only a grade limit of 3.
		if (CupManager.instance.IsCarGradeLimitPassed(m_trigger.limitCarGrade) == true) 
		{
			foreach (var item in DataManager.instance.playerCarDictionary)
			{
				int i = item.Key;
				game_car_info gameCarInfo = GarageDataManager.instance.GetGameCarInfo((short)i);
				
				if (gameCarInfo.GetPropTable((short)val_left) == 1 &&
					m_trigger.limitCarGrade == (i / 1000))
				{
					m_spSuite_Left.gameObject.SetActive(true);
				}
				
				if (gameCarInfo.GetPropTable((short)val_right) == 1 &&
					m_trigger.limitCarGrade == (i / 1000))
				{
					m_spSuite_Right.gameObject.SetActive(true);
				}
				
			}
		}
		else
		{
			m_spSuite_Left.gameObject.SetActive(false);
			m_spSuite_Right.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Turns the entry into the player's current class: the rank and chance groups and the
	/// countdown are shown, and the prize info is hidden.
	/// </summary>
	public void SetSelectedState(int closeTime)
	{
		m_spJoined.gameObject.SetActive(true);
		if(ExpertCupManager.instance.isExpertCup )
		{
			m_spClassShield.gameObject.SetActive(false);
		}
		else
		{
			m_spClassShield.gameObject.SetActive(true);
		}
		m_lbTrackName.gameObject.SetActive(true);
		m_lbLapCnt.gameObject.SetActive(true);
		m_lbLap.gameObject.SetActive(true);

		m_goLocked.SetActive(false);

		m_goPrizeInfo.SetActive(false);
		m_goRankInfo.SetActive(true);
		m_goChanceCounter.SetActive(true);
		
		m_spSelectedLine.gameObject.SetActive(true);
		
		m_spTimerBgHistory.gameObject.SetActive(false);
		m_spSendClock.gameObject.SetActive(true);
		m_spTimerBgNormal.gameObject.SetActive(true);

		// Only stored here. The countdown coroutines start the next time OnEnable runs.
		m_closeTime = closeTime;

		// Turning off the collider stops the selected entry from taking clicks again.
		this.gameObject.GetComponent<BoxCollider>().enabled = false;
		
		// The retry button appears only when no chance is left and both reward and cost are coins.
		// With zero chances and other types, the button keeps its current state.
		if(m_trigger.remainChance == 0)
		{
			if(m_trigger.classRewardType == (int)tellalix.ITEM_TYPE.COIN && m_trigger.classCostType == (int)tellalix.ITEM_TYPE.COIN)
			{
				m_goRetryButton.SetActive(true);
				var go = this.transform.parent.parent.parent.gameObject;
				m_goRetryButton.GetComponent<UIButtonMessage>().target = go;
				m_goRetryButton.GetComponent<UIButtonMessage>().functionName = "OnRetryButtonClicked";
			}
		}
		else
		{
			m_goRetryButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Selected look for a history entry: the date and history timer are shown, and the join,
	/// chance, retry and countdown widgets are hidden.
	/// </summary>
	public void SetSelectedHistoryState()
	{
		m_spJoined.gameObject.SetActive(false);
		m_spClassShield.gameObject.SetActive(true);
		m_lbTrackName.gameObject.SetActive(true);
		m_lbLapCnt.gameObject.SetActive(true);
		m_lbLap.gameObject.SetActive(true);

		m_goLocked.SetActive(false);
		m_goPrizeInfo.SetActive(false);
		m_goRankInfo.SetActive(true);
		m_goChanceCounter.SetActive(false);
		
		m_spSelectedLine.gameObject.SetActive(true);
		m_lbDate.gameObject.SetActive(true);
		m_goRetryButton.SetActive(false);
		m_spTimerBgHistory.gameObject.SetActive(true);
		m_spSendClock.gameObject.SetActive(false);
		m_spTimerBgNormal.gameObject.SetActive(false);
		
		this.gameObject.GetComponent<BoxCollider>().enabled = false;

	}
	
	/// <summary>
	/// Marks a class the player has joined but has no rank for yet; the rank shows as a dash and
	/// the cost is hidden.
	/// </summary>
	public void SetJoinedState()
	{
		m_spJoined.gameObject.SetActive(true);
		
		m_goRankInfo.gameObject.SetActive(true);
		m_spRankArrow.gameObject.SetActive(false);
		m_lbRankNum.text = "-";
		
		m_goPrizeInfo.gameObject.SetActive(false);
		m_goChanceCounter.gameObject.SetActive(true);

		m_spCostInfo.gameObject.SetActive(false);
		
		m_goRetryButton.SetActive(false);
		
		// Raises the entry by 10 units on each call, so calling it twice moves the entry 20 units.
		Vector3 pos = this.transform.localPosition;
		pos.Set(pos.x, pos.y + 10f, pos.z);
		this.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Stores the count in the trigger as well, where SetSelectedState later reads it for the retry
	/// check. A count of 3 with five parts shows parts 0 to 2; zero or a negative count shows none.
	/// </summary>
	public void SetRemainChance(int remainChance)
	{
		// Any remaining chance hides the retry button; zero leaves the button as SetSelectedState
		// set it.
		if (remainChance > 0)
		{
			m_goRetryButton.SetActive(false);
		}
		
		m_trigger.remainChance = remainChance;
		
		m_lbRemainCnt.text = remainChance.ToString();
		
		for(int i = 0 ; i < m_splRemainParts.Length ; i++)
		{
			if(i < remainChance)
			{
				m_splRemainParts[i].gameObject.SetActive(true);
			}
			else
			{
				m_splRemainParts[i].gameObject.SetActive(false);
			}
		}	
	}
}
