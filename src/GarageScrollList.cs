/*
 * Builds and updates NGUI scroll lists of card and car slots for the garage popups. Each Show
 * method empties the previous list, sizes the view from the Panel-Popup scale, adds copies of the
 * Item prefab in groups of eight slots, and fills each CardItemN or CarItemN slot from a list of
 * numbers and GarageDataManager lookups. Later calls find a slot again by scanning mScrollList and
 * comparing the number stored on its SelectPartsItemTrigger or CardListItemTrigger. Icons load
 * asynchronously through LoadCarIcon, which counts finished loads in curScrollItemIndex. The Show
 * methods compare that count with scrollItemCount to decide whether to raise scrollListComplete.
 * SpendGasBar starts RunGasolineTimer, which lowers a gas slider step by step and raises
 * spendGasSuccess at the target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using tellalix.protocol;

public class GarageScrollList : MonoBehaviour
{
    /// <summary>
    /// Number of slots in one Item group. Every loop over a group runs this many times and looks up
    /// children named CardItem0..CardItem7 or CarItem0..CarItem7, so the prefab needs that many
    /// children with those names.
    /// </summary>
    public const int GarageScrollGroupNum = 8;
    /// <summary>
    /// Prefab copied once per group. Each Show method parents the copies under this transform, and
    /// the UIGrid on this object lays them out.
    /// </summary>
    public GameObject Item;

    /// <summary>
    /// Groups created by the most recent Show call, in display order. The lookup methods scan it
    /// front to back, and those that stop do so at the first matching slot. InitInstance creates
    /// it, so a Show method has to run before any lookup method.
    /// </summary>
    private List<GameObject> mScrollList;
    /// <summary>
    /// Static, so all instances share it. InitInstance fills it from GarageDataManager.instance
    /// when it is null, and OnDestroy sets it back to null.
    /// </summary>
    private static GarageDataManager garageDataManager = null;

    /// <summary>
    /// Raised by RunGasolineTimer once the animated gas slider has reached the target value.
    /// </summary>
    public delegate void SpendGasSuccess();
    public event SpendGasSuccess spendGasSuccess;
    /// <summary>
    /// Raised at the end of the card, car, race car and rent car builders, but only when they
    /// expect no icons or when every expected icon has already loaded by then. LoadCarIcon counts
    /// loads only while a handler is attached.
    /// </summary>
    public delegate void ScrollListComplete();
    public event ScrollListComplete scrollListComplete;

    /// <summary>
    /// Local scale of the object named Panel-Popup. Every Show method reads it again before sizing
    /// the clip region and this transform.
    /// </summary>
    private float ratioScaleX;
    private float ratioScaleY;
    /// <summary>
    /// Number of icon loads the current list expects. It is the list size for car lists, the
    /// regular cards for the card list, and -1 for the dummy card list.
    /// </summary>
    private int scrollItemCount;
    /// <summary>
    /// Icons loaded since the last InitInstance. LoadCarIcon increments it, and the builders
    /// compare it with scrollItemCount.
    /// </summary>
    private int curScrollItemIndex;

    /// <summary>
    /// Gas-Bar slider of the slot found by SpendGasBar. RunGasolineTimer animates it.
    /// </summary>
    private UISlider changeSlider;
    /// <summary>
    /// Animation state. mBeforeCurGas is the value currently shown and counts down to mTargetGas,
    /// and each step is shown as a fraction of mMaxGas.
    /// </summary>
    int mMaxGas;
    int mBeforeCurGas;
    int mTargetGas;

    /// <summary>
    /// Resets the loaded-icon counter and makes sure the shared data manager and the group list
    /// exist. It does not empty an existing list; each Show method follows it with RemoveScrollList
    /// for that.
    /// </summary>
    public void InitInstance()
    {
        curScrollItemIndex = 0;
        if( garageDataManager == null ) {
            garageDataManager = GarageDataManager.instance;	
        }
        if(mScrollList == null) {
            mScrollList = new List<GameObject>();
        }
    }

    /// <summary>
    /// Drops this component's references. Because garageDataManager is static, this also clears it
    /// for other instances, and their next InitInstance fetches GarageDataManager.instance again.
    /// </summary>
    void OnDestroy()
    {
        Item = null;
        mScrollList = null;

        garageDataManager = null;
    }

    /// <summary>
    /// Builds a card list in which only the first slot is filled, as a plain card for list[0] with
    /// count 1. Every other slot becomes an empty slot with its buy button, even where list has
    /// more entries. The number of groups still follows list.Count, so 10 entries give two groups
    /// holding one filled slot. It reads list[0] directly, so it expects at least one entry. It
    /// does not raise scrollListComplete.
    /// </summary>
    public void ShowDummyCardScrollList(List<short> list)
    {
        InitInstance();

        RemoveScrollList();

        // curScrollItemIndex starts at 0 and only increases, so it cannot equal -1.
        scrollItemCount = -1;

        // The popup's scale sets the size of everything below. For example, a scale of 0.5 gives a
        // 590 by 200 clip region and puts this grid at local y 99.
        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float fRootPos = 0.0f * ratioScaleX;
        // Puts the parent scroll panel at a fixed local position. fRootPos works out to 0.
        base.transform.parent.localPosition = new Vector3(fRootPos, 70.0f, 0.0f);

        UIPanel parentPanel = base.transform.parent.GetComponent<UIPanel>();
        // Clip size scales with the popup, so the visible window matches the scaled grid set on
        // the next lines.
        parentPanel.baseClipRegion = new Vector4(0.0f, 0.0f, 1180.0f * ratioScaleX, 400.0f * ratioScaleY);
        
        base.transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0.0f);
        base.transform.localPosition = new Vector3(0.0f * ratioScaleX, 198.0f * ratioScaleY, 0.0f);

        // Ceiling division with a floor of one group. 17 entries give 2 full groups plus 1 for the
        // remainder of 1, so 3 groups. 0 entries still give 1 group of empty slots.
        int totalGroupNum = list.Count / GarageScrollGroupNum;
        int totalGroupModulus = list.Count % GarageScrollGroupNum;
        if(totalGroupModulus != 0) {
            totalGroupNum++;
        }
        if(totalGroupNum == 0) {
            totalGroupNum = 1;
        }

        int dataIndex = 0;
        for(int i=0; i<totalGroupNum; i++) {
            // Each group is a fresh copy of the prefab, configured through Find by child name.
            // Renaming a prefab child makes the matching Find below return null.
            GameObject scrollItemGroup = (GameObject)Instantiate(Item, new Vector3(0,0,0), Quaternion.identity);
            scrollItemGroup.transform.parent = base.transform;
            scrollItemGroup.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CardItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;

                GameObject objCardInfo = scrollItem.transform.Find("UI-CardInfo").gameObject;
                // Only BG0 and BG1 are looked up and hidden here. The filled slot switches BG0
                // back on.
                UISprite[] spBGs = new UISprite[3];
                for(int j=0; j<2; j++) {
                    string bgName = string.Format("BG{0}", j);
                    spBGs[j] = scrollItem.transform.Find(bgName).GetComponent<UISprite>();
                    NGUITools.SetActive(spBGs[j].gameObject, false);
                }

                // Selection toggles start off. The Attach methods switch one on later.
                UIToggle toggle = scrollItem.transform.Find("Toggle-Select").GetComponent<UIToggle>();
                toggle.value = false;
                UIButton btnBuy = scrollItem.transform.Find("Btn-Buy").GetComponent<UIButton>();

                NGUITools.SetActive(objCardInfo.gameObject, false);

                SelectPartsItemTrigger spiTrigger = scrollItem.GetComponent<SelectPartsItemTrigger>();

                UILabel labelCount = scrollItem.transform.Find("Label-Count").GetComponent<UILabel>();

                // dataIndex only goes from 0 to 1, so the first slot of the first group is the
                // only filled slot.
                if(dataIndex == 0) {

                    spiTrigger.selectedPartNo = list[dataIndex];

                    {
                        NGUITools.SetActive(btnBuy.gameObject, false);

                        NGUITools.SetActive(spBGs[0].gameObject, true);
                        NGUITools.SetActive(objCardInfo.gameObject, true);
                        {
                            UISprite spCardType = objCardInfo.transform.Find("CardType").GetComponent<UISprite>();
                            spCardType.spriteName = "card_normal";

                            UISprite spEnableBuild = objCardInfo.transform.Find("EnableBuild").GetComponent<UISprite>();
                            UISprite spEnableOverLimit = objCardInfo.transform.Find("EnableOverLimit").GetComponent<UISprite>();
                            UISprite spNewIcon = objCardInfo.transform.Find("NewIcon").GetComponent<UISprite>();

                            NGUITools.SetActive(spEnableBuild.gameObject, false);
                            NGUITools.SetActive(spEnableOverLimit.gameObject, false);
                            NGUITools.SetActive(spNewIcon.gameObject, false);

                            UITexture carTexture = objCardInfo.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
                            NGUITools.SetActive(carTexture.gameObject, false);
                            // Card numbers are grouped by tens, and the car is the number in that
                            // ten ending in 1. For example, card 2345 maps to car 2341.
                            int carNo = list[dataIndex]/10*10 + 1;
                            int carGrade = GarageDataManager.GetCarGrade((short)carNo);
                            UISprite spGradeBar = objCardInfo.transform.Find("Grade").GetComponent<UISprite>();
                            // Grade sprites are numbered from zero, so grade 3 picks popup_c2.
                            spGradeBar.spriteName = string.Format("popup_c{0}",(carGrade-1));

                            string fileName = string.Format("{0}", carNo);
                            StartCoroutine(LoadCarIcon(carTexture, fileName));

                            if(carGrade == 1) {
                                NGUITools.SetActive(spEnableOverLimit.gameObject, false);
                            }
                        }

                        // The placeholder card always shows a count of 1.
                        labelCount.text = string.Format("{0:n0}","1");

                        dataIndex++;
                    }
                }
                else {
                    // Empty slot: the card info is hidden and the buy button shown. Part number
                    // 1000 is stored, so a lookup for a real card number does not land on it.
                    NGUITools.SetActive(objCardInfo, false);
                    NGUITools.SetActive(btnBuy.gameObject, true);

                    spiTrigger.selectedPartNo = 1000;
                }
            }

            mScrollList.Add(scrollItemGroup);
        }

        GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Sets the count label to 0 on the first slot whose stored part number is 1111, then returns.
    /// Nothing changes when no slot holds 1111.
    /// </summary>
    public void ChangeDummuCount()
    {
        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CardItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                SelectPartsItemTrigger spiTrigger = scrollItem.GetComponent<SelectPartsItemTrigger>();

                if(spiTrigger.selectedPartNo == 1111) {
                    UILabel labelCount = scrollItem.transform.Find("Label-Count").GetComponent<UILabel>();
                    labelCount.text = string.Format("{0}",0);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Builds the card list from list, one slot per entry in order; slots past the end become empty
    /// buy slots. A filled slot takes one of three looks. Numbers 1998, 2998, 3998, 4998 and 5998
    /// show BG1 with a fixed amount. Numbers 1999 to 6999 ending in 999 show BG2 with one grade
    /// marker. Every other number shows BG0 with card art, grade, and a buildable or over-limit
    /// marker taken from the player's garage. Every filled slot's count is the held amount minus
    /// spendParts for that card.
    /// </summary>
    public void ShowCardScrollList(List<short> list, Dictionary<int, int> spendParts)
    {
        InitInstance();

        RemoveScrollList();

        curScrollItemIndex = 0;
        scrollItemCount = 0;

        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float fRootPos = 0.0f * ratioScaleX;
        base.transform.parent.localPosition = new Vector3(fRootPos, 70.0f, 0.0f);

        UIPanel parentPanel = base.transform.parent.GetComponent<UIPanel>();
        parentPanel.baseClipRegion = new Vector4(0.0f, 0.0f, 1180.0f * ratioScaleX, 400.0f * ratioScaleY);
        
        base.transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0.0f);
        base.transform.localPosition = new Vector3(0.0f * ratioScaleX, 198.0f * ratioScaleY, 0.0f);

        int totalGroupNum = list.Count / GarageScrollGroupNum;
        int totalGroupModulus = list.Count % GarageScrollGroupNum;
        if(totalGroupModulus != 0) {
            totalGroupNum++;
        }
        if(totalGroupNum == 0) {
            totalGroupNum = 1;
        }

        // Only regular cards start an icon load below, so the special numbers are left out of the
        // expected count. For example, [2341, 1998, 3999] expects one load.
        foreach(short cardNo in list) {
            if(cardNo != 4998 &&
                cardNo != 3998 &&
                cardNo != 2998 &&
                cardNo != 1998 &&
                cardNo != 5998 &&

                cardNo != 1999 &&
                cardNo != 2999 &&
                cardNo != 3999 &&
                cardNo != 4999 &&
                cardNo != 5999 &&
                cardNo != 6999 
                ) {

                scrollItemCount++;
            }
        }

        int dataIndex = 0;
        for(int i=0; i<totalGroupNum; i++) {
            GameObject scrollItemGroup = (GameObject)Instantiate(Item, new Vector3(0,0,0), Quaternion.identity);
            scrollItemGroup.transform.parent = base.transform;
            scrollItemGroup.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CardItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;

                GameObject objCardInfo = scrollItem.transform.Find("UI-CardInfo").gameObject;
                UISprite[] spBGs = new UISprite[3];
                // All three background variants are hidden first, and exactly one is switched on
                // again for each filled slot.
                for(int j=0; j<3; j++) {
                    string bgName = string.Format("BG{0}", j);
                    spBGs[j] = scrollItem.transform.Find(bgName).GetComponent<UISprite>();
                    NGUITools.SetActive(spBGs[j].gameObject, false);
                }

                UIToggle toggle = scrollItem.transform.Find("Toggle-Select").GetComponent<UIToggle>();
                toggle.value = false;
                UIButton btnBuy = scrollItem.transform.Find("Btn-Buy").GetComponent<UIButton>();

                NGUITools.SetActive(objCardInfo.gameObject, false);

                SelectPartsItemTrigger spiTrigger = scrollItem.GetComponent<SelectPartsItemTrigger>();

                UILabel labelCount = scrollItem.transform.Find("Label-Count").GetComponent<UILabel>();
                // Cleared so that empty slots show no count.
                labelCount.text = string.Empty;

                // One entry per slot in list order, so groups fill from the front and only the
                // last group can hold empty slots.
                if(dataIndex <= list.Count-1) {

                    spiTrigger.selectedPartNo = list[dataIndex];

                    NGUITools.SetActive(btnBuy.gameObject, false);

                    // Each special number shows a fixed amount: 1998 shows 500, 2998 shows 1000,
                    // 3998 shows 5000, 4998 shows 10000 and 5998 shows 100. The n0 format adds
                    // group separators, so 10000 reads as 10,000 under an English culture.
                    if(list[dataIndex] == 4998 ||
                        list[dataIndex] == 3998||
                        list[dataIndex] == 2998||
                        list[dataIndex] == 1998||
                        list[dataIndex] == 5998
                        ) {
                        NGUITools.SetActive(spBGs[1].gameObject, true);
                        UILabel labelGas = spBGs[1].gameObject.transform.Find("Label").GetComponent<UILabel>();
                        if(list[dataIndex] == 5998) {
                            labelGas.text = string.Format("{0:n0}",100);
                        }
                        else if(list[dataIndex] == 2998) {
                            labelGas.text = string.Format("{0:n0}",1000);
                        }
                        else if(list[dataIndex] == 3998) {
                            labelGas.text = string.Format("{0:n0}",5000);
                        }
                        else if(list[dataIndex] == 1998) {
                            labelGas.text = string.Format("{0:n0}",500);
                        }
                        else if(list[dataIndex] == 4998) {
                            labelGas.text = string.Format("{0:n0}",10000);
                        }
                    }
                    else if(
                        list[dataIndex] == 1999 ||
                        list[dataIndex] == 2999 ||
                        list[dataIndex] == 3999 ||
                        list[dataIndex] == 4999 ||
                        list[dataIndex] == 5999 ||
                        list[dataIndex] == 6999
                        ) {
                        NGUITools.SetActive(spBGs[2].gameObject, true);
                        // Visits 1999, 2999, 3999, 4999 and 5999, and shows only the JGrade child
                        // whose suffix equals the card number.
                        for(int jCard=1999; jCard<6999; jCard+=1000) {
                            string uiName = string.Format("JGrade{0}",jCard);
                            UISprite spJCard = spBGs[2].gameObject.transform.Find(uiName).GetComponent<UISprite>();
                            if(list[dataIndex] == jCard) {
                                NGUITools.SetActive(spJCard.gameObject, true);
                            }
                            else {
                                NGUITools.SetActive(spJCard.gameObject, false);
                            }
                        }
                    }
                    else {
                        NGUITools.SetActive(spBGs[0].gameObject, true);
                        NGUITools.SetActive(objCardInfo.gameObject, true);
                        {
                            UISprite spCardType = objCardInfo.transform.Find("CardType").GetComponent<UISprite>();
                            // The frame sprite comes from GetCardBGName for this card number.
                            spCardType.spriteName = GarageDataManager.GetCardBGName(list[dataIndex]);

                            UISprite spEnableBuild = objCardInfo.transform.Find("EnableBuild").GetComponent<UISprite>();
                            UISprite spEnableOverLimit = objCardInfo.transform.Find("EnableOverLimit").GetComponent<UISprite>();
                            UISprite spNewIcon = objCardInfo.transform.Find("NewIcon").GetComponent<UISprite>();

                            NGUITools.SetActive(spNewIcon.gameObject, false);

                            NGUITools.SetActive(spEnableBuild.gameObject, false);
                            NGUITools.SetActive(spEnableOverLimit.gameObject, false);

                            UITexture carTexture = objCardInfo.gameObject.transform.Find("Texture_Icon").GetComponent<UITexture>();
                            NGUITools.SetActive(carTexture.gameObject, false);
                            // carNo is the number in the card's ten ending in 1, and carNoEx the
                            // one ending in 2. Card 2345 checks cars 2341 and 2342.
                            int carNo = list[dataIndex]/10*10 + 1;
                            int carNoEx = list[dataIndex]/10*10 + 2;
                            int carGrade = GarageDataManager.GetCarGrade((short)carNo);
                            UISprite spGradeBar = objCardInfo.transform.Find("Grade").GetComponent<UISprite>();
                            spGradeBar.spriteName = string.Format("popup_c{0}",(carGrade-1));

                            string fileName = string.Format("{0}", carNo);
                            StartCoroutine(LoadCarIcon(carTexture, fileName));

                            // If the player owns either car, the slot shows over-limit state and
                            // hides the buildable marker. Otherwise only the buildable marker is
                            // shown. The counts come from the 1 car when both are owned.
                            if( garageDataManager.IsExistCar((short)carNo) || garageDataManager.IsExistCar((short)carNoEx)) {
                                int carMaxOverLimitCount = 0;
                                int carOverLimitCount = 0;
                                if(garageDataManager.IsExistCar((short)carNo)) {
                                    carMaxOverLimitCount = garageDataManager.GetCarMaxOverLimitCount((short)carNo);
                                    carOverLimitCount = garageDataManager.GetCarOverLimitCount((short)carNo);
                                }
                                else if(garageDataManager.IsExistCar((short)carNoEx)) {
                                    carMaxOverLimitCount = garageDataManager.GetCarMaxOverLimitCount((short)carNoEx);
                                    carOverLimitCount = garageDataManager.GetCarOverLimitCount((short)carNoEx);
                                }

                                // The marker shows while the owned car has steps left, for example
                                // 1 done of 3. Once the cap is reached it still shows when the 1
                                // car is owned and this card is exactly the 2 number, for example
                                // card 2342 while car 2341 is owned.
                                if(carOverLimitCount < carMaxOverLimitCount) {
                                    NGUITools.SetActive(spEnableOverLimit.gameObject, true);
                                }
                                else if(garageDataManager.IsExistCar((short)carNo) && carNoEx == list[dataIndex]) {
                                    NGUITools.SetActive(spEnableOverLimit.gameObject, true);
                                }
                                else {
                                    NGUITools.SetActive(spEnableOverLimit.gameObject, false);
                                }

                                NGUITools.SetActive(spEnableBuild.gameObject, false);
                            }
                            else {
                                NGUITools.SetActive(spEnableBuild.gameObject, true);
                            }

                            // Applied last, so a grade-1 car hides the over-limit marker whatever
                            // the checks above decided.
                            if(carGrade == 1) {
                                NGUITools.SetActive(spEnableOverLimit.gameObject, false);
                            }
                        }
                    }

                    {
                        // 소비 
                        player_card_info pciInfo = garageDataManager.GetPlayerCardInfo(list[dataIndex]);
                        // spendParts holds amounts already committed elsewhere in the popup. Cards
                        // missing from it subtract nothing.
                        int spendPartCount = 0;
                        if(spendParts.ContainsKey(list[dataIndex])) {
                            spendPartCount = spendParts[list[dataIndex]];
                        }
                        // The label shows property 651 of the card minus the committed amount. For
                        // example, 5 held and 2 committed shows 3.
                        int haveCount = pciInfo.GetPropTable(651) - spendPartCount;
                        labelCount.text = string.Format("{0:n0}",haveCount);
                    }


                    dataIndex++;
                }
                else {
                    NGUITools.SetActive(objCardInfo, false);
                    NGUITools.SetActive(btnBuy.gameObject, true);

                    // Empty slot marked with part number 1000, as in the dummy list.
                    spiTrigger.selectedPartNo = 1000;
                }
            }

            mScrollList.Add(scrollItemGroup);
        }

        // The grid lays out the new groups before the completion check.
        GetComponent<UIGrid>().Reposition();

        // Runs once per build. LoadCarIcon only counts loads and raises nothing, so when icons
        // finish after this point the event is not raised from here. A handler attached after this
        // call also misses it.
        if(scrollListComplete != null) {
            if(scrollItemCount == 0 || curScrollItemIndex == scrollItemCount ) {
                scrollListComplete();
            }
        }

    }

    /// <summary>
    /// Writes count into the label of the first slot whose part number equals cardNo, then stops.
    /// It uses plain {0}, so unlike the builders it shows no group separators.
    /// </summary>
    public void ChangeItemCount(int cardNo, int count)
    {
        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CardItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                SelectPartsItemTrigger spiTrigger = scrollItem.GetComponent<SelectPartsItemTrigger>();

                if(cardNo == spiTrigger.selectedPartNo) {
                    UILabel labelCount = scrollItem.transform.Find("Label-Count").GetComponent<UILabel>();
                    labelCount.text = string.Format("{0}",count);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Moves the crown to carNo. Every slot that does not hold carNo has its crown hidden. The slot
    /// that does shows it only while its deco sprite is still grge_sell_deco, and otherwise keeps
    /// its current crown state. The race and rent lists switch that sprite to grge_sell_ok on a
    /// track match.
    /// </summary>
    public void SetTitleCar(short carNo) {

        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                GameObject objCarInfo = scrollItem.transform.Find("UI-CarInfo").gameObject;
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();
                UISprite spTitleIcon = objCarInfo.transform.Find("Crown").GetComponent<UISprite>();
                UISprite spCarDecoIcon = objCarInfo.transform.Find("CarDecoIcon").GetComponent<UISprite>();

                if(carNo == clItemTrigger.selectedCarNo) {
                    if(spCarDecoIcon.spriteName == "grge_sell_deco") {
                        NGUITools.SetActive(spTitleIcon.gameObject, true);
                    }
                }
                else {
                    NGUITools.SetActive(spTitleIcon.gameObject, false);
                }
            }
        }
    }

    /// <summary>
    /// Builds the owned-car list. Each filled slot shows the icon, level, grade, gas bar, a crown
    /// for DataManager.instance.titleCarNo, and up to three over-limit pips. It also stores the car
    /// number and whether the car can over-limit on its CardListItemTrigger, which AttachCarItem
    /// returns later. Slots past the end of list become empty buy slots.
    /// </summary>
    public void ShowCarScrollList(List<short> list)
    {
        InitInstance();

        RemoveScrollList();

        curScrollItemIndex = 0;
        // Every filled slot loads one icon, so the expected count is the list size.
        scrollItemCount = list.Count;

        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float fRootPos = 0.0f * ratioScaleX;
        base.transform.parent.localPosition = new Vector3(fRootPos, 70.0f, 0.0f);

        UIPanel parentPanel = base.transform.parent.GetComponent<UIPanel>();
        parentPanel.baseClipRegion = new Vector4(0.0f, 0.0f, 1180.0f * ratioScaleX, 400.0f * ratioScaleY);
        
        base.transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0.0f);
        base.transform.localPosition = new Vector3(0.0f * ratioScaleX, 198.0f * ratioScaleY, 0.0f);

        int totalGroupNum = list.Count / GarageScrollGroupNum;
        int totalGroupModulus = list.Count % GarageScrollGroupNum;
        if(totalGroupModulus != 0) {
            totalGroupNum++;
        }
        if(totalGroupNum == 0) {
            totalGroupNum = 1;
        }

        int dataIndex = 0;
        for(int i=0; i<totalGroupNum; i++) {
            GameObject scrollItemGroup = (GameObject)Instantiate(Item, new Vector3(0,0,0), Quaternion.identity);
            scrollItemGroup.transform.parent = base.transform;
            scrollItemGroup.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;

                GameObject objCarInfo = scrollItem.transform.Find("UI-CarInfo").gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                toggle.value = false;
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();
                // Every slot starts as not rented, with userNo -1 and no over-limit.
                // DetachRentItem clears the toggles of slots holding -1.
                clItemTrigger.userNo = -1;
                clItemTrigger.isEnableOverLimit = false;
                UIButton btnBuy = scrollItem.transform.Find("Btn-Buy").GetComponent<UIButton>();
                UITexture carTexture = scrollItem.transform.Find("Texture_Icon").GetComponent<UITexture>();

                if(dataIndex <= list.Count-1) {

                    NGUITools.SetActive(btnBuy.gameObject, false);

                    NGUITools.SetActive(objCarInfo, true);

                    // Icon and grade use the number in the entry's ten ending in 1, while the
                    // garage lookups below use the entry as given. For example, entry 2342 shows
                    // icon 2341 but reads level and counts for 2342.
                    short carNo = (short)(list[dataIndex]/10*10 + 1);
                    string fileName = string.Format("{0}", carNo);
                    StartCoroutine(LoadCarIcon(carTexture, fileName));

                    UISprite spCarDecoIcon = objCarInfo.transform.Find("CarDecoIcon").GetComponent<UISprite>();
                    UISprite spTitleIcon = objCarInfo.transform.Find("Crown").GetComponent<UISprite>();
                    GameObject objOverLimit = objCarInfo.transform.Find("UI-OverLimit").gameObject;
                    UISprite spUniqueItem = objCarInfo.transform.Find("UniqueCarIcon").GetComponent<UISprite>();
                    // The icon sprite name decides the wing case checked below against
                    // grge_sell_count_wing_nm.
                    spUniqueItem.spriteName = GarageDataManager.GetScrollCardIconName(list[dataIndex]);
                    GameObject objOverLimitEffect = objCarInfo.transform.Find("UniqueCarIconEx").gameObject;
                    NGUITools.SetActive(objOverLimitEffect, false);
                    UILabel labelMatch = objCarInfo.transform.Find("Label-Match").GetComponent<UILabel>();

                    spCarDecoIcon.spriteName = "grge_sell_deco";
                    NGUITools.SetActive(labelMatch.gameObject, false);

                    // A nonzero NGUI toggle group makes these toggles behave like radio buttons,
                    // so only one slot stays selected.
                    toggle.group = 1;
                    int carGrade = GarageDataManager.GetCarGrade(carNo);
                    if(list[dataIndex] == DataManager.instance.titleCarNo) {
                        NGUITools.SetActive(spTitleIcon.gameObject, true);
                    }
                    else {
                        NGUITools.SetActive(spTitleIcon.gameObject, false);
                    }
                    clItemTrigger.selectedCarNo = list[dataIndex];

                    int curCarLevel = garageDataManager.GetCarLevel(list[dataIndex]);
                    int carMaxOverLimitCount = garageDataManager.GetCarMaxOverLimitCount(list[dataIndex]);
                    int carOverLimitCount = garageDataManager.GetCarOverLimitCount(list[dataIndex]);
                    int carEnableOverLimit = garageDataManager.GetCarEnableOverLimit(list[dataIndex]);
                    // Card counts for the 1 and 2 numbers of this ten decide the pip colour below.
                    int haveCardCount = garageDataManager.GetCarCardCount(carNo);
                    int carNoEx = carNo/10*10 + 2;
                    int haveCardCountEx = garageDataManager.GetCarCardCount((short)carNoEx);

                    player_car_info pcInfo = garageDataManager.GetPlayerCarInfo(list[dataIndex]);
                    int maxGaLevel = pcInfo.GetPropTable(722);
                    int gaRemain = pcInfo.GetPropTable(724);

                    UISlider sliderGasoline = objCarInfo.transform.Find("Gas-Bar").GetComponent<UISlider>();
                    UILabel labelLevel = objCarInfo.transform.Find("Label-Level").GetComponent<UILabel>();
                    // Gas fill is property 724 over property 722. For example, 30 of 60 gives 0.5.
                    sliderGasoline.value = (float)gaRemain/(float)maxGaLevel;
                    labelLevel.text = string.Format("{0}",curCarLevel);
                    carTexture.alpha = 1.0f;
                    UISprite spGradeBar = objCarInfo.transform.Find("Grade").GetComponent<UISprite>();
                    spGradeBar.spriteName = string.Format("popup_c{0}",(carGrade-1));

                    // Pips OverLimit1 to OverLimit3 stand for steps. Pip j+1 exists only up to the
                    // car's maximum, done steps are blue, and only the first open step can show
                    // that a card is available. isOverLimitEffect limits that to one pip.
                    bool isOverLimitEffect = false;
                    for(int j=0; j<3; j++) {
                        string uiEffect = string.Format("OverLimit{0}", j+1);
                        GameObject objOverLimitEffect2 = objOverLimit.transform.Find(uiEffect).gameObject;
                        UISprite spEfOverLimitBG = objOverLimitEffect2.gameObject.transform.Find("Background").GetComponent<UISprite>();
                        UISprite spEfOverLimit = objOverLimitEffect2.gameObject.transform.Find("Checkmark").GetComponent<UISprite>();

                        // Pips beyond the car's maximum are hidden whole. For example, a maximum
                        // of 2 hides OverLimit3.
                        if(carMaxOverLimitCount >= j+1) {
                            NGUITools.SetActive(spEfOverLimitBG.gameObject, true);
                            spEfOverLimit.spriteName = string.Empty;
                            // A done step is blue, and its checkmark's TweenAlpha plays in the
                            // reverse direction.
                            if(carOverLimitCount >= j+1) {
                                spEfOverLimit.spriteName = "grge_sell_count_blue";
                                spEfOverLimit.gameObject.GetComponent<TweenAlpha>().Play(false);

                                // At the last done step with the cap reached, a car whose icon is
                                // grge_sell_count_wing_nm can still over-limit while a card with
                                // the 2 number is held. The UniqueCarIconEx effect marks this.
                                if( carMaxOverLimitCount == carOverLimitCount && 
                                    carOverLimitCount == (j+1) && 
                                    spUniqueItem.spriteName == "grge_sell_count_wing_nm" &&
                                    haveCardCountEx > 0
                                    ) {
                                    
                                    clItemTrigger.isEnableOverLimit = true;
                                    NGUITools.SetActive(objOverLimitEffect, true);
                                }
                            }
                            else if(carEnableOverLimit > 0 && !isOverLimitEffect) {
                                // Reached only for the first open step, and only when
                                // GetCarEnableOverLimit is positive. A held 2 card paints it
                                // orange and a held 1 card paints it blue; with neither, it stays
                                // blank. For example, max 3, done 1, enabled, no 2 cards and two 1
                                // cards gives blue, blue, blank, with over-limit enabled.
                                if(haveCardCountEx > 0) {
                                    clItemTrigger.isEnableOverLimit = true;
                                    spEfOverLimit.spriteName = "grge_sell_count_orange";
                                }
                                else if(haveCardCount > 0) {
                                    clItemTrigger.isEnableOverLimit = true;
                                    spEfOverLimit.spriteName = "grge_sell_count_blue";
                                }

                                isOverLimitEffect = true;

                            }
                        }
                        else {
                            NGUITools.SetActive(objOverLimitEffect2, false);
                        }
                    }

                    dataIndex++;
                }
                else {
                    NGUITools.SetActive(btnBuy.gameObject, true);

                    // Empty slot: car number 1000 is stored and alpha 0 hides the icon texture.
                    clItemTrigger.selectedCarNo = 1000;
                    NGUITools.SetActive(objCarInfo, false);
                    carTexture.alpha = 0.0f;
                }
            }

            mScrollList.Add(scrollItemGroup);
        }

        GetComponent<UIGrid>().Reposition();

        // Same completion rule as the card list.
        if(scrollListComplete != null) {
            if(scrollItemCount == 0 || curScrollItemIndex == scrollItemCount ) {
                scrollListComplete();
            }
        }
    }

    /// <summary>
    /// Redraws the over-limit pips for the first slot holding carNo's base or Ex car and returns
    /// whether that slot can over-limit. Only the matched slot has its flag recomputed; other slots
    /// keep theirs. Counts are read for carNo itself, not for the slot's
    /// stored number.
    /// </summary>
    public bool ChangeOverLimitCount(short carNo)
    {
        bool ret = false;
        // carNo 2342 gives carNoZero 2341 and carNoEx 2342. The counts above are read for carNo
        // itself.
        int carNoZero = carNo/10*10 + 1;
        int carMaxOverLimitCount = garageDataManager.GetCarMaxOverLimitCount(carNo);
        int carOverLimitCount = garageDataManager.GetCarOverLimitCount(carNo);
        int carEnableOverLimit = garageDataManager.GetCarEnableOverLimit(carNo);
        int carNoEx = carNoZero/10*10 + 2;
        int haveCardEx = garageDataManager.GetCarCardCount((short)carNoEx);
        int haveCardZero = garageDataManager.GetCarCardCount((short)carNoZero);

        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                GameObject objCarInfo = scrollItem.transform.Find("UI-CarInfo").gameObject;
                GameObject objOverLimit = objCarInfo.transform.Find("UI-OverLimit").gameObject;
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();

                // A slot matches when it holds either the 1 or the 2 number of carNo's ten, and
                // its over-limit flag is recomputed from false.
                if(carNoZero == clItemTrigger.selectedCarNo || carNoEx == clItemTrigger.selectedCarNo) {
                    clItemTrigger.isEnableOverLimit = false;
                    // When the slot still holds the 1 number and carNo is the 2 number, the slot
                    // takes the 2 number. AttachCarItem and SpendGasBar then find it by 2342.
                    if(carNoZero == clItemTrigger.selectedCarNo && carNo == carNoEx) {
                        clItemTrigger.selectedCarNo = carNo;
                    }
                    
                    UISprite spUniqueItem = objCarInfo.transform.Find("UniqueCarIcon").GetComponent<UISprite>();
                    spUniqueItem.spriteName = GarageDataManager.GetScrollCardIconName(carNo);
                    GameObject objOverLimitEffect = objCarInfo.transform.Find("UniqueCarIconEx").gameObject;
                    NGUITools.SetActive(objOverLimitEffect, false);

                    bool isOverLimitEffect = false;
                    for(int j=0; j<3; j++) {
                        string uiEffect = string.Format("OverLimit{0}", j+1);
                        GameObject objOverLimitEffect2 = objOverLimit.transform.Find(uiEffect).gameObject;
                        UISprite spEfOverLimitBG = objOverLimitEffect2.gameObject.transform.Find("Background").GetComponent<UISprite>();
                        UISprite spEfOverLimit = objOverLimitEffect2.gameObject.transform.Find("Checkmark").GetComponent<UISprite>();
                        // Same pip rules as in the car lists, but only pips up to the maximum are
                        // touched. Pips beyond it are left as they were.
                        if(carMaxOverLimitCount >= j+1) {
                            NGUITools.SetActive(spEfOverLimitBG.gameObject, true);
                            spEfOverLimit.spriteName = string.Empty;
                            if(carOverLimitCount >= j+1) {
                                spEfOverLimit.spriteName = "grge_sell_count_blue";
                                spEfOverLimit.gameObject.GetComponent<TweenAlpha>().Play(false);
                                if( carMaxOverLimitCount == carOverLimitCount && 
                                    carOverLimitCount == (j+1) && 
                                    spUniqueItem.spriteName == "grge_sell_count_wing_nm" &&
                                    haveCardEx > 0
                                    ) 
                                {
                                    clItemTrigger.isEnableOverLimit = true;
                                    NGUITools.SetActive(objOverLimitEffect, true);
                                }
                            }
                            else if(carEnableOverLimit > 0 && !isOverLimitEffect) {
                                if(haveCardEx > 0) {
                                    clItemTrigger.isEnableOverLimit = true;
                                    spEfOverLimit.spriteName = "grge_sell_count_orange";
                                }
                                else if(haveCardZero > 0) {
                                    clItemTrigger.isEnableOverLimit = true;
                                    spEfOverLimit.spriteName = "grge_sell_count_blue";
                                }

                                isOverLimitEffect = true;
                            }
                        }
                    }

                    // The result is the flag of the slot just redrawn.
                    ret = clItemTrigger.isEnableOverLimit;
                    // Only the inner loop ends here; the outer loop keeps scanning later groups.
                    break;
                }
            }
        }

        return ret;
    }


    /// <summary>
    /// Builds exactly one group of eight car slots, so entries after the eighth are not shown. The
    /// first toggle is switched on. Filled slots show a fixed level 1, grade 1, full gas, the wing
    /// icon, and no pips or crown. A slot is marked as a match when the car's track types share a
    /// value with trackTypeList. It sets no trigger numbers, does not touch scrollItemCount, and
    /// does not raise scrollListComplete.
    /// </summary>
    public void ShowRaceCarDummyScollList(List<short> list, List<int> trackTypeList)
    {
        InitInstance();

        RemoveScrollList();

        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float fRootPos = 0.0f * ratioScaleX;
        base.transform.parent.localPosition = new Vector3(fRootPos, 70.0f, 0.0f);

        UIPanel parentPanel = base.transform.parent.GetComponent<UIPanel>();
        parentPanel.baseClipRegion = new Vector4(0.0f, 0.0f, 1180.0f * ratioScaleX, 400.0f * ratioScaleY);
        
        base.transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0.0f);
        base.transform.localPosition = new Vector3(0.0f * ratioScaleX, 198.0f * ratioScaleY, 0.0f);

        // Fixed at one group, unlike the other builders, which divide the entry count by eight.
        int totalGroupNum = 1;
        int dataIndex = 0;
        for(int i=0; i<totalGroupNum; i++) {
            GameObject scrollItemGroup = (GameObject)Instantiate(Item, new Vector3(0,0,0), Quaternion.identity);
            scrollItemGroup.transform.parent = base.transform;
            scrollItemGroup.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;

                GameObject objCarInfo = scrollItem.transform.Find("UI-CarInfo").gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                // Slot 0 is switched on whether or not it is filled.
                if(childCnt == 0) {
                    toggle.value = true;
                }
                else {
                    toggle.value = false;
                }
                UIButton btnBuy = scrollItem.transform.Find("Btn-Buy").GetComponent<UIButton>();
                UITexture carTexture = scrollItem.transform.Find("Texture_Icon").GetComponent<UITexture>();

                if(dataIndex <= list.Count-1) {

                    NGUITools.SetActive(btnBuy.gameObject, false);

                    NGUITools.SetActive(objCarInfo, true);

                    UISprite spCarDecoIcon = objCarInfo.transform.Find("CarDecoIcon").GetComponent<UISprite>();
                    UISprite spTitleIcon = objCarInfo.transform.Find("Crown").GetComponent<UISprite>();
                    GameObject objOverLimit = objCarInfo.transform.Find("UI-OverLimit").gameObject;
                    UISprite spUniqueItem = objCarInfo.transform.Find("UniqueCarIcon").GetComponent<UISprite>();
                    UILabel labelMatch = objCarInfo.transform.Find("Label-Match").GetComponent<UILabel>();

                    NGUITools.SetActive(spTitleIcon.gameObject, false);
                    spUniqueItem.spriteName = "grge_sell_count_wing_nm";
                    spCarDecoIcon.spriteName = "grge_sell_deco";
                    NGUITools.SetActive(labelMatch.gameObject, false);

                    toggle.group = 1;

                    // The icon is the number in the entry's ten ending in 1, as in the other car
                    // lists.
                    short carNo = (short)(list[dataIndex]/10*10 + 1);
                    string fileName = string.Format("{0}", carNo);
                    StartCoroutine(LoadCarIcon(carTexture, fileName));

                    int carGrade = 1;
                    int curCarLevel = 1;

                    UISlider sliderGasoline = objCarInfo.transform.Find("Gas-Bar").GetComponent<UISlider>();
                    UILabel labelLevel = objCarInfo.transform.Find("Label-Level").GetComponent<UILabel>();
                    sliderGasoline.value = 1.0f;
                    labelLevel.text = string.Format("{0}",curCarLevel);

                    UISprite spGradeBar = objCarInfo.transform.Find("Grade").GetComponent<UISprite>();
                    spGradeBar.spriteName = string.Format("popup_c{0}",(carGrade-1));

                    for(int j=0; j<3; j++) {
                        string uiEffect = string.Format("OverLimit{0}", j+1);
                        GameObject objOverLimitEffect2 = objOverLimit.transform.Find(uiEffect).gameObject;
                        NGUITools.SetActive(objOverLimitEffect2, false);
                    }

                    // Properties 472, 474, 473 and 475 equal to 1 add track types 0, 1, 2 and 3,
                    // in that order.
                    game_car_info gciInfo = garageDataManager.GetGameCarInfo(carNo);
                    List<int> trackTypes = new List<int>();
                    if(gciInfo.GetPropTable(472) == 1) {
                        trackTypes.Add(0);
                    }
                    if(gciInfo.GetPropTable(474) == 1) {
                        trackTypes.Add(1);
                    }
                    if(gciInfo.GetPropTable(473) == 1) {
                        trackTypes.Add(2);
                    }
                    if(gciInfo.GetPropTable(475) == 1) {
                        trackTypes.Add(3);
                    }

                    // Any shared value switches the deco to grge_sell_ok and shows Label-Match.
                    // break leaves only the inner loop, and later matches set the same values
                    // again.
                    for(int j=0; j<trackTypeList.Count; j++) {
                        foreach(int typeInfo in trackTypes) {
                            if(trackTypeList[j] == typeInfo) {
                                spCarDecoIcon.spriteName = "grge_sell_ok";
                                NGUITools.SetActive(labelMatch.gameObject, true);
                                break;
                            }
                        }
                    }

                    dataIndex++;
                }
                else {
                    NGUITools.SetActive(btnBuy.gameObject, true);

                    NGUITools.SetActive(objCarInfo, false);
                    carTexture.alpha = 0.0f;
                }
            }

            mScrollList.Add(scrollItemGroup);
        }

        GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Builds the race car list. Slots show icon, level, grade, gas bar and over-limit pips as in
    /// ShowCarScrollList, without the crown. They also carry the track-type match mark. Each filled
    /// slot stores its car number and over-limit flag for AttachCarItem. Empty slots get 1000 and a
    /// buy button.
    /// </summary>
    public void ShowRaceCarScrollList(List<short> list, List<int> trackTypeList)
    {
        InitInstance();

        RemoveScrollList();

        // curScrollItemIndex was already reset by InitInstance, so the completion check compares
        // against loads from this build.
        scrollItemCount = list.Count;

        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float fRootPos = 0.0f * ratioScaleX;
        base.transform.parent.localPosition = new Vector3(fRootPos, 70.0f, 0.0f);

        UIPanel parentPanel = base.transform.parent.GetComponent<UIPanel>();
        parentPanel.baseClipRegion = new Vector4(0.0f, 0.0f, 1180.0f * ratioScaleX, 400.0f * ratioScaleY);
        
        base.transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0.0f);
        base.transform.localPosition = new Vector3(0.0f * ratioScaleX, 198.0f * ratioScaleY, 0.0f);

        int totalGroupNum = list.Count / GarageScrollGroupNum;
        int totalGroupModulus = list.Count % GarageScrollGroupNum;
        if(totalGroupModulus != 0) {
            totalGroupNum++;
        }
        if(totalGroupNum == 0) {
            totalGroupNum = 1;
        }

        int dataIndex = 0;
        for(int i=0; i<totalGroupNum; i++) {
            GameObject scrollItemGroup = (GameObject)Instantiate(Item, new Vector3(0,0,0), Quaternion.identity);
            scrollItemGroup.transform.parent = base.transform;
            scrollItemGroup.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;

                GameObject objCarInfo = scrollItem.transform.Find("UI-CarInfo").gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                toggle.value = false;
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();
                clItemTrigger.userNo = -1;
                clItemTrigger.isEnableOverLimit = false;
                UIButton btnBuy = scrollItem.transform.Find("Btn-Buy").GetComponent<UIButton>();
                UITexture carTexture = scrollItem.transform.Find("Texture_Icon").GetComponent<UITexture>();

                if(dataIndex <= list.Count-1) {

                    NGUITools.SetActive(btnBuy.gameObject, false);

                    NGUITools.SetActive(objCarInfo, true);

                    short carNo = (short)(list[dataIndex]/10*10 + 1);
                    string fileName = string.Format("{0}", carNo);
                    StartCoroutine(LoadCarIcon(carTexture, fileName));

                    UISprite spCarDecoIcon = objCarInfo.transform.Find("CarDecoIcon").GetComponent<UISprite>();
                    UISprite spTitleIcon = objCarInfo.transform.Find("Crown").GetComponent<UISprite>();
                    GameObject objOverLimit = objCarInfo.transform.Find("UI-OverLimit").gameObject;
                    UISprite spUniqueItem = objCarInfo.transform.Find("UniqueCarIcon").GetComponent<UISprite>();
                    spUniqueItem.spriteName = GarageDataManager.GetScrollCardIconName(list[dataIndex]);
                    GameObject objOverLimitEffect = objCarInfo.transform.Find("UniqueCarIconEx").gameObject;
                    NGUITools.SetActive(objOverLimitEffect, false);
                    UILabel labelMatch = objCarInfo.transform.Find("Label-Match").GetComponent<UILabel>();

                    spCarDecoIcon.spriteName = "grge_sell_deco";
                    NGUITools.SetActive(labelMatch.gameObject, false);

                    toggle.group = 1;
                    int carGrade = GarageDataManager.GetCarGrade(carNo);
                    NGUITools.SetActive(spTitleIcon.gameObject, false);
                    clItemTrigger.selectedCarNo = list[dataIndex];

                    int curCarLevel = garageDataManager.GetCarLevel(list[dataIndex]);

                    player_car_info pcInfo = garageDataManager.GetPlayerCarInfo(list[dataIndex]);
                    int maxGaLevel = pcInfo.GetPropTable(722);
                    int gaRemain = pcInfo.GetPropTable(724);

                    UISlider sliderGasoline = objCarInfo.transform.Find("Gas-Bar").GetComponent<UISlider>();
                    UILabel labelLevel = objCarInfo.transform.Find("Label-Level").GetComponent<UILabel>();
                    sliderGasoline.value = (float)gaRemain/(float)maxGaLevel;

                    // Level 0 blanks the label and dims the icon to alpha 0.3. Other levels show
                    // the number at full alpha.
                    if(curCarLevel == 0) {
                        labelLevel.text = string.Empty;
                        carTexture.alpha = 0.3f;
                    }
                    else {
                        labelLevel.text = string.Format("{0}",curCarLevel);
                        carTexture.alpha = 1.0f;
                    }

                    int carMaxOverLimitCount = garageDataManager.GetCarMaxOverLimitCount(list[dataIndex]);
                    int carOverLimitCount = garageDataManager.GetCarOverLimitCount(list[dataIndex]);
                    int carEnableOverLimit = garageDataManager.GetCarEnableOverLimit(list[dataIndex]);
                    int haveCardCount = garageDataManager.GetCarCardCount(carNo);
                    int carNoEx = carNo/10*10 + 2;
                    int haveCardCountEx = garageDataManager.GetCarCardCount((short)carNoEx);

                    UISprite spGradeBar = objCarInfo.transform.Find("Grade").GetComponent<UISprite>();
                    spGradeBar.spriteName = string.Format("popup_c{0}",(carGrade-1));

                    bool isOverLimitEffect = false;
                    for(int j=0; j<3; j++) {
                        string uiEffect = string.Format("OverLimit{0}", j+1);
                        GameObject objOverLimitEffect2 = objOverLimit.transform.Find(uiEffect).gameObject;
                        UISprite spEfOverLimitBG = objOverLimitEffect2.gameObject.transform.Find("Background").GetComponent<UISprite>();
                        UISprite spEfOverLimit = objOverLimitEffect2.gameObject.transform.Find("Checkmark").GetComponent<UISprite>();

                        if(carMaxOverLimitCount >= j+1) {
                            NGUITools.SetActive(spEfOverLimitBG.gameObject, true);
                            spEfOverLimit.spriteName = string.Empty;
                            if(carOverLimitCount >= j+1) {
                                spEfOverLimit.spriteName = "grge_sell_count_blue";
                                spEfOverLimit.gameObject.GetComponent<TweenAlpha>().Play(false);

                                if( carMaxOverLimitCount == carOverLimitCount && 
                                    carOverLimitCount == (j+1) && 
                                    spUniqueItem.spriteName == "grge_sell_count_wing_nm" &&
                                    haveCardCountEx > 0
                                    ) 
                                {
                                    clItemTrigger.isEnableOverLimit = true;
                                    NGUITools.SetActive(objOverLimitEffect, true);
                                }
                            }
                            else if(carEnableOverLimit > 0 && !isOverLimitEffect) {
                                if(haveCardCountEx > 0) {
                                    clItemTrigger.isEnableOverLimit = true;
                                    spEfOverLimit.spriteName = "grge_sell_count_orange";
                                }
                                else if(haveCardCount > 0) {
                                    clItemTrigger.isEnableOverLimit = true;
                                    spEfOverLimit.spriteName = "grge_sell_count_blue";
                                }

                                isOverLimitEffect = true;
                            }
                        }
                        else {
                            NGUITools.SetActive(objOverLimitEffect2, false);
                        }
                    }

                    // Same track-type mapping and match marking as in ShowRaceCarDummyScollList.
                    game_car_info gciInfo = garageDataManager.GetGameCarInfo(carNo);
                    List<int> trackTypes = new List<int>();
                    if(gciInfo.GetPropTable(472) == 1) {
                        trackTypes.Add(0);
                    }
                    if(gciInfo.GetPropTable(474) == 1) {
                        trackTypes.Add(1);
                    }
                    if(gciInfo.GetPropTable(473) == 1) {
                        trackTypes.Add(2);
                    }
                    if(gciInfo.GetPropTable(475) == 1) {
                        trackTypes.Add(3);
                    }

                    for(int j=0; j<trackTypeList.Count; j++) {
                        foreach(int typeInfo in trackTypes) {
                            if(trackTypeList[j] == typeInfo) {
                                spCarDecoIcon.spriteName = "grge_sell_ok";
                                NGUITools.SetActive(labelMatch.gameObject, true);
                                break;
                            }
                        }
                    }

                    dataIndex++;
                }
                else {
                    NGUITools.SetActive(btnBuy.gameObject, true);

                    // Empty slot: car number 1000 is stored and the icon is hidden.
                    clItemTrigger.selectedCarNo = 1000;
                    NGUITools.SetActive(objCarInfo, false);
                    carTexture.alpha = 0.0f;
                }
            }

            mScrollList.Add(scrollItemGroup);
        }

        GetComponent<UIGrid>().Reposition();

        if(scrollListComplete != null) {
            if(scrollItemCount == 0 || curScrollItemIndex == scrollItemCount ) {
                scrollListComplete();
            }
        }
    }

    /// <summary>
    /// Stores the animation values, then finds the first slot whose stored car number equals carNo
    /// and starts RunGasolineTimer on its Gas-Bar. When no slot matches, no animation runs and
    /// spendGasSuccess is not raised.
    /// </summary>
    public void SpendGasBar(int maxGas, int targetGas, int beforeGas, short carNo)
    {
        mMaxGas = maxGas;
        mBeforeCurGas = beforeGas;
        mTargetGas = targetGas;

        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                GameObject objCarInfo = scrollItem.transform.Find("UI-CarInfo").gameObject;
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();

                if(carNo == clItemTrigger.selectedCarNo) {
                    changeSlider = objCarInfo.transform.Find("Gas-Bar").GetComponent<UISlider>();
                    RunGasolineTimer();

                    return;
                }
            }
        }
    }

    /// <summary>
    /// Shows mBeforeCurGas over mMaxGas, then lowers mBeforeCurGas by one and calls itself again
    /// through Invoke with zero delay, so the bar drops one unit per call. For example, max 100
    /// going from 50 to 47 shows 0.50, 0.49 and 0.48, then sets 0.47 and raises spendGasSuccess. A
    /// start at or below the target finishes on the first call.
    /// </summary>
    void RunGasolineTimer() {

        changeSlider.value = (float)mBeforeCurGas/(float)mMaxGas;

        if(mBeforeCurGas > mTargetGas) {
            mBeforeCurGas--;

            Invoke("RunGasolineTimer",0.0f);
        }
        else {
            // Cancels any pending call before the final value is set and the event raised.
            CancelInvoke("RunGasolineTimer");

            changeSlider.value = (float)mTargetGas/(float)mMaxGas;
            spendGasSuccess();
        }
    }

    /// <summary>
    /// Builds the clan rent car list from a dictionary keyed by player number. Each filled slot
    /// stores its key as userNo for AttachRentItem and AttachRentItem selects by it. Buy buttons
    /// are hidden on every slot, the gas bar is hidden, and pips show done steps only. Empty slots
    /// get car number -1, which DetachCarItem looks for.
    /// </summary>
    public void ShowRentCarScrollList(Dictionary<long, player_clan_rent_car_info> dic, List<int> trackTypeList)
    {
        InitInstance();

        RemoveScrollList();

        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float fRootPos = 0.0f * ratioScaleX;
        base.transform.parent.localPosition = new Vector3(fRootPos, 70.0f, 0.0f);

        UIPanel parentPanel = base.transform.parent.GetComponent<UIPanel>();
        parentPanel.baseClipRegion = new Vector4(0.0f, 0.0f, 1180.0f * ratioScaleX, 400.0f * ratioScaleY);
        
        base.transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0.0f);
        base.transform.localPosition = new Vector3(0.0f * ratioScaleX, 198.0f * ratioScaleY, 0.0f);

        // Keys are copied in the dictionary's enumeration order, so that order fixes the slot
        // order.
        List<long> keyList = new List<long>();
        foreach(var itemKvp in dic) {
            keyList.Add(itemKvp.Key);
        }

        scrollItemCount = keyList.Count;

        int totalGroupNum = keyList.Count / GarageScrollGroupNum;
        int totalGroupModulus = keyList.Count % GarageScrollGroupNum;
        if(totalGroupModulus != 0) {
            totalGroupNum++;
        }
        if(totalGroupNum == 0) {
            totalGroupNum = 1;
        }

        int dataIndex = 0;
        for(int i=0; i<totalGroupNum; i++) {
            GameObject scrollItemGroup = (GameObject)Instantiate(Item, new Vector3(0,0,0), Quaternion.identity);
            scrollItemGroup.transform.parent = base.transform;
            scrollItemGroup.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            for(int childCnt=0; childCnt<GarageScrollGroupNum; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;

                GameObject objCarInfo = scrollItem.transform.Find("UI-CarInfo").gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                toggle.value = false;
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();
                UITexture carTexture = scrollItem.transform.Find("Texture_Icon").GetComponent<UITexture>();

                UIButton btnBuy = scrollItem.transform.Find("Btn-Buy").GetComponent<UIButton>();
                NGUITools.SetActive(btnBuy.gameObject, false);

                if(dataIndex <= keyList.Count-1) {

                    NGUITools.SetActive(objCarInfo, true);

                    UISprite spCarDecoIcon = objCarInfo.transform.Find("CarDecoIcon").GetComponent<UISprite>();
                    UISprite spTitleIcon = objCarInfo.transform.Find("Crown").GetComponent<UISprite>();
                    GameObject objOverLimit = objCarInfo.transform.Find("UI-OverLimit").gameObject;
                    UISprite spUniqueItem = objCarInfo.transform.Find("UniqueCarIcon").GetComponent<UISprite>();
                    UILabel labelMatch = objCarInfo.transform.Find("Label-Match").GetComponent<UILabel>();

                    NGUITools.SetActive(labelMatch.gameObject, false);

                    spCarDecoIcon.spriteName = "grge_sell_deco";
                    NGUITools.SetActive(spTitleIcon.gameObject, false);

                    player_clan_rent_car_info pcrcInfo = dic[keyList[dataIndex]];
                    // The car number comes from the rent record and is used as is, without
                    // rounding to the number ending in 1 as the other car lists do.
                    int carNo = pcrcInfo.GetPropTable((short)tellalix.util.PlayerClanRentCarInfoCode.CAR_NO);

                    toggle.group = 1;
                    clItemTrigger.userNo = keyList[dataIndex];

                    spUniqueItem.spriteName = GarageDataManager.GetScrollCardIconName((short)carNo);

                    string fileName = string.Format("{0}", carNo);
                    StartCoroutine(LoadCarIcon(carTexture, fileName));

                    // Level comes from property 324 of the rent record, and over-limit progress
                    // from GetRentCarOverLimitCount with property 325.
                    int curCarLevel = pcrcInfo.GetPropTable(324);
                    int carGrade = GarageDataManager.GetCarGrade((short)carNo);
                    int carMaxOverLimitCount = garageDataManager.GetCarMaxOverLimitCount((short)carNo);
                    int carOverLimitCount = garageDataManager.GetRentCarOverLimitCount((short)carNo, pcrcInfo.GetPropTable(325));

                    UILabel labelLevel = objCarInfo.transform.Find("Label-Level").GetComponent<UILabel>();
                    UISlider sliderGasoline = objCarInfo.transform.Find("Gas-Bar").GetComponent<UISlider>();
                    NGUITools.SetActive(sliderGasoline.gameObject, false);
                    if(curCarLevel == 0) {
                        labelLevel.text = string.Empty;
                        carTexture.alpha = 0.3f;
                    }
                    else {
                        labelLevel.text = string.Format("{0}",curCarLevel);
                        carTexture.alpha = 1.0f;
                    }

                    UISprite spGradeBar = objCarInfo.transform.Find("Grade").GetComponent<UISprite>();
                    spGradeBar.spriteName = string.Format("popup_c{0}",(carGrade-1));

                    // Only the maximum and the done steps are drawn, and no over-limit flag is set
                    // on the trigger.
                    for(int j=0; j<3; j++) {
                        string uiEffect = string.Format("OverLimit{0}", j+1);
                        GameObject objOverLimitEffect2 = objOverLimit.transform.Find(uiEffect).gameObject;
                        UISprite spEfOverLimitBG = objOverLimitEffect2.gameObject.transform.Find("Background").GetComponent<UISprite>();
                        UISprite spEfOverLimit = objOverLimitEffect2.gameObject.transform.Find("Checkmark").GetComponent<UISprite>();

                        if(carMaxOverLimitCount >= j+1) {
                            NGUITools.SetActive(spEfOverLimitBG.gameObject, true);

                            spEfOverLimit.spriteName = string.Empty;
                            if(carOverLimitCount >= j+1) {
                                spEfOverLimit.spriteName = "grge_sell_count_blue";
                                spEfOverLimit.gameObject.GetComponent<TweenAlpha>().Play(false);
                            }
                        }
                        else {
                            NGUITools.SetActive(objOverLimitEffect2, false);
                        }
                    }

                    List<int> trackTypes = new List<int>();
                    game_car_info gciInfo = garageDataManager.GetGameCarInfo((short)carNo);
                    if(gciInfo.GetPropTable(472) == 1) {
                        trackTypes.Add(0);
                    }
                    if(gciInfo.GetPropTable(474) == 1) {
                        trackTypes.Add(1);
                    }
                    if(gciInfo.GetPropTable(473) == 1) {
                        trackTypes.Add(2);
                    }
                    if(gciInfo.GetPropTable(475) == 1) {
                        trackTypes.Add(3);
                    }

                    for(int j=0; j<trackTypeList.Count; j++) {
                        foreach(int typeInfo in trackTypes) {
                            if(trackTypeList[j] == typeInfo) {
                                spCarDecoIcon.spriteName = "grge_sell_ok";
                                NGUITools.SetActive(labelMatch.gameObject, true);
                                break;
                            }
                        }
                    }

                    dataIndex++;
                }
                else {
                    // Only empty slots get a car number here. Filled slots keep whatever number
                    // the prefab copy carries.
                    clItemTrigger.selectedCarNo = -1;
                    NGUITools.SetActive(objCarInfo, false);
                    carTexture.alpha = 0.0f;
                }
            }

            mScrollList.Add(scrollItemGroup);
        }

        GetComponent<UIGrid>().Reposition();

        if(scrollListComplete != null) {
            if(scrollItemCount == 0 || curScrollItemIndex == scrollItemCount ) {
                scrollListComplete();
            }
        }
    }

    /// <summary>
    /// Loads the texture named fileName from the CarIcon bundle through AssetBundleManager and
    /// waits for that load to finish.
    /// </summary>
    IEnumerator LoadCarIcon(UITexture carTexture, string fileName)
    {
        yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon",fileName, delegate (Texture2D texture) {
            // The slot may have been destroyed by RemoveScrollList while loading. Unity treats a
            // destroyed object as null, so such a texture is skipped.
            if(carTexture != null) {
                // Each icon gets its own new material using the Unlit/Transparent Colored shader,
                // and the texture object becomes visible only after its texture is assigned.
                carTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                carTexture.mainTexture = texture;
                NGUITools.SetActive(carTexture.gameObject, true);

                // The load counter rises only while a completion handler is attached.
                if(scrollListComplete != null) {
                    curScrollItemIndex++;
                }
            }
        }));
    }

    /// <summary>
    /// Selects the first slot whose userNo equals playerNo and centres its group with the grid's
    /// UICenterOnChild, then stops. Nothing happens when no slot matches.
    /// </summary>
    public void AttachRentItem(long playerNo)
    {
        int scrollItemGroupCount = GarageScrollGroupNum;

        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<scrollItemGroupCount; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();

                if(playerNo == clItemTrigger.userNo) {
                    toggle.value = true;
                    UIGrid uiGrid = GetComponent<UIGrid>();
                    UICenterOnChild uiCenter = uiGrid.GetComponent<UICenterOnChild>();
                    uiCenter.CenterOn(scrollItemGroup.transform);

                    return;
                }
            }
        }
    }

    /// <summary>
    /// Switches off the toggle of every slot whose userNo is -1. The car and race car builders set
    /// -1 on all their slots. Slots holding a player number keep their state.
    /// </summary>
    public void DetachRentItem()
    {
        int scrollItemGroupCount = GarageScrollGroupNum;

        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<scrollItemGroupCount; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();

                if(clItemTrigger.userNo == -1) {
                    toggle.value = false;
                }
            }
        }
    }

    /// <summary>
    /// Finds the first slot whose part number equals cardNo. It shows or hides that slot's new icon
    /// from isNew, selects the slot, centres its group and returns true. It returns false when no
    /// slot matches.
    /// </summary>
    public bool AttachCardItem(short cardNo, bool isNew)
    {
        int scrollItemGroupCount = GarageScrollGroupNum;

        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<scrollItemGroupCount; childCnt++) {
                string itemName = string.Format("CardItem{0}",childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle-Select").GetComponent<UIToggle>();
                SelectPartsItemTrigger spiTrigger = scrollItem.GetComponent<SelectPartsItemTrigger>();

                if(cardNo == spiTrigger.selectedPartNo) {
                    GameObject objCardInfo = scrollItem.transform.Find("UI-CardInfo").gameObject;
                    UISprite spNewIcon = objCardInfo.transform.Find("NewIcon").GetComponent<UISprite>();
                    NGUITools.SetActive(spNewIcon.gameObject, isNew);

                    toggle.value = true;
                    UIGrid uiGrid = GetComponent<UIGrid>();
                    UICenterOnChild uiCenter = uiGrid.GetComponent<UICenterOnChild>();
                    uiCenter.CenterOn(scrollItemGroup.transform);

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Selects and centres the first slot holding carNo, and returns that slot's stored over-limit
    /// flag. It returns false when no slot matches.
    /// </summary>
    public bool AttachCarItem(short carNo)
    {
        int scrollItemGroupCount = GarageScrollGroupNum;

        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<scrollItemGroupCount; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();

                if(carNo == clItemTrigger.selectedCarNo) {
                    toggle.value = true;

                    UIGrid uiGrid = GetComponent<UIGrid>();
                    UICenterOnChild uiCenter = uiGrid.GetComponent<UICenterOnChild>();
                    uiCenter.CenterOn(scrollItemGroup.transform);

                    return clItemTrigger.isEnableOverLimit;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Switches off the toggle of every slot whose car number is -1, which ShowRentCarScrollList
    /// stores on its empty slots.
    /// </summary>
    public void DetachCarItem(bool isGarage)
    {
        int scrollItemGroupCount = GarageScrollGroupNum;

        foreach(var scrollItemGroup in mScrollList) {
            for(int childCnt=0; childCnt<scrollItemGroupCount; childCnt++) {
                string itemName = string.Format("CarItem{0}", childCnt);
                GameObject scrollItem = scrollItemGroup.transform.Find(itemName).gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                CardListItemTrigger clItemTrigger = scrollItem.GetComponent<CardListItemTrigger>();

                if(clItemTrigger.selectedCarNo == -1) {
                    toggle.value = false;
                }
            }
        }
    }

    /// <summary>
    /// Destroys every group of the current list, empties the list and resets the scroll view to its
    /// start. The parent needs a UIScrollView.
    /// </summary>
    public void RemoveScrollList()
    {
        if(mScrollList != null) {
            foreach(var scrollItemGroup in mScrollList) {
                // Groups destroyed elsewhere compare equal to null in Unity and are skipped.
                if(scrollItemGroup != null) {
                    NGUITools.Destroy(scrollItemGroup);
                }
            }
            // Emptying the list keeps later lookups from reaching destroyed groups.
            mScrollList.Clear();
        }

        UIScrollView uiScrollView = base.transform.parent.GetComponent<UIScrollView>();
        // Puts the scroll view back at its start so the next list is not shown at the old scroll
        // offset.
        uiScrollView.ResetPosition();
    }
}
