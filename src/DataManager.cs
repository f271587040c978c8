/*
 * Holds the client's game data for the whole session as a singleton MonoBehaviour: the server
 * config, the game constant table cached in a local file, and the player's level, money, car, card
 * and crew dictionaries. RequestGameConfigData has to succeed first, because VerifyGameConstData
 * compares the cached file's byte checksum and the saved table version against values in that
 * config. Once a constant table is loaded, most of the table Request methods copy one sub-table
 * out of it and call their callback with SUCCESS before returning, with no network traffic. The
 * others send a NetSender request and store the answer only on SUCCESS. The Update methods merge
 * server changes into the player dictionaries key by key. The player accessors read fixed keys
 * from those dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

using tellalix.protocol;



/// <summary>
/// Other components reach the one surviving instance through the static instance property, which
/// Awake sets.
/// </summary>
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Tutorial states of tutorial, as the server sends them (0 none; 10 the first mission race,
    /// 11 its result read and the tutorial skip pending, 12 the bonus and challenge mission after
    /// it); the same numbers as GameManager.TUTORIAL and Define.FirstTutorialPlay.
    /// </summary>
    public enum TUTORIAL_ENABLE { DISABLE = 0, BEGIN = 10, DONE = 12 }
    public enum TUTORIAL_STATUS_T { TUTORIAL_RACE_RESULT_READY = 11 }
    /// <summary>
    /// The first mission race is the one whose race opens the in-race tutorial.
    /// </summary>
    public enum TutorialState { FINISH = 10 }

    /// <summary>
    /// Set by the first Awake to run and kept across scene loads. Any later copy of this component
    /// destroys its own GameObject instead.
    /// </summary>
    private static DataManager m_instance;

    /// <summary>
    /// Maps stage numbers 0 to 40 to lists of track numbers. SetStageRaceTrackTable fills it, and
    /// ReStoreMissionIsNewTrackTable reads it.
    /// </summary>
    private Dictionary<short, List<short>> m_stageRaceTrackTable;

    // オブジェクト用
    private PlayerDataManager m_playerManager;          // プレイヤーのデータ管理
    private MissionDataManager m_missionManager;        // ミッションのデータ管理
    private CrewDataManager m_crewDataManager;      // クルのデータ管理(テーブル、キャラ決定テーブル)
    private AchieveDataManager m_achieveDataManager;    // アチーブのデータ管理

    /// <summary>
    /// ChangePlayerCrewTable replaces this table with a copy, and UpdatePlayerCrewTable patches it
    /// entry by entry. The playerCrewInfo property dereferences it, so it must be set before that
    /// property is read.
    /// </summary>
    private player_crew_table_info m_playerCrewInfo;
    private player_crew_set_info m_playerCrewSetInfo;
    /// <summary>
    /// A one-entry table holding the old crew entry that UpdatePlayerCrewTable last matched for
    /// replacement. m_removeCrewNo holds that entry's key. Both keep their earlier values when a
    /// later update finds no match.
    /// </summary>
    private player_crew_table_info m_removeCrewTarget;
    private short m_removeCrewNo;
    private Dictionary<short, game_crew_info> m_gameCrewInfo;
    private Dictionary<short, game_crew_level_info> m_gameCrewLevelInfo;
    private game_scout_table_info m_gameScoutTableInfo;
    private game_config_info m_gameConfigInfo;
    private Dictionary<short, game_track_info> m_trackTableInfo;
    private Dictionary<short, game_car_gasoline_info> m_gasolineTableInfo;
    private Dictionary<short, game_player_level_info> m_gamePlayerLevelInfo;
    /// <summary>
    /// Assigned from outside through the levelInfoDic setter. playerLv and playerExp index it
    /// directly, so a key the server never sent throws KeyNotFoundException.
    /// </summary>
    private Dictionary<short, int> m_levelInfoDic;
    /// <summary>
    /// Holds the currency values and the gasoline tank under pl keys. Like m_levelInfoDic, it is
    /// set through its property and indexed directly by the accessors below.
    /// </summary>
    private Dictionary<short, int> m_moneyInfoDic;
    private Dictionary<short, int> m_gachaTicketInfoDic;
    private Dictionary<short, game_card_info> m_cardInfoDic;
    private Dictionary<short, player_car_info> m_playerCarInfoDic;
    private Dictionary<short, player_card_info> m_playerCardInfoDic;
    private Dictionary<short, game_gacha_info> m_gachaTableDic;
    private Dictionary<short, game_car_info> m_carTableDic;
    private game_car_common_info m_carCommonInfo;
    private Dictionary<short, game_car_level_info> m_carLevelTableDic;
    private game_mission_info m_missionInfo;
    private Dictionary<short, game_race_position_info> m_missionPositionInfoDic;
    private Dictionary<short, game_mission_race_info> m_missionRaceInfoDic;
    private game_track_pool_table_info m_trackPoolTable;
    /// <summary>
    /// Maps each car number from m_AllCarList to the card keys that share its base number.
    /// InitMakeCarTable builds it.
    /// </summary>
    private Dictionary<short, List<int>> m_buildCarInfoDic;
    /// <summary>
    /// Card keys above 1000 whose last digit is 1. RequestCardTableData collects them.
    /// </summary>
    private List<short> m_AllCarList;
    private int mTitleCarNo;
    private int mTutorial;
    private int mTutorialEx;
    private int mTutorialGacha;
    private string mPlayerNickName;
    
    /// <summary>
    /// Empty until OnAwake sets it to Application.persistentDataPath followed by a slash. The
    /// constant-table file methods combine it with tableFileName, so they only work after Awake.
    /// </summary>
    public static string path = string.Empty;      // データファイルパス
    public static string tableFileName = "GameConstFile.bin"; // ゲーム定数テーブルファイル名

    /// <summary>
    /// Only the first instance runs OnAwake and survives scene loads. A duplicate placed in a later
    /// scene removes its whole GameObject, so its Awake leaves the stored instance and its cached
    /// managers untouched.
    /// </summary>
    private void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
            DontDestroyOnLoad(gameObject);
            OnAwake();
        }
        else
        {
            // Destroys the whole GameObject, not just this component. Anything else attached to a
            // duplicate goes with it.
            Destroy(gameObject);
        }
    }

    #region access
    /// <summary>
    /// Null until the first DataManager has run Awake.
    /// </summary>
    public static DataManager instance { get { return m_instance; } }
    public PlayerDataManager playerManager { get { return m_playerManager; } }
    public MissionDataManager missionManager { get { return m_missionManager; } }
    public AchieveDataManager achieveManager { get { return m_achieveDataManager; } }
    public CrewDataManager crewDataManager { get { return m_crewDataManager; } }
    public game_track_pool_table_info trackPoolTable { get { return m_trackPoolTable; } }

    // チュートリアル
    public int titleCarNo { get { return mTitleCarNo; } set { mTitleCarNo = value; } }             // タイトル画像用車No
    public int tutorial { get { return mTutorial; } set { mTutorial = value; } }                // チュートリアルフラグ(1.カーライフ 2.レース 4.ガチャ 8.クラン)
    public int tutorialEx { get { return mTutorialEx; } set { mTutorialEx = value; } }            // チュートリアル追加(1.隣のクランに行く)
    public int tutorialGacha { get { return mTutorialGacha; } set { mTutorialGacha = value; } }       // ガチャチュートリアル完了フラグ 
    // プレイヤー名
    public string playerNickName { get { return mPlayerNickName; } set { mPlayerNickName = value; } } // プレイヤー名

    #endregion

    #region game_config_info
    public game_config_info gameConfigInfo { get { return m_gameConfigInfo; } }

    #endregion

    #region game_car_common_info
    public game_car_common_info carCommonInfo { get { return m_carCommonInfo; } }

    #endregion

    #region game_player_level_info
    public Dictionary<short, game_player_level_info> gamePlayerLevelInfo { get { return m_gamePlayerLevelInfo; } }
    #endregion

    #region game_car_gasoline_info
    public Dictionary<short, game_car_gasoline_info> gasolineTableInfo { get { return m_gasolineTableInfo; } }
    #endregion

    #region player_levelint info
    public Dictionary<short, int> levelInfoDic { get { return m_levelInfoDic; } set { m_levelInfoDic = value; } }
    #endregion

    #region player_money_info
    public Dictionary<short, int> moneyInfoDic { get { return m_moneyInfoDic; } set { m_moneyInfoDic = value; } }
    #endregion

    #region player_gacha_ticket_info
    public Dictionary<short, int> gachaTicketInfoDic { get { return m_gachaTicketInfoDic; } set { m_gachaTicketInfoDic = value; } }
    #endregion

    #region card_info
    public Dictionary<short, game_card_info> gameCardDictionary { get { return m_cardInfoDic; } set { m_cardInfoDic = value; } }
    #endregion

    #region player_my_car_info
    public Dictionary<short, player_car_info> playerCarDictionary { get { return m_playerCarInfoDic; } set { m_playerCarInfoDic = value; } }
    #endregion

    #region player_my_parts_info
    public Dictionary<short, player_card_info> playerCardDictionary { get { return m_playerCardInfoDic; } set { m_playerCardInfoDic = value; } }
    #endregion

    #region game_gacha_table_info
    public Dictionary<short, game_gacha_info> gachaTableDictionary { get { return m_gachaTableDic; } set { m_gachaTableDic = value; } }
    #endregion

    #region game_car_table_info
    public Dictionary<short, game_car_info> carTableDic { get { return m_carTableDic; } set { m_carTableDic = value; } }
    #endregion

    #region game_car_level_table_info
    public Dictionary<short, game_car_level_info> carLevelTableDic { get { return m_carLevelTableDic; } set { m_carLevelTableDic = value; } }
    #endregion

    #region game_mission_info
    public game_mission_info missionInfo {
        get { return m_missionInfo; }
        set { m_missionInfo = value; }
    }
    #endregion

    #region game_race_position_info
    public Dictionary<short, game_race_position_info> missionPositionInfoDic {
        get { return m_missionPositionInfoDic; }
        set { m_missionPositionInfoDic = value; }
    }
    #endregion

    #region game_mission_race_info
    public Dictionary<short, game_mission_race_info> missionRaceInfoDic {
        get { return m_missionRaceInfoDic; }
        set { m_missionRaceInfoDic = value; }
    }
    #endregion

    #region track_table_info
    public Dictionary<short, game_track_info> trackTableDic { get { return m_trackTableInfo; } }
    #endregion
    // 組み立て可能リスト
    public Dictionary<short, List<int>> buildableCarDictionary { get { return m_buildCarInfoDic; } }

    public List<short> allCarList { get { return m_AllCarList; } }
    #region player_crew_table_info
    /// <summary>
    /// Throws NullReferenceException if ChangePlayerCrewTable has not yet set m_playerCrewInfo.
    /// </summary>
    public Dictionary<short, player_crew_info> playerCrewInfo { get { return m_playerCrewInfo.GetCrewTable(); } }
    public player_crew_table_info removedCrewInfo { get { return m_removeCrewTarget; } }
    public short removedCrewNo { get { return m_removeCrewNo; } }
    #endregion

    #region player_crew_set_info
    public player_crew_set_info playerCrewSetInfo {
        get { return m_playerCrewSetInfo; }
    }
    #endregion

    #region game_crew_info
    public Dictionary<short, game_crew_info> gameCrewInfo { get { return m_gameCrewInfo; } }
    #endregion

    #region game_crew_level_info
    public Dictionary<short, game_crew_level_info> gameCrewLevelInfo { get { return m_gameCrewLevelInfo; } }
    #endregion

    /// <summary>
    /// クルーの開放レベル取得
    /// </summary>
    /// <value>The game crew open lv table.</value>
    public int[] gameCrewOpenLvTable {
        // Null until RequestGameCrewLevelTable fills it with four entries. The first entry is
        // always 0.
        get { return m_gameCrewOpenLv; }
    }

    //game_scout_table_info
    public game_scout_table_info gameScoutTableInfo { get { return m_gameScoutTableInfo; } }
    #region 共通定数系
    /// <summary>
    /// Every constant in this region reads one prop from m_gameConfigInfo. They only work after
    /// RequestGameConfigData has succeeded.
    /// </summary>
    public int slotCost
    {
        get { return m_gameConfigInfo.GetPropTable((short)p_tbl.slot); }
    }

    public int clanMaxPlayerCount
    {
        get { return m_gameConfigInfo.GetPropTable((short)p_tbl.clan_member_max); }
    }

    public int costClanBadge
    {
        get { return m_gameConfigInfo.GetPropTable((short)p_tbl.clan_make_cost_badge); }
    }

    public int clanMakeCostcoin
    {
        get { return m_gameConfigInfo.GetPropTable((short)p_tbl.clan_make_cost_coin); }
    }

    public int clanMissionBonusTime
    {
        get { return m_gameConfigInfo.GetPropTable((short)p_tbl.clan_mission_bonus_time); }
    }

    public int gachaContinueBonus
    {
        get { return m_gameConfigInfo.GetPropTable((short)p_tbl.gacha_continue_bonus); }
    }
    public int changeNicknameCost
    {
        get { return m_gameConfigInfo.GetPropTable((short)p_tbl.change_nickname_cost); }
    }
    #endregion

    #region プレイヤー情報
    // レベル
    public int playerLv
    {
        // Reads the pl.level key of the level dictionary. The setter adds the key if it is
        // missing, while the getter throws in that case.
        get { return m_levelInfoDic[(short)pl.level]; }
        set { m_levelInfoDic[(short)pl.level] = value; }
    }
    // 経験値
    public int playerExp
    {
        get { return m_levelInfoDic[(short)pl.exp]; }
        set { m_levelInfoDic[(short)pl.exp] = value; }
    }
    // Gタンク
    public int playerGasolineTank
    {
        // The gasoline tank is kept in the money dictionary next to the currencies, not in the
        // level dictionary.
        get { return m_moneyInfoDic[(short)pl.gasoline_tank]; }
        set { m_moneyInfoDic[(short)pl.gasoline_tank] = value; }
    }
    // Star
    public int playerStar
    {
        get { return m_moneyInfoDic[(short)pl.total_get_star]; }
        set { m_moneyInfoDic[(short)pl.total_get_star] = value; }
    }

    // coin
    public int playerCoin
    {
        get { return m_moneyInfoDic[(short)pl.coin]; }
        set { m_moneyInfoDic[(short)pl.coin] = value; }
    }
    // クランバッチ
    public int playerClanBadge
    {
        get { return m_moneyInfoDic[(short)pl.clan_badge]; }
        set { m_moneyInfoDic[(short)pl.clan_badge] = value; }
    }

    // ガチャポイント
    public int playerGachaPoint
    {
        get { return m_moneyInfoDic[(short)pl.gacha_point]; }
        set { m_moneyInfoDic[(short)pl.gacha_point] = value; }
    }

    // クローバー
    public int playerClover
    {
        get { return m_moneyInfoDic[(short)pl.clover]; }
        set { m_moneyInfoDic[(short)pl.clover] = value; }
    }

    // クーポンポイント
    public int playerCoupon
    {
        get { return m_moneyInfoDic[(short)pl.gacha_point]; }
        set { m_moneyInfoDic[(short)pl.gacha_point] = value; }
    }

    // バディ
    public int playerBuddy
    {
        get { return 0; }
    }

    #endregion


    #region 定数テーブル
    /// <summary>
    /// Set by LoadLocalConstTable, VerifyGameConstData or RequestGameConstData. The table-copy
    /// Request methods dereference it, so one of those methods must run first.
    /// </summary>
    private gc_ls_game_const_table_ans mGameConstTable;
    public gc_ls_game_const_table_ans gameConstTable { get { return mGameConstTable; } }
    #endregion

    #region データ退避所
    /// <summary>
    /// Crew open levels built by RequestGameCrewLevelTable and exposed through gameCrewOpenLvTable.
    /// </summary>
    private int[] m_gameCrewOpenLv;//scsv crew_max_level_setting
    #endregion

    #region init
    /// <summary>
    /// Runs once, from the first Awake. It copies each manager's static instance as it stands at
    /// that moment, so a manager whose instance is still unset stays null in this field.
    /// </summary>
    void OnAwake()
    {
        m_missionManager = MissionDataManager.instance;
        m_playerManager = PlayerDataManager.instance;
        m_achieveDataManager = AchieveDataManager.instance;
        m_crewDataManager = CrewDataManager.instance;
        // Stores the folder with a trailing slash so that tableFileName can be appended to it
        // directly.
        path = Application.persistentDataPath + "/";
    }
    #endregion

    #region ゲーム定数チェック
    /// <summary>
    /// チェックサムを取得
    /// </summary>
    /// <returns>The checksum.</returns>
    /// <param name="stream">Stream.対象となるストリーム</param>
    int get_checksum(Stream stream)
    {
        // Reads length bytes from the stream's current position, which moves that position. The
        // caller has to seek back before it can read the stream again.
        long length = stream.Length;
        int res = 0;
        byte[] buff = new byte[length];
        stream.Read(buff, 0, (int)length);

        for (int i = 0; i < length; ++i)
            res += unchecked((sbyte)buff[i]);
        return res;
    }
    /// <summary>
    /// ローカルに保存してあるゲーム定数テーブルの読み込み
    /// </summary>
    /// <returns>成否 true :成功 / false:失敗</returns>
    public bool LoadLocalConstTable()
    {
        // Once a table is held, it returns true without opening the file again. Clearing
        // mGameConstTable is the only way to force a reread.
        if (mGameConstTable != null)
            return true;

        FileStream file = null;
        try
        {
            // The same file that RequestGameConstData writes and VerifyGameConstData checks.
            FileInfo fInfo = new FileInfo(DataManager.path + DataManager.tableFileName);
            file = fInfo.OpenRead();
            file.Seek(0, SeekOrigin.Begin);
            mGameConstTable = new gc_ls_game_const_table_ans();
            // gameConstTable returns mGameConstTable, so this deserializes into the object created
            // on the line above.
            gameConstTable.Deserialize(file);
            // バディ車読み込み
            m_carTableDic = mGameConstTable.GetCarTableInfo().GetCarTable();

            file.Close();
        }
        catch (IOException)
        {
            // A missing file raises FileNotFoundException, which is an IOException, so it lands
            // here. The table is cleared so that a later call tries the file again. Exceptions of
            // other types pass to the caller.
            mGameConstTable = null;
            return false;
        }
        finally
        {
            if (file != null)
                file.Close();
        }
        return true;
    }
    /// <summary>
    /// ゲーム定数テーブルコンフィグ情報から判断
    /// </summary>
    /// <returns>実施フラグ</returns>
    public bool VerifyGameConstData()
    {
        // Returns true only when the file's checksum matches the config value and the config
        // version matches the version saved in PlayerPrefs. Even on a checksum mismatch, it
        // deserializes the file into mGameConstTable.
        bool res = true;
        FileStream file = null;
        try
        {
            FileInfo fInfo = new FileInfo(DataManager.path + DataManager.tableFileName);
            file = fInfo.OpenRead();
            // Consumes the stream up to its end. The Seek below rewinds it for deserialization.
            int _checksum = get_checksum(file);


            // Needs m_gameConfigInfo from RequestGameConfigData. Without it this throws
            // NullReferenceException, which the IOException handler does not catch.
            res = m_gameConfigInfo.GetPropTable((short)p_tbl.game_const_table_checksum) == _checksum;

            file.Seek(0, SeekOrigin.Begin);
            mGameConstTable = new gc_ls_game_const_table_ans();
            gameConstTable.Deserialize(file);

            file.Close();
        }
        catch (IOException)
        {
            // Any read failure counts as a failed check, so RequestGameConstData fetches the table
            // from the server.
            res = false;
        }
        finally
        {
            if (file != null)
                file.Close();
        }

        // Checked even when reading the file failed. When the key has never been saved, GetInt
        // returns 0, so only a config version of 0 matches on first run.
        bool version = m_gameConfigInfo.GetPropTable((short)p_tbl.game_const_table_ver) == PlayerPrefs.GetInt("game_const_table_ver", 0);

        if (!res || !version)
            return false;

        return true;
    }
    #endregion

    #region チュートリアルスキップ
    /// <summary>
    /// Sends the current tutorial flag and the player's money info to request a tutorial skip. On
    /// SUCCESS it takes the server's tutorial flag and merges the returned cars. The callback gets
    /// the result code whether or not the skip succeeded.
    /// </summary>
    public void RequestTutorialSkip(System.Action<int> OnComplete)
    {
        player_request_info _request_info = new player_request_info();
        NetSender<gc_ls_player_tutorial_skip_req, gc_ls_player_tutorial_skip_ans> _sender
            = new NetSender<gc_ls_player_tutorial_skip_req, gc_ls_player_tutorial_skip_ans>();

        _request_info.SetPropTable((short)p_tbl.tutorial_flag, tutorial);

        _sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        _sender.GetReq().SetRequestInfo(_request_info);
        // Sets the opt prop on the request info that was attached on the previous line, after
        // SetRequestInfo.
        _sender.GetReq().GetRequestInfo().SetPropTable((short)request.opt, 1);
        _sender.Send((gc_ls_player_tutorial_skip_ans ans) =>
        {
            int _result = ans.GetResult();
            if (_result == Common.ErrorCode.SUCCESS)
            {

                tutorial = ans.GetAnswerInfo().GetPropTable((short)p_tbl.tutorial_flag);
                // Merges the returned cars with UpdatePlayerCarInfoDic, which needs
                // playerCarDictionary to be set already.
                UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());



            }
            OnComplete(_result);
        }
        );
    }
    #endregion


    #region ゲームの定数テーブル通信
    /// <summary>
    /// ゲーム定数テーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestGameConfigData(System.Action<int> OnComplete)
    {
        // On SUCCESS this replaces m_gameConfigInfo. Both the constant accessors and
        // VerifyGameConstData depend on it, so it must finish before RequestGameConstData.
        NetSender<gc_ls_game_config_req, gc_ls_game_config_ans> _sender
            = new NetSender<gc_ls_game_config_req, gc_ls_game_config_ans>();

        _sender.GetReq().GetRequestInfo().SetPropTable((short)request.opt, 1);

        _sender.Send((gc_ls_game_config_ans answer) =>
        {
            int _result = answer.GetResult();
            if (_result == Common.ErrorCode.SUCCESS)
            {
                // Wraps the answer's config info in a new game_config_info.
                m_gameConfigInfo = new game_config_info(answer.GetConfigInfo());
            }

            OnComplete(_result);
        });
    }
    #endregion

    #region ゲーム定数テーブル通信
    /// <summary>
    /// ゲーム定数テーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestGameConstData(System.Action<int> OnComplete)
    {
        // When the local file passes verification, VerifyGameConstData has already loaded
        // mGameConstTable from it. The callback then gets SUCCESS without a request.
        if (VerifyGameConstData())
        {
            OnComplete(Common.ErrorCode.SUCCESS);
            return;
        }


        NetSender<gc_ls_game_const_table_req, gc_ls_game_const_table_ans> _sender
            = new NetSender<gc_ls_game_const_table_req, gc_ls_game_const_table_ans>();
        _sender.GetReq().GetRequestInfo().SetPropTable((short)request.opt, 1);
        _sender.Send((gc_ls_game_const_table_ans answer) =>
        {
            int _result = answer.GetResult();
            //ファイル保存
            if (_result == Common.ErrorCode.SUCCESS)
            {
                try
                {

                    // Serializes the answer into memory and deserializes it, so mGameConstTable
                    // becomes a separate object built from the answer's bytes, not the answer
                    // itself.
                    mGameConstTable = new gc_ls_game_const_table_ans();
                    MemoryStream buff = new MemoryStream();
                    answer.Serialize(buff);
                    buff.Seek(0, SeekOrigin.Begin);
                    mGameConstTable.Deserialize(buff);
                    buff.Close();

                    // FileMode.Create overwrites any existing file, so the cache always holds the
                    // latest answer.
                    FileStream file = new FileStream(DataManager.path + DataManager.tableFileName, FileMode.Create);
                    answer.Serialize(file);
                    file.Close();
                    // The version is saved only after the file write completes. If the write
                    // throws an IOException, the version is not saved, so the next
                    // VerifyGameConstData fails and the table is downloaded again. The callback
                    // still gets SUCCESS.
                    PlayerPrefs.SetInt("game_const_table_ver", m_gameConfigInfo.GetPropTable((short)p_tbl.game_const_table_ver));
                }
                catch (IOException)
                {
                }
            }

            OnComplete(_result);
        });
    }

    /// <summary>
    /// 開催中トラックプールテーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestTrackPoolData(System.Action<int> OnComplete)
    {
        // A network request. On SUCCESS it stores a new track pool table, and the trackPoolTable
        // property exposes it.
        NetSender<gc_ls_game_track_pool_req, gc_ls_game_track_pool_ans> _sender
            = new NetSender<gc_ls_game_track_pool_req, gc_ls_game_track_pool_ans>();

        _sender.GetReq().GetRequestInfo().SetPropTable((short)request.opt, 1);

        _sender.Send((gc_ls_game_track_pool_ans ret) =>
        {
            int _result = ret.GetResult();
            if (_result == Common.ErrorCode.SUCCESS)
            {
                m_trackPoolTable = new game_track_pool_table_info(ret.GetTrackPoolTableInfo());

            }
            OnComplete(_result);
        });
    }

    /// <summary>
    /// トラックテーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestTrackTableData(System.Action<int> OnComplete)
    {
        // Needs mGameConstTable loaded. The order matters: RankData gets the track table first,
        // then the stage table is built, because ReStoreMissionIsNewTrackTable reads that stage
        // table.
        m_trackTableInfo = mGameConstTable.GetTrackTableInfo().GetTrackTable();
        RankData.instance.UpdateMissionIsNewTrackTable(m_trackTableInfo);

        SetStageRaceTrackTable();
        ReStoreMissionIsNewTrackTable();

        OnComplete(Common.ErrorCode.SUCCESS);
    }

    private void SetStageRaceTrackTable()
    {
        // Keys run without gaps from 0 to 40, and each holds one to four track numbers. The same
        // track can appear under several stages. ReStoreMissionIsNewTrackTable loops i from 0 to
        // Count - 1, so it relies on the keys being contiguous.
        m_stageRaceTrackTable = new Dictionary<short, List<short>>() {
            {0, new List<short>() {914, 917} } ,
            {1, new List<short>() {914} } ,
            {2, new List<short>() {917} } ,
            {3, new List<short>() {932, 934} } ,
            {4, new List<short>() {930, 914, 990} } ,
            {5, new List<short>() {902, 917, 936} } ,
            {6, new List<short>() {926, 934, 931} } ,
            {7, new List<short>() {941, 923, 928} } ,
            {8, new List<short>() {931, 991, 933} } ,
            {9, new List<short>() {1000, 923, 935} } ,
            {10, new List<short>() {971, 924, 937} } ,
            {11, new List<short>() {929, 954, 936, 991} } ,
            {12, new List<short>() {927, 920, 935, 922} } ,
            {13, new List<short>() {982, 921, 929, 903} } ,
            {14, new List<short>() {930, 907, 904, 902} } ,
            {15, new List<short>() {912, 901, 918, 936} } ,
            {16, new List<short>() {990, 916, 910, 931} } ,
            {17, new List<short>() {919, 937, 928, 911} } ,
            {18, new List<short>() {912, 913, 905, 909} } ,
            {19, new List<short>() {928, 922, 929, 970} } ,
            {20, new List<short>() {915, 916, 940, 982} } ,
            {21, new List<short>() {921, 923, 928, 909} } ,
            {22, new List<short>() {925, 920, 905, 990} } ,
            {23, new List<short>() {936, 921, 935, 906} } ,
            {24, new List<short>() {926, 903, 933, 918} } ,
            {25, new List<short>() {929, 921, 907, 908} } ,
            {26, new List<short>() {934, 904, 916, 911} } ,
            {27, new List<short>() {936, 929, 941, 924} } ,
            {28, new List<short>() {918, 913, 906, 902} } ,
            {29, new List<short>() {901, 936, 910, 932} } ,
            {30, new List<short>() {923, 991, 931, 970} } ,
            {31, new List<short>() {920, 908, 903, 925} } ,
            {32, new List<short>() {919, 905, 927, 906} } ,
            {33, new List<short>() {904, 907, 922, 918} } ,
            {34, new List<short>() {917, 940, 930, 902} } ,
            {35, new List<short>() {905, 903, 917, 912} } ,
            {36, new List<short>() {914, 904, 991, 915} } ,
            {37, new List<short>() {909, 911, 922, 935} } ,
            {38, new List<short>() {1000, 933, 907, 906} } ,
            {39, new List<short>() {910, 954, 930, 990} } ,
            {40, new List<short>() {901, 912, 971, 907} }
        };
    }

    private void ReStoreMissionIsNewTrackTable()
    {
        // Highest stage key counted as reached. Stages 0 through this number have their tracks
        // marked in RankData.
        short NowStageMaxNo = 0;

        Dictionary<short, player_stage_info> p_stagetab = StageManager.instance.player_stage_table.GetStageTable();
        foreach (KeyValuePair<short, player_stage_info> it in p_stagetab)
        {
            // Stops reading the player stage table at the first key above ChallengeScore.Hakone.
            if (it.Key > (short)ChallengeScore.Hakone) break;

            game_stage_info ginfo = null;
            StageManager.instance.stage_table.GetStageTable(it.Key, out ginfo);

            int clear_flg = ginfo.GetPropTable((short)stage.clear_condition_type);

            // While tutorial is nonzero, NowStageMaxNo stays 0. Otherwise it becomes the largest
            // key whose clear condition is not time. For example, stages 1, 2 (time) and 3 give 3.
            if (DataManager.instance.tutorial != 0)
            {
                if (clear_flg == (int)game_stage_info.clear_condition_type.time)
                {
                    if (it.Key > NowStageMaxNo) NowStageMaxNo = 0;
                }
            }
            else
            {
                if (clear_flg != (int)game_stage_info.clear_condition_type.time)
                {
                    if (it.Key > NowStageMaxNo) NowStageMaxNo = it.Key; 
                }
            }
        }

        // Stage 0 is always at or below NowStageMaxNo, so its tracks are marked even when no stage
        // has counted. With NowStageMaxNo 3, it marks 914 and 917 (some of them more than once),
        // then 932 and 934.
        for (short i = 0; i < m_stageRaceTrackTable.Count; i++)
        {
            List<short> _list = null;
            if(i <= NowStageMaxNo && m_stageRaceTrackTable.TryGetValue(i, out _list))
                for (short j = 0; j < _list.Count; j++)
                    RankData.instance.SetMissionIsNewTrackTable(_list.ToArray()[j]);
        }
    }

    /// <summary>
    /// ガソリンテーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestGasolineTableData(System.Action<int> OnComplete)
    {
        // This and the following table methods that make no request only copy a sub-table out of
        // mGameConstTable. They call back with SUCCESS before returning.
        m_gasolineTableInfo = mGameConstTable.GetCarGasolineTableInfo().GetGasolineTable();
        OnComplete(Common.ErrorCode.SUCCESS);
    }

    /// <summary>
    /// プレイヤーのレベルテーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestGamePlayerLevelData(System.Action<int> OnComplete)
    {
        m_gamePlayerLevelInfo = mGameConstTable.GetPlayerLevelTableInfo().GetLevelTable();
        OnComplete(Common.ErrorCode.SUCCESS);
    }
    /// <summary>
    /// カードテーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestCardTableData(System.Action<int> OnComplete)
    {

        // 車No格納
        m_AllCarList = new List<short>();
        // Car numbers are card keys above 1000 that end in 1. For example, 1231 is a car number,
        // while 1232 and 1000 are not.
        m_cardInfoDic = mGameConstTable.GetCardTableInfo().GetCardTable();

        foreach (KeyValuePair<short, game_card_info> parts in m_cardInfoDic)
        {
            if (parts.Key > 1000 && parts.Key % 10 == 1)
            {
                m_AllCarList.Add(parts.Key);
            }
        }

        // Must follow the loop, because it reads both m_AllCarList and m_cardInfoDic.
        InitMakeCarTable();

        OnComplete(Common.ErrorCode.SUCCESS);
    }

    /// <summary>
    /// 車テーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestCarTableData(System.Action<int> OnComplete)
    {

        // Also sets carCommonInfo, so the car common info comes from the same table as the cars.
        m_carTableDic = mGameConstTable.GetCarTableInfo().GetCarTable();
        m_carCommonInfo = mGameConstTable.GetCarCommonInfo();
        OnComplete(Common.ErrorCode.SUCCESS);
    }

    /// <summary>
    /// 車レベルテーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestCarLevelTableData(System.Action<int> OnComplete)
    {
        // Car level table, exposed through carLevelTableDic.
        m_carLevelTableDic = mGameConstTable.GetCarLevelTableInfo().GetLevelTable();
        OnComplete(Common.ErrorCode.SUCCESS);
    }

    /// <summary>
    /// ガチャテーブル通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestGachaTableData(System.Action<int> OnComplete)
    {

        // A network request. On SUCCESS the gacha table is replaced, and the callback gets the
        // result either way.
        NetSender<gc_ls_game_gacha_table_req, gc_ls_game_gacha_table_ans> _sender
            = new NetSender<gc_ls_game_gacha_table_req, gc_ls_game_gacha_table_ans>();
        _sender.GetReq().GetRequestInfo().SetPropTable((short)request.opt, 1);

        _sender.Send((gc_ls_game_gacha_table_ans answer) =>
        {

            var ev_ans = answer;

            int _result = ev_ans.GetResult();
            if (_result == Common.ErrorCode.SUCCESS)
            {
                // Copies the answer's entries into a new Dictionary, so a later UpdateGachaList
                // that clears this one leaves the answer's own dictionary as it was.
                m_gachaTableDic = new Dictionary<short, game_gacha_info>(ev_ans.GetGachaTableInfo().GetGachaTable());
            }

            OnComplete(_result);
        });
    }

    /// <summary>
    /// ガチャのテーブルをApplicationに保存
    /// </summary>
    /// <param name="dic">Dic.</param>
    public void UpdateGachaList(Dictionary<short, game_gacha_info> dic)
    {
        // Replaces the whole gacha table with dic's entries. It needs m_gachaTableDic to be set by
        // a successful RequestGachaTableData first. An empty dic leaves the table empty.
        m_gachaTableDic.Clear();
        foreach (KeyValuePair<short, game_gacha_info> gacha in dic)
        {
            m_gachaTableDic.Add(gacha.Key, gacha.Value);
        }
    }

    /// <summary>
    /// ゲームのミッション通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestGameMissionData(System.Action<int> OnComplete)
    {
        OnComplete(Common.ErrorCode.SUCCESS);
    }

    /// <summary>
    /// ミッションテーブルの通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestMissionTableData(System.Action<int> OnComplete)
    {
        OnComplete(Common.ErrorCode.SYSTEM_ERROR);
    }
    #endregion

    #region 情報更新
    /// <summary>
    /// プレイヤーの持つ情報更新
    /// </summary>
    /// <param name="infoDic"></param>
    public void UpdatePlayerLevelInfo(Dictionary<short, int> levelInfoDic)
    {
        // Upsert: each key in the input replaces or adds an entry, and keys absent from the input
        // stay. For example, {level:5, exp:100} merged with {exp:120} gives {level:5, exp:120}. It
        // needs levelInfoDic to be set first.
        foreach (KeyValuePair<short, int> levelInfo in levelInfoDic)
        {
            if (m_levelInfoDic.ContainsKey(levelInfo.Key))
            {
                m_levelInfoDic.Remove(levelInfo.Key);
            }
            m_levelInfoDic.Add(levelInfo.Key, levelInfo.Value);
        }
    }

    /// <summary>
    /// プレイヤーの持つ金銭情報更新
    /// </summary>
    /// <param name="infoDic"></param>
    public void UpdatePlayerMoneyInfo(Dictionary<short, int> moneyInfoDic)
    {
        // Same merge for the money dictionary. It updates only the currencies the server sent and
        // keeps the rest.
        foreach (KeyValuePair<short, int> moneyInfo in moneyInfoDic)
        {
            if (m_moneyInfoDic.ContainsKey(moneyInfo.Key))
            {
                m_moneyInfoDic.Remove(moneyInfo.Key);
            }
            m_moneyInfoDic.Add(moneyInfo.Key, moneyInfo.Value);
        }
    }

    /// <summary>
    /// プレイヤーの持つ車の情報更新
    /// </summary>
    /// <param name="carInfoDic"></param>
    public void UpdatePlayerCarInfoDic(Dictionary<short, player_car_info> carInfoDic)
    {
        // Merges cars by key. Cars missing from the input are kept, so this call never removes a
        // car.
        foreach (KeyValuePair<short, player_car_info> carInfo in carInfoDic)
        {
            if (m_playerCarInfoDic.ContainsKey(carInfo.Key))
            {
                m_playerCarInfoDic.Remove(carInfo.Key);
            }
            m_playerCarInfoDic.Add(carInfo.Key, carInfo.Value);
        }
    }

    /// <summary>
    /// プレイヤーの持つパーツの情報更新
    /// </summary>
    /// <param name="partsInfoDic"></param>
    public void UpdatePlayerCardInfoDic(Dictionary<short, player_card_info> partsInfoDic)
    {
        // Merges cards by key in the same way. Cards not in the input stay unchanged.
        foreach (KeyValuePair<short, player_card_info> partsInfo in partsInfoDic)
        {

            //パーツの情報がなかったら追加あったら更新
            if (m_playerCardInfoDic.ContainsKey(partsInfo.Key))
            {
                m_playerCardInfoDic.Remove(partsInfo.Key);
            }
            m_playerCardInfoDic.Add(partsInfo.Key, partsInfo.Value);
        }
    }

    /// <summary>
    /// プレイヤーが持つクルテーブルの情報更新
    /// </summary>
    /// <param name="crewinfoDic"></param>
    public void ChangePlayerCrewTable(player_crew_table_info playerCrewTableInfo)
    {
        //save player crew info
        m_playerCrewInfo = null;
        // Stores a new table built from the argument, so replacing the crew table goes through
        // this constructor call.
        m_playerCrewInfo = new player_crew_table_info(playerCrewTableInfo);
    }

    /// <summary>
    /// プレイヤーが持つクルテーブルの情報更新
    /// </summary>
    /// <param name="crewinfoDic"></param>
    public void ChangePlayerCrewSetInfo(player_crew_set_info playerCrewSetInfo)
    {
        //save player crew set info
        m_playerCrewSetInfo = null;
        // Stores a new set info built from the argument before setMyCrewNo is called below.
        m_playerCrewSetInfo = new player_crew_set_info(playerCrewSetInfo);

        // Called only after m_playerCrewSetInfo holds the new set info.
        crewDataManager.setMyCrewNo();
    }



    /// <summary>
    /// プレイヤーが持つクルテーブルの情報更新(updater)
    /// </summary>
    /// <param name="crewinfoDic"></param>
    public void UpdatePlayerCrewTable(player_crew_table_info changeSet)
    {

        // Splits each key into digit groups: thousands, hundreds and the last two digits. For
        // example, 1305 gives 1, 3 and 5. An old entry matches when its thousands digit and last
        // two digits are equal and its hundreds digit is not greater, so 1205 matches 1305 but
        // 1405 does not.
        foreach (KeyValuePair<short, player_crew_info> crewInfo in changeSet.GetCrewTable())
        {

            //change set
            short _crewnum = crewInfo.Key;
            // change-CharType //change-TrainedLv //change-Position
            int _secondKeyPart = ((_crewnum % 10000) / 1000);
            int _thirdKeyPart = ((_crewnum % 1000) / 100);
            int _fourthKeyPart = (_crewnum % 100);

            //search key for fourthkey
            short matchingFourthKey = 0;

            foreach (KeyValuePair<short, player_crew_info> oldCrewInfo in m_playerCrewInfo.GetCrewTable())
            {
                int _secondKeyPart_o = ((oldCrewInfo.Key % 10000) / 1000);
                int _thirdKeyPart_o = ((oldCrewInfo.Key % 1000) / 100);
                int _fourthKeyPart_o = (oldCrewInfo.Key % 100);

                if (_secondKeyPart_o == _secondKeyPart && _fourthKeyPart_o == _fourthKeyPart
                    && _thirdKeyPart_o <= _thirdKeyPart)
                {
                    // When several old entries match, the last one enumerated wins and becomes the
                    // removal record.
                    matchingFourthKey = oldCrewInfo.Key;

                    m_removeCrewNo = matchingFourthKey;
                    m_removeCrewTarget = null;
                    m_removeCrewTarget = new player_crew_table_info();
                    m_removeCrewTarget.SetCrewTable(oldCrewInfo.Key, oldCrewInfo.Value);
                }
            }

            // When nothing matched, matchingFourthKey is still 0, and isValidCrewNo decides
            // whether 0 is removed.
            if (crewDataManager.isValidCrewNo(matchingFourthKey))
            {
                m_playerCrewInfo.GetCrewTable().Remove(matchingFourthKey);
            }

            // Adds the new entry after the old one is removed. A key identical to the old one is
            // therefore stored again with the new value.
            m_playerCrewInfo.SetCrewTable(_crewnum, crewInfo.Value);
        }

    }

    #endregion

    #region ・クルの情報　通信
    /// <summary>
    /// ゲームの持つクルテーブルの通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestGameCrewTable(System.Action<int> OnComplete)
    {
        m_gameCrewInfo = mGameConstTable.GetCrewTableInfo().GetCrewTable();
        OnComplete(Common.ErrorCode.SUCCESS);
    }

    /// <summary>
    /// ゲームの持つクルテーブルの通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestGameCrewLevelTable(System.Action<int> OnComplete)
    {
        // Crew level table, copied from the constant table.
        m_gameCrewLevelInfo = mGameConstTable.GetCrewLevelTableInfo().GetLevelTable();

        int _level1 = 0;
        int _level2 = mGameConstTable.GetAnswerInfo().GetPropTable((short)p_tbl.crew_max_level_setting_2);
        int _level3 = mGameConstTable.GetAnswerInfo().GetPropTable((short)p_tbl.crew_max_level_setting_3);
        int _level4 = mGameConstTable.GetAnswerInfo().GetPropTable((short)p_tbl.crew_max_level_setting_4);
        // Index 0 is fixed at 0, and indexes 1 to 3 come from the answer info's
        // crew_max_level_setting_2 to _4 props.
        m_gameCrewOpenLv = new int[] { _level1, _level2, _level3, _level4 };
        OnComplete(Common.ErrorCode.SUCCESS);
    }

    /// <summary>
    /// プレイヤークルセットを保存
    /// </summary>
    /// <param name="crewGroup"></param>
    /// <param name="crewNo"></param>
    /// <param name="OnComplete"></param>
    public void RequestPlayerCrewSetClientToServer(int[] playerCrewSetInfo, System.Action<int> OnComplete)
    {
        // Sends the four crew set values with the money info. Element i goes to
        // crew_set_table_(i+1), so the array needs at least four entries: fewer throw
        // IndexOutOfRangeException, and extra entries are ignored. On SUCCESS the returned set
        // replaces the stored one through ChangePlayerCrewSetInfo.
        NetSender<gc_ls_player_crew_set_req, gc_ls_player_crew_set_ans> _sender
            = new NetSender<gc_ls_player_crew_set_req, gc_ls_player_crew_set_ans>();

        _sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        player_request_info _request_info = new player_request_info();
        _request_info.SetPropTable((short)p_tbl.crew_set_table_1, playerCrewSetInfo[0]);
        _request_info.SetPropTable((short)p_tbl.crew_set_table_2, playerCrewSetInfo[1]);
        _request_info.SetPropTable((short)p_tbl.crew_set_table_3, playerCrewSetInfo[2]);
        _request_info.SetPropTable((short)p_tbl.crew_set_table_4, playerCrewSetInfo[3]);
        _sender.GetReq().SetRequestInfo(_request_info);

        _sender.GetReq().GetRequestInfo().SetPropTable((short)request.opt, 1);

        _sender.Send((gc_ls_player_crew_set_ans ans) =>
        {

            int _result = ans.GetResult();
            if (_result == Common.ErrorCode.SUCCESS)
            {
                ChangePlayerCrewSetInfo(ans.GetCrewSetInfo());
            }

            OnComplete(_result);
        });
    }

    /// <summary>
    /// ゲームの持つスカウトテーブルの通信
    /// </summary>
    /// <param name="OnComplete">成功したらresult.success</param>
    public void RequestGameScoutTableInfo(System.Action<int> OnComplete)
    {
        // Keeps the scout table object itself, without copying out a sub-dictionary.
        m_gameScoutTableInfo = mGameConstTable.GetScoutTableInfo();
        OnComplete(Common.ErrorCode.SUCCESS);
    }
    #endregion

    #region 組み立て系
    public void InitMakeCarTable()
    {
        // Rebuilt from scratch on each call. For each car number, it collects card keys whose base
        // (key / 10) * 10 + 1 equals that number and which do not end in 1 themselves. For car
        // 1231, keys 1230 and 1232 to 1239 qualify, so cards 1230 and 1235 give [1230, 1235].
        m_buildCarInfoDic = new Dictionary<short, List<int>>();
        //車の分だけ行う
        foreach (short carNo in m_AllCarList)
        {
            List<int> buildcarinfolist = new List<int>();
            foreach (KeyValuePair<short, game_card_info> parts in m_cardInfoDic)
            {
                int _carNoBase = (parts.Key / 10) * 10 + 1;

                if (parts.Key % 10 != 1 && _carNoBase == carNo)
                {
                    buildcarinfolist.Add(parts.Key);
                }
            }
            // Car numbers come from dictionary keys, so they are unique and Add never meets a
            // duplicate. A car with no matching cards gets an empty list.
            m_buildCarInfoDic.Add(carNo, buildcarinfolist);
        }
    }
    #endregion

}
