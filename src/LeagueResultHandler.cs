/*
 * Drives the league race result screen. SetResult fills the record labels and headers and picks
 * the state. EndSpriteResultAnimation then counts up coins and then coupons on screen. When the
 * coupon count ends, either the limited shop popup opens or the OK and Retry buttons appear. The
 * m_clickEnable flag is shared by the buttons, the back key and the shop flow to gate input. OK
 * either passes the rank tables and millisecond times to the sibling LeagueRaceRankChange panel or
 * leaves for the main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// レース結果UIを管理するクラス
/// </summary>
public class LeagueResultHandler : MonoBehaviour 
{
	/// <summary>
	/// 状態
	/// SUCCESS_AT_LAST : リーグレース中かつ、現在保持パーツでの最後のレース
	/// </summary>
	public enum LEAGUE_RESULT_STATE
	{
		/// <summary>
		/// ERROR is 0, so it is the state before SetResult runs. OkButtonAction does nothing for
		/// ERROR or NEED_PARTS_ANIMATION.
		/// </summary>
		ERROR = 0,
		SUCCESS_AT_FIRST,
		FAIL_AT_FIRST,
		SUCCESS_AT_LAST,
		NEED_PARTS_ANIMATION,
	}

	// ラベル一覧
	public UILabel labelGainCoinValue;
	public UILabel labelGainCouponValue;
	public UILabel labelRecordAfterValue;
	public UILabel labelRecordBeforeValue;
	public UILabel labelRecordDiffValue;
	public UILabel labelButtonOk;

	// ボタン一覧
	public GameObject spriteButtonRetry;
	public GameObject spriteButtonOK;
	public UISprite spriteButtonOkPressed;
	public UISprite spriteButtonRetryPressed;
	
	public GameObject m_goHeaderSuccess;
	public GameObject m_goHeaderFail;
	
	private int m_change_rank_condition;

	private tellalix.protocol.player_league_race_rank_table_info m_race_rank_table;
	private tellalix.protocol.player_league_rank_table_info m_rank_table;

	private int m_recent_race_time;

	private int m_last_race_time;

	/// <summary>
	/// Starts false. It is set true by a successful SetResult, by the end of the coupon count when
	/// no shop opens, or by a shop purchase result.
	/// </summary>
	private bool m_clickEnable;

	// ボタン制御用
	public bool clickEnable
	{
		get{ return m_clickEnable; }
		set{ m_clickEnable = value; }
	}

	private LEAGUE_RESULT_STATE m_state;
	
	// 現在の状態
	public LEAGUE_RESULT_STATE currentState
	{
		get{ return m_state; }
		set{ m_state = value; }
	}

	private tellalix.protocol.game_limited_item_info mLimitItemInfo;
	private tellalix.protocol.game_item_info mLimitItemDetailInfo;
	/// <summary>
	/// 起動時にボタンを隠し、バックキーイベントを登録する
	/// </summary>
	void Start() 
	{
		spriteButtonOK.SetActive(false);
		spriteButtonRetry.SetActive(false);

		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}

	void Update()
	{
	}

	void OnBackKey()
	{
		if (!m_clickEnable)
		{
			return;
		}
		m_clickEnable = false;

        // limitShopManager is only assigned once the shop popup opens. While the shop shows, the
        // back press is dropped and clicks are re-enabled.
        if ( null != limitShopManager && limitShopManager.isOpenShop )
        {
            m_clickEnable = true;
            return;
        }

		// Unlike the OK button, the back key skips the 0.3 s pressed-sprite effect.
		OkButtonAction();
	}

	int m_coinValue;

	int m_couponValue;

	bool mIsSuccess;

    /// <summary>
    /// Stays 0 until the coin coroutine first adds 5, which SkipCoinAnimation uses to tell that the
    /// count has not started.
    /// </summary>
    int m_coinAniValue;

	/// <summary>
	/// Must run before EndSpriteResultAnimation, because the count-up coroutines read the coin and
	/// coupon values stored at its end.
	/// </summary>
	public void SetResult(
		int rank, 
		float raceTime, 
		float lastRaceTime, 
		int coin, 
		int coupon, 
		tellalix.protocol.player_league_race_rank_table_info race_rank_table, 
		tellalix.protocol.player_league_rank_table_info rank_table, 
		int change_rank_condition,
		tellalix.protocol.game_limited_item_info limitedItemInfo,
		tellalix.protocol.game_item_info limitedItemDetailInfo)
	{
		m_change_rank_condition = change_rank_condition;

		m_race_rank_table = new tellalix.protocol.player_league_race_rank_table_info(race_rank_table);
		m_rank_table = new tellalix.protocol.player_league_rank_table_info(rank_table);

		mLimitItemInfo = limitedItemInfo;
		mLimitItemDetailInfo = limitedItemDetailInfo;

		bool top = false;
		// 初めて、もしくは自己記録以下ならば成功
		if( raceTime < lastRaceTime || lastRaceTime == 0 ){
			top = true;
		}else{
			top = false;
		}
		mIsSuccess = top;
		
		// Seconds become whole milliseconds by truncation, e.g. 41.2345 s gives 41234. All later
		// labels and differences use these integers.
		raceTime *= 1000f;
		m_recent_race_time = (int)raceTime;
		
		lastRaceTime *= 1000f;
		m_last_race_time = (int)lastRaceTime;
		
		// レース記録の更新
		labelRecordAfterValue.text = Common.Util.RaceTimeToString((int)raceTime);
		labelRecordBeforeValue.text = Common.Util.RaceTimeToString((int)lastRaceTime);

		// 勝った場合
		if( top ){

			// 1フレーム期での切り替えの為Activeで制御
			if (lastRaceTime == 0)
			{
				// With no previous record the difference label is hidden instead.
				labelRecordDiffValue.gameObject.SetActive(false);
			}
			else
			{
				labelRecordDiffValue.text = "(-" + Common.Util.RaceTimeToString((int)lastRaceTime - (int)raceTime) + ")";
			}
			labelRecordDiffValue.color = new Color(90f/255f, 153f/255f, 232f/255f);
			
			// ボタンは進むボタン
			labelButtonOk.text = Localization.Localize("NEXT");
			
			// ステートはまだまだリーグ戦に進める
			currentState = LEAGUE_RESULT_STATE.SUCCESS_AT_FIRST;
			clickEnable = true;
		}
		// 負けた場合
		else{
			// Example: 42500 ms against a 42000 ms record shows a plus sign before
			// RaceTimeToString(500).
			labelRecordDiffValue.text = "(+" + Common.Util.RaceTimeToString((int)raceTime - (int)lastRaceTime) + ")";
			labelRecordDiffValue.color = new Color(206f/255f, 83f/255f, 15f/255f);
			currentState = LEAGUE_RESULT_STATE.FAIL_AT_FIRST;
			labelButtonOk.text = Localization.Localize("RUI_BUTTON_COMPLETE");
		}

		// Retry,OKボタン表示はParticleの終了時にやる処理に移動する
		spriteButtonRetry.SetActive(false);
		spriteButtonOK.SetActive(false);
		
		// ヘッダー表示
		if( top ){
			m_goHeaderFail.SetActive(false);
			m_goHeaderSuccess.SetActive(true);
		}else{
			m_goHeaderFail.SetActive(true);
			m_goHeaderSuccess.SetActive(false);
		}
		
		// 獲得コイン、パーツの値を頂く
		m_coinValue = coin;
		m_couponValue = coupon;
		
	}
	
	private void StartShakeAnimation()
	{
		if (mIsSuccess)
		{
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.SUCCESS_WIN);
		}
		else
		{
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.FAIL_LOSE);
		}
	}
	
	/// <summary>
	/// 落下アニメーションが終了した際にコイン加算アニメーションに移行する
	/// </summary>
	public void EndSpriteResultAnimation()
	{
		StartCoroutine(StartCoinAnimation());
	}
	
	/// <summary>
	/// スキップ用
	/// </summary>
	public void SkipCoinAnimation()
	{
		// Moving the counter to the target makes the coin loop show the final amount on its next
		// step and then exit.
		if(m_coinAniValue == 0){
			// コルーチンが始まる前だった
			return;
		}else{
			// 始まる寸前ではなかった時
			m_coinAniValue = m_coinValue;
		}
	}
	
	/// <summary>
	/// コインを加算するアニメーション
	/// </summary>
	private IEnumerator StartCoinAnimation()
	{
        WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.GET_COIN_LOOP, 1.0f, gameObject);

        // Steps by 5, at least a frame apart. Example: 12 coins shows 0, 5, 10, then 15 exceeds 12
        // and the exact 12 is written after the loop.
        while (m_coinAniValue <= m_coinValue)
		{
			yield return new WaitForSeconds(0.001f);
			
			labelGainCoinValue.text = m_coinAniValue.ToString();

            m_coinAniValue += 5;
		}

		labelGainCoinValue.text = m_coinValue.ToString();

        WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(gameObject);

		yield return new WaitForSeconds(0.1f);
		
		StartCoroutine(StartCouponAnimation());
	}
	
	/// <summary>
	/// クーポンを加算するアニメーション
	/// </summary>
	private IEnumerator StartCouponAnimation()
	{
        // This counter is local, so SkipCoinAnimation cannot shorten the coupon count.
        int coupon = 0;
        WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.COUPON_LOOP, 1.0f, gameObject);


        while (coupon <= m_couponValue)
		{
			yield return new WaitForSeconds(0.001f);
			
			labelGainCouponValue.text = coupon.ToString();
			
			coupon+=5;
		}
		
		labelGainCouponValue.text = m_couponValue.ToString();
		
        WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(gameObject);

        // The shop offer needs both item infos. Clicks then stay disabled until
        // ShowLimiteItemResult restores them.
        if (mLimitItemInfo != null && mLimitItemDetailInfo != null)
        {
            yield return new WaitForSeconds(0.3f);
            ShowOpenLimitedShopPopup();
        }
        else
        {
            clickEnable = true;
            // クリックを有効化する
            if (mIsSuccess)
            {
                spriteButtonRetry.SetActive(false);
                spriteButtonOK.SetActive(true);
            }
            else
            {
                spriteButtonRetry.SetActive(true);
                spriteButtonOK.SetActive(true);
            }
        }
	}

    LimitShopUIManager limitShopManager;

    private void ShowOpenLimitedShopPopup()
    {
        clickEnable = false;

        // The popup is found by its full scene path, so that hierarchy must keep this exact naming
        // and nesting.
        limitShopManager = GameObject.Find("RaceResult(Clone)/UI Root/Camera/Panel-LimitSellerPopup").GetComponent<LimitShopUIManager>();
        limitShopManager.buyLimiteItemResult += ShowLimiteItemResult;
        limitShopManager.OpenLimiteShop(mLimitItemInfo, mLimitItemDetailInfo);
    }

    private void ShowLimiteItemResult()
    {
        // Unsubscribes first so a later result from the same manager does not run this again.
        limitShopManager.buyLimiteItemResult -= ShowLimiteItemResult;

        clickEnable = true;

        spriteButtonRetry.SetActive(true);
        spriteButtonOK.SetActive(true);
    
        labelButtonOk.text = Localization.Localize("RUI_BUTTON_COMPLETE");
    }

	/// <summary>
	/// 次のレースに進むボタン
	/// </summary>
	public void OnOKButtonClicked()
	{
		if( !clickEnable ){ return; }
		// Cleared at once so a second tap during the 0.3 s pressed effect is ignored.
		clickEnable = false;
		StartCoroutine(OkButtonEffect());
	}
	
	private IEnumerator OkButtonEffect()
	{
		spriteButtonOkPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		spriteButtonOkPressed.gameObject.SetActive(false);
		OkButtonAction();
	}

	private void OkButtonAction()
	{
		if( currentState == LEAGUE_RESULT_STATE.SUCCESS_AT_FIRST ){
			// The rank change panel must be a sibling under the same parent. It is shown and this
			// panel hidden before it receives the tables, the condition and both millisecond
			// times.
			GameObject go = base.gameObject.transform.parent.transform.Find("LeagueRaceRankChange(Clone)").gameObject;
			go.SetActive(true);
			base.gameObject.SetActive(false);
			LeagueRaceRankChange script = go.GetComponent<LeagueRaceRankChange>();
			script.ShowResult(m_race_rank_table, m_rank_table, m_change_rank_condition, m_recent_race_time, m_last_race_time);
		}else if( currentState == LEAGUE_RESULT_STATE.FAIL_AT_FIRST ){
			// OKボタンが、完了の場合
			CloseResultUI();
		}else if( currentState == LEAGUE_RESULT_STATE.SUCCESS_AT_LAST ){
			// OKボタンが、完了になっていた場合
			CloseResultUI();
		}else{
		}
	}
	
	/// <summary>
	/// パーツを購入するボタン
	/// </summary>
	public void OnBuyPartsButtonClicked()
	{
		if( !clickEnable ){ return; }
        GameManager.isGoPurchaseParts = true;
		CloseResultUI();
	}
	
	
	/// <summary>
	/// リトライボタン
	/// </summary>
	public void OnRetryButtonClicked()
	{
		if( !clickEnable ){ return; }
		clickEnable = false;
		StartCoroutine(RetryButtonEffect());
	}
	
	private IEnumerator RetryButtonEffect()
	{
		spriteButtonRetryPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		spriteButtonRetryPressed.gameObject.SetActive(false);
		GameManager.isRaceRetry = true;
		CloseResultUI();
	}
	
	private void CloseResultUI()
	{
		TransitionManager.instance.TransitionRaceToMain();
		// Removes the subscription added in Start, so later back presses no longer reach
		// OnBackKey.
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}
}
