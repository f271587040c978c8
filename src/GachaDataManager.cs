/*
 * Wraps the server calls for gacha draws, card building, over-limit upgrades and the coin shop
 * behind one lazily created instance. Each request method fills a request info with numbered
 * properties, attaches the current money info except for the gacha table request, and sends it
 * through a NetSender. Answers for the table, draws, building and over-limit go to handler
 * methods. Those handlers copy the returned money, level, car and card tables into DataManager,
 * then raise one success event or pass the server's code to errorResult. The coin shop calls
 * report through an Action the caller passes in, and keep the shop table in this instance.
 */
using System;
using System.Collections.Generic;
using tellalix.protocol;

public class GachaDataManager
{
    /// <summary>
    /// Cached DataManager singleton that the handlers write answer tables into; it is taken once,
    /// in the constructor.
    /// </summary>
    private DataManager dataMan;
    private static GachaDataManager m_instance = null;
    /// <summary>
    /// Set by StartOverLimiteCar and read back by OverLimitCarResultHandler, so it carries the
    /// unique-card choice across the server round trip; a second call before the first answer
    /// arrives overwrites it.
    /// </summary>
    private bool mIsUniqueCard;

    #region Event

    public delegate void BuildCardSuccess();
    public delegate void ErrorResult(int errorCode);
    public delegate void GachaListSuccess();
    /// <summary>
    /// sequenceDic holds only the answer properties whose keys lie strictly between 1000 and 9999,
    /// so keys 1000 and 9999 themselves never appear in it.
    /// </summary>
    public delegate void GachaResultSuccess(int result, int cardNo, int luckyPoint, Dictionary<short, int> sequenceDic);
    public delegate void OverLimitResultSuccess(bool isUseUniqueCard);

    /// <summary>
    /// The handlers invoke these events directly, so each event needs a subscriber before its
    /// matching request goes out.
    /// </summary>
    public event GachaListSuccess gachaListSuccess;
    public event GachaResultSuccess gachaResultSuccess;
    public event BuildCardSuccess buildCardSuccess;
    public event OverLimitResultSuccess overLimitResultSuccess;
    public event ErrorResult errorResult;

    #endregion

    /// <summary>
    /// Created on first read and then reused; the public constructor still allows extra instances,
    /// each with its own coin shop table and unique-card flag.
    /// </summary>
    public static GachaDataManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GachaDataManager();
            }
            return m_instance;
        }
    }

    public GachaDataManager()
    {
        this.dataMan = DataManager.instance;
    }

    //乱数列のリクエスト
    public void RequestGachaList()
    {
        game_request_info requestInfo = new game_request_info();
        // The answer comes back through the callback to GachaListHandler; unlike the player
        // requests below, this request carries no money info.
        NetSender<gc_ls_game_gacha_table_req, gc_ls_game_gacha_table_ans> sender = new NetSender<gc_ls_game_gacha_table_req, gc_ls_game_gacha_table_ans>();
        sender.GetReq().SetRequestInfo(requestInfo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
        sender.Send((answer) =>
        {
            GachaListHandler(answer);
        });
    }

    /// <summary>
    /// Returns the cars from carNoArray that pass three tests in turn: brand, a grade listed in
    /// filterList, and at least one spec flag from specList. brandIndex 4 selects brand 2 and
    /// brandIndex 3 selects brand 3; any other value turns the brand test off. Spec indexes 1 to 4
    /// read properties 472 to 475 of the car's game info, and a value of 1 passes. Example: with
    /// brandIndex 4, a car of brand 2 and grade 3, filterList {3}, specList {2, 4}, property 473 =
    /// 0 and property 475 = 1, the car is added once.
    /// </summary>
    public List<short> GetCarList(short[] carNoArray, List<int> filterList, List<int> specList, int brandIndex)
    {
        List<short> list = new List<short>();

        //ブランドindex
        int brandID = 0;
        if (brandIndex == 4)
        {
            brandID = 2;
        }
        else if (brandIndex == 3)
        {
            brandID = 3;
        }

        foreach (short carNo in carNoArray)
        {

            //グレードindex
            int gradeID = GarageDataManager.GetCarGrade(carNo);

            //グレード絞りこみ無し
            if (filterList.Count == 0)
            {
                // This test sits inside the loop, so an empty filterList returns on the first car
                // with the list still empty; an empty carNoArray skips the loop and also yields an
                // empty list.
                return list;
            }

            //ブランド絞りこみ無	or ブランド一致
            if ((brandID == 0) || brandID == GarageDataManager.GetCarBrand(carNo))
            {
                // A grade listed twice in filterList matches twice, so the same car can be added
                // twice, because the break below leaves only the spec loop.
                foreach (int grade in filterList)
                {
                    //該当グレード
                    if (grade == gradeID)
                    {
                        game_car_info gameCar = GarageDataManager.instance.GetGameCarInfo(carNo);

                        // An empty specList adds nothing, so the car is dropped even when brand
                        // and grade match; spec indexes outside 1 to 4 are ignored.
                        foreach (int specIndex in specList)
                        {
                            if (specIndex == 1)
                            {
                                if (gameCar.GetPropTable(472) == 1)
                                {
                                    list.Add(carNo);
                                    // Leaves the spec loop after the first matching flag, so one
                                    // grade match adds the car at most once.
                                    break;
                                }
                            }
                            else if (specIndex == 2)
                            {
                                if (gameCar.GetPropTable(473) == 1)
                                {
                                    list.Add(carNo);
                                    break;
                                }
                            }
                            else if (specIndex == 3)
                            {
                                if (gameCar.GetPropTable(474) == 1)
                                {
                                    list.Add(carNo);
                                    break;
                                }
                            }
                            else if (specIndex == 4)
                            {
                                if (gameCar.GetPropTable(475) == 1)
                                {
                                    list.Add(carNo);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        return list;
    }

    public void GachaListHandler(gc_ls_game_gacha_table_ans ans)
    {
        int result = ans.GetResult();

        if (result == Common.ErrorCode.SUCCESS)
        {
            Dictionary<short, game_gacha_info> gachaDic = new Dictionary<short, game_gacha_info>(ans.GetGachaTableInfo().GetGachaTable());
            foreach (KeyValuePair<short, game_gacha_info> gacha in gachaDic)
            {

                foreach (KeyValuePair<short, int> gachaInfo in gacha.Value.GetPropTable())
                {

                }
            }

            // DataManager receives the answer's gacha table before the success event fires, so
            // subscribers read the updated list.
            dataMan.UpdateGachaList(ans.GetGachaTableInfo().GetGachaTable());

            gachaListSuccess();
        }
        else
        {
            // Any code other than success goes to errorResult unchanged.
            errorResult(result);
        }
    }

    //ガチャの実行リクエスト
    public void RequestStartGacha(int gachaNo, int gachaPoolNo, bool isWithClover, int count)
    {
        // gachaNo, gachaPoolNo and count go out under properties 161, 219 and 162.
        // dataMan.tutorialGacha goes out under 763, and GachaResultHandler stores the answer's 763
        // back into it, so each draw sends the value the previous answer returned.
        player_request_info requestInfo = new player_request_info();
        requestInfo.SetPropTable(161, gachaNo);
        requestInfo.SetPropTable(763, dataMan.tutorialGacha);
        requestInfo.SetPropTable(219, gachaPoolNo);
        requestInfo.SetPropTable(162, count);

        //オプション
        if (isWithClover)
        {
            // The clover option is always written, as 1 or 0, so the property is present in every
            // draw request.
            requestInfo.SetPropTable(731, 1);
        }
        else
        {
            requestInfo.SetPropTable(731, 0);
        }

        NetSender<gc_ls_player_gacha_run_req, gc_ls_player_gacha_run_ans> sender = new NetSender<gc_ls_player_gacha_run_req, gc_ls_player_gacha_run_ans>();
        // The locally held money info travels with the draw, and GachaResultHandler writes the
        // answer's money table back through UpdatePlayerMoneyInfo.
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        sender.GetReq().SetRequestInfo(requestInfo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
        sender.Send((answer) =>
        {
            GachaResultHandler(answer);
        });
    }

    /// <summary>
    /// Handles a draw answer in three ways. Success updates the tutorial value, money and cards,
    /// then reports the drawn card. Codes 23401 and 23402 also report through gachaResultSuccess
    /// but update money only. Any other code goes to errorResult. Subscribers tell the first two
    /// cases apart by the result argument.
    /// </summary>
    public void GachaResultHandler(gc_ls_player_gacha_run_ans ans)
    {
        int result = ans.GetResult();

        Dictionary<short, int> sequenceDic = new Dictionary<short, int>();

        //ガチャ実行成功
        if (result == Common.ErrorCode.SUCCESS)
        {
            //100レアメータ部分(例：SQ.3810)を抽出(ID:1000 ~ ID.9999)
            Dictionary<short, int> sequenceDicM = new Dictionary<short, int>(ans.GetAnswerInfo().GetPropTable());
            foreach (KeyValuePair<short, int> seq in sequenceDicM)
            {
                // Both bounds are exclusive, so keys 1001 to 9998 are kept: key 5000 is copied,
                // while keys 1000 and 9999 are not.
                if (seq.Key > 1000 && seq.Key < 9999)
                {
                    sequenceDic.Add(seq.Key, seq.Value);
                }
            }

            //アチーブメント用処理 初ガチャ完了時にも実行する
            int googleAchieveFlg = ans.GetAnswerInfo().GetPropTable(15235);
            // A zero or negative value means nothing to report; a positive value is handed to
            // SendAchievement as it is.
            if (googleAchieveFlg > 0)
            {
                GoogleAchieveManager.SendAchievement(googleAchieveFlg);
            }

            dataMan.tutorialGacha = ans.GetAnswerInfo().GetPropTable(763);
            // The card number and lucky point come from properties 302 and 747 of the answer info
            // and go straight to the event.
            int cardNo = ans.GetAnswerInfo().GetPropTable(302);
            int luckyPoint = ans.GetAnswerInfo().GetPropTable(747);

            //セーブ
            dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
            // Money and cards are saved before the event fires, so subscribers see the stored
            // state.
            dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());

            gachaResultSuccess(result, cardNo, luckyPoint, sequenceDic);
        }
        //ガチャ50回実行できませんでした。
        else if (result == 23401 || result == 23402)
        {
            //100レアメータ部分(例：SQ.3810)を抽出(ID:1000 ~ ID.9999)
            Dictionary<short, int> sequenceDicM = new Dictionary<short, int>(ans.GetAnswerInfo().GetPropTable());
            // Repeats the success-path extraction into the same sequenceDic, which is still empty
            // here because only one branch runs.
            foreach (KeyValuePair<short, int> sequence in sequenceDicM)
            {
                if (sequence.Key > 1000 && sequence.Key < 9999)
                {
                    sequenceDic.Add(sequence.Key, sequence.Value);
                }
            }

            int cardNoA = ans.GetAnswerInfo().GetPropTable(302);
            int luckyPointA = ans.GetAnswerInfo().GetPropTable(747);

            //セーブ
            dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());

            // Reuses the success event with the non-success code; on this path the card table and
            // dataMan.tutorialGacha are left untouched.
            gachaResultSuccess(result, cardNoA, luckyPointA, sequenceDic);
        }
        else
        {
            errorResult(result);
        }
    }

    //カードの作成リクエスト
    public void RequestBuildCard(int cardNo)
    {
        player_request_info requestInfo = new player_request_info();
        NetSender<gc_ls_player_car_make_req, gc_ls_player_car_make_ans> sender = new NetSender<gc_ls_player_car_make_req, gc_ls_player_car_make_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        // The card number travels under property 652, the same key StartOverLimiteCar uses for its
        // material card.
        requestInfo.SetPropTable(652, cardNo);
        sender.GetReq().SetRequestInfo(requestInfo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
        sender.Send((answer) =>
        {
            CarBuildResult(answer);
        });
    }

    /// <summary>
    /// On success, writes the tutorial step from property 761, then level, money and cars, then
    /// replaces the card table, and raises buildCardSuccess; failures go to errorResult.
    /// </summary>
    public void CarBuildResult(gc_ls_player_car_make_ans ans)
    {
        int result = ans.GetResult();
        if (result == Common.ErrorCode.SUCCESS)
        {
            DataManager.instance.tutorial = (int)ans.GetAnswerInfo().GetPropTable(761);
            dataMan.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
            dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
            dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
            // Clearing first keeps entries from before the build out of the refreshed card table;
            // the car dictionary above is updated without clearing.
            dataMan.playerCardDictionary.Clear();
            dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());

            buildCardSuccess();
        }
        else
        {
            errorResult(result);
        }
    }

    /// <summary>
    /// Sends an over-limit request for carNo paying cost and picks the material card from the
    /// flags. It also stores the car's property 325 and the unique-card flag for the answer
    /// handler. A car number ending in the digit 2 counts as unique even when isUniqueCard is
    /// false: 1232 gives 123 * 10 + 2 = 1232 and matches, while 1231 gives 1232 and does not.
    /// </summary>
    public void StartOverLimiteCar(short carNo, int cost, bool isJokerCard, bool isUniqueCard)
    {
        var playerCar = GarageDataManager.instance.GetPlayerCarInfo(carNo);
        // Captured before sending, so it holds the value property 325 had before the request when
        // overLimitResultSuccess fires.
        oldCarMaxLevel = playerCar.GetPropTable(325);

        if (carNo == (short)(carNo / 10 * 10 + 2) || isUniqueCard)
        {
            mIsUniqueCard = true;
        }
        else {
            mIsUniqueCard = false; 
        }
        // グレードを取得
        int grade = (int)GarageDataManager.GetCarGrade(carNo);

        player_request_info requestInfo = new player_request_info();
        requestInfo.SetPropTable(366, cost);
        requestInfo.SetPropTable(303, (int)carNo);

        // The joker material takes priority over isUniqueCard, although mIsUniqueCard above can
        // still be true for the same call.
        if (isJokerCard)
        {
            // ジョーカー素材
            var jokerCard = GarageDataManager.instance.GetJokerCardNo(grade);
            requestInfo.SetPropTable(652, (int)jokerCard);
        }
        else if (isUniqueCard)
        {
            // 限定素材
            var uniqueCard = (short)(carNo / 10 * 10 + 2);
            // The material keeps the car's number and swaps its last digit: car 1235 uses 1232
            // here and 1231 on the normal path below.
            requestInfo.SetPropTable(652, (int)uniqueCard);
        }
        else
        {
            // 通常素材
            var marerialCard = (short)(carNo / 10 * 10 + 1);
            requestInfo.SetPropTable(652, (int)marerialCard);
        }

        NetSender<gc_ls_player_car_limit_req, gc_ls_player_car_limit_ans> sender = new NetSender<gc_ls_player_car_limit_req, gc_ls_player_car_limit_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        sender.GetReq().SetRequestInfo(requestInfo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
        sender.Send((answer) =>
        {
            OverLimitCarResultHandler(answer);
        });

    }

    /// <summary>
    /// On success, reports the achievement flag, refreshes level and money, rebuilds both the car
    /// and card dictionaries from the answer, and raises overLimitResultSuccess with the flag
    /// StartOverLimiteCar stored.
    /// </summary>
    public void OverLimitCarResultHandler(gc_ls_player_car_limit_ans ans)
    {
        int result = ans.GetResult();
        if (result == Common.ErrorCode.SUCCESS)
        {
            //アチーブメント用処理 オーバーリミッターの場合は所得する場合もあるので実行する
            int googleAchieveFlg = ans.GetAnswerInfo().GetPropTable(15235);
            if (googleAchieveFlg > 0)
            {
                GoogleAchieveManager.SendAchievement(googleAchieveFlg);
            }

            dataMan.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
            dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
            dataMan.playerCarDictionary.Clear(); // リミットの上がっている車を取得し直す
            dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable()); // リミットの上がっている車を取得し直す
            dataMan.playerCardDictionary.Clear();
            dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());

            overLimitResultSuccess(mIsUniqueCard);
        }
        else
        {
            errorResult(result);
        }
    }

    /// <summary>
    /// Written by StartOverLimiteCar just before sending, so if two requests overlap it holds
    /// property 325 of the last car sent.
    /// </summary>
    public int oldCarMaxLevel;

    #region サークルカタログ

    /// <summary>
    /// Null until the first successful RequestCoinShopInfo; each successful shop answer replaces it
    /// with a new copy of the server table, under the server's short keys.
    /// </summary>
    Dictionary<short, player_card_coin_shop_info> mCoinShopInfoDic;
    public Dictionary<short, player_card_coin_shop_info> coinShopInfoDic { get { return mCoinShopInfoDic; } }

    /// <summary>
    /// GachaScrollList compares this with each slot's card number to decide which slot shows the
    /// new icon.
    /// </summary>
    public int isCoinShopNeedNewBtn;

    /// <summary>
    /// サークルカタログNewチェック
    /// </summary>
    public static bool isNewCoinShop;
    /// <summary>
    /// Sets isNewCoinShop to true as soon as one entry has property 842 equal to 0 and a property
    /// 841 that the player's level meets; otherwise sets it to false. Example: at level 10, entries
    /// (841 = 5, 842 = 1) and (841 = 8, 842 = 0) give true through the second entry, and an entry
    /// with 841 = 12 is skipped. coinShopInfoDic must already be set by a successful request, since
    /// enumerating a null dictionary throws.
    /// </summary>
    public void CheckCoinShopNewIcon()
    {
        foreach (var coinShopInfo in coinShopInfoDic)
        {
            player_card_coin_shop_info cardInfo = coinShopInfo.Value;

            if (PlayerDataManager.instance.GetPlayerLevel() >= cardInfo.GetPropTable(841))
            {
                if (cardInfo.GetPropTable(842) == 0)
                {
                    isNewCoinShop = true;
                    return;
                }
            }
        }

        isNewCoinShop = false;
    }

    /// <summary>
    /// サークルカタログ情報を取得
    /// </summary>
    public void RequestCoinShopInfo(Action<int> OnComplete)
    {
        // The request carries only money info and the environment property; the shop table arrives
        // in the answer.
        player_request_info requestInfo = new player_request_info();

        NetSender<gc_ls_player_coin_shop_item_req, gc_ls_player_coin_shop_item_ans> sender = new NetSender<gc_ls_player_coin_shop_item_req, gc_ls_player_coin_shop_item_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        sender.GetReq().SetRequestInfo(requestInfo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
        sender.Send((answer) =>
        {
            int result = answer.GetResult();

            if (result == Common.ErrorCode.SUCCESS)
            {
                // Clearing before dropping the reference empties the old dictionary for anyone who
                // kept it from coinShopInfoDic, so those holders see no entries rather than stale
                // ones.
                if (mCoinShopInfoDic != null)
                {
                    mCoinShopInfoDic.Clear();
                    mCoinShopInfoDic = null;
                }

                mCoinShopInfoDic = new Dictionary<short, player_card_coin_shop_info>(answer.GetCoinShopTableInfo().GetCoinShopTable());
            }

            // Also runs on failure, with the old table kept, so callers check the code before
            // reading coinShopInfoDic.
            OnComplete(result);
        });
    }

    /// <summary>
    /// サークルカタログからカードを購入
    /// </summary>
    public void RequestCoinShopBuyItem(int index, short cardNo, int cost, Action<int, int> OnComplete)
    {
        //リクエストの送信
        player_request_info requestInfo = new player_request_info();

        // index, cardNo and cost go out under properties 843, 302 and 366. On success the callback
        // gets the card number from the answer's property 302; on failure it gets 0 and the shop
        // table stays as it was.
        NetSender<gc_ls_player_buy_coin_shop_card_req, gc_ls_player_buy_coin_shop_card_ans> sender = new NetSender<gc_ls_player_buy_coin_shop_card_req, gc_ls_player_buy_coin_shop_card_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        requestInfo.SetPropTable(843, index);
        requestInfo.SetPropTable(302, (int)cardNo);
        requestInfo.SetPropTable(366, cost);
        sender.GetReq().SetRequestInfo(requestInfo);
        sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
        sender.Send((answer) =>
                    {
                        int result = answer.GetResult();
                        if (result == Common.ErrorCode.SUCCESS)
                        {
                            if (mCoinShopInfoDic != null)
                            {
                                mCoinShopInfoDic.Clear();
                                mCoinShopInfoDic = null;
                            }

                            int cardNoA = answer.GetAnswerInfo().GetPropTable(302);
                            dataMan.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());
                            // The card table is written without clearing the card dictionary
                            // first, unlike in CarBuildResult.
                            dataMan.UpdatePlayerCardInfoDic(answer.GetCardTableInfo().GetCardTable());

                            mCoinShopInfoDic = new Dictionary<short, player_card_coin_shop_info>(answer.GetCoinShopTableInfo().GetCoinShopTable());

                            // Recomputed from the fresh table, so isNewCoinShop already reflects
                            // the purchase when OnComplete runs.
                            CheckCoinShopNewIcon();

                            OnComplete(result, cardNoA);
                        }
                        else
                        {
                            OnComplete(result, 0);
                        }
                    });
    }

    #endregion
}
