/*
 * Runs the friend-invite screen: it loads the friend atlas texture, wires itself to the friend
 * data, popup and back-key events, then fills the reward tiers and invite scroll list once the
 * friend list arrives. Each invite button records a channel in mSNSStatus and asks
 * CylarixHubPlugin for a store link or the contact list, and the replies come back through
 * GetStoreURL, OpenContent, ShowInviteSuccess or ShowErrorResult, which branch on that channel.
 * mIsEnableKey works as a shared input lock: most handlers return early while it is false, clear
 * it while a request is pending, and rely on a callback, popup button or app resume to set it
 * again.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using tellalix.protocol;

public class FriendUIManager : MonoBehaviour 
{
  /// <summary>
  /// Channel of the invite flow in progress; it stays SNS_NONE until an invite button sets it, and
  /// it is never reset back to SNS_NONE in this class.
  /// </summary>
  private enum SNSState
	{
		SNS_NONE          = -1,
		SNS_KAKAOTALK     = 0,
		SNS_FACEBOOK      = 1,
		SNS_LINE          = 2,
		SNS_EMAIL         = 3,
    SNS_SMS           = 4,
    SNS_IMESSAGE      = 5,
	}

  /// <summary>
  /// Static, so the value persists across instances of this screen; InitInstance fills it only
  /// while it is still null.
  /// </summary>
  private static PopupUIManager popupUIManager;
  private static FriendDataManager friendDataManager = null;
  private FriendScrollList friendScrollList = null;

  public UIAtlas atlasFriends;
  public UIPanel panelFriend;
  public UIPanel panelChannel;
  public UIPanel panelInvitePopup;
  public GameObject[] channelButtonObj;
  public UIPanel panelContent;
  public UIPanel panelFriendScrollView;
  public UILabel labelSuccessInviteCount;
  public UILabel labelRewardPerInvite;
  public GameObject[] objEmptyList;
  
  /// <summary>
  /// Input lock: true means buttons and the back key are accepted. It starts false so nothing
  /// responds until ShowInviteList runs after the first list load.
  /// </summary>
  private bool mIsEnableKey = false;
  private bool mIsProcessGift = false;

  public GameObject[] rewardTable;
  /// <summary>
  /// Reward tier objects created by InitRewardTable; CloseUI destroys them and then nulls the list.
  /// </summary>
  private List<GameObject> mRewardTableList;
  
  private Regex rx;

  public UIInput inputNickName;
  public UIInput inputComment;

  public UILabel labelSender;
  public UILabel labelSendComment;

  public UITable tableItemList;

  /// <summary>
  /// Recipient picked in SelectFriend from a contact item, later used as the SMS or iMessage
  /// target.
  /// </summary>
  private string mSelectAddress;

  public UISprite contentTitleIcon;
  public UIButton[] btnArrow; 

  public GameObject[] objContentList;
  /// <summary>
  /// Page index into the phone or iMessage contact pages; RefreshContentList clamps it to the valid
  /// range.
  /// </summary>
  private int contentIndex = 0;

  private SNSState mSNSStatus = SNSState.SNS_NONE;

  /// <summary>
  /// Link received in GetStoreURL and appended to invite messages; it stays empty until the first
  /// reply arrives.
  /// </summary>
  private string mStoreURL = string.Empty;

  /// <summary>
  /// Unity calls this with false when the app resumes. These four channels hand off to another app
  /// or share sheet, so returning to the game is what unlocks input again; SMS and Facebook instead
  /// unlock through their own callbacks or popups.
  /// </summary>
  public void OnApplicationPause(bool didPause)
  {
    if(didPause == false)
    {
      if (mSNSStatus == SNSState.SNS_KAKAOTALK || mSNSStatus == SNSState.SNS_IMESSAGE ||
        mSNSStatus == SNSState.SNS_LINE || mSNSStatus == SNSState.SNS_EMAIL)
      {
        mIsEnableKey = true;
      }
    }
  }

  private void Start() 
  {
    inputNickName.onValidate = NameValidate;
    inputComment.onValidate = NameValidate;
    
    // The pattern is anchored and uses *, so a one-character string matches only when that
    // character is in the allowed set of digits, letters, listed scripts and whitespace.
    rx = new Regex(@"^[0-9a-zA-Zᄀ-ᇸㄱ-ㆍ가-힣一-龥Ａ-Ｚａ-ｚｦ-ﾝぁ-ゔァ-ヴー々〆〤ÁÉÍÓÚ-áéíóu-ñÑàâçéèêëîïôûùüÿñæœ\s]*$");
    StartCoroutine(LoadAtlas());
	}

  /// <summary>
  /// NGUI input validator: returning the character keeps it, while returning '\0' drops it. For
  /// example, '!' is not in the set, so it is never typed into the nickname or comment fields.
  /// </summary>
  public char NameValidate(string text, int charIndex, char ch)
	{
    if (rx.IsMatch(ch.ToString()))
    {
      return ch;
    }
    return '\0';
  }

  /// <summary>
  /// Order matters: the atlas texture must be assigned before InitInstance subscribes to events and
  /// the invite list is requested, so the list that arrives is drawn with a loaded atlas.
  /// </summary>
  IEnumerator LoadAtlas() 
  {      
    yield return StartCoroutine(LoadAtlasTexture(atlasFriends, "FriendAtlas"));

    InitInstance();
    friendDataManager.RequestInviteList();

    yield return null;
	}

  private IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
  {
    yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName,(texture) => {
      atlas.spriteMaterial.mainTexture = texture;
    }));
  }

  /// <summary>
  /// The reward list is recreated on every call, but the static managers and the scroll list are
  /// looked up only when still null. The popup panel is found by the object name "Panel-Popup".
  /// </summary>
  private void InitInstance()
  {
    mRewardTableList = new List<GameObject>();

    if(friendDataManager == null)
    {
      friendDataManager = FriendDataManager.instance;
    }

    if(friendScrollList == null)
    {
      var grid = panelFriendScrollView.transform.Find("Grid").GetComponent<UIGrid>();
      friendScrollList = grid.GetComponent<FriendScrollList>();
    }

    UIPanel popupUI = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
    if (popupUIManager == null)
    {
      popupUIManager = popupUI.GetComponent<PopupUIManager>();
    }

    AddDelegate();
  }

  /// <summary>
  /// Every subscription here must have a matching removal in RemoveAllDelegate. Otherwise the
  /// long-lived managers would keep calling into this component after the screen is destroyed.
  /// </summary>
  private void AddDelegate()
  {
    BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
    friendDataManager.loadFriendListSuccess += LoadFriendInfo;
    friendDataManager.getStoreURLSuccess += GetStoreURL;
    friendDataManager.inviteSMSSuccess += ShowInviteSuccess;
    friendDataManager.loadContactListSuccess += OpenContent;
    friendDataManager.errorResult += ShowErrorResult;

    popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;
    popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
    popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;
    popupUIManager.pushPopupCloseBtn += PushPopupCloseBtn;
  }

  private void RemoveAllDelegate()
  {
    BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
    friendDataManager.loadFriendListSuccess -= LoadFriendInfo;
    friendDataManager.getStoreURLSuccess -= GetStoreURL;
    friendDataManager.inviteSMSSuccess -= ShowInviteSuccess;
    friendDataManager.loadContactListSuccess -= OpenContent;
    friendDataManager.errorResult -= ShowErrorResult;

    popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
    popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
    popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
    popupUIManager.pushPopupCloseBtn -= PushPopupCloseBtn;
  }

  /// <summary>
  /// All four popup button callbacks only reopen input, whatever the popupType. This is how an
  /// error or success popup releases the lock that the action raising it left closed.
  /// </summary>
  private void PushSinglePopupBtn(int popupType)
  {
    mIsEnableKey = true;
  }
  
  private void PushChoosePopupLeftBtn(int popupType)
  {
    mIsEnableKey = true;
  }
  
  private void PushChoosePopupRightBtn(int popupType)
  {
    mIsEnableKey = true;
  }
  
  private void PushPopupCloseBtn(int popupType)
  {
    mIsEnableKey = true;
  }

  /// <summary>
  /// The back key is ignored while an action is pending, so leaving the screen cannot cut into an
  /// open request.
  /// </summary>
  public void BackEvent()
  {
    if(mIsEnableKey == false)
    {
      return;
    }

    StartCoroutine(CloseUI());
  }

  /// <summary>
  /// Input is locked and the delegates are removed first, so no pending reply can reach this screen
  /// while the main UI is loading over it.
  /// </summary>
  IEnumerator CloseUI()
  {
    mIsEnableKey = false;

    RemoveAllDelegate();

    //Destroy enable reward item
    foreach(var rewardItem in mRewardTableList)
    {
      if(rewardItem != null)
      {
        NGUITools.Destroy(rewardItem);
      }
    }
    mRewardTableList.Clear();
    mRewardTableList = null;

    //Load main menu
    StartCoroutine(LoadMenuManager.instance.LoadUI("UIMain", "Main", this.gameObject, atlasFriends));
    
    yield return null;
  }

  /// <summary>
  /// Builds one row per invite-count tier in inviteGiftDictionary. Each item key is sorted into one
  /// of three prefab types, and its reward count, icon, and a reached or unreached state are filled
  /// in. Each row is placed under tableItemList, which is repositioned once at the end.
  /// </summary>
  private void InitRewardTable(int inviteCount)
  {
    labelRewardPerInvite.text = string.Format("{0:n0}", friendDataManager.rewardPerInviteFriend);

    int indexType = 0;
    int itemCount = 0;
    GameObject prefab = null;
    int index = 1;

    foreach(var dictElem in friendDataManager.inviteGiftDictionary)
    {
      var info = dictElem.Value;

      foreach(var elem in info.GetItemTable())
      {
        // Keys 315 and 314 use prefab 0 with a count and icon, the five listed keys use prefab 1
        // with an "X" count, and every other key is treated as a car card using prefab 2.
        if(elem.Key == 315 || elem.Key == 314)
        {
          indexType = 0;
          itemCount = elem.Value;
        }
        else if(elem.Key == 4998 || elem.Key == 3998 || elem.Key == 2998 || elem.Key == 1998 || elem.Key == 5998)
        {
          indexType = 1;
          itemCount = elem.Value;
        }
        else
        {
          indexType = 2;
          itemCount = elem.Value;
        }
        
        prefab = Instantiate(rewardTable[indexType], new Vector3(0,0,0), Quaternion.identity) as GameObject;
        prefab.name = string.Format("RewardItem{0}", index);
        prefab.transform.parent = tableItemList.transform;
        prefab.transform.localScale = new Vector3(1,1,1);
        
        UILabel inviteCountText = prefab.transform.Find("CountBG/Label-UserCount").GetComponent<UILabel>();
        UISprite checkIcon = prefab.transform.Find("CountBG/CheckIcon").GetComponent<UISprite>();
        
        // The dictionary key is the invite count needed for the tier. With inviteCount 5, a tier
        // keyed 3 is grey and shows the check, while a tier keyed 10 stays yellow without it.
        inviteCountText.text = string.Format("{0:n0}", dictElem.Key);
        if(dictElem.Key <= inviteCount)
        {
          inviteCountText.color = new Color(0.49f, 0.49f, 0.49f);
          checkIcon.gameObject.SetActive(true);
        }
        else
        {
          inviteCountText.color = new Color(1f, 0.81f, 0.29f);
          checkIcon.gameObject.SetActive(false);
        }
        
        if(indexType != 2)
        {
          UILabel rewardCountText = prefab.transform.Find("RewardBG/Label-Count").GetComponent<UILabel>();
          UISprite rewardIcon = prefab.transform.Find("RewardBG/Icon").GetComponent<UISprite>();

          if(indexType == 0)
          {
            if(elem.Key == 315)
            {
              rewardIcon.spriteName = "comm_class_coin";
            }
            else
            {
              rewardIcon.spriteName = "comm_class_cup";
            }
            rewardCountText.text = string.Format("{0:n0}", itemCount);
          }
          else
          {
            switch(elem.Key)
            {
              case 4998 :
              rewardIcon.spriteName = "comm_class_c0";
              break;
              
              case 3998 :
              rewardIcon.spriteName = "comm_class_c1";
              break;
              
              case 2998 :
              rewardIcon.spriteName = "comm_class_c2";
              break;
              
              case 1998 :
              rewardIcon.spriteName = "comm_class_c3";
              break;
            }
            rewardCountText.text = string.Format("X{0:n0}", itemCount);
          }
        }
        else
        {
          UITexture carTexture = prefab.transform.Find("RewardBG/CarIcon").GetComponent<UITexture>();
          UISprite bgIcon = prefab.transform.Find("RewardBG/Icon").GetComponent<UISprite>();
          UISprite uniqueIcon = prefab.transform.Find("RewardBG/Unique").GetComponent<UISprite>();

          uniqueIcon.gameObject.SetActive(GarageDataManager.IsUniqueCard(elem.Key));
          // The car grade minus one picks the background sprite, so grade 3 gives "popup_c2".
          bgIcon.spriteName = string.Format("popup_c{0}", GarageDataManager.GetCarGrade(elem.Key) - 1);

          var fileName = string.Format("parts_car_{0}", elem.Key);
          // The car icon loads asynchronously; LoadPartsIcon checks the texture still exists
          // before writing to it.
          StartCoroutine(LoadPartsIcon(carTexture, fileName));
        }
      }
      mRewardTableList.Add(prefab);
      index ++;
    }

    tableItemList.Reposition();
  }

  /// <summary>
  /// Called when the friend list loads: shows the success count, builds the reward table, toggles
  /// the two empty-list objects when inviteCount is 0 or less, then fills the scroll list.
  /// </summary>
  public void LoadFriendInfo(int inviteCount, int enableGiftCount)
  {
    labelSuccessInviteCount.text = string.Format("{0}", inviteCount);
    
    InitRewardTable(inviteCount);

    if(inviteCount > 0)
    {
      objEmptyList[0].SetActive(false);
      objEmptyList[1].SetActive(false);
    }
    else
    {
      objEmptyList[0].SetActive(true);
      objEmptyList[1].SetActive(true);
    }
    
    // The subscription is added right before the fill starts, and ShowInviteList removes it again,
    // so repeated loads do not stack handlers.
    friendScrollList.scrollListComplete += ShowInviteList;
    friendScrollList.ShowInviteScrollList();
  }

  /// <summary>
  /// Runs when the scroll list finishes. It shows the panel, lifts the disabled screen, drops the
  /// previous menu, and always reopens input.
  /// </summary>
  public void ShowInviteList()
  {
    friendScrollList.scrollListComplete -= ShowInviteList;
    panelFriend.gameObject.SetActive(true);

    RequestErrorHandler.instance.SetDisableScreen(false);
    LoadMenuManager.instance.DestroyBeforeMenu(atlasFriends.name);


    if(mIsProcessGift == true)
    {
      mIsProcessGift = false;
      mIsEnableKey = true;
    }
    else
    {
      mIsEnableKey = true;
    }
  }

  /// <summary>
  /// For SMS, the store link is requested per recipient here, and GetStoreURL then texts
  /// mSelectAddress. Other channels open the compose popup.
  /// </summary>
  public void SelectFriend(string address, string nickName)
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;

    mSelectAddress = address;
    
    if(mSNSStatus == SNSState.SNS_SMS)
    {
      CylarixHubPlugin.StoreLinkUrlForSMS(mSelectAddress);
    }
    else
    {
      OpenInvitePopup();
    }
  }
  /// <summary>
  /// Only SMS and iMessage change the icon; other channels keep whatever sprite it already has. The
  /// labels are reset to their localized defaults each time.
  /// </summary>
  public void OpenInvitePopup()
  {
    UISprite icon = panelInvitePopup.gameObject.transform.Find("Popup-Single/Icon").GetComponent<UISprite>();
    switch(mSNSStatus)
    {
      case SNSState.SNS_SMS:
        icon.spriteName = "sms";
      break;

      case SNSState.SNS_IMESSAGE:
        icon.spriteName = "iMessage";
      break;
    }

    labelSender.text = Localization.Localize("LABEL_SENDER_INPUT_NAME");
    labelSendComment.text = Localization.Localize("LABEL_SENDER_COMMENT");
    panelInvitePopup.gameObject.SetActive(true);

    mIsEnableKey = true;
  }
  /// <summary>
  /// Sends the labels' text in upper case with the store link on a new line. Only iMessage sends
  /// anything here, and input stays locked until the app resumes.
  /// </summary>
  public void SendInviteComment()
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;

    var senderName = labelSender.text.ToUpper();
    var sendComment = labelSendComment.text.ToUpper() + "\n" + mStoreURL;
    
    if(mSNSStatus == SNSState.SNS_IMESSAGE)
    {
      CylarixHubPlugin.InviteByIMessage(mSelectAddress, sendComment);
    }
  }
  public void CloseInvitePopup()
  {
    if(!mIsEnableKey) return;
    panelInvitePopup.gameObject.SetActive(false);
  }
  
  public void OpenChannel()
  {
    if(!mIsEnableKey) return;
    SetChannel();
  }
  
  /// <summary>
  /// Maps each channel code 891–895 to button slots 0–4 and skips other codes. With no channels it
  /// reopens input and returns without showing the panel.
  /// </summary>
  private void SetChannel()
  {
    List<GameObject> channelObj = new List<GameObject>();

    if(friendDataManager.inviteChannelList == null || friendDataManager.inviteChannelList.Count <= 0)
    {
      mIsEnableKey = true;
      return;
    }

    foreach(short channelCode in friendDataManager.inviteChannelList)
    {
      if(channelCode == 891)
      {
        channelObj.Add(channelButtonObj[0]);
      }
      else if(channelCode == 892)
      {
        channelObj.Add(channelButtonObj[1]);
      }
      else if(channelCode == 893)
      {
        channelObj.Add(channelButtonObj[2]);
      }
      else if(channelCode == 894)
      {
        channelObj.Add(channelButtonObj[3]);
      }
      else if(channelCode == 895)
      {
        channelObj.Add(channelButtonObj[4]);
      }
    }

    // Buttons are spaced 160 apart from a start that depends on the count. For 3 buttons, posX is
    // -160, so they sit at -160, 0 and 160. A single button uses the default 0.
    float posX = 0f;
    switch(channelObj.Count)
    {
      case 2:
        posX = -80f;
      break;
      
      case 3:
        posX = -160f;
      break;
      
      case 4:
        posX = -240f;
      break;

      case 5:
        posX = -250f;
      break;
    }

    var index = 0;
    foreach(var each in channelObj)
    {
      each.transform.localPosition = new Vector3(posX+(160f*index), 30f, 0f);
      each.SetActive(true);
      index ++;
    }
    panelChannel.gameObject.SetActive(true);
  }
  
  public void CloseChannel()
  {
    if(!mIsEnableKey) return;
    for(int i = 0 ; i < channelButtonObj.Length ; i ++)
    {
      channelButtonObj[i].SetActive(false);
    }
    panelChannel.gameObject.SetActive(false);
  }

  /// <summary>
  /// Resets to the first page whenever a contact list is delivered.
  /// </summary>
  public void OpenContent()
  {
    switch(mSNSStatus)
    {
      case SNSState.SNS_SMS:
        contentTitleIcon.spriteName = "sms";
      break;
      
      case SNSState.SNS_IMESSAGE:
        contentTitleIcon.spriteName = "iMessage";
      break;
    }
    contentIndex = 0;
    RefreshContentList();
  }

  public void PrevContent()
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;
    
    contentIndex --;
    RefreshContentList();
  }

  public void NextContent()
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;
    
    contentIndex ++;
    RefreshContentList();
  }

  /// <summary>
  /// Clamps contentIndex, toggles the previous and next arrows, and fills the item slots from the
  /// current page of the active channel. Each page is a dictionary from address to display name.
  /// With 3 pages and index 2, the index is clamped to 2 and the next arrow is disabled. An empty
  /// list or another channel hides every slot. Input is reopened at the end in all cases.
  /// </summary>
  private void RefreshContentList()
  {
    if(contentIndex <= 0)
    {
      contentIndex = 0;
      btnArrow[0].enabled = false;
    }
    else
    {
      btnArrow[0].enabled = true;
    }

    if(mSNSStatus == SNSState.SNS_SMS && friendDataManager.phoneNumberList.Count > 0)
    {
      if(contentIndex >= friendDataManager.phoneNumberList.Count-1)
      {
        contentIndex = friendDataManager.phoneNumberList.Count-1;
        btnArrow[1].enabled = false;
      }
      else
      {
        btnArrow[1].enabled = true;
      }
      
      var contentList = friendDataManager.phoneNumberList[contentIndex];
      // Slots past the page's entry count are hidden, so a short last page shows only its own
      // entries.
      for(int i = 0 ; i < objContentList.Length ; i ++)
      {
        if(i <= contentList.Count-1)
        {
          objContentList[i].SetActive(true);
        }
        else
        {
          objContentList[i].SetActive(false);
        }
      }
      
      var index = 0;
      foreach(var dict in contentList)
      {
        UILabel nameText = objContentList[index].transform.Find("Label-Name").GetComponent<UILabel>();

        // The trigger keeps the address and name so that tapping the slot can call SelectFriend.
        var trigger = objContentList[index].GetComponent<FriendItemTrigger>();
        trigger.nickName = dict.Value;
        trigger.address = dict.Key;
        
        nameText.text = dict.Value;
        
        index ++;
      }
    }
    else if(mSNSStatus == SNSState.SNS_IMESSAGE && friendDataManager.iMessageList.Count > 0)
    {
      if(contentIndex >= friendDataManager.iMessageList.Count-1)
      {
        contentIndex = friendDataManager.iMessageList.Count-1;
        btnArrow[1].enabled = false;
      }
      else
      {
        btnArrow[1].enabled = true;
      }

      var contentList = friendDataManager.iMessageList[contentIndex];
      for(int i = 0 ; i < objContentList.Length ; i ++)
      {
        if(i <= contentList.Count-1)
        {
          objContentList[i].SetActive(true);
        }
        else
        {
          objContentList[i].SetActive(false);
        }
      }
      
      var index = 0;
      foreach(var dict in contentList)
      {
        UILabel nameText = objContentList[index].transform.Find("Label-Name").GetComponent<UILabel>();
        
        var trigger = objContentList[index].GetComponent<FriendItemTrigger>();
        trigger.nickName = dict.Value;
        trigger.address = dict.Key;
        
        nameText.text = dict.Value;
        
        index ++;
      }
    }
    else
    {
      btnArrow[0].enabled = false;
      btnArrow[1].enabled = false;
      for(int i = 0 ; i < objContentList.Length ; i ++)
      {
        objContentList[i].SetActive(false);
      }
    }

    panelContent.gameObject.SetActive(true);
    mIsEnableKey = true;
  }

  public void CloseContent()
  {
    if(!mIsEnableKey) return;
    panelContent.gameObject.SetActive(false);
  }

  /// <summary>
  /// SMS asks for the contact list straight away instead of a store link; the link is fetched per
  /// recipient in SelectFriend.
  /// </summary>
  public void SMSInvite()
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;

    mSNSStatus = SNSState.SNS_SMS;
    CylarixHubPlugin.GetInvitationList();
  }

  /// <summary>
  /// When the app check fails, the error popup's button is what reopens input.
  /// </summary>
  public void KakaoInvite()
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;
    
    if(CylarixHubPlugin.IsAvailableKakao() == true)
    {
      mSNSStatus = SNSState.SNS_KAKAOTALK;
      CylarixHubPlugin.StoreLinkUrlForSNS("kakao");
    }
    else
    {
      ShowErrorResult(0, Localization.Localize("LABEL_ERROR_LAUNCHED"));
    }
  }

  /// <summary>
  /// Store-link reply that sends the invite on the channel recorded in mSNSStatus. The Kakao text
  /// leaves out the URL because the link object carries its own button. Email rebuilds the same
  /// text and passes a null recipient. iMessage fetches contacts first and sends later from
  /// SendInviteComment.
  /// </summary>
  public void GetStoreURL(string url, string recommendCode)
  {
    mStoreURL = url;
    string inviteComment = string.Empty;
    if(mSNSStatus == SNSState.SNS_KAKAOTALK)
    {
      inviteComment = Localization.Localize("LABEL_SENDER_COMMENT");
    }
    else
    {
      inviteComment = Localization.Localize("LABEL_SENDER_COMMENT") + "\n" + mStoreURL;
    }

    if(mSNSStatus == SNSState.SNS_SMS)
    {
      CylarixHubPlugin.SendSms(mSelectAddress, inviteComment);
    }
    else if(mSNSStatus == SNSState.SNS_KAKAOTALK)
    {
      KakaoLinkObject kakaoItem = new KakaoLinkObject();

      kakaoItem.ButtonText = Localization.Localize("BTN_WRT_START");
      kakaoItem.LabelText = inviteComment;
      kakaoItem.ImageUrl = "https://images.example/invite/banner-logo.png";
      kakaoItem.ImageWidth = 138;
      kakaoItem.ImageHeight = 81;

      CylarixHubPlugin.SendKakaoLink(kakaoItem);
    }
    else if(mSNSStatus == SNSState.SNS_LINE)
    {
      CylarixHubPlugin.InviteByLine(inviteComment);
    }
    else if(mSNSStatus == SNSState.SNS_FACEBOOK)
    {
      CylarixFBHelper.Instance.InviteFriends( inviteComment, InviteFBCallBack );
    }
    else if(mSNSStatus == SNSState.SNS_EMAIL)
    {
      var inviteComment_TRANS = Localization.Localize("LABEL_SENDER_COMMENT") + "\n" + mStoreURL;
      CylarixHubPlugin.SendEmail(null, Localization.Localize("LABEL_INVITE_TITLE"), inviteComment_TRANS);
    }
    else if(mSNSStatus == SNSState.SNS_IMESSAGE)
    {
      CylarixHubPlugin.GetInvitationList();
    }
  }

  public void LineInvite()
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;
    
    if(CylarixHubPlugin.IsAvailableLine() == true)
    {
      mSNSStatus = SNSState.SNS_LINE;
      CylarixHubPlugin.StoreLinkUrlForSNS("line");
    }
    else
    {
      ShowErrorResult(0, Localization.Localize("LABEL_ERROR_LAUNCHED"));
    }
  }

  public void FacebookInvite()
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;

    mSNSStatus = SNSState.SNS_FACEBOOK;
    CylarixHubPlugin.StoreLinkUrlForSNS("facebook");
  }

  /// <summary>
  /// Parses the Facebook reply with MiniJSON; both the error and success branches simply reopen
  /// input.
  /// </summary>
  public void InviteFBCallBack(string msg)
  {
    var result = Json.Deserialize(msg) as Dictionary<string, object>;
    
    if(result.ContainsKey("error_message") == true)
    {
      var error = result["error_message"] as string;
      mIsEnableKey = true;
    }
    else
    {
      mIsEnableKey = true;
    }
  }

  public void iMessageInvite()
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;

    mSNSStatus = SNSState.SNS_IMESSAGE;
    CylarixHubPlugin.StoreLinkUrlForSNS("imessage");
  }

  public void EmailInvite()
  {
    if(!mIsEnableKey) return;
    mIsEnableKey = false;

    mSNSStatus = SNSState.SNS_EMAIL;
    CylarixHubPlugin.StoreLinkUrlForSNS("email");
  }

  /// <summary>
  /// The null check guards against the reward row being destroyed before the asset bundle finishes
  /// loading. Each loaded icon gets a new material using the "Unlit/Transparent Colored" shader.
  /// </summary>
  private IEnumerator LoadPartsIcon(UITexture carTexture, string fileName)
  {
    yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", fileName, (texture) => {
      if(carTexture != null)
      {
        carTexture.material = new Material (Shader.Find("Unlit/Transparent Colored"));
        carTexture.mainTexture = texture;
        NGUITools.SetActive(carTexture.gameObject, true);
      }
    }
    ));
  }

  /// <summary>
  /// Closes the compose popup if it is open and shows a success popup with type 63. Its button
  /// callbacks reopen input.
  /// </summary>
  public void ShowInviteSuccess()
  {
    if(panelInvitePopup.gameObject.activeSelf == true)
    {
      panelInvitePopup.gameObject.SetActive(false);
    }
    popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TITLE_INVITE_SUCCESS"), Localization.Localize("INVITE_SUCCESS_POPUP_DESC"), Localization.Localize("OK"), 63);
  }

  /// <summary>
  /// A given desc always wins. Otherwise SMS codes 900 and 5101 have their own messages, Facebook
  /// -1000 means timeout, and any other code is shown through the ERROR_CODE format. For example,
  /// code 42 is formatted into that localized string.
  /// </summary>
  public void ShowErrorResult(int resultCode, string desc = null)
  {
    string title = string.Empty;
    string message = string.Empty;
    
    title = Localization.Localize("ERROR_POPUP_TITLE");

    if(desc != null )
    {
      message = desc;
    }
    else if(mSNSStatus == SNSState.SNS_SMS)
    {
      // SMS result 202 shows no popup and only reopens input.
      if(resultCode == 202)
      {
        mIsEnableKey = true;
        return;
      }
      else if(resultCode == 900)
      {
        message = Localization.Localize("LABEL_ERROR_NOT_SUPPORT_SMS");
      }
      else if(resultCode == 5101)
      {
        message = Localization.Localize("LABEL_EXIST_PLAY_USER");
      }
      else
      {
        message = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
      }
    }
    else if(mSNSStatus == SNSState.SNS_FACEBOOK && resultCode == -1000)
    {
      message = Localization.Localize("ERROR_FACEBOOK_TIMEOUT");
    }
    else
    {
      message = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
    }

    popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), 1);
  }
}
