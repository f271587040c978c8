/*
 * Builds ranking rows from a dictionary of per-player rank info. Each entry clones the Item
 * template and fills in rank, nickname, country, flag, race time, car icon, car grade and car
 * level. Both public coroutines first clear the old rows through RemoveScrollList, then size and
 * place the panel by the scale of the "Panel-Popup" object. Each texture load is awaited through
 * AssetBundleManager before the loop goes on, so rows are built one after another. mScrollList
 * keeps every row it creates so the next rebuild or RemoveScrollList can destroy them. The world
 * version raises onListReady at the end, while the player version centers the list on the local
 * player's row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

/// <summary>
/// Builds the world ranking and player ranking rows. Rows are scaled by the "Panel-Popup" scale.
/// </summary>
public class WorldRankingScrollList : MonoBehaviour
{
    /// <summary>
    /// Template cloned once per dictionary entry. It must carry every child name looked up below,
    /// plus CarDetailInfoScrollItemTrigger and UserDetailInfoScrollItemTrigger, because their
    /// members are used right after GetComponent.
    /// </summary>
    public GameObject Item;

    /// <summary>
    /// Listener type for onListReady. Only ShowWorldRankingScrollList raises it, after the grid is
    /// laid out and scrolling is set.
    /// </summary>
    public delegate void OnListReady();
    public event OnListReady onListReady;

    /// <summary>
    /// Rows made by the last build. It is null until InitInstance runs, and RemoveScrollList
    /// empties it.
    /// </summary>
    List<GameObject> mScrollList;

    /// <summary>
    /// Popup scale, read again at the start of each build. It scales the clip region, the list
    /// offsets and the list transform.
    /// </summary>
    float ratioScaleX;
    float ratioScaleY;
    /// <summary>
    /// Creates the row list only once, so a second call keeps the existing list and its rows.
    /// </summary>
    public void InitInstance()
    {
        if (mScrollList == null)
        {
            mScrollList = new List<GameObject>();
        }
    }

    /// <summary>
    /// Rebuilds the world ranking list in dictionary enumeration order. Each flag and car icon load
    /// is awaited, so rows appear one at a time.
    /// </summary>
    public IEnumerator ShowWorldRankingScrollList(Dictionary<int, tellalix.protocol.player_world_rank_info> rankDic)
    {
        // Makes sure the list exists, because mScrollList.Add runs later in the loop.
        InitInstance();

        // Old rows are destroyed and the scroll view is reset before any new row is added, so rows
        // from two builds never mix.
        RemoveScrollList();

        // GameObject.Find searches by name on every call, so an object named "Panel-Popup" must be
        // active when the list is built.
        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;

        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        float posX = 8.0f * ratioScaleX;
        float posY = 57f;
        // The x offset follows the popup scale, but the y offset of 57 is fixed.
        transform.parent.localPosition = new Vector3(posX, posY, 0);

        UIPanel panel = transform.parent.GetComponent<UIPanel>();
        // Clip size is 1200x236 scaled by the popup. For example, a scale of 0.5 gives 600x118.
        panel.baseClipRegion = new Vector4(0, 21, 1200 * ratioScaleX, 236 * ratioScaleY);

        // The list itself takes the popup scale, so each row, reset to local scale 1 below, ends
        // up drawn at the popup scale.
        transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0);
        // The offset is scaled too. For example, a scale of 0.5 puts the list at 10.5, 48.5.
        transform.localPosition = new Vector3(21 * ratioScaleX, 97 * ratioScaleY, 0);

        int cnt = 0;

        foreach (KeyValuePair<int, tellalix.protocol.player_world_rank_info> pair in rankDic)
        {
            // The clone is parented after creation. Its local scale is then reset to 1 so it only
            // picks up the list's scale.
            GameObject item = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            item.transform.parent = transform;
            item.transform.localScale = new Vector3(1, 1, 1);

            tellalix.protocol.player_world_rank_info info = pair.Value;

            GameObject carInfo = item.transform.Find("CarInfo").gameObject;
            UISprite background1 = item.transform.Find("Background1").GetComponent<UISprite>();
            UISprite background2 = item.transform.Find("Background2").GetComponent<UISprite>();

            UILabel labelNickName = item.transform.Find("Label-NickName").GetComponent<UILabel>();
            labelNickName.text = info.GetTextTable((short)tellalix.protocol.PlayerTextType.NICK_NAME);
            // Both halves are read as int props and reinterpreted as unsigned before they are
            // joined below.
            uint high = (uint)info.GetPropTable((short)tellalix.protocol.PlayerPropType.PLAYER_NO_MSB);
            uint low = (uint)info.GetPropTable((short)tellalix.protocol.PlayerPropType.PLAYER_NO_LSB);
            // Joins two 32-bit props into a 64-bit player number. The uint casts keep a negative
            // low half from sign-extending. For example, high 1 and low 5 give 4294967301.
            long player_no = ((long)high << 32) | (long)low;

            GameObject goForNormal = item.transform.Find("ForNormal").gameObject;
            GameObject goForTop123 = item.transform.Find("ForTop123").gameObject;
            UILabel labelRankNormal = goForNormal.transform.Find("Label_rank_normal").GetComponent<UILabel>();
            UILabel labelRankNormalTh = goForNormal.transform.Find("Label_th").GetComponent<UILabel>();
            UILabel labelRankingTop123 = goForTop123.transform.Find("Label-Ranking_top123").GetComponent<UILabel>();
            UILabel labelRankingTop123Th = goForTop123.transform.Find("Label_th").GetComponent<UILabel>();
            UISprite spriteTopTrophy = goForTop123.transform.Find("Sprite_top_trophy").GetComponent<UISprite>();

            UILabel labelTime = item.transform.Find("Label-Time").GetComponent<UILabel>();

            // Rank decides which of the two row layouts is shown, and it is also saved for
            // centering in the player list.
            int playerRank = info.GetPropTable((short)tellalix.protocol.PlayerPropType.WORLD_RANK);
            int raceTime = info.GetPropTable((short)tellalix.protocol.PlayerPropType.WEEKLY_RACE);

            /*
             * 1, 2, 3위 세팅
             */
            if(playerRank < 4)
            {
                // Ranks below 4 use the trophy layout. For example, rank 2 shows "2", the suffix
                // "ND" and the lque_record_list_2nd sprite.
                labelRankingTop123.text = playerRank.ToString();
                switch (playerRank)
                {
                    case 1:
                        spriteTopTrophy.spriteName = "lque_record_list_1st"; // lque_record_list_1st lque_record_list_2nd lque_record_list_3rd
                        labelRankingTop123Th.text = "ST";
                        break;
                    case 2:
                        spriteTopTrophy.spriteName = "lque_record_list_2nd"; // lque_record_list_1st lque_record_list_2nd lque_record_list_3rd
                        labelRankingTop123Th.text = "ND";
                        break;
                    case 3:
                        spriteTopTrophy.spriteName = "lque_record_list_3rd"; // lque_record_list_1st lque_record_list_2nd lque_record_list_3rd
                        labelRankingTop123Th.text = "RD";
                        break;
                }
                
                // Exactly one of the two layouts is left active on each row.
                goForTop123.SetActive(true);
                goForNormal.SetActive(false);
            }
            else
            {
                labelRankNormal.text = playerRank.ToString();
                // Only x of the suffix label is recomputed. Its y and z stay as they are in the
                // template.
                Vector3 pos = labelRankNormalTh.transform.localPosition;
                int width = 0;
                // Width grows 24 per digit and moves the suffix label right of the number. For
                // example, rank 250 gives 72, so x = 36 + label x + 5. Ranks above 5000 keep width
                // 0.
                if(playerRank < 10)
                {
                    width = 24;
                }
                else if(10 <= playerRank && playerRank < 100)
                {
                    width = 48;
                }
                else if (100 <= playerRank && playerRank < 1000)
                {
                    width = 72;
                }
                else if (1000 <= playerRank && playerRank <= 5000)
                {
                    width = 96;
                }

                // width / 2 is integer division, which is exact here because every width is even.
                pos.x = width / 2 + labelRankNormal.transform.localPosition.x + 5.0f;
                // The new position is written back, because Vector3 is a value type and changing
                // pos alone does nothing to the label.
                labelRankNormalTh.transform.localPosition = pos;

                goForTop123.SetActive(false);
                goForNormal.SetActive(true);
            }

            /*
             * time 세팅
             */
            labelTime.text = Util.RaceTimeToString(raceTime);

            /*
             * 국적 세팅
             */            
            string countryCode = info.GetTextTable((short)tellalix.protocol.PlayerTextType.COUNTRY_CODE);
            // The country code is shown as text and is also the asset name used to load the flag.
            UILabel labelCountry = item.transform.Find("Label_country").GetComponent<UILabel>();
            labelCountry.text = countryCode;

            UITexture flagIcon = item.transform.Find("Texture-Flag").GetComponent<UITexture>();
            // The row loop waits here until the flag texture has loaded, so a row's car icon is
            // only requested after its flag.
            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryCode, 
				delegate(Texture2D texture) {
					flagIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					flagIcon.mainTexture = texture;
				}
			));

            // 색깔
            if (player_no == AuthConnector.playerID)
            {
                // Background2 marks the local player's row. The 64-bit number rebuilt above is
                // compared with AuthConnector.playerID.
                NGUITools.SetActive(background1.gameObject, false);
                NGUITools.SetActive(background2.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(background1.gameObject, true);
                NGUITools.SetActive(background2.gameObject, false);
            }

            /*
             * 자동차 정보 세팅
             */
            UITexture carIcon = carInfo.transform.Find("Texture-CarIcon").GetComponent<UITexture>(); // 자동차 아이콘 tex
            int carNo = info.GetPropTable((short)tellalix.protocol.PlayerPropType.CLASS_A_NODE_NO);
            // The thousands digit of the car number is its grade. For example, car 3012 is grade
            // 3, which shows only "Type3". Grades outside 1 to 5 show no grade icon.
            int carGrade = carNo / 1000;

            // The file name is the prefix followed by the number. For example, car 3012 gives
            // "parts_car_3012".
            string carIconFilePath = string.Format("{0}{1}", "parts_car_", carNo);
            // Car number 0 means no car, so no icon is loaded.
            if(carNo != 0)
            {
                yield return StartCoroutine(LoadPartsIcon(carIcon, carIconFilePath));
            }

            // Type1 to Type5 are grade icons, and only the one equal to carGrade is turned on. Car
            // 3012 turns on Type3 only.
            for (int i = 0; i < 5; ++i)
            {
                string key = string.Format("Type{0}", i + 1);
                UISprite carGradeIcon = (UISprite)carInfo.transform.Find(key).GetComponent<UISprite>();
                if (carGrade == (i + 1))
                {
                    NGUITools.SetActive(carGradeIcon.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(carGradeIcon.gameObject, false);
                }
            }

            int carLv = info.GetPropTable((short)tellalix.protocol.PlayerPropType.PTYPE_C_LEVEL);

            UILabel labelCarLvl = carInfo.transform.Find("Label-Lv").GetComponent<UILabel>();
            // The label text is always written. It is only ever hidden here, so a nonzero level
            // leaves its active state as cloned from Item.
            labelCarLvl.text = string.Format("{0}", carLv);

            // 0레벨은 표시안함.
            if (carLv == 0)
            {
                labelCarLvl.gameObject.SetActive(false);
            }

            // Stores this row's car numbers on its trigger component.
            CarDetailInfoScrollItemTrigger carTrigger = item.GetComponent<CarDetailInfoScrollItemTrigger>();
            carTrigger.carLv = (short)carLv;
            // Both values are narrowed to short. Values outside the short range wrap around.
            carTrigger.carNo = (short)carNo;

            UserDetailInfoScrollItemTrigger userTrigger = item.GetComponent<UserDetailInfoScrollItemTrigger>();
            // The full 64-bit player number is stored, with no narrowing.
            userTrigger.playerNo = player_no;

            // Recorded so the next RemoveScrollList can destroy this row.
            mScrollList.Add(item);
            cnt++;
        }

        // Called once after all rows are added, so the grid lays them out in their final order.
        GetComponent<UIGrid>().Reposition();

        // Scrolling is turned off for fewer than 3 rows.
        if (cnt < 3)
        {
            transform.parent.gameObject.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            transform.parent.gameObject.GetComponent<UIScrollView>().enabled = true;
        }

        // The listener is called once and then removed. Later rebuilds call nothing unless it is
        // subscribed again.
        if (onListReady != null)
        {
            onListReady();
            onListReady = null;
        }
    }

    /// <summary>
    /// Same rows as the world list, but scrolls so the local player's row is centered.
    /// </summary>
    public IEnumerator ShowPlayerRankingScrollList(Dictionary<int, tellalix.protocol.player_world_rank_info> rankDic)
    {
        // Same setup as the world list. Only the offsets and clip position differ, and the local
        // player's row is tracked.
        InitInstance();

        RemoveScrollList();

        // The local player's row and rank found in the loop. If several rows match, the last one
        // is kept.
        GameObject targetObj = null;
        int targetObjRank = 0;

        ratioScaleX = GameObject.Find("Panel-Popup").gameObject.transform.localScale.x;

        ratioScaleY = GameObject.Find("Panel-Popup").gameObject.transform.localScale.y;

        // This list sits at a different place: x is 32 times the scale and y is a fixed -220.
        float posX = 32f * ratioScaleX;
        float posY = -220f;
        transform.parent.localPosition = new Vector3(posX, posY, 0);

        UIPanel panel = transform.parent.GetComponent<UIPanel>();
        // Same 1200x236 size scaled by the popup, with the clip center y at -18 instead of 21.
        panel.baseClipRegion = new Vector4(0, -18, 1200 * ratioScaleX, 236 * ratioScaleY);

        transform.localScale = new Vector3(ratioScaleX, ratioScaleY, 0);
        // Only y is offset here. For example, a scale of 0.5 gives y 30.12.
        transform.localPosition = new Vector3(0 * ratioScaleX, 60.24f * ratioScaleY, 0);


        int cnt = 0;

        foreach (KeyValuePair<int, tellalix.protocol.player_world_rank_info> pair in rankDic)
        {
            GameObject item = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            item.transform.parent = transform;
            item.transform.localScale = new Vector3(1, 1, 1);

            tellalix.protocol.player_world_rank_info info = pair.Value;

            GameObject carInfo = item.transform.Find("CarInfo").gameObject;
            UISprite background1 = item.transform.Find("Background1").GetComponent<UISprite>();
            UISprite background2 = item.transform.Find("Background2").GetComponent<UISprite>();

            UILabel labelNickName = item.transform.Find("Label-NickName").GetComponent<UILabel>();
            labelNickName.text = info.GetTextTable((short)tellalix.protocol.PlayerTextType.NICK_NAME);
            uint high = (uint)info.GetPropTable((short)tellalix.protocol.PlayerPropType.PLAYER_NO_MSB);
            uint low = (uint)info.GetPropTable((short)tellalix.protocol.PlayerPropType.PLAYER_NO_LSB);
            // Same join as in the world list. For example, high 0 and low 7 give player number 7.
            long player_no = ((long)high << 32) | (long)low;

            GameObject goForNormal = item.transform.Find("ForNormal").gameObject;
            GameObject goForTop123 = item.transform.Find("ForTop123").gameObject;
            UILabel labelRankNormal = goForNormal.transform.Find("Label_rank_normal").GetComponent<UILabel>();
            UILabel labelRankNormalTh = goForNormal.transform.Find("Label_th").GetComponent<UILabel>();
            UILabel labelRankingTop123 = goForTop123.transform.Find("Label-Ranking_top123").GetComponent<UILabel>();
            UILabel labelRankingTop123Th = goForTop123.transform.Find("Label_th").GetComponent<UILabel>();
            UISprite spriteTopTrophy = goForTop123.transform.Find("Sprite_top_trophy").GetComponent<UISprite>();
            UILabel labelTime = item.transform.Find("Label-Time").GetComponent<UILabel>();

            // The rank is kept for the local player's row and decides whether centering runs.
            int playerRank = info.GetPropTable((short)tellalix.protocol.PlayerPropType.WORLD_RANK);
            int raceTime = info.GetPropTable((short)tellalix.protocol.PlayerPropType.WEEKLY_RACE);

            /*
             * 1, 2, 3위 세팅
             */
            if (playerRank < 4)
            {
                labelRankingTop123.text = playerRank.ToString();
                switch (playerRank)
                {
                    case 1:
                        spriteTopTrophy.spriteName = "lque_record_list_1st"; // lque_record_list_1st lque_record_list_2nd lque_record_list_3rd
                        labelRankingTop123Th.text = "ST";
                        break;
                    case 2:
                        spriteTopTrophy.spriteName = "lque_record_list_2nd"; // lque_record_list_1st lque_record_list_2nd lque_record_list_3rd
                        labelRankingTop123Th.text = "ND";
                        break;
                    case 3:
                        spriteTopTrophy.spriteName = "lque_record_list_3rd"; // lque_record_list_1st lque_record_list_2nd lque_record_list_3rd
                        labelRankingTop123Th.text = "RD";
                        break;
                }

                goForTop123.SetActive(true);
                goForNormal.SetActive(false);
            }
            else
            {
                labelRankNormal.text = playerRank.ToString();
                Vector3 pos = labelRankNormalTh.transform.localPosition;
                int width = 0;
                if (playerRank < 10)
                {
                    width = 24;
                }
                else if (10 <= playerRank && playerRank < 100)
                {
                    width = 48;
                }
                else if (100 <= playerRank && playerRank < 1000)
                {
                    width = 72;
                }
                else if (1000 <= playerRank && playerRank <= 5000)
                {
                    width = 96;
                }

                pos.x = width / 2 + labelRankNormal.transform.localPosition.x + 5.0f;
                labelRankNormalTh.transform.localPosition = pos;

                goForTop123.SetActive(false);
                goForNormal.SetActive(true);
            }

            /*
             * time 세팅
             */
            labelTime.text = Util.RaceTimeToString(raceTime);

            // 국적
            string countryCode = info.GetTextTable((short)tellalix.protocol.PlayerTextType.COUNTRY_CODE);
            UILabel labelCountry = item.transform.Find("Label_country").GetComponent<UILabel>();
            labelCountry.text = countryCode;

            UITexture flagIcon = item.transform.Find("Texture-Flag").GetComponent<UITexture>();
            // The loop waits for each flag just as the world list does, so the local row is only
            // known once its turn comes.
            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryCode,
                delegate(Texture2D texture)
                {
                    flagIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    flagIcon.mainTexture = texture;
                }
            ));

            // 색깔
            if (player_no == AuthConnector.playerID)
            {
                // Remembered for centering once all rows are built.
                targetObj = item;
                targetObjRank = playerRank;
                NGUITools.SetActive(background1.gameObject, false);
                NGUITools.SetActive(background2.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(background1.gameObject, true);
                NGUITools.SetActive(background2.gameObject, false);
            }

            /*
             * 자동차 정보 세팅
             */
            UITexture carIcon = carInfo.transform.Find("Texture-CarIcon").GetComponent<UITexture>(); // 자동차 아이콘 tex
            // The thousands digit again gives the grade shown by the Type icons below.
            int carNo = info.GetPropTable((short)tellalix.protocol.PlayerPropType.CLASS_A_NODE_NO);
            int carGrade = carNo / 1000;

            string carIconFilePath = string.Format("{0}{1}", "parts_car_", carNo);
            if (carNo != 0)
            {
                yield return StartCoroutine(LoadPartsIcon(carIcon, carIconFilePath));
            }

            for (int i = 0; i < 5; ++i)
            {
                string key = string.Format("Type{0}", i + 1);
                UISprite carGradeIcon = (UISprite)carInfo.transform.Find(key).GetComponent<UISprite>();
                if (carGrade == (i + 1))
                {
                    NGUITools.SetActive(carGradeIcon.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(carGradeIcon.gameObject, false);
                }
            }

            int carLv = info.GetPropTable((short)tellalix.protocol.PlayerPropType.PTYPE_C_LEVEL);

            UILabel labelCarLvl = carInfo.transform.Find("Label-Lv").GetComponent<UILabel>();
            labelCarLvl.text = string.Format("{0}", carLv);

            // 0레벨은 표시안함.
            if (carLv == 0)
            {
                labelCarLvl.gameObject.SetActive(false);
            }

            CarDetailInfoScrollItemTrigger carTrigger = item.GetComponent<CarDetailInfoScrollItemTrigger>();
            carTrigger.carLv = (short)carLv;
            // Same narrowing to short as in the world list.
            carTrigger.carNo = (short)carNo;

            UserDetailInfoScrollItemTrigger userTrigger = item.GetComponent<UserDetailInfoScrollItemTrigger>();
            userTrigger.playerNo = player_no;

            mScrollList.Add(item);
            cnt++;
        }
        
        UICenterOnChild center = GetComponent<UICenterOnChild>();
        // Reposition runs before CenterOn, so the target row already has its final grid position
        // when the list is centered.
        GetComponent<UIGrid>().Reposition();

        // Centering is skipped when the local player is absent or holds rank 1. UICenterOnChild is
        // then turned off so it does not keep pulling the list.
        if (targetObj != null && targetObjRank != 1)
        {
            center.CenterOn(targetObj.transform);
        }

        // Turned off whether or not CenterOn ran.
        center.enabled = false;

        // Same rule as the world list: scrolling needs at least 3 rows. No onListReady call is
        // made here.
        if (cnt < 3)
        {
            transform.parent.gameObject.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            transform.parent.gameObject.GetComponent<UIScrollView>().enabled = true;
        }
    }

    /// <summary>
    /// Loads a car icon from the "PartsCar" bundle. The texture is checked because the row may have
    /// been destroyed before loading finished.
    /// </summary>
    IEnumerator LoadPartsIcon(UITexture carTexture, string fileName)
    {
        // Wraps the load in its own coroutine. Callers yield on it, so row building pauses until
        // the icon has loaded.
        yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", fileName,
            delegate(Texture2D texture)
            {
                // For each load, the callback creates a new material with the "Unlit/Transparent
                // Colored" shader before the texture is set.
                if (carTexture != null)
                {
                    carTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    carTexture.mainTexture = texture;
                }
            })
        );
    }

    /// <summary>
    /// Destroys the current rows and resets the scroll view. This is safe to call before
    /// InitInstance.
    /// </summary>
    public void RemoveScrollList()
    {
        // Rows are only destroyed when the list exists. The scroll view is reset in either case.
        if (mScrollList != null)
        {
            foreach(GameObject item in mScrollList)
            {
                // NGUITools.Destroy is called on every row from the last build.
                NGUITools.Destroy(item);
            }
            // Cleared so the list holds no references to destroyed rows before the next build adds
            // more.
            mScrollList.Clear();
        }
        // Needs a UIScrollView on the parent. ResetPosition returns the view to its start before
        // new rows are laid out.
        UIScrollView scrollView = transform.parent.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }
}
