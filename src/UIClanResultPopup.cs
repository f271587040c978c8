/*
 * Fills a clan match result popup from the two clan summaries that ClanManager holds:
 * mClanSimpleInfo1 for the player's own clan and mClanSimpleInfo2 for the opponent. Start reads
 * every stat up front, writes the values into labels it finds under trPanel by child path, and
 * then picks the title and point area from mClanLastMatchResult. If the opponent's name lookup
 * fails, the enemy block is swapped for an unknown-enemy block. Start also subscribes to the back
 * key handler, and OnClose (reached from the back key or called directly) notifies the clanner,
 * unsubscribes and destroys the popup.
 */
using UnityEngine;

public class UIClanResultPopup : MonoBehaviour {
	
	/// <summary>
	/// Root that every label path in Start is resolved against; Transform.Find returns null for a
	/// missing path, so renaming a child breaks the matching line.
	/// </summary>
	public Transform	trPanel;
	
	private	ClanManager		clanMgr;
	
	/// <summary>
	/// Optional owner; when set, it is told when the popup closes.
	/// </summary>
	public	UIClanner		clanner;
	
	// Use this for initialization
	void Start () {
		// ClanManager must already hold both clan summaries and the last match result before this
		// popup starts.
		clanMgr = ClanManager.instance;
		
		trPanel.gameObject.SetActive( true );
		
		int	MyClanGrade = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.eGrade );
		int	MyClassRank = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.eRank );
		int	MyClanPoint = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.ePoint );
		int	MyMatchPoint = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.eMatchPoint );
		int	MyTotalWin = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.eTotalWin );
		int	MyTotalContWin = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.eTotalContWin );
		int	MyTotalLose = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.eTotalLose );
		int	MyClanPrevRank = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.ePrevRank );
		int	MyKillCount = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.eKillCount );
		int	MyBattlePoint = clanMgr.mClanSimpleInfo1.GetPropTable( MyClanDef.eBattlePoint );
		string	MyClanName = clanMgr.mClanSimpleInfo1.GetTextTable( MyClanDef.eName );

		int EnemyClanGrade = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.eGrade );
		int EnemyClassRank = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.eRank );
		int EnemyClanPoint = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.ePoint );
		int EnemyMatchPoint = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.eMatchPoint );
		int EnemyTotalWin = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.eTotalWin );
		int EnemyTotalContWin = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.eTotalContWin );
		int EnemyTotalLose = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.eTotalLose );
		int EnemyClanPrevRank = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.ePrevRank );
		int EnemyKillCount = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.eKillCount );
		int EnemyBattlePoint = clanMgr.mClanSimpleInfo2.GetPropTable( MyClanDef.eBattlePoint );
		string EnemyClanName;
		
		bool exist = false;
		// Unlike the player's name, the enemy name uses the overload that reports success, and
		// that flag alone decides whether the enemy block is filled in or replaced.
		exist = clanMgr.mClanSimpleInfo2.GetTextTable( MyClanDef.eName, out EnemyClanName );

		
		// Grade is shown one higher than stored, so a stored 0 displays as "1".
		trPanel.Find( "MyClanInfo/Grade/Label" ).GetComponent<UILabel>().text = (MyClanGrade+1).ToString();
		trPanel.Find( "MyClanInfo/Name" ).GetComponent<UILabel>().text = MyClanName;
		// The match point suffix is empty for zero and otherwise signed with its magnitude; for
		// example, point 1200 and match point -15 render as "[ffbc00]1200[-]" followed by the
		// negative color tag and "(-15)[-]".
		string plusMinusMatchPoint = string.Empty;
		string	matchPointColor = "[ffffff]";
		if( MyMatchPoint > 0 )
		{
			plusMinusMatchPoint = ("(+"+MyMatchPoint.ToString()+")");
			matchPointColor = "[d34f22]";
		}
		else if( MyMatchPoint < 0 )
		{
			plusMinusMatchPoint = ("(-"+Mathf.Abs(MyMatchPoint)+")");
			matchPointColor = "[1677d8]";
		}
		trPanel.Find( "MyClanInfo/Point/Value" ).GetComponent<UILabel>().text ="[ffbc00]"+ MyClanPoint.ToString()+"[-]"+matchPointColor+plusMinusMatchPoint+"[-]";
		// A rank of 0 counts as unranked: the RankNone object is shown instead of the number.
		if( MyClassRank ==0 )
		{
			trPanel.Find( "MyClanInfo/Rank/RankNone" ).gameObject.SetActive( true );
			trPanel.Find( "MyClanInfo/Rank/Value" ).gameObject.SetActive( false );
		}
		else
		{
			trPanel.Find( "MyClanInfo/Rank/Value" ).GetComponent<UILabel>().text = MyClassRank.ToString();		
		}
		
		// The sign of the previous rank value picks the color tag and arrow sprite, and only its
		// magnitude is printed, so -3 shows "3" with the "inc" sprite; zero hides both the number
		// and the sprite.
		if( MyClanPrevRank > 0 )
		{
			trPanel.Find( "MyClanInfo/Rank/Diff" ).GetComponent<UILabel>().text = "[f02e3c]" + Mathf.Abs(MyClanPrevRank) + "[-]";
			trPanel.Find( "MyClanInfo/Rank/DiffSprite" ).GetComponent<UISprite>().spriteName = "comm_24p_dec";
		}
		else if( MyClanPrevRank < 0 )
		{
			trPanel.Find( "MyClanInfo/Rank/Diff" ).GetComponent<UILabel>().text = "[3dba3a]" + Mathf.Abs(MyClanPrevRank) + "[-]";
			trPanel.Find( "MyClanInfo/Rank/DiffSprite" ).GetComponent<UISprite>().spriteName = "comm_24p_inc";
		}
		else
		{
			trPanel.Find( "MyClanInfo/Rank/Diff" ).gameObject.SetActive( false );
			trPanel.Find( "MyClanInfo/Rank/DiffSprite" ).gameObject.SetActive( false );			
		}
			
		
		// Builds "wins WIN losses LOST" from the localized words, with the counts and words in
		// separate color tags.
		trPanel.Find( "MyClanInfo/Record/Value" ).GetComponent<UILabel>().text ="[ffbc00]"+ MyTotalWin.ToString()+ "[-][ffffff]"+Localization.Localize("CLAN_WIN")+"[-] " + "[ffbc00]" + MyTotalLose.ToString()+ "[-][ffffff]"+Localization.Localize("CLAN_LOST")+"[-]";
		trPanel.Find( "MyClanInfo/Streak/Value" ).GetComponent<UILabel>().text = MyTotalContWin.ToString();
			
		
		// The enemy block repeats the same formatting rules as the player's block.
		if( exist == true )
		{
			trPanel.Find( "EnemyClanInfo/Grade/Label" ).GetComponent<UILabel>().text = (EnemyClanGrade+1).ToString();
			trPanel.Find( "EnemyClanInfo/Name" ).GetComponent<UILabel>().text = EnemyClanName;
			
			// The suffix is cleared so that the player's value cannot carry over when the enemy's
			// match point is zero.
			plusMinusMatchPoint = string.Empty;
				
			if( EnemyMatchPoint > 0 )
			{
				plusMinusMatchPoint = ("(+"+EnemyMatchPoint.ToString()+")");
				matchPointColor = "[d34f22]";
			}
			else if( EnemyMatchPoint < 0 )
			{
				plusMinusMatchPoint = ("(-"+Mathf.Abs(EnemyMatchPoint)+")");
				matchPointColor = "[1677d8]";
			}	
		
			trPanel.Find( "EnemyClanInfo/Point/Value" ).GetComponent<UILabel>().text ="[ffbc00]"+ EnemyClanPoint.ToString()+"[-]" + matchPointColor + plusMinusMatchPoint + "[-]";
			
			if( EnemyClassRank == 0 )
			{
				trPanel.Find( "EnemyClanInfo/Rank/Value" ).gameObject.SetActive( false );	
				trPanel.Find( "EnemyClanInfo/Rank/RankNone" ).gameObject.SetActive( true );
			}
			else 
			{
				trPanel.Find( "EnemyClanInfo/Rank/Value" ).GetComponent<UILabel>().text = EnemyClassRank.ToString();		
			}
			
			if( EnemyClanPrevRank > 0 )
			{
				trPanel.Find( "EnemyClanInfo/Rank/Diff" ).GetComponent<UILabel>().text = "[f02e3c]" + Mathf.Abs(EnemyClanPrevRank) + "[-]";
				trPanel.Find( "EnemyClanInfo/Rank/DiffSprite" ).GetComponent<UISprite>().spriteName = "comm_24p_dec";
			}
			else if( EnemyClanPrevRank < 0 )
			{
				trPanel.Find( "EnemyClanInfo/Rank/Diff" ).GetComponent<UILabel>().text = "[3dba3a]" + Mathf.Abs(EnemyClanPrevRank)+ "[-]";
				trPanel.Find( "EnemyClanInfo/Rank/DiffSprite" ).GetComponent<UISprite>().spriteName = "comm_24p_inc";
			}
			else
			{
				trPanel.Find( "EnemyClanInfo/Rank/Diff" ).gameObject.SetActive( false );
				trPanel.Find( "EnemyClanInfo/Rank/DiffSprite" ).gameObject.SetActive( false );			
			}
			
			trPanel.Find( "EnemyClanInfo/Record/Value" ).GetComponent<UILabel>().text ="[ffbc00]"+ EnemyTotalWin.ToString()+"[-][ffffff]"+Localization.Localize("CLAN_WIN")+"[-] " + "[ffbc00]"+EnemyTotalLose.ToString()+"[-][ffffff]"+Localization.Localize("CLAN_LOST")+"[-]";
			trPanel.Find( "EnemyClanInfo/Streak/Value" ).GetComponent<UILabel>().text = EnemyTotalContWin.ToString();
		}
		else
		{
			// With no enemy name, the whole enemy block is hidden and the unknown-enemy
			// placeholder is shown instead.
			trPanel.Find( "EnemyClanInfo" ).gameObject.SetActive( false );
			trPanel.Find( "UnknownEnemy" ).gameObject.SetActive( true );
		}
		
		//////////////////////////////////////////////////////////////
		// title text
		
		int	matchResult = clanMgr.mClanLastMatchResult;
		// Only win, lose and draw produce a title; for any other result the Result label is set to
		// an empty string.
		string	matchResultStr = string.Empty;
		if( ClanDef.eMatch_Result_Win == matchResult )
		{
			matchResultStr = Localization.Localize("CLAN_WINNING");
		}
		else if( ClanDef.eMatch_Result_Lose == matchResult )
		{
			matchResultStr = Localization.Localize("CLAN_LOSING");
		}
		else if( ClanDef.eMatch_Result_Draw == matchResult )
		{
			matchResultStr = Localization.Localize("CLAN_DRAW");
		}
		
		trPanel.Find( "Result" ).GetComponent<UILabel>().text = matchResultStr;
		
		// Unearned results hide the battle point area and show a localized notice, while every
		// other result shows both clans' battle points.
		if( ClanDef.eMatch_Result_UnearnedWin == matchResult )
		{
			matchResultStr = Localization.Localize("CLAN_UNEARNED_WIN");
			trPanel.Find( "ClanPoint" ).gameObject.SetActive( false );
			trPanel.Find( "Unearned" ).GetComponent<UILabel>().text = matchResultStr;
			trPanel.Find( "Unearned" ).gameObject.SetActive( true );
		}
		else if( ClanDef.eMatch_Result_UnearnedLose == matchResult )
		{
			matchResultStr = Localization.Localize("CLAN_UNEARNED_LOST");
			trPanel.Find( "ClanPoint" ).gameObject.SetActive( false );
			trPanel.Find( "Unearned" ).GetComponent<UILabel>().text = matchResultStr;
			trPanel.Find( "Unearned" ).gameObject.SetActive( true );
		}
		else
		{
			trPanel.Find( "ClanPoint/MyPoint" ).GetComponent<UILabel>().text = MyBattlePoint.ToString();
			trPanel.Find( "ClanPoint/EnemyPoint" ).GetComponent<UILabel>().text = EnemyBattlePoint.ToString();
			trPanel.Find( "ClanPoint" ).gameObject.SetActive( true );
		}
		
		// This subscription must be removed in OnClose; otherwise the handler keeps calling into a
		// destroyed popup.
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
	}
	
	/// <summary>
	/// Adapts the back key event to OnClose.
	/// </summary>
	void BackEvent()
	{
		OnClose();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Order matters: the owner is notified first, then the back key handler is detached, and only
	/// then is the GameObject destroyed.
	/// </summary>
	public void OnClose()
	{
		if( null != clanner )
		{
			clanner.OnClanResultClose();
		}
		
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		
		Destroy( gameObject );
	}
}
