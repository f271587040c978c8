/*
 * Runs the cup screen: it loads the cup atlas texture, then starts a fixed chain of callbacks. The
 * chain goes InitInstance, then RequestGameCup, then OnCupData, then RequestCupRankSummary, then
 * OnCupRankSummay, then the class list's end event OnShowCupClassEnded. Picking a class in the
 * list goes through join or enter popups and server requests. Success clones the picked list item
 * into a detail view, with enter and exit tweens around it. All handlers share one enableClick
 * gate, and SelectClassNo on CupManager and ExpertCupManager (-1 on both means list view).
 * m_goDummyClassTarget and m_goDummyClassClone hold the picked item. LoadUI and LoadSelectCarPanel
 * remove the popup and shop subscriptions before the screen is replaced.
 */
using UnityEngine;
using System.Collections;
using tellalix.protocol;
using System;
using System.Text;
using WrtSoundEffect;

public class UICupMain : MonoBehaviour {
    private PopupUIManager popupUIManager;
    /// <summary>
    /// Static, so it is looked up from "Panel-Shop" only while still null; every later instance of
    /// this screen reuses the reference stored by the first one.
    /// </summary>
    private static ShopUIManager shopUIManager;

    /// <summary>
    /// Static and filled once from DataManager; InitPlayerValue, RefreshPlayerInfo and the shop
    /// callbacks read the trophy, coin and coupon counts through it.
    /// </summary>
    private static PlayerDataManager playerMgrInstance = null;
    /// <summary>
    /// Single input gate. Each click handler returns while it is false and clears it before acting.
    /// Popup button callbacks, shop callbacks, ShowStartButton, DestroyDummyAndDetailItem,
    /// OnShowCupClassEnded and ShowErrorResult open it again. It stays false from InitInstance
    /// until the class list has been shown.
    /// </summary>
    private bool enableClick;

    private GameObject m_goCupClassScrollView;
    private GameObject m_goCupDetailScrollView;
    /// <summary>
    /// Saved in InitInstance because StartExitAnimation overwrites the detail tween's curve with a
    /// linear one; StartEnterAnimation puts this saved curve back before playing forward.
    /// </summary>
    private AnimationCurve m_acDetailScrollViewOrgCurve;
    /// <summary>
    /// List item of the class picked last. ClassSelectedEffect and ClassSelectedDeEffect toggle its
    /// selection line, OnRightBtn reads its cost, OnJoin flips its state, and the detail view
    /// clones it.
    /// </summary>
    private GameObject m_goDummyClassTarget = null;
    /// <summary>
    /// Copy of the picked item shown under m_goDummyParent in detail view; retry reads its trigger
    /// values, UpdateChanceInfo updates it, and DestroyDummyAndDetailItem destroys it and sets this
    /// back to null.
    /// </summary>
    private GameObject m_goDummyClassClone = null;
    public UIAtlas atlasCup;
    /// <summary>
    /// The atlas is loaded in a coroutine so that InitInstance runs only after the texture is
    /// assigned to the atlas material.
    /// </summary>
    private void Start() {
        StartCoroutine(LoadAtlas());
        // The flag is cleared right after use, so the dark loading progress is shown once per time
        // it was set.
        if (GameManager.isPlayChallenge) {
            LoadMenuManager.instance.ShowDarkLoadingProgress();
            GameManager.isPlayChallenge = false;
        }
    }

    public GameObject m_goHelp;
    public GameObject m_goDummyParent;
    public GameObject m_goStartButton;
    public UISprite m_spStartButton_Pressed;
    public GameObject m_goLastResultButton;
    public UISprite m_spLastResultButton_Pressed;
    public GameObject m_goTopBackButtonMain;
    public UISprite m_spTopBackButtonMain_Pressed;
    public GameObject m_goTopBackButtonDetail;
    public UISprite m_spTopBackButtonDetail_Pressed;
    public UILabel m_lbTrophyCnt;
    public UILabel m_lbCoinCnt;
    public UILabel m_lbCouponCnt;
    public GameObject m_goTitleTrophy;
    public GameObject m_goTitleCoupon;
    public UILabel m_lbTopSubTitle;
    public UILabel m_lbTopTitle;
    public UIToggle m_tgBasic;
    public UIToggle m_tgExpert;
    public GameObject m_goCupPointGroup;
    public UILabel m_lbPointLv;
    public UISprite m_spPointLv;
    public UILabel m_lbPointDetail;
    public UISprite m_spPoint;
    public UISprite m_spRewardTypeCommon;
    public UISprite m_spRewardType;
    public UISlider m_slPointExp;
    public GameObject m_goCupPointPopup;
    public GameObject m_goItems;
    public GameObject m_goIndexes;
    public SendClockManager m_scmSandClock;
    public ParticleSystem m_psPointLvGodRay;
    public GameObject m_goSkipper;
    /// <summary>
    /// Point-gain animation state: StartPointGainEffect sets these, RunExpTimer steps mBeforeLvl
    /// and mBeforeTuningSlideValue toward the after values each frame, and OnExpEffectSkip and
    /// StartPointLvUpEffect read mAfterLvl.
    /// </summary>
    private int mAfterLvl;
    private int mBeforeLvl;
    /// <summary>
    /// Fill fraction of the slider inside the current level, from 0 to 1, advanced by 0.01 per
    /// frame in RunExpTimer.
    /// </summary>
    private float mBeforeTuningSlideValue;
    private float mAfterTuningSlideValue;
    private bool mIsMaxLv = false;
    /// <summary>
    /// Set when the new level is above the old one; RunExpTimer then plays the level-up sound and
    /// StartPointLvUpEffect once the fill reaches its target.
    /// </summary>
    private bool mIsLvUp = false;

    /// <summary>
    /// Back key handler, subscribed in AddPopupDelegate. While the shop is open it reopens the gate
    /// and does nothing else. It leaves to the main menu from list view. From detail view it calls
    /// DetailBackButtonAction at once, skipping the 0.3 second pressed-sprite delay of the
    /// on-screen back button.
    /// </summary>
    private void OnBackKey() {
        if (!enableClick) {
            return;
        } else {
            enableClick = false;
        }

        if (shopUIManager.isOpenShop) {
            enableClick = true;
            return;
        }

        // Both selected class numbers at -1 is the list-view state; ClassSelectedAction sets one
        // of them, and DetailBackButtonAction and ClassSelectedDeEffect reset both.
        if (CupManager.instance.SelectClassNo == -1 && ExpertCupManager.instance.SelectClassNo == -1) {
            StartCoroutine(LoadUI("UIMain", "Main"));
        } else {
            DetailBackButtonAction();
        }
    }

    private void InitInstance() {
        // Closed until OnShowCupClassEnded or an error popup opens it, so taps during loading are
        // ignored.
        enableClick = false;

        // Child names must match the prefab hierarchy; transform.Find returns null for a missing
        // child and the .gameObject access then throws.
        m_goCupClassScrollView = transform.Find("Scroll View_cupClassScrollView").gameObject;
        // Depth -10 keeps the class list panel behind until OnShowCupClassEnded raises it to 5
        // once its items are built.
        m_goCupClassScrollView.GetComponent<UIPanel>().depth = -10;
        m_goCupDetailScrollView = transform.Find("Scroll View_cupDetailScrollView").gameObject;
        // Captured before any exit animation runs, so it holds the curve the prefab was authored
        // with.
        m_acDetailScrollViewOrgCurve = m_goCupDetailScrollView.GetComponent<TweenPosition>().animationCurve;

        if (popupUIManager == null) {
            UIPanel popupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
            popupUIManager = popupPanel.GetComponent<PopupUIManager>();
        }

        if (playerMgrInstance == null) {
            playerMgrInstance = DataManager.instance.playerManager;
        }

        // Finds the shop panel on every call, even when the static shopUIManager is already set
        // and the lookup result goes unused.
        UIPanel shopPanel = GameObject.Find("Panel-Shop").GetComponent<UIPanel>();
        if (shopUIManager == null) {
            shopUIManager = shopPanel.GetComponent<ShopUIManager>();
        }

        transform.Find("Panel_top").gameObject.SetActive(true);
        transform.Find("Panel_bot").gameObject.SetActive(true);

        // Labels, buttons and delegates are set up before RequestGameCup, so any popup raised by
        // the callbacks is already routed to OnOkBtn and the other handlers here.
        InitPlayerValue();
        InitButtons();
        AddPopupDelegate();

        CupManager.instance.RequestGameCup(OnCupData);
    }

    /// <summary>
    /// Places the point icon left of the label: x = label x - label width - 20. For example, a
    /// label at x 200 with width 60 puts the icon at x 120. The label text is assigned first so
    /// that width reflects the new text.
    /// </summary>
    private void SetPointDetailInfo(string detailExp) {
        m_lbPointDetail.text = detailExp;

        Vector3 ppPos = m_spPoint.transform.localPosition;
        ppPos.x = m_lbPointDetail.transform.localPosition.x - m_lbPointDetail.width - 20;
        m_spPoint.transform.localPosition = ppPos;
    }

    /// <summary>
    /// Shows the point level and the progress inside it. GetMyPoint(n) is used as the running total
    /// at the top of level n. Progress = points - GetMyPoint(lv-1) over GetMyPoint(lv) -
    /// GetMyPoint(lv-1). For example, with totals 100 and 250 for levels 2 and 3, 160 points at
    /// level 3 show "60/150" and a slider at 0.4.
    /// </summary>
    private void InitPointGroup() {
        int point_lv = CupManager.instance.MyPointLv;
        m_lbPointLv.text = point_lv.ToString();
        StringBuilder sbff = new StringBuilder();
        // When points changed, the old level and old points are shown, so the gain animation in
        // RunExpTimer starts from where the player was before.
        if (CupManager.instance.IsPointChanged()) {
            int oldPointLv = CupManager.instance.MyOldPointLv;
            m_lbPointLv.text = oldPointLv.ToString();
            int currentOldPoint = CupManager.instance.MyOldPoint - CupManager.instance.GetMyPoint(oldPointLv - 1);
            int currentMaxPoint = CupManager.instance.GetMyPoint(oldPointLv) - CupManager.instance.GetMyPoint(oldPointLv - 1);
            sbff.Append(currentOldPoint);
            sbff.Append("/");
            sbff.Append(currentMaxPoint);
            SetPointDetailInfo(sbff.ToString());
            m_slPointExp.value = (float)currentOldPoint / currentMaxPoint;
        } else {
            int currentPoint = CupManager.instance.MyCurrentPoint - CupManager.instance.GetMyPoint(point_lv - 1);
            int currentMaxPoint = CupManager.instance.GetMyPoint(point_lv) - CupManager.instance.GetMyPoint(point_lv - 1);
            sbff.Append(currentPoint);
            sbff.Append("/");
            sbff.Append(currentMaxPoint);
            SetPointDetailInfo(sbff.ToString());
            m_slPointExp.value = (float)currentPoint / currentMaxPoint;
        }
        // The reward icon always follows the current level, even when the label and slider still
        // show the old level.
        SetPointRewardType(CupManager.instance.GetPointRewardType(point_lv), m_spRewardType, m_spRewardTypeCommon);

        // The point group is shown for the basic cup and hidden in expert mode;
        // DetailBackButtonAction applies the same rule.
        if (ExpertCupManager.instance.isExpertCup) {
            m_goCupPointGroup.SetActive(false);
        } else {
            m_goCupPointGroup.SetActive(true);
        }
    }

    /// <summary>
    /// Fills one of two sprite slots. Currency-like rewards use itemCommon with a "comm_class_"
    /// sprite. Factory part rewards use item with "challpoint_item0" to "challpoint_item3". The
    /// other slot is hidden. A type matching no case leaves both slots as they were.
    /// </summary>
    private void SetPointRewardType(int type, UISprite item, UISprite itemCommon) {

        switch (type) {
            case (int)RewardSummaryInfo.ItemType.CUP_POINT:
                itemCommon.spriteName = "comm_class_cup";
                itemCommon.gameObject.SetActive(true);
                item.gameObject.SetActive(false);
                break;
            case (int)RewardSummaryInfo.ItemType.COIN:
                itemCommon.spriteName = "comm_class_coin";
                itemCommon.gameObject.SetActive(true);
                item.gameObject.SetActive(false);
                break;
            case (int)RewardSummaryInfo.ItemType.CLOVER:
                itemCommon.spriteName = "comm_class_clover";
                itemCommon.gameObject.SetActive(true);
                item.gameObject.SetActive(false);
                break;
            case (int)RewardSummaryInfo.ItemType.GASOLINE:
                itemCommon.spriteName = "comm_class_gas";
                itemCommon.gameObject.SetActive(true);
                item.gameObject.SetActive(false);
                break;
            case (int)RewardSummaryInfo.ItemType.COUPON:
                itemCommon.spriteName = "comm_class_coupon";
                itemCommon.gameObject.SetActive(true);
                item.gameObject.SetActive(false);
                break;
            case (int)RewardSummaryInfo.ItemType.CHANGE_PARTS_FACTORY1:
                item.spriteName = "challpoint_item0";
                item.gameObject.SetActive(true);
                itemCommon.gameObject.SetActive(false);
                break;
            case (int)RewardSummaryInfo.ItemType.CHANGE_PARTS_FACTORY2:
                item.spriteName = "challpoint_item1";
                item.gameObject.SetActive(true);
                itemCommon.gameObject.SetActive(false);
                break;
            case (int)RewardSummaryInfo.ItemType.CHANGE_PARTS_FACTORY3:
                item.spriteName = "challpoint_item2";
                item.gameObject.SetActive(true);
                itemCommon.gameObject.SetActive(false);
                break;
            case (int)RewardSummaryInfo.ItemType.CHANGE_PARTS_FACTORY4:
                item.spriteName = "challpoint_item3";
                item.gameObject.SetActive(true);
                itemCommon.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Highlights one of four tabs, each covering ten levels, from idx = (myLevel - 1) / 10. Levels
    /// 1 to 10 give 0, 11 to 20 give 1, 21 to 30 give 2, and 31 and above give tab "4". For
    /// example, level 25 gives idx 2, so tab "3" is selected. Level 0 gives -1 / 10 = 0, because
    /// integer division truncates toward zero.
    /// </summary>
    private void SetPointRewardPopUpLeftIndexes(int myLevel) {
        StringBuilder sb = new StringBuilder();
        int idx = (myLevel - 1) / 10;
        for (int i = 0; i < 3; ++i) {
            sb.Append(i + 1);
            // The path is built as "N/Sprite_selected" for tab N; the same builder is then edited
            // in place to "N/Label_index" for that tab's label.
            sb.Append("/Sprite_selected");
            m_goIndexes.transform.Find(sb.ToString()).gameObject.SetActive(false);
            if (idx == i) {
                m_goIndexes.transform.Find(sb.ToString()).gameObject.SetActive(true);
                sb.Replace("Sprite_selected", "Label_index");
                m_goIndexes.transform.Find(sb.ToString()).GetComponent<UILabel>().color = new Color(1, 1, 1);
            } else {
                m_goIndexes.transform.Find(sb.ToString()).gameObject.SetActive(false);
                sb.Replace("Sprite_selected", "Label_index");
                m_goIndexes.transform.Find(sb.ToString()).GetComponent<UILabel>().color = new Color(128f / 255, 128f / 255, 128f / 255);
            }
            // Clears the builder so the next tab's path starts empty.
            sb.Remove(0, sb.Length);
        }

        // Tab "4" is handled outside the loop because it covers every level from 31 up rather than
        // a single block of ten.
        if (idx >= 3) {
            m_goIndexes.transform.Find("4/Sprite_selected").gameObject.SetActive(true);
            m_goIndexes.transform.Find("4/Label_index").GetComponent<UILabel>().color = new Color(1, 1, 1);
        } else {
            m_goIndexes.transform.Find("4/Sprite_selected").gameObject.SetActive(false);
            m_goIndexes.transform.Find("4/Label_index").GetComponent<UILabel>().color = new Color(128f / 255, 128f / 255, 128f / 255);
        }
    }

    /// <summary>
    /// Fills the ten reward cells of the block holding myLevel. baseIdx rounds down to the block
    /// start. For example, level 25 gives (24 / 10) * 10 = 20, and i runs 21 to 30. Cells are
    /// Column_1/row_1 to row_5 for 21 to 25, then Column_2 for 26 to 30.
    /// </summary>
    private void SetPointRewardPopUpItems(int myLevel) {
        StringBuilder sb = new StringBuilder();
        int baseIdx = (myLevel - 1) / 10;
        baseIdx *= 10;
        int columnIdx = 1, rowIdx = 1;
        for (int i = baseIdx + 1; i < baseIdx + 11; ++i) {
            game_cup_season_reward_info t = null;
            // Each row of the point reward table is looked up by level cast to short; the row's
            // property table then supplies the reward type and count under the two constant keys.
            CupManager.instance.CupSeasonInfo.GetPointRewardTableInfo().GetPointTable((short)i, out t);
            int itemType = t.GetPropTable((short)tellalix.protocol.Constants.NG_COUPONID);
            int itemCount = t.GetPropTable((short)tellalix.protocol.Constants.NG_NEW_REWARD_CUP_ITEM);
            sb.Append("Column_");
            sb.Append(columnIdx);
            sb.Append("/row_");
            sb.Append(rowIdx);
            GameObject goTemp = m_goItems.transform.Find(sb.ToString()).gameObject;
            GameObject goComplete = goTemp.transform.Find("Sprite_checked").gameObject;
            GameObject goDim = goTemp.transform.Find("Dim").gameObject;
            UILabel lbLevel = goTemp.transform.Find("Label_lv").GetComponent<UILabel>();
            UILabel lbCount = goTemp.transform.Find("Label_cnt").GetComponent<UILabel>();
            UISprite spItem = goTemp.transform.Find("Sprite_item").GetComponent<UISprite>();
            UISprite spItemCommon = goTemp.transform.Find("Sprite_item_comm").GetComponent<UISprite>();

            lbLevel.text = i.ToString();
            lbCount.text = itemCount.ToString();
            SetPointRewardType(itemType, spItem, spItemCommon);
            // Levels below the current one are dimmed and ticked as done; the current level and
            // those above stay plain. For example, at level 25, cells 21 to 24 are dimmed.
            if (i < myLevel) {
                goDim.SetActive(true);
                goComplete.SetActive(true);
            } else {
                goDim.SetActive(false);
                goComplete.SetActive(false);
            }
            sb.Remove(0, sb.Length);
            // Moves down a row and wraps to the next column after row 5, giving a 2 x 5 grid for
            // the ten levels.
            ++rowIdx;
            if (rowIdx > 5) {
                ++columnIdx;
                rowIdx = 1;
            }
        }
    }

    /// <summary>
    /// Shows the new level with a pop: the level sprite scales from 6x down to 1x while fading in,
    /// both over 0.3 seconds. AddMissingComponent reuses tweens already on the object. The god ray
    /// particles start when the scale tween finishes.
    /// </summary>
    private void StartPointLvUpEffect() {
        m_lbPointLv.text = mAfterLvl.ToString();

        TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(m_spPointLv.gameObject);
        ts.from = new Vector3(6, 6, 6);
        ts.to = new Vector3(1, 1, 1);
        ts.duration = 0.3f;
        TweenAlpha ta = NGUITools.AddMissingComponent<TweenAlpha>(m_spPointLv.gameObject);
        ta.from = 0.0f;
        ta.to = 1.0f;
        ta.duration = 0.3f;
        ts.PlayForward();
        ta.PlayForward();

        EventDelegate.Add(ts.onFinished, PlayPointGodLayEffect);
    }

    private void PlayPointGodLayEffect() {
        m_psPointLvGodRay.Play();

    }

    /// <summary>
    /// Starts the start and looping sounds; the loop is tied to this gameObject so RunExpTimer or
    /// OnExpEffectSkip can stop it.
    /// </summary>
    private void StartPointGainEffect() {
        UISoundEffectPlayer.PlayClip(EffectName.EXP_START);
        UISoundEffectPlayer.PlayLoopClip(EffectName.EXP_LOOP, 1.0f, gameObject);

        mBeforeLvl = CupManager.instance.MyOldPointLv;
        mAfterLvl = CupManager.instance.MyPointLv;

        // Left false when the level did not rise, so the level-up effect is skipped.
        if (mAfterLvl > mBeforeLvl) {
            mIsLvUp = true;
        }

        // Target fill within the new level. For example, after-level totals of 250 and 400 with
        // 310 points give 60 / 150 = 0.4.
        int afterPoint = CupManager.instance.MyCurrentPoint - CupManager.instance.GetMyPoint(mAfterLvl - 1);
        int targetPoint = CupManager.instance.GetMyPoint(mAfterLvl) - CupManager.instance.GetMyPoint(mAfterLvl - 1);
        mAfterTuningSlideValue = (float)afterPoint / targetPoint;

        //around mBeforeLvl point
        afterPoint = CupManager.instance.MyOldPoint - CupManager.instance.GetMyPoint(mBeforeLvl - 1);
        targetPoint = CupManager.instance.GetMyPoint(mBeforeLvl) - CupManager.instance.GetMyPoint(mBeforeLvl - 1);
        mBeforeTuningSlideValue = (float)afterPoint / targetPoint;

        // The current level and points are handed to RankData after both fractions are computed
        // from the old values.
        RankData.instance.SetCupPointOldData(CupManager.instance.MyPointLv, CupManager.instance.MyCurrentPoint);

        // Started by name because OnExpEffectSkip stops it with StopCoroutine("RunExpTimer"),
        // which only matches coroutines started from a string.
        StartCoroutine("RunExpTimer");
    }

    /// <summary>
    /// Each step yields one frame and then restarts itself by name instead of looping. While the
    /// level is below the target, it fills to 1.0, wraps to 0, and raises the shown level. It then
    /// fills up to mAfterTuningSlideValue. For example, 0.40 at level 3 to 0.25 at level 4 takes
    /// about 60 frames, a wrap, then about 25 frames.
    /// </summary>
    private IEnumerator RunExpTimer() {
        int currentPoint = 0;
        int maxPoint = 0;
        maxPoint = CupManager.instance.GetMyPoint(mBeforeLvl) - CupManager.instance.GetMyPoint(mBeforeLvl - 1);
        // The detail text during the animation shows the current step's points as maxPoint times
        // the running fraction, truncated to int.
        SetPointDetailInfo(string.Format("{0}/{1}", (int)(maxPoint * mBeforeTuningSlideValue), maxPoint));
        if (mBeforeLvl < mAfterLvl) {
            // A full bar wraps to zero and the shown level goes up by one; the next step
            // recomputes maxPoint for that level.
            if (mBeforeTuningSlideValue >= 1.0f) {
                mBeforeTuningSlideValue = 0.0f;
                m_slPointExp.value = mBeforeTuningSlideValue;
                yield return null;

                ++mBeforeLvl;

                m_lbPointLv.text = mBeforeLvl.ToString();
                StartCoroutine("RunExpTimer");
            } else {
                m_slPointExp.value = mBeforeTuningSlideValue;
                mBeforeTuningSlideValue += 0.01f;
                yield return null;

                StartCoroutine("RunExpTimer");
            }
        } else if (mBeforeTuningSlideValue >= mAfterTuningSlideValue) {
            mBeforeTuningSlideValue = mAfterTuningSlideValue;
            m_slPointExp.value = mBeforeTuningSlideValue;

            if (!mIsMaxLv) {
                UISoundEffectPlayer.StopLoopClip(gameObject);
                UISoundEffectPlayer.PlayClip(EffectName.EXP_END);
            }

            // The final text uses exact point values rather than the fraction, so it reads the
            // same as InitPointGroup would.
            currentPoint = CupManager.instance.MyCurrentPoint - CupManager.instance.GetMyPoint(mAfterLvl - 1);
            maxPoint = CupManager.instance.GetMyPoint(mAfterLvl) - CupManager.instance.GetMyPoint(mAfterLvl - 1);
            SetPointDetailInfo(string.Format("{0}/{1}", currentPoint, maxPoint));

            yield return new WaitForSeconds(0.1f);
            // The skipper is hidden 0.1 seconds after the fill ends; the level-up effect follows
            // when the level rose.
            m_goSkipper.SetActive(false);

            if (mIsLvUp) {
                UISoundEffectPlayer.PlayClip(EffectName.USER_LEVEL_UP);
                StartPointLvUpEffect();
            }
        } else {
            m_slPointExp.value = mBeforeTuningSlideValue;
            mBeforeTuningSlideValue += 0.01f;
            yield return null;

            StartCoroutine("RunExpTimer");
        }
    }

    /// <summary>
    /// Jumps straight to the end state: it stops the loop sound and the RunExpTimer coroutine, and
    /// sets the final text, slider and level label. Unlike the normal ending, it does not start the
    /// level-up tween or the god ray.
    /// </summary>
    public void OnExpEffectSkip() {
        m_goSkipper.SetActive(false);
        UISoundEffectPlayer.StopLoopClip(gameObject);
        UISoundEffectPlayer.PlayClip(EffectName.EXP_END);
        StopCoroutine("RunExpTimer");

        int currentPoint = 0;
        int maxPoint = 0;
        currentPoint = CupManager.instance.MyCurrentPoint - CupManager.instance.GetMyPoint(mAfterLvl - 1);
        maxPoint = CupManager.instance.GetMyPoint(mAfterLvl) - CupManager.instance.GetMyPoint(mAfterLvl - 1);
        SetPointDetailInfo(string.Format("{0}/{1}", currentPoint, maxPoint));

        m_slPointExp.value = (float)currentPoint / maxPoint;
        m_lbPointLv.text = mAfterLvl.ToString();
    }

    /// <summary>
    /// Gated like the other buttons; the gate stays closed while the popup is open and
    /// ClosePointRewardPopup reopens it. Tabs and cells are chosen from the current point level,
    /// and the sand clock is given the season end value from CupSeasonInfo.
    /// </summary>
    public void OpenPointRewardPopup() {
        if (!enableClick) {
            return;
        }
        enableClick = false;

        SetPointRewardPopUpLeftIndexes(CupManager.instance.MyPointLv);
        SetPointRewardPopUpItems(CupManager.instance.MyPointLv);
        StartCoroutine(m_scmSandClock.StartSendClockAnimation(CupManager.instance.CupSeasonInfo.GetPropTable((short)tellalix.protocol.Constants.NGC_SEASON_END)));
        m_goCupPointPopup.SetActive(true);
    }

    public void ClosePointRewardPopup() {
        enableClick = true;
        m_goCupPointPopup.SetActive(false);
    }

    /// <summary>
    /// Only recolors the tab labels, white for the active tab and gray for the other; mode changes
    /// happen in OnToggleBasicClick and OnToggleExpertClick.
    /// </summary>
    public void OnTabChanged() {
        if (m_tgExpert.value) {
            m_tgExpert.transform.Find("Label").GetComponent<UILabel>().color = Color.white;
            m_tgBasic.transform.Find("Label").GetComponent<UILabel>().color = Color.gray;
        } else {
            m_tgExpert.transform.Find("Label").GetComponent<UILabel>().color = Color.gray;
            m_tgBasic.transform.Find("Label").GetComponent<UILabel>().color = Color.white;
        }
    }

    private void InitButtons() {
        // Titles, help icon and currency header follow the expert flag: expert shows the trophy
        // title and hides help, basic shows the coupon title and help.
        if (ExpertCupManager.instance.isExpertCup) {
            m_tgExpert.value = true;
            m_tgBasic.value = false;
            m_goTitleCoupon.SetActive(false);
            m_goTitleTrophy.SetActive(true);
            m_goHelp.SetActive(false);
            m_lbTopTitle.text = Localization.Localize("CUI_TYPE_EXPERT");
        } else {
            m_tgBasic.value = true;
            m_tgExpert.value = false;
            m_goTitleCoupon.SetActive(true);
            m_goTitleTrophy.SetActive(false);
            m_goHelp.SetActive(true);
            m_lbTopTitle.text = Localization.Localize("TITLE_CHALLENGE_CUP");
        }

        //top menu
        if (CupManager.instance.SelectClassNo == -1 && ExpertCupManager.instance.SelectClassNo == -1) {
            m_lbTopSubTitle.gameObject.SetActive(false);
            m_lbTopTitle.gameObject.SetActive(true);
            // Alpha 1/255 keeps the title label active but nearly invisible while the toggles fill
            // the header; detail view sets it back to 1.
            m_lbTopTitle.alpha = 1.0f / 255.0f;
            m_tgBasic.gameObject.SetActive(true);
            m_tgExpert.gameObject.SetActive(true);
            m_tgBasic.value = true;
            m_tgExpert.value = false;
            HelpIconEventThrow help = m_goHelp.GetComponent<HelpIconEventThrow>();
            help.helpTitle = UIHelp.HELP_TITLE.CUP_MAIN;
            // The same help icon position is set in OnShowCupClassEnded and
            // DetailBackButtonAction; detail view instead places it next to the subtitle.
            m_goHelp.transform.localPosition = new Vector3(-54, 312, 0);

            m_goTopBackButtonMain.SetActive(true);
            m_goTopBackButtonDetail.SetActive(false);
        } else {
            m_lbTopSubTitle.gameObject.SetActive(true);
            m_lbTopTitle.gameObject.SetActive(true);
            m_lbTopTitle.alpha = 1;

            m_tgBasic.gameObject.SetActive(false);
            m_tgExpert.gameObject.SetActive(false);
            HelpIconEventThrow help = m_goHelp.GetComponent<HelpIconEventThrow>();
            help.helpTitle = UIHelp.HELP_TITLE.CUP_DETAIL;
            help.RefreshIconPosition(m_lbTopSubTitle);

            m_goTopBackButtonMain.SetActive(false);
            m_goTopBackButtonDetail.SetActive(true);
        }
        // UIButtonMessage calls these methods by name on this gameObject, so renaming
        // OnMainBackButtonClicked, OnDetailBackButtonClicked, OnLastResultButtonClicked or
        // OnStartButtonClicked breaks the buttons without a compile error. Each call adds another
        // component.
        UIButtonMessage backButtonMsgMain = m_goTopBackButtonMain.AddComponent<UIButtonMessage>();
        backButtonMsgMain.target = this.gameObject;
        backButtonMsgMain.functionName = "OnMainBackButtonClicked";
        UIButtonMessage backButtonMsgDetail = m_goTopBackButtonDetail.AddComponent<UIButtonMessage>();
        backButtonMsgDetail.target = this.gameObject;
        backButtonMsgDetail.functionName = "OnDetailBackButtonClicked";
        UIButtonMessage lastResultButtonMsg = m_goLastResultButton.AddComponent<UIButtonMessage>();
        lastResultButtonMsg.target = this.gameObject;
        lastResultButtonMsg.functionName = "OnLastResultButtonClicked";

        //bottom button
        UIButtonMessage startButtonMsg = m_goStartButton.AddComponent<UIButtonMessage>();
        startButtonMsg.target = this.gameObject;
        startButtonMsg.functionName = "OnStartButtonClicked";
    }

    /// <summary>
    /// Switches to the basic cup. It shows loading, clears the current list items and pushes the
    /// list panel back to depth -10. It then reruns the RequestGameCup chain, whose end or error
    /// popups reopen the gate.
    /// </summary>
    public void OnToggleBasicClick() {
        if (!enableClick) {
            return;
        }
        enableClick = false;

        ExpertCupManager.instance.isExpertCup = false;

        LoadMenuManager.instance.ShowLoadingProgress();

        m_goTitleCoupon.SetActive(true);
        m_goTitleTrophy.SetActive(false);
        m_goHelp.SetActive(true);
        m_lbTopTitle.text = Localization.Localize("TITLE_CHALLENGE_CUP");

        DestroyClassItem();
        m_goCupClassScrollView.GetComponent<UIPanel>().depth = -10;
        CupManager.instance.RequestGameCup(OnCupData);
    }

    /// <summary>
    /// Expert twin of OnToggleBasicClick; the only differences are the flag value and the header
    /// content.
    /// </summary>
    public void OnToggleExpertClick() {
        if (!enableClick) {
            return;
        }
        enableClick = false;

        ExpertCupManager.instance.isExpertCup = true;

        LoadMenuManager.instance.ShowLoadingProgress();

        m_goTitleCoupon.SetActive(false);
        m_goTitleTrophy.SetActive(true);
        m_goHelp.SetActive(false);
        m_lbTopTitle.text = Localization.Localize("CUI_TYPE_EXPERT");

        DestroyClassItem();
        m_goCupClassScrollView.GetComponent<UIPanel>().depth = -10;
        CupManager.instance.RequestGameCup(OnCupData);
    }

    /// <summary>
    /// Waits for the atlas texture first so sprites built by InitInstance and the list managers
    /// draw with it.
    /// </summary>
    private IEnumerator LoadAtlas() {
        yield return StartCoroutine(LoadAtlasTexture(atlasCup, "UICupAtlas"));

        InitInstance();
        yield return null;
    }

    /// <summary>
    /// The callback assigns the loaded texture to the atlas material, so every sprite using this
    /// atlas switches to it.
    /// </summary>
    private IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName) {

        yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, (texture) => {
            atlas.spriteMaterial.mainTexture = texture;
        }));
        yield return null;
    }

    /// <summary>
    /// On success, for each class and cup it looks up the class's level limit. TryGetValue leaves
    /// level 0 when a class has no entry, so any player level passes. Cups whose limit the player
    /// meets are recorded as recent. INVALID_CUP_NO opens a popup whose OK returns to main. Other
    /// codes open an error popup whose OK reloads this screen.
    /// </summary>
    private void OnCupData(int result) {
        if (result == Common.ErrorCode.SUCCESS) {
            foreach (var classPair in CupManager.instance.CupClassInfo.GetClassTable()) {
                int classKey = classPair.Key;

                foreach (var cupPair in classPair.Value.GetCupTable()) {
                    int cupKey = cupPair.Key;

                    int level = 0;
                    CupManager.instance.LimitLv.TryGetValue(classKey, out level);
                    var playerLevel = PlayerDataManager.instance.GetPlayerLevel();
                    if (playerLevel >= level) {
                        RankData.instance.SetRecentCupNo(classKey, cupKey);
                    }
                }
            }

            CupManager.instance.RequestCupRankSummary(OnCupRankSummay);
        } else if (result == Common.ErrorCode.INVALID_CUP_NO) {
            enableClick = false;
            ClassSelectedDeEffect();
            string title = string.Empty;
            if (ExpertCupManager.instance.isExpertCup) {
                title = Localization.Localize("CUI_TYPE_EXPERT");
            } else {
                title = Localization.Localize("TITLE_CHALLENGE_CUP");
            }
            popupUIManager.OpenSinglePopup(title, Localization.Localize("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize("OK"), PopupUIManager.PopupType.INVALID_CUP_DATA);
        } else {
            ShowErrorResult(result, true);
        }
    }

    /// <summary>
    /// Builds the point group and shows the middle panel, showing the help once per RankData
    /// tooltip flag. It then builds the class list for the current mode. The list's end event calls
    /// OnShowCupClassEnded, where the gate opens.
    /// </summary>
    private void OnCupRankSummay(int result) {
        if (result == Common.ErrorCode.SUCCESS) {
            InitPointGroup();
            transform.Find("Panel_mid").gameObject.SetActive(true);

            if (!RankData.instance.IsToolTipShow(RankData.ToolTipShow.TIP.CUP)) {
                GameObject.Find("UI Root").GetComponent<MainMenuManager>().uiHelp.Show(UIHelp.HELP_TITLE.CUP_MAIN);
                RankData.instance.SetToolTipShow(RankData.ToolTipShow.TIP.CUP);
            }

            PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CUP_ENTER);

            UICupClassScrollManager csm = m_goCupClassScrollView.transform.Find("Grid").GetComponent<UICupClassScrollManager>();
            // Subscribed on each successful summary, including after every mode toggle.
            csm.onShowCupClassEnd += new UICupClassScrollManager.OnShowCupClassEnd(OnShowCupClassEnded);
            if (ExpertCupManager.instance.isExpertCup) {
                csm.ShowExpertCupClass();
            } else {
                csm.ShowCupClass();
            }
        } else if (result == Common.ErrorCode.INVALID_CUP_NO) {
            enableClick = false;
            ClassSelectedDeEffect();
            string title = string.Empty;
            if (ExpertCupManager.instance.isExpertCup) {
                title = Localization.Localize("CUI_TYPE_EXPERT");
            } else {
                title = Localization.Localize("TITLE_CHALLENGE_CUP");
            }
            popupUIManager.OpenSinglePopup(title, Localization.Localize("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize("OK"), PopupUIManager.PopupType.INVALID_CUP_DATA);
        } else {
            ShowErrorResult(result, true);
            // On the error path OnShowCupClassEnded never runs, so the previous menu is removed
            // here instead.
            LoadMenuManager.instance.DestroyBeforeMenu(atlasCup.name);
        }
    }

    /// <summary>
    /// In list view it raises the list panel to depth 5 and opens the gate. In detail view, for
    /// example after RESET_RETRY with a class still selected, it finds the grid item for the
    /// selected number and reopens it. An unjoined class shows the invalid-cup popup instead. The
    /// previous menu is then removed, and the T1 popup and point effect may follow.
    /// </summary>
    private void OnShowCupClassEnded() {
        bool showT1ClosedPopup = false;
        if (CupManager.instance.SelectClassNo == -1 && ExpertCupManager.instance.SelectClassNo == -1) { ///< no detail selected.

            m_goLastResultButton.SetActive(false);
            m_goCupClassScrollView.SetActive(true);
            m_goCupClassScrollView.GetComponent<UIPanel>().depth = 5;

            GameObject goGrid = m_goCupClassScrollView.transform.Find("Grid").gameObject;
            int itemCount = goGrid.transform.childCount;
            // Starts true and is cleared if any list item has class number 1 or the mode is
            // expert, so the popup appears only when class 1 is absent from the basic list.
            showT1ClosedPopup = true;

            for(int i = 0; i < itemCount; ++i) {
                GameObject goTemp = goGrid.transform.GetChild(i).gameObject;
                CupClassScrollItemTrigger trigger = goTemp.GetComponent<CupClassScrollItemTrigger>();
                if (trigger.classNum == 1) {
                    showT1ClosedPopup = false;
                }
            }

            if (ExpertCupManager.instance.isExpertCup) {
                showT1ClosedPopup = false;
            }

            enableClick = true;

            m_goHelp.transform.localPosition = new Vector3(-54, 312, 0);
        } else {
            m_goLastResultButton.SetActive(false);
            m_goCupClassScrollView.SetActive(false);
            m_goCupClassScrollView.GetComponent<UIPanel>().depth = -10;

            GameObject goGrid = m_goCupClassScrollView.transform.Find("Grid").gameObject;
            int itemCount = goGrid.transform.childCount;
            for (int i = 0; i < itemCount; ++i) {
                GameObject goTemp = goGrid.transform.GetChild(i).gameObject;
                CupClassScrollItemTrigger trigger = goTemp.GetComponent<CupClassScrollItemTrigger>();
                // Compares against both managers because ClassSelectedAction sets only the one for
                // the current mode and the other stays -1.
                if (trigger.classNum == CupManager.instance.SelectClassNo || trigger.classNum == ExpertCupManager.instance.SelectClassNo) {
                    if (trigger.state == CupClassScrollItemTrigger.classState.NOT_JOINED) {
                        enableClick = false;
                        string title = string.Empty;
                        if (ExpertCupManager.instance.isExpertCup) {
                            title = Localization.Localize("CUI_TYPE_EXPERT");
                        } else {
                            title = Localization.Localize("TITLE_CHALLENGE_CUP");
                        }
                        popupUIManager.OpenSinglePopup(title, Localization.Localize("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize("OK"), PopupUIManager.PopupType.INVALID_CUP_DATA);
                    } else {
                        ClassSelectedAction(goTemp);
                    }
                    // Stops at the first match, so at most one item is handled.
                    break;
                }
            }
        }
        LoadMenuManager.instance.DestroyBeforeMenu(atlasCup.name);

        // RankData records whether the popup was shown, so it appears at most once per that flag;
        // it closes the gate until OK.
        if (showT1ClosedPopup && !RankData.instance.IsT1ClosedPopupShown()) {
            enableClick = false;
            popupUIManager.OpenSinglePopup(Localization.Localize("TITLE_CHALLENGE_CUP"), Localization.Localize("CUI_T1_CLOSED"), Localization.Localize("OK"), PopupUIManager.PopupType.CLOSED_BASIC_CUP_T1);
        }

        // The gain effect starts when the list branch opened the gate and no T1 popup closed it
        // again; otherwise the skipper is hidden.
        if (enableClick && CupManager.instance.IsPointChanged()) { ///< Show Point Up Effect
            m_goSkipper.SetActive(true);
            StartPointGainEffect();
        } else {
            m_goSkipper.SetActive(false);
        }
    }

    private void Update() {

    }

    /// <summary>
    /// Also called from OnOkBtn for LACK_GEM, which opens the gate first so this check passes. The
    /// shop callbacks reopen the gate.
    /// </summary>
    public void OpenGemShop() {
        if (!enableClick) {
            return;
        } else {
            enableClick = false;
        }

        shopUIManager.OpenTrophyShop();
    }

    private void InitPlayerValue() {
        // "{0:n0}" formats with group separators and no decimals, for example 12345 as "12,345"
        // under an English culture.
        m_lbTrophyCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
        m_lbCoinCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
        m_lbCouponCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerGachaPoint());
    }

    public void RefreshPlayerInfo() {
        m_lbTrophyCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
        m_lbCoinCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
        m_lbCouponCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerGachaPoint());
    }

    //shop
    private void OnShopResult() {
        enableClick = true;
        m_lbTrophyCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
        m_lbCoinCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
    }

    private void ShopCloseButtonClicked() {
        m_lbTrophyCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
        m_lbCoinCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
        enableClick = true;
    }

    /// <summary>
    /// The back key, popup and shop events are shared objects, so these handlers stay attached
    /// until RemovePopupDelegate runs; LoadUI and LoadSelectCarPanel call it before the screen is
    /// replaced.
    /// </summary>
    private void AddPopupDelegate() {
        BackKeyEventHandler.instance.onBackKeyEvent += new BackKeyEventHandler.OnBackKeyEvent(OnBackKey);
        popupUIManager.pushSinglePopupBtn += OnOkBtn;
        popupUIManager.pushChoosePopupLeftBtn += OnLeftBtn;
        popupUIManager.pushChoosePopupRightBtn += OnRightBtn;
        popupUIManager.pushPopupCloseBtn += OnCloseBtn;
        shopUIManager.shopBuyItemResult += OnShopResult;
        shopUIManager.shopCloseButtnClicked += ShopCloseButtonClicked;
    }

    private void RemovePopupDelegate() {
        // Removing a freshly created delegate works because delegates compare equal by target and
        // method.
        BackKeyEventHandler.instance.onBackKeyEvent -= new BackKeyEventHandler.OnBackKeyEvent(OnBackKey);
        popupUIManager.pushSinglePopupBtn -= OnOkBtn;
        popupUIManager.pushChoosePopupLeftBtn -= OnLeftBtn;
        popupUIManager.pushChoosePopupRightBtn -= OnRightBtn;
        popupUIManager.pushPopupCloseBtn -= OnCloseBtn;
        shopUIManager.shopBuyItemResult -= OnShopResult;
        shopUIManager.shopCloseButtnClicked -= ShopCloseButtonClicked;
    }

    /// <summary>
    /// Every single-button OK reopens the gate first. RESET_RETRY reloads this screen. UNLOCK_CLASS
    /// only clears the selection and is also used for car-grade, level-lock and non-back errors.
    /// INVALID_CUP_DATA goes to main. LACK_GEM opens the shop and LACK_COIN only clears.
    /// </summary>
    public void OnOkBtn(int popupType) {
        enableClick = true;
        if (popupType == PopupUIManager.PopupType.RESET_RETRY) {
            CupManager.instance.SelectClassNo = -1;
            ExpertCupManager.instance.SelectClassNo = -1;
            StartCoroutine(LoadUI("UICup", "UIChallengeCup"));
        } else if (popupType == PopupUIManager.PopupType.UNLOCK_CLASS) {
            CupManager.instance.SelectClassNo = -1;
            ExpertCupManager.instance.SelectClassNo = -1;
            return;
        } else if (popupType == PopupUIManager.PopupType.INVALID_CUP_DATA) {
            CupManager.instance.SelectClassNo = -1;
            ExpertCupManager.instance.SelectClassNo = -1;
            StartCoroutine(LoadUI("UIMain", "Main"));
            return;
        } else if (popupType == PopupUIManager.PopupType.LACK_GEM) {
            CupManager.instance.SelectClassNo = -1;
            ExpertCupManager.instance.SelectClassNo = -1;
            OpenGemShop();
        } else if (popupType == PopupUIManager.PopupType.LACK_COIN) {
            CupManager.instance.SelectClassNo = -1;
            ExpertCupManager.instance.SelectClassNo = -1;
        }
    }

    private void OnMainBackButtonClicked() {
        if (!enableClick) {
            return;
        } else {
            enableClick = false;
        }
        StartCoroutine(MainBackButtonEffect());
    }
    /// <summary>
    /// Shows the pressed sprite for 0.3 seconds before loading the main menu, so the press is
    /// visible; the gate stays closed throughout.
    /// </summary>
    private IEnumerator MainBackButtonEffect() {
        m_spTopBackButtonMain_Pressed.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_spTopBackButtonMain_Pressed.gameObject.SetActive(false);
        StartCoroutine(LoadUI("UIMain", "Main"));
    }

    private void OnDetailBackButtonClicked() {
        if (!enableClick) {
            return;
        } else {
            enableClick = false;
        }
        StartCoroutine(DetailBackButtonEffect());
    }
    /// <summary>
    /// Waits 0.3 seconds with the pressed sprite and another 0.3 without it before leaving detail
    /// view.
    /// </summary>
    private IEnumerator DetailBackButtonEffect() {
        m_spTopBackButtonDetail_Pressed.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_spTopBackButtonDetail_Pressed.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        DetailBackButtonAction();
    }
    /// <summary>
    /// Returns the header to list mode and clears both selected numbers. It plays the exit tweens,
    /// whose end calls DestroyDummyAndDetailItem to reopen the gate and show the list again.
    /// ClassSelectedDeEffect hides the selection line on the list item. The help icon and point
    /// group follow the same expert rule as InitPointGroup.
    /// </summary>
    private void DetailBackButtonAction() {
        m_goTopBackButtonMain.SetActive(true);
        m_goTopBackButtonDetail.SetActive(false);

        m_lbTopSubTitle.gameObject.SetActive(false);
        m_lbTopTitle.alpha = 1.0f / 255.0f;
        m_tgBasic.gameObject.SetActive(true);
        m_tgExpert.gameObject.SetActive(true);

        CupManager.instance.SelectClassNo = -1;
        ExpertCupManager.instance.SelectClassNo = -1;
        StartExitAnimation();
        ClassSelectedDeEffect();

        m_goStartButton.SetActive(false);
        HelpIconEventThrow help = m_goHelp.GetComponent<HelpIconEventThrow>();
        help.helpTitle = UIHelp.HELP_TITLE.CUP_MAIN;
        m_goHelp.transform.localPosition = new Vector3(-54, 312, 0);

        if (ExpertCupManager.instance.isExpertCup) {
            m_goHelp.SetActive(false);
            m_goCupPointGroup.SetActive(false);
        } else {
            m_goHelp.SetActive(true);
            m_goCupPointGroup.SetActive(true);
        }
    }

    private void OnLastResultButtonClicked() {
        if (!enableClick) {
            return;
        } else {
            enableClick = false;
        }
        StartCoroutine(LastResultButtonEffect());
    }
    /// <summary>
    /// Same 0.3 second pressed-sprite delay as the other buttons, then loads the history screen.
    /// </summary>
    private IEnumerator LastResultButtonEffect() {
        m_spLastResultButton_Pressed.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_spLastResultButton_Pressed.gameObject.SetActive(false);
        StartCoroutine(LoadUI("UICup", "UIChallengeCupHistory"));
    }

    private void OnTrophyButtonClicked() {
        if (!enableClick) {
            return;
        } else {
            enableClick = false;
        }
        StartCoroutine(TrophyButtonEffect());
    }
    /// <summary>
    /// Opens the trophy shop after 0.3 seconds; the shop result or close callbacks reopen the gate.
    /// </summary>
    private IEnumerator TrophyButtonEffect() {
        yield return new WaitForSeconds(0.3f);
        shopUIManager.OpenTrophyShop();
    }

    private void OnStartButtonClicked() {
        if (!enableClick) {
            return;
        } else {
            enableClick = false;
        }
        StartCoroutine(StartButtonEffect());
    }
    /// <summary>
    /// Shows the pressed sprite for 0.3 seconds, then moves to the garage through
    /// LoadSelectCarPanel.
    /// </summary>
    private IEnumerator StartButtonEffect() {
        m_spStartButton_Pressed.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_spStartButton_Pressed.gameObject.SetActive(false);
        StartCoroutine(LoadSelectCarPanel());
    }

    /// <summary>
    /// Left button of the join popup, which CheckAndJoin labels CANCEL: it reopens the gate and
    /// drops the selection and its highlight.
    /// </summary>
    public void OnLeftBtn(int popupType) {
        enableClick = true;

        if (popupType == PopupUIManager.PopupType.JOIN_COUP_CLASS) {
            CupManager.instance.SelectClassNo = -1;
            ExpertCupManager.instance.SelectClassNo = -1;
            ClassSelectedDeEffect();
        }
    }

    /// <summary>
    /// Right button of a choice popup. For JOIN it checks the cost against trophies when the cost
    /// type is CUP_POINT, or against coins when it is COIN. For example, a 50-coin class with 30
    /// coins opens LACK_COIN. When the check passes, the join request for the current mode goes
    /// out, and OnJoin handles the result with the gate still closed.
    /// </summary>
    public void OnRightBtn(int popupType) {
        if (popupType == PopupUIManager.PopupType.JOIN_COUP_CLASS) {
            CupClassScrollItemTrigger trigger = m_goDummyClassTarget.GetComponent<CupClassScrollItemTrigger>();
            int cost = trigger.classCost;
            if (trigger.classCostType == (int)RewardSummaryInfo.ItemType.CUP_POINT
                && cost > PlayerDataManager.instance.GetPlayerStar()) {
                enableClick = false;
                ClassSelectedDeEffect();
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_GEM_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_GEM_DESC"), Localization.Localize("BTN_BUY_GEM"), PopupUIManager.PopupType.LACK_GEM);
            } else if (trigger.classCostType == (int)RewardSummaryInfo.ItemType.COIN
                && cost > PlayerDataManager.instance.GetPlayerCoin()) {
                enableClick = false;
                ClassSelectedDeEffect();
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), Localization.Localize("OK"), PopupUIManager.PopupType.LACK_COIN);
            } else {
                if(ExpertCupManager.instance.isExpertCup) {
                    ExpertCupManager.instance.RequestCupJoin(OnJoin);
                } else {
                    CupManager.instance.RequestCupJoin(OnJoin);
                }
            }
        } else if (popupType == PopupUIManager.PopupType.RETRY_COUP_CLASS) {
            // Retry values come from the clone, which CopyTriggerValue filled from the list item
            // when detail view opened.
            CupClassScrollItemTrigger trigger = m_goDummyClassClone.GetComponent<CupClassScrollItemTrigger>();
            if (ExpertCupManager.instance.isExpertCup) {
                ExpertCupManager.instance.RequestRetry(trigger.classNum, trigger.cupNum, trigger.retryItemType, trigger.retryItemCnt, UpdateChanceInfo);
            } else {
                CupManager.instance.RequestRetry(trigger.classNum, trigger.cupNum, trigger.retryItemType, trigger.retryItemCnt, UpdateChanceInfo);
            }
        } else {//retry cancle
            enableClick = true;
        }
    }

    /// <summary>
    /// On success it plays the pay sound and refreshes the currencies. It marks the list item
    /// JOINED once, so a repeat join does not rebuild its state. It then requests the class rank,
    /// which opens detail view like CheckAndEnter does. On other errors the selection is cleared
    /// and an error popup is shown.
    /// </summary>
    public void OnJoin(int result) {
        if (result == Common.ErrorCode.SUCCESS) {
            UISoundEffectPlayer.PlayClip(EffectName.PAY);
            RefreshPlayerInfo();
            CupClassScrollItemTrigger trigger = m_goDummyClassTarget.GetComponent<CupClassScrollItemTrigger>();
            if (trigger.state == CupClassScrollItemTrigger.classState.NOT_JOINED) {
                trigger.state = CupClassScrollItemTrigger.classState.JOINED;
                CupClassScrollItemManager manager = m_goDummyClassTarget.GetComponent<CupClassScrollItemManager>();
                manager.SetJoinedState();
            }
            
            if (ExpertCupManager.instance.isExpertCup) {
                ExpertCupManager.instance.RequestCupClassRank(ShowExpertCupDetail);
            } else {
                CupManager.instance.RequestCupClassRank(ShowCupDetail);
            }
        } else if (result == Common.ErrorCode.INVALID_CUP_NO) {
            enableClick = false;
            ClassSelectedDeEffect();
            string title = string.Empty;
            if (ExpertCupManager.instance.isExpertCup) {
                title = Localization.Localize("CUI_TYPE_EXPERT");
            } else {
                title = Localization.Localize("TITLE_CHALLENGE_CUP");
            }
            popupUIManager.OpenSinglePopup(title, Localization.Localize("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize("OK"), PopupUIManager.PopupType.INVALID_CUP_DATA);
        } else {
            ClassSelectedDeEffect();
            ShowErrorResult(result, false);
        }
    }

    /// <summary>
    /// Closing the join popup by its close button behaves like cancel; any other popup's close only
    /// reopens the gate.
    /// </summary>
    public void OnCloseBtn(int popupType) {
        enableClick = true;
        if(popupType == PopupUIManager.PopupType.JOIN_COUP_CLASS) {
            CupManager.instance.SelectClassNo = -1;
            ExpertCupManager.instance.SelectClassNo = -1;
            ClassSelectedDeEffect();
        }
    }

    /// <summary>
    /// Closes the gate without checking it and shows the class's join level in the message; OK on
    /// UNLOCK_CLASS reopens the gate.
    /// </summary>
    private void OnLockedClassClicked(GameObject target) {
        CupClassScrollItemTrigger trigger = target.GetComponent<CupClassScrollItemTrigger>();
        enableClick = false;
        string title = String.Empty;
        if (ExpertCupManager.instance.isExpertCup) {
            title = Localization.Localize("CUI_TYPE_EXPERT");
        } else {
            title = Localization.Localize("TITLE_CHALLENGE_CUP");
        }
        popupUIManager.OpenSinglePopup(title, string.Format(Localization.Localize("CUI_POPUP_NOT_ENOUGH_USER_LV"), trigger.joinLimitLevel), Localization.Localize("OK"), PopupUIManager.PopupType.UNLOCK_CLASS);
    }

    private void OnClassSelected(GameObject targetClass) {
        if (!enableClick) {
            return;
        } else {
            enableClick = false;
        }

        ClassSelectedAction(targetClass);
    }
    /// <summary>
    /// Also called from OnShowCupClassEnded without the gate check. It records and highlights the
    /// item and sets the selected number on the active mode's manager. A basic class whose car
    /// grade limit is not met shows a popup and stops before any request. Otherwise NOT_JOINED
    /// leads to the join popup and JOINED leads to entry.
    /// </summary>
    private void ClassSelectedAction(GameObject targetClass) {
        m_goDummyClassTarget = targetClass;
        ClassSelectedEffect();
        CupClassScrollItemTrigger trigger = targetClass.GetComponent<CupClassScrollItemTrigger>();

        if (ExpertCupManager.instance.isExpertCup) {
            ExpertCupManager.instance.SelectClassNo = trigger.classNum;
        } else {
            CupManager.instance.SelectClassNo = trigger.classNum;

            if (!CupManager.instance.IsCarGradeLimitPassed(trigger.limitCarGrade)) {
                enableClick = false;
                ClassSelectedDeEffect();
                popupUIManager.OpenSinglePopup(Localization.Localize("TITLE_CHALLENGE_CUP"), string.Format(Localization.Localize("LABEL_EMPTY_CAR"), trigger.limitCarGrade), Localization.Localize("OK"), PopupUIManager.PopupType.UNLOCK_CLASS);
                return;
            }
        }

        switch (trigger.state) {
            case CupClassScrollItemTrigger.classState.LOCKED:
                break;
            case CupClassScrollItemTrigger.classState.NOT_JOINED:
                CheckAndJoin(trigger);                
                break;
            case CupClassScrollItemTrigger.classState.JOINED:
                CheckAndEnter(trigger);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Turns on the selection line of the picked list item; m_goDummyClassTarget must already be
    /// set.
    /// </summary>
    private void ClassSelectedEffect () {
        CupClassScrollItemManager sManager = m_goDummyClassTarget.GetComponent<CupClassScrollItemManager>();
        sManager.m_spSelectedLine.gameObject.SetActive(true);
    }

    /// <summary>
    /// The null check covers error paths that run before any class was picked. Both selected
    /// numbers are always reset here, returning the screen to list-view state.
    /// </summary>
    private void ClassSelectedDeEffect () {
        if (m_goDummyClassTarget != null) {
            CupClassScrollItemManager sManager = m_goDummyClassTarget.GetComponent<CupClassScrollItemManager>();
            sManager.m_spSelectedLine.gameObject.SetActive(false);
        }

        CupManager.instance.SelectClassNo = -1;
        ExpertCupManager.instance.SelectClassNo = -1;
    }

    /// <summary>
    /// Returns true when the cup is still open. Otherwise it clears the selection and shows the
    /// invalid-cup popup, whose OK returns to main, and returns false.
    /// </summary>
    private bool CheckCloseTime(int closeTime) {
        if (CupManager.instance.IsCupClosed(closeTime)) {
            enableClick = false;
            ClassSelectedDeEffect();
            string title = String.Empty;
            if (ExpertCupManager.instance.isExpertCup) {
                title = Localization.Localize("CUI_TYPE_EXPERT");
            } else {
                title = Localization.Localize("TITLE_CHALLENGE_CUP");
            }
            popupUIManager.OpenSinglePopup(title, Localization.Localize("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize("OK"), PopupUIManager.PopupType.INVALID_CUP_DATA);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Requests the class rank for the current mode only while the cup is still open; the reply
    /// opens detail view.
    /// </summary>
    private void CheckAndEnter(CupClassScrollItemTrigger trigger) {
        if (CheckCloseTime(trigger.classCloseTime)) {
            if (ExpertCupManager.instance.isExpertCup) {
                ExpertCupManager.instance.RequestCupClassRank(ShowExpertCupDetail);
            } else {
                CupManager.instance.RequestCupClassRank(ShowCupDetail);
            }
        } else {
            
        }
    }

    /// <summary>
    /// Hides the list and clones the picked item under m_goDummyParent. The clone is kept inactive
    /// while its trigger values are copied and its selected state is set, then activated. The
    /// header switches to detail mode and the rank list is built; the enter animation starts when
    /// the list is ready. The gate stays closed until ShowStartButton.
    /// </summary>
    private void ShowCupDetail(int result, player_cup_class_rank_table_info rankTable) {
        if (result == Common.ErrorCode.SUCCESS) {
            m_goCupClassScrollView.SetActive(false);
            m_goCupClassScrollView.GetComponent<UIPanel>().depth = -10;
            m_goDummyClassClone = NGUITools.AddChild(m_goDummyParent, m_goDummyClassTarget);
            CupClassScrollItemManager sManager = m_goDummyClassClone.GetComponent<CupClassScrollItemManager>();
            m_goDummyClassClone.SetActive(false);
            CupClassScrollItemTrigger trigger = m_goDummyClassTarget.GetComponent<CupClassScrollItemTrigger>();
            CupClassScrollItemTrigger cTrigger = m_goDummyClassClone.GetComponent<CupClassScrollItemTrigger>();
            cTrigger.CopyTriggerValue(trigger);
            sManager.SetSelectedState(trigger.classCloseTime);
            
            m_goDummyClassClone.SetActive(true);
            
            m_goTopBackButtonMain.SetActive(false);
            m_goTopBackButtonDetail.SetActive(true);

            //top title
            m_lbTopTitle.text = Localization.Localize("TITLE_CHALLENGE_CUP");
            m_lbTopTitle.gameObject.SetActive(true);
            m_lbTopTitle.alpha = 1;
            Vector3 pos = m_lbTopSubTitle.transform.localPosition;
            // Places the subtitle 10 units right of the title's end, for example title x 0 and
            // width 200 give subtitle x 210, and the help icon then follows the subtitle.
            pos.x = m_lbTopTitle.transform.localPosition.x + m_lbTopTitle.width + 10;
            m_lbTopSubTitle.transform.localPosition = pos;
            m_lbTopSubTitle.gameObject.SetActive(true);
            HelpIconEventThrow help = m_goHelp.GetComponent<HelpIconEventThrow>();
            help.helpTitle = UIHelp.HELP_TITLE.CUP_DETAIL;
            help.RefreshIconPosition(m_lbTopSubTitle);

            //top tab (disable)
            m_tgBasic.gameObject.SetActive(false);
            m_tgExpert.gameObject.SetActive(false);

            //member list
            UICupDetailScrollManager dsm = m_goCupDetailScrollView.transform.Find("Grid").GetComponent<UICupDetailScrollManager>();
            // onListReady fires once the rank rows exist, so the enter tween runs with the list
            // already filled.
            dsm.onListReady += new UICupDetailScrollManager.OnListReady(StartEnterAnimation);
            dsm.ShowDetailRankList(rankTable);


            m_goLastResultButton.SetActive(false);

            PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CUP_JOIN);
        } else if(result == Common.ErrorCode.INVALID_CUP_NO) {
            enableClick = false;
            ClassSelectedDeEffect();
            popupUIManager.OpenSinglePopup(Localization.Localize("TITLE_CHALLENGE_CUP"), Localization.Localize("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize("OK"), PopupUIManager.PopupType.INVALID_CUP_DATA);
        } else {
            ClassSelectedDeEffect();
            ShowErrorResult(result, false);
        }
    }

    /// <summary>
    /// Expert twin of ShowCupDetail: same clone, header and tween steps, with the expert title and
    /// rank list method.
    /// </summary>
    private void ShowExpertCupDetail(int result, player_expert_cup_class_rank_table_info rankTable) {
        if (result == Common.ErrorCode.SUCCESS) {
            m_goCupClassScrollView.SetActive(false);
            m_goCupClassScrollView.GetComponent<UIPanel>().depth = -10;
            m_goDummyClassClone = NGUITools.AddChild(m_goDummyParent, m_goDummyClassTarget);
            CupClassScrollItemManager sManager = m_goDummyClassClone.GetComponent<CupClassScrollItemManager>();
            m_goDummyClassClone.SetActive(false);
            CupClassScrollItemTrigger trigger = m_goDummyClassTarget.GetComponent<CupClassScrollItemTrigger>();
            CupClassScrollItemTrigger cTrigger = m_goDummyClassClone.GetComponent<CupClassScrollItemTrigger>();
            cTrigger.CopyTriggerValue(trigger);
            sManager.SetSelectedState(trigger.classCloseTime);

            m_goDummyClassClone.SetActive(true);

            m_goTopBackButtonMain.SetActive(false);
            m_goTopBackButtonDetail.SetActive(true);

            //top title
            m_lbTopTitle.text = Localization.Localize("CUI_TYPE_EXPERT");
            m_lbTopTitle.gameObject.SetActive(true);
            m_lbTopTitle.alpha = 1;
            Vector3 pos = m_lbTopSubTitle.transform.localPosition;
            pos.x = m_lbTopTitle.transform.localPosition.x + m_lbTopTitle.width + 10;
            m_lbTopSubTitle.transform.localPosition = pos;
            m_lbTopSubTitle.gameObject.SetActive(true);
            HelpIconEventThrow help = m_goHelp.GetComponent<HelpIconEventThrow>();
            help.helpTitle = UIHelp.HELP_TITLE.CUP_DETAIL;
            help.RefreshIconPosition(m_lbTopSubTitle);

            //top tab (disable)
            m_tgBasic.gameObject.SetActive(false);
            m_tgExpert.gameObject.SetActive(false);

            //member list
            UICupDetailScrollManager dsm = m_goCupDetailScrollView.transform.Find("Grid").GetComponent<UICupDetailScrollManager>();
            dsm.onListReady += new UICupDetailScrollManager.OnListReady(StartEnterAnimation);
            dsm.ShowDetailExpertRankList(rankTable);


            m_goLastResultButton.SetActive(false);

            PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CUP_JOIN);
        } else if (result == Common.ErrorCode.INVALID_CUP_NO) {
            enableClick = false;
            ClassSelectedDeEffect();
            popupUIManager.OpenSinglePopup(Localization.Localize("CUI_TYPE_EXPERT"), Localization.Localize("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize("OK"), PopupUIManager.PopupType.INVALID_CUP_DATA);
        } else {
            ClassSelectedDeEffect();
            ShowErrorResult(result, false);
        }
    }

    /// <summary>
    /// Puts back the saved curve that StartExitAnimation replaced, then plays the dummy item at
    /// once and the detail list 0.3 seconds later. PlayForward followed by ResetToBeginning
    /// restarts each tween from its start. ShowStartButton is added as one-shot so it fires once
    /// per enter.
    /// </summary>
    private void StartEnterAnimation() {
        TweenPosition tempObjTP = m_goDummyParent.GetComponent<TweenPosition>();
        TweenPosition detailScrollViewTP = m_goCupDetailScrollView.GetComponent<TweenPosition>();
        m_goDummyParent.transform.GetComponent<UISprite>().alpha = 1;

        detailScrollViewTP.animationCurve = m_acDetailScrollViewOrgCurve;

        tempObjTP.delay = 0;
        tempObjTP.PlayForward();
        tempObjTP.ResetToBeginning();
        detailScrollViewTP.delay = 0.3f;
        detailScrollViewTP.PlayForward();
        detailScrollViewTP.ResetToBeginning();

        m_goCupPointGroup.SetActive(false);

        EventDelegate.Add(detailScrollViewTP.onFinished, ShowStartButton, true);
    }

    /// <summary>
    /// End of the enter sequence: the gate opens and the start button appears only after the detail
    /// list has slid in.
    /// </summary>
    private void ShowStartButton() {
        enableClick = true;
        m_goStartButton.SetActive(true);
    }

    /// <summary>
    /// Reverses both position tweens, the list at once on a linear 0.3 second curve and the dummy
    /// after 0.3 seconds. It fades the dummy out from 1 to 0 after 0.3 seconds.
    /// DestroyDummyAndDetailItem is one-shot on the fade's end.
    /// </summary>
    private void StartExitAnimation() {
        TweenPosition tempObjTP = m_goDummyParent.GetComponent<TweenPosition>();
        TweenPosition detailScrollViewTP = m_goCupDetailScrollView.GetComponent<TweenPosition>();
        TweenAlpha tempObjTA = m_goDummyParent.transform.GetComponent<TweenAlpha>();

        tempObjTP.delay = 0.3f;
        tempObjTP.PlayReverse();
        tempObjTP.ResetToBeginning();

        detailScrollViewTP.delay = 0;
        detailScrollViewTP.animationCurve = AnimationCurve.Linear(0, 0, 0.3f, 1);
        detailScrollViewTP.PlayReverse();
        detailScrollViewTP.ResetToBeginning();

        tempObjTA.delay = 0.3f;
        tempObjTA.from = 1;
        tempObjTA.to = 0;
        tempObjTA.PlayForward();
        tempObjTA.ResetToBeginning();

        EventDelegate.Add(tempObjTA.onFinished, DestroyDummyAndDetailItem, true);
    }

    /// <summary>
    /// Reopens the gate, destroys the clone and brings the list panel back to depth 5. The child
    /// count is read once. Each NGUITools.Destroy detaches the child from its parent, so
    /// GetChild(0) reaches the next row. For example, 8 rows take 8 passes.
    /// </summary>
    private void DestroyDummyAndDetailItem() {
        enableClick = true;

        m_goLastResultButton.SetActive(false);

        NGUITools.Destroy(m_goDummyClassClone);
        m_goDummyClassClone = null;
        m_goCupClassScrollView.SetActive(true);
        m_goCupClassScrollView.GetComponent<UIPanel>().depth = 5;

        Transform gridItemRoot = m_goCupDetailScrollView.transform.Find("Grid");
        int itemCount = gridItemRoot.childCount;
        for (int i = 0; i < itemCount; ++i) {
            GameObject go = gridItemRoot.GetChild(0).gameObject;
            NGUITools.Destroy(go);
        }
    }

    /// <summary>
    /// Clears the class list before a mode switch, using the same read-once count and GetChild(0)
    /// pattern as DestroyDummyAndDetailItem.
    /// </summary>
    private void DestroyClassItem() {
        Transform gridItemRoot = m_goCupClassScrollView.transform.Find("Grid");
        int itemCount = gridItemRoot.childCount;
        for (int i = 0; i < itemCount; ++i) {
            GameObject go = gridItemRoot.GetChild(0).gameObject;
            NGUITools.Destroy(go);
        }
    }

    /// <summary>
    /// Builds the join confirmation once the close time passes. The cost is labeled TROPHY for
    /// CUP_POINT and COIN for any other type, and basic classes also show the car grade limit. The
    /// popup's buttons go to OnLeftBtn, OnRightBtn or OnCloseBtn.
    /// </summary>
    private void CheckAndJoin(CupClassScrollItemTrigger trigger) {
        if (CheckCloseTime(trigger.classCloseTime)) {
            int cost = trigger.classCost;
            enableClick = false;
            string costType = trigger.classCostType == (int)RewardSummaryInfo.ItemType.CUP_POINT ? Localization.Localize("TROPHY") : Localization.Localize("COIN");
            string desc = string.Empty;
            string title = string.Empty;
            if (ExpertCupManager.instance.isExpertCup) {
                title = Localization.Localize("CUI_TYPE_EXPERT");
                desc = string.Format(Localization.Localize("CUI_EXPERT_POPUP_JOIN_EXPLAIN"), costType, cost);
            } else {
                title = Localization.Localize("TITLE_CHALLENGE_CUP");
                desc = string.Format(Localization.Localize("CUI_POPUP_JOIN_EXPLAIN"), costType, cost, trigger.limitCarGrade);
            }
            popupUIManager.OpenChoosePopup(title, desc, Localization.Localize("CANCEL"), Localization.Localize("OK"), PopupUIManager.PopupType.JOIN_COUP_CLASS);
        }
    }

    /// <summary>
    /// The GameObject argument is ignored; the clone's trigger supplies the retry cost and count.
    /// For example, a retry needing 5 trophies with 3 held gets the not-enough popup, while 5 or
    /// more get the confirm popup handled by OnRightBtn.
    /// </summary>
    private void OnRetryButtonClicked(GameObject do_not_use_this) {
        CupClassScrollItemTrigger trigger = m_goDummyClassClone.GetComponent<CupClassScrollItemTrigger>();

        int trophyCnt = PlayerDataManager.instance.GetPlayerStar();

        enableClick = false;
        if (trophyCnt >= trigger.retryItemCnt) {
            string desc = string.Format(Localization.Localize("CUI_RETRY_DETAIL"), Localization.Localize("TROPHY"), trigger.retryItemCnt.ToString(), trigger.retryCnt.ToString());
            popupUIManager.OpenChoosePopup(Localization.Localize("CUI_RETRY_TITLE"), desc, Localization.Localize("CANCEL"), Localization.Localize("OK"), PopupUIManager.PopupType.RETRY_COUP_CLASS);
        } else {
            string desc = string.Format(Localization.Localize("CUI_RETRY_NEED_TROPHY"), Localization.Localize("TROPHY"), trigger.retryItemCnt.ToString());
            popupUIManager.OpenSinglePopup(Localization.Localize("CUI_RETRY_TITLE"), desc, Localization.Localize("OK"));
        }
    }

    /// <summary>
    /// Writes the new remaining chances to both the clone in detail view and the original list
    /// item, so the list shows the same count after leaving detail view.
    /// </summary>
    private void UpdateChanceInfo(int result, int remainChance) {
        if (result == Common.ErrorCode.SUCCESS) {
            CupClassScrollItemManager manager = m_goDummyClassClone.GetComponent<CupClassScrollItemManager>();
            manager.SetRemainChance(remainChance);
            CupClassScrollItemManager targetManager = m_goDummyClassTarget.GetComponent<CupClassScrollItemManager>();
            targetManager.SetRemainChance(remainChance);
            RefreshPlayerInfo();
            enableClick = true;
        } else if (result == Common.ErrorCode.INVALID_CUP_NO) {
            enableClick = false;
            popupUIManager.OpenSinglePopup(Localization.Localize("CUI_TYPE_EXPERT"), Localization.Localize("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize("OK"), PopupUIManager.PopupType.INVALID_CUP_DATA);
        } else {
            popupUIManager.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"), string.Format(Localization.Localize("ERROR_CODE"), result), Localization.Localize("OK"));
        }
    }

    /// <summary>
    /// Clears the expert flag, unsubscribes every shared event and closes the gate before handing
    /// this gameObject and atlas to LoadMenuManager to load the next screen.
    /// </summary>
    private IEnumerator LoadUI(string bundleName, string assetName) {
        ExpertCupManager.instance.isExpertCup = false;

        RemovePopupDelegate();

        enableClick = false;
        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName,
                                                                    assetName,
                                                                    this.gameObject,
                                                                    atlasCup,
                                                                    null));
    }

    /// <summary>
    /// The race mode is set from the expert flag before leaving; the flag itself is kept, unlike in
    /// LoadUI, and the gate stays closed from StartButton.
    /// </summary>
    private IEnumerator LoadSelectCarPanel() {
        if (ExpertCupManager.instance.isExpertCup) {
            GameManager.raceMode = GameManager.RaceMode.RACE_EXPERT_CHALLENGE;
        } else {
            GameManager.raceMode = GameManager.RaceMode.RACE_CHALLENGE;
        }
        GameManager.isGarageMode = false;

        RemovePopupDelegate();

        yield return StartCoroutine(LoadMenuManager.instance.LoadUI("UIDualGarage",
                                                                    "DualGarage",
                                                                    this.gameObject,
                                                                    atlasCup,
                                                                    null));
    }

    //errorcode handler.
    public void ShowErrorResult(int resultCode, bool isBack) {
        // Opens the gate and shows the error code. With isBack true, OK reloads this screen
        // through RESET_RETRY. Otherwise it uses UNLOCK_CLASS, whose OK only clears the selection.
        enableClick = true;
        string errorTitle = Localization.Localize("ERROR_POPUP_TITLE");
        string desc = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
        if (isBack) {
            popupUIManager.OpenSinglePopup(errorTitle, desc, Localization.Localize("OK"), PopupUIManager.PopupType.RESET_RETRY);
        } else {
            popupUIManager.OpenSinglePopup(errorTitle, desc, Localization.Localize("OK"), PopupUIManager.PopupType.UNLOCK_CLASS);
        }
    }
}
