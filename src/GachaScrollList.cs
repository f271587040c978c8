/*
 * Builds paged NGUI scroll lists for the gacha catalogue and the coin shop. Each page is a copy of
 * the Item prefab holding 12 car slots or 8 card slots, filled from a car list or from the coin
 * shop table. Both Show methods reset the icon count, destroy earlier pages, scale the list to the
 * Panel-Popup scale, fill slots and hide unused ones, then reposition the UIGrid. Icons load in
 * coroutines that count finished loads, and scrollListComplete fires at the end of a Show only if
 * that count already equals the item count. Each slot's trigger receives the car or card data that
 * its tap handler later reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tellalix.protocol;

public class GachaScrollList : MonoBehaviour
{
    public GameObject Item;
    /// <summary>
    /// Pages created by the latest Show call; RemoveScrollList destroys and clears them, and
    /// SetNewIcon walks them.
    /// </summary>
    List<GameObject> mScrollList;
    /// <summary>
    /// Static, so every instance shares it; any instance's OnDestroy sets it to null, and the next
    /// InitInstance fetches it again.
    /// </summary>
    static GarageDataManager garageDataManager = null;
    /// <summary>
    /// Slots per catalogue page; the Item prefab needs children named CarItem0 to CarItem11 for the
    /// fill loop's Find calls to succeed.
    /// </summary>
    public const int CatalogueScrollGroupNum = 12;

    float ratioScaleX;
    float ratioScaleY;

    /// <summary>
    /// スクロールアイテム数
    /// </summary>
    int scrollItemCount;
    /// <summary>
    /// 表示済みのアイテム数
    /// </summary>
    int curScrollItemIndex;

    /// <summary>
    /// Slots per coin shop page; SetNewIcon scans slots 7 down to 0, which matches this count.
    /// </summary>
    public const int CoinshopScrollGroupNum = 8;
    public delegate void ScrollListComplete();
    public event ScrollListComplete scrollListComplete;

    /// <summary>
    /// Resets the finished-icon count and creates any missing references; both Show methods call it
    /// first, so the count starts at 0 for each new list.
    /// </summary>
    public void InitInstance()
    {
        curScrollItemIndex = 0;

        if (garageDataManager == null)
        {
            garageDataManager = GarageDataManager.instance;
        }

        if (mScrollList == null)
        {
            mScrollList = new List<GameObject>();
        }
    }

    void OnDestroy()
    {
        Item = null;
        mScrollList = null;
        garageDataManager = null;
    }

    /// <summary>
    /// ガチャカタログ用スクロールリスト
    /// </summary>
    public void ShowGachaCatalogueScrollList(List<short> list)
    {
        InitInstance();

        RemoveScrollList();

        // Stored for the completion test at the end of this method.
        scrollItemCount = list.Count;

        // The popup panel's local scale drives the clip size and this list's scale, so an object
        // named Panel-Popup has to exist when this runs.
        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float posx = 0 * ratioScaleX;
        this.transform.parent.localPosition = new Vector3(posx, -50, 0);

        UIPanel panel = this.transform.parent.GetComponent<UIPanel>();
        // A clip region of 1180 by 620 units at the popup's scale: at scale 0.5 it becomes 590 by
        // 310.
        panel.baseClipRegion = new Vector4(0, 0, 1180 * ratioScaleX, 620 * ratioScaleY);
        this.transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0);
        this.transform.localPosition = new Vector3(0 * ratioScaleX, 300 * ratioScaleY, 0);

        // The page count is the ceiling of items over 12, with at least one page: 25 items give 2
        // remainder 1, so 3 pages, and 0 items give 1 page with every slot hidden.
        int quo = list.Count / CatalogueScrollGroupNum;
        int rem = list.Count % CatalogueScrollGroupNum;

        if (rem != 0)
        {
            quo++;
        }

        if (quo == 0)
        {
            quo = 1;
        }

        // index walks the list across all pages, so page 2 starts at list[12].
        int index = 0;

        for (int i = 0; i < quo; i++)
        {
            GameObject gm = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            gm.transform.parent = this.transform;
            gm.transform.localScale = new Vector3(1, 1, 1);

            for (int carListNum = 0; carListNum < CatalogueScrollGroupNum; carListNum++)
            {
                string carItemObjName = string.Format("CarItem{0}", carListNum);
                GameObject scrollItem = gm.transform.Find(carItemObjName).gameObject;
                GameObject detail = scrollItem.transform.Find("UI-CarInfo").gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                toggle.value = false;

                CarDetailInfoScrollItemTrigger trigger = scrollItem.GetComponent<CarDetailInfoScrollItemTrigger>();

                UITexture icon = scrollItem.transform.Find("Texture_Icon").GetComponent<UITexture>();

                // True while unfilled entries remain; with 25 items, the third page fills slot 0
                // from list[24] and hides slots 1 to 11.
                if (index <= list.Count - 1)
                {
                    NGUITools.SetActive(detail, true);

                    short car = list[index];
                    string iconFileName = string.Format("{0}", car);

                    // The icon name is the car number as text, so car 1231 loads 1231 from the
                    // CarIcon bundle; the load finishes later in LoadCarIcon.
                    StartCoroutine(LoadCarIcon(icon, iconFileName));

                    toggle.group = 1;
                    UILabel name = detail.transform.Find("Label-CarName").GetComponent<UILabel>();
                    name.text = Localization.Localize(GarageDataManager.GetCarName(car));
                    int grade = GarageDataManager.GetCarGrade(car);
                    UISprite gradeImg = detail.transform.Find("Grade").GetComponent<UISprite>();
                    // Grade sprites are numbered from 0, so grade 3 shows popup_c2.
                    gradeImg.spriteName = string.Format("popup_c{0}", grade - 1);

                    trigger.carNo = list[index];
                    trigger.carLv = 0;
                    trigger.type = UICarInfoPopupManager.infoType.CATALOG;

                    index++;
                }
                else
                {
                    // Car number 0 marks an empty slot for the trigger; the hidden detail and zero
                    // alpha keep the slot blank.
                    trigger.carNo = 0;
                    trigger.carLv = 0;
                    NGUITools.SetActive(detail, false);
                    icon.alpha = 0;
                }
            }

            mScrollList.Add(gm);
        }

        // Reposition runs after every page is parented, so the grid lays out the final set.
        GetComponent<UIGrid>().Reposition();

        if (scrollListComplete != null)
        {
            // Fires here only for an empty list, or when every icon callback has already counted
            // by this point; LoadCarIcon only counts and does not raise the event itself.
            if (scrollItemCount == 0 || curScrollItemIndex == scrollItemCount)
            {
                scrollListComplete();
            }
        }
    }

    /// <summary>
    /// サークルカタログ購入画面用スクロールリスト
    /// </summary>
    public void ShowGachaCoinShopScrollList(Dictionary<short, player_card_coin_shop_info> coinShopInfoDic)
    {
        InitInstance();

        RemoveScrollList();

        // Slot order follows the dictionary's key enumeration order, and each key is kept so the
        // slot can look its entry up again.
        List<short> list = new List<short>();
        foreach (var info in coinShopInfoDic)
        {
            foreach (var prop in info.Value.GetPropTable())
            {
            }

            list.Add(info.Key);
        }

        scrollItemCount = list.Count;

        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;
        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float posx = 0 * ratioScaleX;
        // This list sits at y 0 with a 520-unit clip and a 260 offset, against -50, 620 and 300
        // for the catalogue.
        this.transform.parent.localPosition = new Vector3(posx, 000, 0);

        UIPanel panel = this.transform.parent.GetComponent<UIPanel>();
        panel.baseClipRegion = new Vector4(0, 0, 1180 * ratioScaleX, 520 * ratioScaleY);
        this.transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0);
        this.transform.localPosition = new Vector3(0 * ratioScaleX, 260 * ratioScaleY, 0);

        int quo = list.Count / CoinshopScrollGroupNum;
        int rem = list.Count % CoinshopScrollGroupNum;

        if (rem != 0)
        {
            quo++;
        }

        if (quo == 0)
        {
            quo = 1;
        }

        int index = 0;

        for (int i = 0; i < quo; i++)
        {
            GameObject gm = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            gm.transform.parent = this.transform;
            gm.transform.localScale = new Vector3(1, 1, 1);

            for (int cardListNum = 0; cardListNum < CoinshopScrollGroupNum; cardListNum++)
            {
                string cardItemObjName = string.Format("CardItem{0}", cardListNum);
                GameObject scrollItem = gm.transform.Find(cardItemObjName).gameObject;
                GameObject detail = scrollItem.transform.Find("UI-CarInfo").gameObject;
                UIToggle toggle = scrollItem.transform.Find("Toggle").GetComponent<UIToggle>();
                toggle.value = false;

                GachaTrigger trigger = scrollItem.GetComponent<GachaTrigger>();

                UITexture icon = scrollItem.transform.Find("Texture_Icon").GetComponent<UITexture>();

                UISprite _new = detail.transform.Find("new").GetComponent<UISprite>();
                _new.gameObject.SetActive(false);

                if (index <= list.Count - 1)
                {
                    player_card_coin_shop_info info = coinShopInfoDic[list[index]];

                    NGUITools.SetActive(detail, true);

                    // The displayed card comes from property 302 of the entry, not from the
                    // dictionary key, which goes to trigger.index.
                    short card = (short)info.GetPropTable(302);

                    // NEWアイコン表示
                    if(card == GachaDataManager.instance.isCoinShopNeedNewBtn)
                    {
                        // Only a slot whose card equals GachaDataManager.isCoinShopNeedNewBtn
                        // shows the icon, because every slot's icon was switched off above.
                        _new.gameObject.SetActive(true);    
                    }

                    {
                        string iconFileName = string.Format("{0}", card);

                        StartCoroutine(LoadCarIcon(icon, iconFileName));
                    }
                    toggle.group = 1;
                    UILabel name = detail.transform.Find("Label-CarName").GetComponent<UILabel>();
                    name.text = Localization.Localize(GarageDataManager.GetCarName(card));
                    int grade = GarageDataManager.GetCarGrade(card);
                    UISprite dim = detail.transform.Find("Dim").GetComponent<UISprite>();
                    UISprite gradeImg = detail.transform.Find("Grade").GetComponent<UISprite>();
                    gradeImg.spriteName = string.Format("popup_c{0}", grade - 1);
                    UILabel priceLabel = detail.transform.Find("Label-Price").GetComponent<UILabel>();
                    UISprite coinIcon = priceLabel.gameObject.transform.Find("CoinIcon").GetComponent<UISprite>();
                    UISprite okIcon = detail.transform.Find("CheckIcon").GetComponent<UISprite>();

                    // n0 adds group separators and no decimals, so 12000 shows as 12,000 under a
                    // culture that uses commas.
                    priceLabel.text = string.Format("{0:n0}", info.GetPropTable(366));

                    UILabel lockLabel = detail.transform.Find("Label-Lock").GetComponent<UILabel>();

                    // 購入条件をクリアしている
                    if (PlayerDataManager.instance.GetPlayerLevel() >=
                        info.GetPropTable(841) &&
                        info.GetPropTable(842) == 0) // 未購入
                    {
                        // Buyable means the level meets property 841 and property 842 is 0, the
                        // same test CheckCoinShopNewIcon uses.
                        NGUITools.SetActive(dim.gameObject, false);
                        NGUITools.SetActive(lockLabel.gameObject, false);
                        NGUITools.SetActive(okIcon.gameObject, false);

                        // 購入可能
                        priceLabel.color = new Color(1, 1, 1);
                        coinIcon.color = new Color(1, 1, 1);

                        
                        trigger.isEnableBuy = true;
                    }
                    else
                    {
                        // Reached when the level is short or property 842 is not 0. A property 842
                        // of 1 shows the check icon; otherwise a short level shows the
                        // requirement, such as Lv.15. If 842 holds another value and the level is
                        // met, the lock label and check icon keep their prefab state.
                        NGUITools.SetActive(dim.gameObject, true);

                        // 購入不能
                        priceLabel.color = new Color(0.5f, 0.5f, 0.5f);
                        coinIcon.color = new Color(0.5f, 0.5f, 0.5f);

                        // 購入済み
                        if (info.GetPropTable(842) == 1)
                        {
                            NGUITools.SetActive(lockLabel.gameObject, false);
                            NGUITools.SetActive(okIcon.gameObject, true);
                        }
                        
                        // レベル不足
                        else if (PlayerDataManager.instance.GetPlayerLevel() < info.GetPropTable(841))
                        {
                            NGUITools.SetActive(okIcon.gameObject, false);

                            NGUITools.SetActive(lockLabel.gameObject, true);
                            lockLabel.text = string.Format("Lv.{0}", info.GetPropTable(841));
                        }

                        
                        trigger.isEnableBuy = false;
                    }

                    trigger.cardPrice = info.GetPropTable(366);
                    // index holds the shop dictionary key and selectedCarNo the card number;
                    // GachaTrigger passes both on when the slot is tapped.
                    trigger.index = list[index];
                    trigger.selectedCarNo = (int)info.GetPropTable(302);

                    index++;
                }
                else
                {
                    // A selectedCarNo of 0 makes GachaTrigger ignore taps on this empty slot.
                    trigger.index = 0;
                    trigger.selectedCarNo = 0;
                    NGUITools.SetActive(detail, false);
                    trigger.isEnableBuy = false;
                    icon.alpha = 0;
                }
            }

            mScrollList.Add(gm);
        }

        GetComponent<UIGrid>().Reposition();

        if (scrollListComplete != null)
        {
            if (scrollItemCount == 0 || curScrollItemIndex == scrollItemCount)
            {
                scrollListComplete();
            }
        }
    }

    /// <summary>
    /// 購入状態を反映したNewアイコンを表示する
    /// </summary>
    public void SetNewIcon()
    {
        // Scans pages in order and slots from 7 down to 0, and stops the whole method at the first
        // slot whose check icon is on, or at the first slot whose dim is off, which then gets the
        // new icon; at most one icon is turned on per call. activeSelf reads each object's own
        // flag, so slots with hidden details are still tested. Example: on the first page, if slot
        // 7 is dimmed without a check and slot 6 is not dimmed, slot 6 gets the icon.
        foreach (var scrollItem in mScrollList)
        {
            for (int cardListNum = 7; cardListNum >= 0; cardListNum--)
            {
                string cardItemObjName = string.Format("CardItem{0}", cardListNum);
                GameObject item = scrollItem.transform.Find(cardItemObjName).gameObject;
                GameObject detail = item.transform.Find("UI-CarInfo").gameObject;

                UISprite dim = detail.transform.Find("Dim").GetComponent<UISprite>();
                UISprite _new = detail.transform.Find("new").GetComponent<UISprite>();
                UISprite okIcon = detail.transform.Find("CheckIcon").GetComponent<UISprite>();

                if (okIcon.gameObject.activeSelf)
                {
                    return;
                }

                if (!dim.gameObject.activeSelf)
                {
                    _new.gameObject.SetActive(true);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Waits for the texture load from the CarIcon bundle. Each loaded icon gets its own new
    /// Material with the Unlit/Transparent Colored shader before the texture is set and shown. A
    /// load is counted only when scrollListComplete has a subscriber, so otherwise the count stays
    /// 0.
    /// </summary>
    IEnumerator LoadCarIcon(UITexture carTexture, string fileName)
    {
        yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", fileName, (Texture2D texture) =>
        {
            // A texture destroyed with its page compares equal to null in Unity, so late loads for
            // removed pages are skipped and not counted.
            if (carTexture != null)
            {
                carTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                carTexture.mainTexture = texture;
                NGUITools.SetActive(carTexture.gameObject, true);

                if (scrollListComplete != null)
                {
                    curScrollItemIndex++;
                }
            }
        }));
    }

    /// <summary>
    /// Destroys every page, empties the list and returns the scroll view to its start; the parent
    /// must carry a UIScrollView.
    /// </summary>
    public void RemoveScrollList()
    {
        if (mScrollList != null)
        {
            foreach (GameObject obj in mScrollList)
            {
                if (obj != null)
                {
                    NGUITools.Destroy(obj);
                }
            }
            mScrollList.Clear();
        }

        UIScrollView scrollview = this.transform.parent.GetComponent<UIScrollView>();
        scrollview.ResetPosition();
    }
}
