/*
 * Shows one reusable single-button popup and one two-button choose popup, and reports which button
 * closed them. Each Open call stores the caller's id in mCurPopupType and shows one popup while
 * hiding the other. A click plays a sound, runs a short press-effect coroutine, hides the popup
 * and raises the matching event with that stored id. m_enableClick drops further clicks and
 * back-key presses until that coroutine finishes. Listeners such as MessageUIManager compare the
 * id to choose what to do.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupUIManager : MonoBehaviour
{
    /// <summary>
    /// Popup ids that the screens open popups with and compare in their button handlers. From
    /// 1000 up they keep clear of the plain numbers (0-65) other screens pass, which this class
    /// treats specially (2, 21, 34, 43, 52 hide the close button). PopupType and PopupID are
    /// passed without a cast, so they are int constants; NONE is the plain popup.
    /// </summary>
    public static class PopupType
    {
        public const int NONE = 0, NORMAL = 1101, FIRST_NORMAL = 1102, INVALID_CUP_DATA = 1103, UNLOCK_CLASS = 1104,
            JOIN_COUP_CLASS = 1105, RETRY_COUP_CLASS = 1106, RESET_RETRY = 1107, LACK_GEM = 1108, LACK_COIN = 1109,
            YES_NO_POPUP_TYPE = 1110, NO_BUTTON_POPUP_TYPE = 1111, backConfirm_popup = 1112, CLOSED_BASIC_CUP_T1 = 1113;
    }
    public static class PopupID
    {
        public const int CommandError = 1201, OverLimit = 1202, EndMission = 1203, Break = 1204;
    }
    /// <summary>
    /// Its single member is 1301, above the PopupType and PopupID ranges.
    /// </summary>
    public enum POPUP_ID { BONUS_CLAN_MISSION = 1301 }
    /// <summary>
    /// Members after ERROR count up from 1401, so ERROR_ON_BACK_TO_MAIN is 1402 and
    /// REQUEST_STAGE_OPEN is 1406.
    /// </summary>
    public enum Type { ERROR = 1401, ERROR_ON_BACK_TO_MAIN, GO_NON_CLANNER, GO_CHALLENGECUP, GO_ALL_TRACK_DOWNLOAD, REQUEST_STAGE_OPEN }

    public GameObject singlePopup;
    public GameObject choosePopup;

    //close
    public UISprite m_spSingleCloseButton_Pressed;
    public UISprite m_spChooseCloseButton_Pressed;

    //single ok button
    public UISprite m_spSingleOkButton_Pressed;

    //choose cancle & ok button
    public UISprite m_spChooseCancleButton_Pressed;
    public UISprite m_spChooseOkButton_Pressed;

    private UILabel popupLeftBtnName;
    private UILabel popupRightBtnName;
    private UILabel popupBtnName;
    /// <summary>
    /// Id of the most recently opened popup; it outlives the close and is what every button event
    /// reports.
    /// </summary>
    private int mCurPopupType;
    /// <summary>
    /// Each click handler clears this flag and its coroutine sets it back at the end, so only one
    /// button press is handled at a time.
    /// </summary>
    private bool m_enableClick = true;

    // for slot
    public delegate void PushSinglePopupBtn(int popupType);
    /// <summary>
    /// Raised with mCurPopupType after the popup is hidden; each event has its own delegate type
    /// with the same int signature.
    /// </summary>
    public event PushSinglePopupBtn pushSinglePopupBtn;

    public delegate void PushChoosePopupLeftBtn(int popupType);
    public event PushChoosePopupLeftBtn pushChoosePopupLeftBtn;
    public delegate void PushChoosePopupRightBtn(int popupType);
    public event PushChoosePopupRightBtn pushChoosePopupRightBtn;
	
    public delegate void PushPopupCloseBtn(int popupType);
    public event PushPopupCloseBtn pushPopupCloseBtn;

    void Start()
    {
        BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
    }

    void OnDestroy()
    {
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
    }

    #region backkeyevent
    /// <summary>
    /// The back key works like the close button, raising pushPopupCloseBtn, but only while one of
    /// the popups is active.
    /// </summary>
    void BackEvent()
    {
        if ((singlePopup.gameObject != null && singlePopup.gameObject.activeSelf) ||
            (choosePopup.gameObject != null && choosePopup.gameObject.activeSelf))
        {
			StartCoroutine(this.CloseBackButton());
        }
    }
    #endregion

    void Update()
    {
    }

    /// <summary>
    /// 싱글팝업 오픈
    /// </summary>
    /// <param name="title">Title.</param>
    /// <param name="desc">Desc.</param>
    /// <param name="btn">Button Label.</param>
    /// <param name="popupType">Popup type.</param>
    public void OpenSinglePopup(string title, string desc, string btn) { OpenSinglePopup(title, desc, btn, PopupType.NONE); }	// a plain notice

    /// <summary>
    /// Opening does not check m_enableClick, so a listener may open the next popup from inside a
    /// button event.
    /// </summary>
    public void OpenSinglePopup(string title, string desc, string btn, int popupType)
    {
        //error sound effect
        if (popupType == ApplicationConfig.POPUP_ERROR)
        {
            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.ERROR);
        }
        
        mCurPopupType = popupType;

        NGUITools.SetActive(singlePopup, true);
        NGUITools.SetActive(choosePopup, false);
		
		// Children are looked up by name on each open, so the popup prefab must keep these names.
		UILabel labelTitle = singlePopup.transform.FindChild("Label-Title").GetComponent<UILabel>();
		UILabel labelDesc = singlePopup.transform.FindChild("Label-Desc").GetComponent<UILabel>();
        UISprite spGiftBox = singlePopup.transform.FindChild("Sprite_gift_box").GetComponent<UISprite>();
        UISprite spExclamationMark = singlePopup.transform.FindChild("Sprite_exclamation_mark").GetComponent<UISprite>();
		
		GameObject TrophyBtn = singlePopup.transform.FindChild("TrophyBtn").gameObject;
		GameObject NormalBtn = singlePopup.transform.FindChild("NormalBtn").gameObject;
        GameObject singlePopupClose = singlePopup.transform.FindChild("Button-Close").gameObject;
		GameObject singlePopupCloseForbid = singlePopup.transform.FindChild("Button-Close-Non").gameObject;
		
		// The Button-Close-Non variant is hidden on every open.
		NGUITools.SetActive(singlePopupCloseForbid, false);

        if (popupType == 21 || popupType == 2 || popupType == 43 || popupType == 52)
        {
            NGUITools.SetActive(singlePopupClose, false);
        }
        else
        {
            NGUITools.SetActive(singlePopupClose, true);
        }

        // Id 34 swaps the notice icon for the non icon; the gift box is hidden in both cases.
        if (popupType == 34)
        {
            spGiftBox.gameObject.SetActive(false);
			spExclamationMark.spriteName = "comm_popup_non";
        }
        else
        {
			spExclamationMark.spriteName = "comm_popup_notice";
            spGiftBox.gameObject.SetActive(false);
        }

		UIButton baseButton;
		
		//일반버튼인가, 특수그레이버튼인가.
		if(popupType == ApplicationConfig.POPUP_MISSIONLOBBBY_TROPHY_BUTTON)
		{
			NGUITools.SetActive(NormalBtn, false);
			NGUITools.SetActive(TrophyBtn, true);
			baseButton = TrophyBtn.transform.FindChild("Button-Trophy").GetComponent<UIButton>();	
		}
		else
		{
			NGUITools.SetActive(TrophyBtn, false);
			NGUITools.SetActive(NormalBtn, true);
			baseButton = NormalBtn.transform.FindChild("Button").GetComponent<UIButton>();	
		}
		
		popupBtnName = baseButton.transform.FindChild("Label").GetComponent<UILabel>();

		
		labelTitle.text = title;
		labelDesc.text = desc;
		popupBtnName.text = btn;
    }

    /// <summary>
    /// Unlike OpenSinglePopup, this plays no sound and leaves the close button as it is; the button
    /// labels are looked up again on each call.
    /// </summary>
    public void OpenChoosePopup(string title, string desc, string leftBtn, string rightBtn, int popupType)
    {
        mCurPopupType = popupType;

        NGUITools.SetActive(singlePopup, false);
        NGUITools.SetActive(choosePopup, true);

        UILabel labelTitle = choosePopup.transform.FindChild("Label-Title").GetComponent<UILabel>();
        UILabel labelDesc = choosePopup.transform.FindChild("Label-Desc").GetComponent<UILabel>();
        UIButton buttonLeft = choosePopup.transform.FindChild("Button-Left").GetComponent<UIButton>();
        UIButton buttonRight = choosePopup.transform.FindChild("Button-Right").GetComponent<UIButton>();

        popupLeftBtnName = buttonLeft.transform.FindChild("Label").GetComponent<UILabel>();
        popupRightBtnName = buttonRight.transform.FindChild("Label").GetComponent<UILabel>();

        labelTitle.text = title;
        labelDesc.text = desc;
        popupLeftBtnName.text = leftBtn;
        popupRightBtnName.text = rightBtn;
        
    }
	#region closebutton
    /// <summary>
    /// Starts the close path shared by both popups; the event fires 0.3 seconds later.
    /// </summary>
    public void ClosePopupBtn()
    {
        if (!m_enableClick)
            return;
    
        m_enableClick = false;
        
        //QuitPopup
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BASIC);
        StartCoroutine(this.CloseButtonEffect());
    }

    /// <summary>
    /// Both pressed sprites are shown because either popup may be open. The listener runs before
    /// m_enableClick is reset, so clicks during it are dropped, while any popup it opens stays
    /// visible.
    /// </summary>
    IEnumerator CloseButtonEffect()
    {
        m_spChooseCloseButton_Pressed.gameObject.SetActive(true);
        m_spSingleCloseButton_Pressed.gameObject.SetActive(true);
        
        yield return new WaitForSeconds(0.3f);
        
        m_spChooseCloseButton_Pressed.gameObject.SetActive(false);
        m_spSingleCloseButton_Pressed.gameObject.SetActive(false);
        
        NGUITools.SetActive(singlePopup, false);
        NGUITools.SetActive(choosePopup, false);
        
        if (pushPopupCloseBtn != null)
        {
            pushPopupCloseBtn(mCurPopupType);
        }
        m_enableClick = true;
    }

    IEnumerator CloseBackButton()
    {
        // The flag is checked inside the coroutine, so a back press during another effect starts a
        // coroutine that ends at once.
        if (!m_enableClick)
            yield break;
    
        m_enableClick = false;
		
		//UI 바로 사라지는 것으로..
        yield return new WaitForSeconds(0.1f);
        
        NGUITools.SetActive(singlePopup, false);
        NGUITools.SetActive(choosePopup, false);
        
        if (pushPopupCloseBtn != null)
        {
            pushPopupCloseBtn(mCurPopupType);
        }
        m_enableClick = true;
    }
	#endregion
    /// <summary>
    /// The sound depends on the stored id: reward for the read-all, single and crate popups, pay
    /// for the ruby purchase popup, and basic otherwise.
    /// </summary>
    public void ClickSingleBtn()
    {
        if (!m_enableClick)
            return;
    
        m_enableClick = false;
        
	    if (mCurPopupType == ApplicationConfig.POPUP_READALL_MESSAGE || 
			mCurPopupType == ApplicationConfig.POPUP_SINGLE ||
			mCurPopupType == ApplicationConfig.POPUP_MISSIONRESULT_CRATE)
        {
            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.REWARD);
        }
		else if (mCurPopupType == ApplicationConfig.POPUP_CAP_BUY_RUBY)
        {
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.PAY);
        }
        else
        {
            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BASIC);
        }

        StartCoroutine(this.SingleBtnEffect());
    }

    /// <summary>
    /// Only the single popup is hidden; the 0.1 second wait is the whole press effect.
    /// </summary>
    IEnumerator SingleBtnEffect()
    {
        yield return new WaitForSeconds(0.1f);
        NGUITools.SetActive(singlePopup, false);
        if (pushSinglePopupBtn != null)
        {
            pushSinglePopupBtn(mCurPopupType);
        }
        m_enableClick = true;
    }
	#region chooseBtn
    public void ClickChooseLeftBtn()
    {
        if (!m_enableClick)
            return;
        m_enableClick = false;
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BASIC);
        StartCoroutine(this.ChooseLeftButtonEffect());
    }

    /// <summary>
    /// The left button shows the cancel pressed sprite and the right button the OK one, each for
    /// 0.3 seconds before the popup hides and its event fires.
    /// </summary>
    IEnumerator ChooseLeftButtonEffect()
    {
        m_spChooseCancleButton_Pressed.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_spChooseCancleButton_Pressed.gameObject.SetActive(false);
        NGUITools.SetActive(choosePopup, false);
        if (pushChoosePopupLeftBtn != null)
        {
            pushChoosePopupLeftBtn(mCurPopupType);
        }
        m_enableClick = true;
    }

    public void ClickChooseRightBtn()
    {
        if (!m_enableClick)
            return;
        m_enableClick = false;
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BASIC);
        StartCoroutine(this.ChooseRightButtonEffect());

    }

    IEnumerator ChooseRightButtonEffect()
    {
        m_spChooseOkButton_Pressed.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_spChooseOkButton_Pressed.gameObject.SetActive(false);
        NGUITools.SetActive(choosePopup, false);
        if (pushChoosePopupRightBtn != null)
        {
            pushChoosePopupRightBtn(mCurPopupType);
        }
        m_enableClick = true;
    }
    #endregion
}
