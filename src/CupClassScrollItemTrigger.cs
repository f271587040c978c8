/*
 * Holds the per-class values for one cup list entry as plain get/set properties with no checks.
 * The sibling CupClassScrollItemManager reads cost, retry item, car grade limit and the reward and
 * cost types from it, and writes remainChance back into it. CopyTriggerValue copies all sixteen
 * backing fields from another trigger, so a second entry can mirror the first.
 */
using UnityEngine;

public class CupClassScrollItemTrigger : MonoBehaviour {
	
	/// <summary>
	/// State of the entry with respect to the player; the property below stores and returns it
	/// without any transition checks.
	/// </summary>
	public enum classState { LOCKED, NOT_JOINED, JOINED };
	
	private string m_className;
	private int m_classNum;	
	private int m_cupNum;
	private int m_classCost;
	private int m_classCostType;
	private int m_classRewardType;
	private int m_classChance;
	/// <summary>
	/// The only value the manager writes back, via SetRemainChance. Zero, together with coin cost
	/// and reward, makes SetSelectedState show the retry button.
	/// </summary>
	private int m_remainChance;
	private int m_classCloseTime;
	private int m_limitCarGrade;
	
	private classState m_state;
	
	private int m_historyNum;
	
	private int m_joinLimitLevel;
	private int m_retryItemType;
	private int m_retryItemCnt;
	private int m_retryCnt;
	
	
	public classState state
	{
		get { return m_state; }
		set { m_state = value; }
	}
	
	public int historyNum
	{
		get { return m_historyNum; }
		set { m_historyNum = value; }
	}
	
	public int classNum
	{
		get { return m_classNum; }
		set { m_classNum = value; }
	}
	
	public int cupNum
	{
		get { return m_cupNum; }
		set { m_cupNum = value; }
	}
	
	public string className
	{
		get { return m_className; }
		set { m_className = value; }
	}
	public int classCost
	{
		get { return m_classCost; }
		set { m_classCost = value; }
	}
	
	public int classCostType
	{
		get { return m_classCostType; }
		set { m_classCostType = value; }
	}
	
	public int classRewardType
	{
		get { return m_classRewardType; }
		set { m_classRewardType = value; }
	}
	
	public int classChance
	{
		get { return m_classChance; }
		set { m_classChance = value; }
	}
	
	public int remainChance
	{
		get { return m_remainChance; }
		set { m_remainChance = value; }
	}
	
	public int classCloseTime
	{
		get { return m_classCloseTime; }
		set { m_classCloseTime = value; }
	}

	public int limitCarGrade
	{
		get { return m_limitCarGrade; }
		set { m_limitCarGrade = value; }
	}
	
	public int joinLimitLevel
	{
		get { return m_joinLimitLevel; }
		set { m_joinLimitLevel = value; }
	}
	
	public int retryItemType
	{
		get { return m_retryItemType; }
		set { m_retryItemType = value; }
	}
	
	public int retryItemCnt
	{
		get { return m_retryItemCnt; }
		set { m_retryItemCnt = value; }
	}
	
	public int retryCnt
	{
		get { return m_retryCnt; }
		set { m_retryCnt = value; }
	}
	
	// Use this for initialization
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {
	
	}

	/// <summary>
	/// Copies every backing field of target into this instance, overwriting all current values. A
	/// null target throws on the first read.
	/// </summary>
	public void CopyTriggerValue(CupClassScrollItemTrigger target)
	{
		m_className = target.className;
		m_classNum = target.classNum;	
		m_cupNum = target.cupNum;
		m_classCost = target.classCost;
		m_classCostType = target.classCostType;
		m_classRewardType = target.classRewardType;
		m_classChance = target.classChance;
		m_classCloseTime = target.classCloseTime;
		m_limitCarGrade = target.limitCarGrade;
		m_state = target.state;
		
		m_historyNum = target.historyNum;
		
		m_joinLimitLevel = target.joinLimitLevel;
		m_retryItemType = target.retryItemType;
		m_retryItemCnt = target.retryItemCnt;
		m_retryCnt = target.retryCnt;
		
		m_remainChance = target.remainChance;
	}
	
}
