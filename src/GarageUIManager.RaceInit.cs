/*
 * Starts the clan-match attack, clan-match record, clan mission, stage mission and special mission
 * races from the garage, and holds the coroutines that hand each race mode to RaceManager. Each
 * Start method reads the selected car, or a rented one, from shared fields such as mSelectCarNo,
 * mIsRentMode and mRaceItemList, fills a typed NetSender request, and on result 1 copies the
 * answer's money, car table, team-skill values, items and any ghost data into local state before
 * starting the matching Init coroutine. Each Init coroutine waits for the end of the frame, sets
 * its mode flag on GameManager, runs the gas-bar effect to completion, tears the garage down with
 * ReadyToRace and then calls a RaceManager initializer, in that order; some add a tracking event,
 * and the Bluetooth one also waits for the other devices. Ghost data arrives compressed and is
 * unpacked by Decompress.
 */
using UnityEngine;

using System.IO;
using System.Collections;
using System.Collections.Generic;

using tellalix.protocol;

using Party;

using System;

public partial class GarageUIManager : MonoBehaviour
{
    /// <summary>
    /// 클랜결투 공성
    /// </summary>
    private void StartClanMatchAttack()
    {

        // ClanManager supplies the season sent at key 15124 and the unique number sent at key 412.
        var manager = ClanManager.instance;

        // NetSender pairs the request and answer packet types; the request is filled through
        // GetReq() and the lambda given to Send receives the typed answer.
        var req  = new NetSender<gc_ls_player_clan_match_attack_race_start_req, gc_ls_player_clan_match_attack_race_start_ans>();

        // The current money info goes out with the request; on success the answer's money table
        // replaces the local one.
        var money_info = PlayerDataManager.instance.Get_player_money_info();
        req.GetReq().SetMoneyInfo(money_info);

        // request ReqInfo 설정
        var reqInfo =  req.GetReq().GetRequestInfo();

        // car_flag 의 내구도 정보 가져오기
        player_car_info playerCarInfo = null;
        // The selected car is looked up in DataManager by mSelectCarNo, and its value at key 724
        // is copied unchanged into the request under the same key.
        if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo)) {
            playerCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
        }
        int maxCarDurability = playerCarInfo.GetPropTable((short)724);
        reqInfo.SetPropTable((short)724, maxCarDurability);
        reqInfo.SetPropTable((short)15124, manager.mClanMatchSeason);
        reqInfo.SetPropTable((short)303, (int)mSelectCarNo);
        reqInfo.SetPropTable((short)412, manager.mSelectUniqueNo);
        // The edited request info is written back before the items and the environment value are
        // added.
        req.GetReq().SetRequestInfo(reqInfo);
        // The items chosen in the garage are sent as an array; the item list RaceManager later
        // gets is the one returned in the answer, not this one.
        req.GetReq().SetGameItems(mRaceItemList.ToArray());
        // Every race start request in this file sets ENVIRONMENT to 1.
        req.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
        
        // Result 1 is success; 23513 and 23510 open specific popups and any other code goes to
        // ShowErrorResult.
        req.Send((answer) =>
        {
            if (answer.GetResult() == 1)
            {
                // Key 15235 carries an achievement number; only values above zero are reported, so
                // 0 means nothing to send.
                int achieveNumber = answer.GetAnswerInfo().GetPropTable((short)15235);
                if (achieveNumber > 0)
                {
                    GoogleAchieveManager.SendAchievement(achieveNumber);
                }

                // raceServerKey is static and is set before the race coroutine starts, so the race
                // code can read it once it is initialized.
                RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable((short)Prefs.Index.RACE_SERVER_KEY);

                // Money is stored before ShowPlayerCoin so the coin display shows the server's
                // amounts; the car dictionary is then replaced from the answer's car table.
                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());
                ShowPlayerCoin();
                DataManager.instance.UpdatePlayerCarInfoDic(answer.GetCarTableInfo().GetCarTable());

                // The three team-skill values at keys 709, 710 and 711 are passed through
                // unchanged to the Init coroutine.
                int teamSkillLv = answer.GetAnswerInfo().GetPropTable((short)709);
                int teamSkillDur = answer.GetAnswerInfo().GetPropTable((short)710);
                int teamSkillVol = answer.GetAnswerInfo().GetPropTable((short)711);

                // Ghost bytes are unpacked only when non-empty; an empty array is handed on as is.
                player_ghost_play_table_info ghost_play_table = new player_ghost_play_table_info(answer.GetGhostTableInfo());

                //Ghost 데이터 압축 풀기
                if (ghost_play_table.GetGhostInfo().Length > 0)
                {
                    byte[] playData = Decompress(ghost_play_table.GetGhostInfo());
                    ghost_play_table.SetGhostInfo(playData);
                }

                // RaceManager 에 넘겨줄 아이템 리스트
                short[] items = new short[answer.GetGameItems().Length];
                // Copying into a new array gives RaceManager its own array rather than the one
                // held by the answer object.
                Array.Copy(answer.GetGameItems(), items, answer.GetGameItems().Length);

                game_car_level_stat_info levelStatInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());

                // The coroutine runs on this component and ends by destroying the garage through
                // ReadyToRace.
                StartCoroutine(InitClanMatchAttackRace(ghost_play_table, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo));
            }
            else if (answer.GetResult() == 23513)
            {
                // The popup's operation id tells the popup handler which follow-up to run when OK
                // is pressed.
                string body = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE2");
                string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
                popupUIManager.OpenSinglePopup(title, body, Localization.Localize("OK"), (int)POPUP_TAKE_A_LOOK_OP.PHASE_CHANGE);
            }
            else if (answer.GetResult() == 23510)
            {
                // Code 23510 is handled the same way by all three clan starts in this file: the
                // ban popup with the INVALID_MODE_VERSION id.
                string body = Localization.Localize("CLAN_BAN_POPUP_DESC");
                string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
                popupUIManager.OpenSinglePopup(title, body, Localization.Localize("OK"), (int)POPUP_TAKE_A_LOOK_OP.INVALID_MODE_VERSION);
            }
            else
            {
                ShowErrorResult(answer.GetResult());
            }
        });
    }
    /// <summary>
    /// 클랜결투 기록전
    /// </summary>
    private void StartClanMatchRace()
    {
        // Same flow as StartClanMatchAttack, except the record-race packets are used, key 411 is
        // sent from mSelectTrackUniqueNo instead of key 412, and 23521 rather than 23513 opens the
        // phase-change popup.
        var manager = ClanManager.instance;
        var req = new NetSender<gc_ls_player_clan_match_record_race_start_req, gc_ls_player_clan_match_record_race_start_ans>();

        var money_info = PlayerDataManager.instance.Get_player_money_info();
        req.GetReq().SetMoneyInfo(money_info);

        // request ReqInfo 설정
        var reqInfo = req.GetReq().GetRequestInfo();

        // car_flag 의 내구도 정보 가져오기
        player_car_info playerCarInfo = null;
        if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo)) {
            playerCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
        }
        int maxCarDurability = playerCarInfo.GetPropTable((short)724);
        reqInfo.SetPropTable((short)724, maxCarDurability);
        reqInfo.SetPropTable((short)15124, manager.mClanMatchSeason);
        reqInfo.SetPropTable((short)303, (int)mSelectCarNo);
        reqInfo.SetPropTable((short)411, manager.mSelectTrackUniqueNo);
        req.GetReq().SetRequestInfo(reqInfo);
        req.GetReq().SetGameItems(mRaceItemList.ToArray());
        req.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
        
        req.Send((answer) =>
        {
            if (answer.GetResult() == 1)
            {
                int achieveNumber = answer.GetAnswerInfo().GetPropTable((short)15235);
                if (achieveNumber > 0)
                {
                    GoogleAchieveManager.SendAchievement(achieveNumber);
                }

                RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable((short)Prefs.Index.RACE_SERVER_KEY);

                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());
                ShowPlayerCoin();
                DataManager.instance.UpdatePlayerCarInfoDic(answer.GetCarTableInfo().GetCarTable());

                int teamSkillLv = answer.GetAnswerInfo().GetPropTable((short)709);
                int teamSkillDur = answer.GetAnswerInfo().GetPropTable((short)710);
                int teamSkillVol = answer.GetAnswerInfo().GetPropTable((short)711);

                player_ghost_play_table_info ghost_play_table = new player_ghost_play_table_info(answer.GetGhostTableInfo());

                //Ghost 데이터 압축 풀기
                if (ghost_play_table.GetGhostInfo().Length > 0)
                {
                    byte[] playData = Decompress(ghost_play_table.GetGhostInfo());
                    ghost_play_table.SetGhostInfo(playData);
                }

                // RaceManager 에 넘겨줄 아이템 리스트
                short[] items = new short[answer.GetGameItems().Length];
                Array.Copy(answer.GetGameItems(), items, answer.GetGameItems().Length);

                game_car_level_stat_info levelStatInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());

                // InitClanMatchRecordRace sends its tracking event before its first yield, so that
                // event fires during this StartCoroutine call.
                StartCoroutine(InitClanMatchRecordRace(ghost_play_table, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo));
            }
            else if (answer.GetResult() == 23521)
            {
                string body = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE1");
                string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
                popupUIManager.OpenSinglePopup(title, body, Localization.Localize("OK"), (int)POPUP_TAKE_A_LOOK_OP.PHASE_CHANGE_1);
            }
            else if (answer.GetResult() == 23510)
            {
                string body = Localization.Localize("CLAN_BAN_POPUP_DESC");
                string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
                popupUIManager.OpenSinglePopup(title, body, Localization.Localize("OK"), (int)POPUP_TAKE_A_LOOK_OP.INVALID_MODE_VERSION);
            }
            else
            {
                ShowErrorResult(answer.GetResult());
            }
        });
    }

    /// <summary>
    /// 클랜미션 레이스
    /// </summary>
    private void StartClanMissionRace()
    {
        // In rent mode the car level comes from the rented car of mSelectRentUserNo and is also
        // stored in the static GarageDataManager.rentCarLevel; maxCarDurability stays 0 and key
        // 724 is left out of the request.
        int missionNo = ClanMissionManager.instance.mSelectMissionNo;
        int playerCarLv = 0;
        int maxCarDurability = 0;
        if (mIsRentMode)
        {
            var rentCarInfo = garageDataManager.GetRentCarInfo(mSelectRentUserNo);
            playerCarLv = rentCarInfo.GetPropTable((short)324);
            GarageDataManager.rentCarLevel = playerCarLv;
        }
        else
        {
            // car_flag 의 내구도 정보 가져오기
            player_car_info playerCarInfo = null;
            // For an owned car both the level (key 324) and the key 724 value are read from
            // DataManager's dictionary.
            if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo)) {
                playerCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
            }

            playerCarLv = playerCarInfo.GetPropTable((short)324);
            maxCarDurability = playerCarInfo.GetPropTable((short)724);
        }

        var req = new NetSender<gc_ls_player_clan_mission_race_start_req, gc_ls_player_clan_mission_race_start_ans>();
        var money_info = PlayerDataManager.instance.Get_player_money_info();
        req.GetReq().SetMoneyInfo(money_info);

        var reqInfo = req.GetReq().GetRequestInfo();
        if (!mIsRentMode)
            reqInfo.SetPropTable((short)724, maxCarDurability);
        reqInfo.SetPropTable((short)305, missionNo);
        reqInfo.SetPropTable((short)303, (int)mSelectCarNo);
        reqInfo.SetPropTable((short)324, playerCarLv);
        // The clan lose count from ClanMissionManager is sent at key 15152.
        reqInfo.SetPropTable((short)15152, ClanMissionManager.instance.mClanLoseCount);

        req.GetReq().SetRequestInfo(reqInfo);
        req.GetReq().SetGameItems(mRaceItemList.ToArray());
        // The rent player number is attached only in rent mode, matching where the car level was
        // read from.
        if (mIsRentMode)
        {
            req.GetReq().SetRentPlayerNo(mSelectRentUserNo);
        }

        req.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);

        req.Send((answer) =>
        {
            if (answer.GetResult() == 1)
            {
                int achieveNumber = answer.GetAnswerInfo().GetPropTable((short)15235);
                if (achieveNumber > 0)
                {
                    GoogleAchieveManager.SendAchievement(achieveNumber);
                }

                RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable((short)Prefs.Index.RACE_SERVER_KEY);
                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());
                ShowPlayerCoin();
                DataManager.instance.UpdatePlayerCarInfoDic(answer.GetCarTableInfo().GetCarTable());
                
                // The answer's position table is stored on ClanMissionManager before the race
                // starts; this mode gets no ghost data.
                ClanMissionManager.instance.mClanMissionPositionTableInfo = new game_race_position_table_info(answer.GetPositionTable());

                int teamSkillLv = answer.GetAnswerInfo().GetPropTable((short)709);
                int teamSkillDur = answer.GetAnswerInfo().GetPropTable((short)710);
                int teamSkillVol = answer.GetAnswerInfo().GetPropTable((short)711);

                // RaceManager 에 넘겨줄 아이템 리스트
                short[] items = new short[answer.GetGameItems().Length];
                Array.Copy(answer.GetGameItems(), items, answer.GetGameItems().Length);

                game_car_level_stat_info levelStatInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());

                StartCoroutine(InitClanMissionRace(teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo));

            }
            else if (answer.GetResult() == 23601)
            {
                // Code 23601 opens the mission-ended popup; it reuses the INVALID_MODE_VERSION
                // popup id.
                string title = Localization.Localize("COMISSION_TITLE");
                string body = Localization.Localize("COMISSION_POPUP_ENDMISSION");
                popupUIManager.OpenSinglePopup(title, body, Localization.Localize("OK"), (int)POPUP_TAKE_A_LOOK_OP.INVALID_MODE_VERSION);
            }
            else if (answer.GetResult() == 23510)
            {
                string body = Localization.Localize("CLAN_BAN_POPUP_DESC");
                string title = Localization.Localize("CLAN_CLANBATTLE_RACE");
                popupUIManager.OpenSinglePopup(title, body, Localization.Localize("OK"), (int)POPUP_TAKE_A_LOOK_OP.INVALID_MODE_VERSION);
            }
            else
            {
                ShowErrorResult(answer.GetResult());
            }
        });
    }

    private void StartMissionRace()
	{
		// The mission number comes from mRaceInfo at key 211; the difficulty is read from the
		// current stage table at key 605 and sent at key 601.
		int missionNo = mRaceInfo.GetPropTable((short)211);
		int difficultNo = StageManager.instance.player_stage_current_table.GetPropTable((short)605);
		int playerCarLv = 0;
		int maxCarDurability = 0;
		if (mIsRentMode)
		{
			var rentCarInfo = garageDataManager.GetRentCarInfo(mSelectRentUserNo);
			playerCarLv = rentCarInfo.GetPropTable((short)324);
			GarageDataManager.rentCarLevel = playerCarLv;
		}
		else
		{
            // car_flag 의 내구도 정보 가져오기
            player_car_info playerCarInfo = null;
            if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo)) {
                playerCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
            }

			playerCarLv = playerCarInfo.GetPropTable((short)324);
			maxCarDurability = playerCarInfo.GetPropTable((short)724);
		}

		NetSender<gc_ls_player_stage_race_start_req, gc_ls_player_stage_race_start_ans> req = 
            new NetSender<gc_ls_player_stage_race_start_req, gc_ls_player_stage_race_start_ans>();

        var money_info = PlayerDataManager.instance.Get_player_money_info();
        req.GetReq().SetMoneyInfo(money_info);

		// request ReqInfo 설정
		player_request_info reqInfo = req.GetReq().GetRequestInfo();
		if(!mIsRentMode)
			reqInfo.SetPropTable((short)724, maxCarDurability);
		reqInfo.SetPropTable((short)601, difficultNo);
        // The race number from StageManager is sent at key 307 and is passed again to
        // InitializeMission later.
        reqInfo.SetPropTable((short)307, StageManager.instance.raceNo);
		reqInfo.SetPropTable((short)211, missionNo);
		reqInfo.SetPropTable((short)303, (int)mSelectCarNo);
		reqInfo.SetPropTable((short)324, playerCarLv);
		req.GetReq().SetRequestInfo(reqInfo);
		req.GetReq().SetGameItems(mRaceItemList.ToArray());
		if(mIsRentMode)
		{
			req.GetReq().SetRentPlayerNo(mSelectRentUserNo);
		}
        req.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);

		req.Send((answer) =>
		{
			if (answer.GetResult() == 1)
			{
                var stageInfo = StageManager.instance.player_stage_table;
                // Key 504 of the current stage's entry is saved as oldStageRank; the stage table
                // is not updated in this callback, so the saved value is the rank from before this
                // race.
                StageManager.instance.oldStageRank = stageInfo.GetStageTable()[(short)StageManager.instance.stageNo].GetPropTable((short)504);

                int achieveNumber = answer.GetAnswerInfo().GetPropTable((short)15235);
                if (achieveNumber > 0)
                {
                    GoogleAchieveManager.SendAchievement(achieveNumber);
                }

                RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable((short)Prefs.Index.RACE_SERVER_KEY);

                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());
                ShowPlayerCoin();
				DataManager.instance.UpdatePlayerCarInfoDic(answer.GetCarTableInfo().GetCarTable());

                int teamSkillLv = answer.GetAnswerInfo().GetPropTable((short)709);
                int teamSkillDur = answer.GetAnswerInfo().GetPropTable((short)710);
                int teamSkillVol = answer.GetAnswerInfo().GetPropTable((short)711);

				// RaceManager 에 넘겨줄 아이템 리스트
				short[] items = new short[answer.GetGameItems().Length];
				Array.Copy(answer.GetGameItems(),items, answer.GetGameItems().Length);

				game_car_level_stat_info levelStatInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());

				StartCoroutine( InitMissionRace(teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo) );


			}
			else 
			{
				// Stage missions handle no special result codes; every failure goes to
				// ShowErrorResult.
				ShowErrorResult(answer.GetResult());
			}
		});
	}
	
    private void StartSpecialMissionRace()
    {
        // The mission number comes from mSpecialMissionRaceInfo at key 211, while the selected
        // special mission and its difficulty come from StageManager and are sent at keys 305 and
        // 201.
        int missionNo = mSpecialMissionRaceInfo.GetPropTable((short)211);
        int selectMissionNo = StageManager.instance.selectedSpecialMissionNo;
        int difficultNo = StageManager.instance.selectedSpecialMissionDifficultyNo;
        int playerCarLv = 0;
        int maxCarDurability = 0;

        if (mIsRentMode)
        {
            var rentCarInfo = garageDataManager.GetRentCarInfo(mSelectRentUserNo);
            playerCarLv = rentCarInfo.GetPropTable((short)324);
            GarageDataManager.rentCarLevel = playerCarLv;
        }
        else
        {
            // car_flag 의 내구도 정보 가져오기
            player_car_info playerCarInfo = null;
            if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo)) {
                playerCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
            }
            playerCarLv = playerCarInfo.GetPropTable((short)324);
            maxCarDurability = playerCarInfo.GetPropTable((short)724);
        }

        NetSender<gc_ls_player_mission_race_start_req, gc_ls_player_mission_race_start_ans> req = 
            new NetSender<gc_ls_player_mission_race_start_req, gc_ls_player_mission_race_start_ans>();

        var money_info = PlayerDataManager.instance.Get_player_money_info();
        req.GetReq().SetMoneyInfo(money_info);

        // request ReqInfo 설정
        player_request_info reqInfo = req.GetReq().GetRequestInfo();
        if (!mIsRentMode)
            reqInfo.SetPropTable((short)724, maxCarDurability);
        reqInfo.SetPropTable((short)305, selectMissionNo);
        reqInfo.SetPropTable((short)307, StageManager.instance.raceNo);
        reqInfo.SetPropTable((short)211, missionNo);
        reqInfo.SetPropTable((short)201, difficultNo);
        reqInfo.SetPropTable((short)303, (int)mSelectCarNo);
        reqInfo.SetPropTable((short)324, playerCarLv);
        req.GetReq().SetRequestInfo(reqInfo);
        req.GetReq().SetGameItems(mRaceItemList.ToArray());
        if (mIsRentMode)
        {
            req.GetReq().SetRentPlayerNo(mSelectRentUserNo);
        }

        req.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);

        req.Send((answer) =>
        {
            if (answer.GetResult() == 1)
            {
                int achieveNumber = answer.GetAnswerInfo().GetPropTable((short)15235);
                if (achieveNumber > 0)
                {
                    GoogleAchieveManager.SendAchievement(achieveNumber);
                }

                // Difficulties 1 to 6 each send their own tracking event; any other value sends
                // none and the race still starts.
                switch (difficultNo)
                {
                    case 1:
                        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_SPECIAL_MISSION_D1_START);
                        break;
                    case 2:
                        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_SPECIAL_MISSION_D2_START);
                        break;
                    case 3:
                        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_SPECIAL_MISSION_D3_START);
                        break;
                    case 4:
                        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_SPECIAL_MISSION_D4_START);
                        break;
                    case 5:
                        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_SPECIAL_MISSION_D5_START);
                        break;
                    case 6:
                        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_SPECIAL_MISSION_D6_START);
                        break;
                    default:
                        break;
                }
                
                RaceManager.raceServerKey = answer.GetAnswerInfo().GetPropTable((short)Prefs.Index.RACE_SERVER_KEY);
                // Here the car table is stored before money, the reverse of the other starts; both
                // are stored before ShowPlayerCoin.
                DataManager.instance.UpdatePlayerCarInfoDic(answer.GetCarTableInfo().GetCarTable());
                DataManager.instance.UpdatePlayerMoneyInfo(answer.GetMoneyInfo().GetPropTable());
                ShowPlayerCoin();

                int teamSkillLv = answer.GetAnswerInfo().GetPropTable((short)709);
                int teamSkillDur = answer.GetAnswerInfo().GetPropTable((short)710);
                int teamSkillVol = answer.GetAnswerInfo().GetPropTable((short)711);
                // RaceManager 에 넘겨줄 아이템 리스트
                short[] items = new short[answer.GetGameItems().Length];
                Array.Copy(answer.GetGameItems(), items, answer.GetGameItems().Length);

                game_car_level_stat_info levelStatInfo = new game_car_level_stat_info(answer.GetCarLevelStatInfo());
                StartCoroutine(InitSpecialMissionRace(teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo) );
            }
            else if (answer.GetResult() == 23201)
            {
                // Code 23201 opens the invalid-mission popup with the
                // SELECTED_SPECIAL_MISSION_DESTROYED id.
                string body = Localization.Localize("SUI_POPUP_INVALID_MISSION_NO");
                string title = Localization.Localize("SUI_TITLE");
                popupUIManager.OpenSinglePopup(title, body, Localization.Localize("OK"), (int)POPUP_TAKE_A_LOOK_OP.SELECTED_SPECIAL_MISSION_DESTROYED);
            }
            else
            {
                ShowErrorResult(answer.GetResult());
            }
        });
    }
    /// <summary>
    /// Unpacks data laid out as a 4-byte size header followed by a BZip2 stream; used on ghost data
    /// from race start answers.
    /// </summary>
    public static byte[] Decompress(byte[] bSource)
    {
        try
        {
            MemoryStream ms = new MemoryStream(bSource);
            BinaryReader br = new BinaryReader(ms);

            // BinaryReader reads the header as a little-endian Int32 and advances the MemoryStream
            // by 4 bytes, so the BZip2 stream starts right after it; a header of 2048 gives a
            // 2048-byte buffer.
            int originalSize = br.ReadInt32();

            var decompStream = new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(ms);

            byte[] bytes = new byte[originalSize];
            // The returned array is sized from the header, not from the count Read returns.
            var readSize = decompStream.Read(bytes, 0, bytes.Length);

            decompStream.Close();

            return bytes;
        }
        catch (System.Exception)
        {
            // Any exception, such as a short header, a negative size or corrupt BZip2 data,
            // returns null instead of throwing.
            return null;
        }
    }

    /// <summary>
    /// On success it moves from the race scene to the main scene; otherwise it restarts
    /// LeagueManager.ReloadLeagueData with itself as the callback, so it keeps retrying until a
    /// success result arrives.
    /// </summary>
    public void OnReloadLeagueData(int result)
    {
        if (result == Common.ErrorCode.SUCCESS)
        {
            TransitionManager.instance.TransitionRaceToMain();
            return;
        }

        StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadLeagueData));
    }

    /// <summary>
    /// Uses the same retry-until-success loop as OnReloadLeagueData, but a success result just
    /// returns.
    /// </summary>
    public void OnReloadCupDataForRemainChance(int result)
    {
        if (result == Common.ErrorCode.SUCCESS)
        {
   
            return;
        }

        StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadCupDataForRemainChance));
    }

    /// <summary>
    /// Unlike the other Init coroutines, this one waits for every device to be ready between the
    /// gas effect and the garage teardown.
    /// </summary>
    IEnumerator InitBlueToothRace(
            int teamSkillLv, int teamSkillDur, int teamSkillVol,
            short[] items, game_car_level_stat_info levelStatInfo)
    {
        // Yields once to the end of the current frame before any race state is set.
        yield return new WaitForEndOfFrame();

        GameManager.isPlayBlueToothRace = true;
        // The gas effect is started by name; yield return waits for it to finish, including its
        // 0.5 second wait.
        yield return StartCoroutine("StartGasConsumeEffect");


        // 모든 기기가 이 Scene 에 들어올때 까지 기다리기
        yield return StartCoroutine(WaitingForOtherPlayer());

        // 아이템 스크롤리스트 삭제
        ReadyToRace();
        RaceManager.instance.InitializeBlueTooth(mSelectCarNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// Shows the wait label and polls NetworkGameManager.readyToLoadTrack every 0.1 seconds; there
    /// is no timeout, and the label is not hidden here.
    /// </summary>
    IEnumerator WaitingForOtherPlayer()
    {
        m_lbBlueToothWait.gameObject.SetActive(true);

        while (NetworkGameManager.instance.readyToLoadTrack == false)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator InitPracticeRace(
        player_ghost_play_table_info ghostPlayTable,
        int teamSkillLv, int teamSkillDur, int teamSkillVol,
        short[] items, game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();

        GameManager.isPlayPracticeRace = true;
        yield return StartCoroutine("StartGasConsumeEffect");

        ReadyToRace();
        // InitializePractice takes the ghost table before the car number, unlike the cup, league
        // and clan-attack initializers.
        RaceManager.instance.InitializePractice(ghostPlayTable, mSelectCarNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    IEnumerator InitCupRace(
        Dictionary<short, player_cup_position_car_info> positionTableDic,
        player_cup_class_rank_table_info rankTable,
        player_ghost_play_table_info ghostPlayTable,
        int teamSkillLv, int teamSkillDur, int teamSkillVol,
        short[] items, game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();

        // Cup and expert cup races both set isPlayChallenge; they differ in the class number
        // source and the table types passed on.
        GameManager.isPlayChallenge = true;
        yield return StartCoroutine("StartGasConsumeEffect");

        ReadyToRace();
        RaceManager.instance.InitializeCup(
            mSelectCarNo,
            CupManager.instance.SelectClassNo, positionTableDic, rankTable, ghostPlayTable,
            teamSkillLv, teamSkillDur, teamSkillVol,
            items, levelStatInfo);
    }

    IEnumerator InitExpertCupRace(
        Dictionary<short, player_expert_cup_position_car_info> positionTableDic,
        player_expert_cup_class_rank_table_info rankTable,
        player_ghost_play_table_info ghostPlayTable,
        int teamSkillLv, int teamSkillDur, int teamSkillVol,
        short[] items, game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();

        GameManager.isPlayChallenge = true;
        yield return StartCoroutine("StartGasConsumeEffect");

        ReadyToRace();
        RaceManager.instance.InitializeExpertCup(
            mSelectCarNo,
            ExpertCupManager.instance.SelectClassNo, positionTableDic, rankTable, ghostPlayTable,
            teamSkillLv, teamSkillDur, teamSkillVol,
            items, levelStatInfo);
    }

    IEnumerator InitLeagueRace(
        Dictionary<short, player_league_position_car_info> positionTableDic,
        player_league_race_rank_table_info rankTable,
        player_ghost_play_table_info ghostPlayTable,
        int teamSkillLv, int teamSkillDur, int teamSkillVol,
        short[] items, game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        // The league tracking event is sent after the first yield, before the mode flag is set.
        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_LEAGUE_ENTER);

        GameManager.isPlayLeague = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeLeague(
            mSelectCarNo,
            LeagueManager.instance.selectTrackNo, positionTableDic, rankTable, ghostPlayTable,
            teamSkillLv, teamSkillDur, teamSkillVol,
            items, levelStatInfo);
    }
    /// <summary>
    /// 클랜 공성전
    /// </summary>
    IEnumerator InitClanMatchAttackRace(
            player_ghost_play_table_info ghostPlayTable,
            int teamSkillLv, int teamSkillDur, int teamSkillVol,
            short[] items, game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlayClanMatchAttack = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();

        // The ghost table passed here was already unpacked by StartClanMatchAttack when it was
        // non-empty.
        RaceManager.instance.InitializeClanMatchAttack(mSelectCarNo, ghostPlayTable, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// 클랜결투 방어전
    /// </summary>
    IEnumerator InitClanMatchDefenceRace(
            player_ghost_play_table_info ghostPlayTable,
            int teamSkillLv, int teamSkillDur, int teamSkillVol,
            short[] items, game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();
        GameManager.isPlayClanMatchDefence = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        // Same sequence as the attack race, setting the defence flag and calling
        // InitializeClanMatchDefence.
        RaceManager.instance.InitializeClanMatchDefence(mSelectCarNo, ghostPlayTable, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    IEnumerator InitClanMatchRecordRace(
            player_ghost_play_table_info ghostPlayTable,
            int teamSkillLv, int teamSkillDur, int teamSkillVol,
            short[] items, game_car_level_stat_info levelStatInfo)
    {
        // Sent before the first yield, so it fires at once when StartCoroutine is called.
        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_CLAN_RECORD);
        yield return new WaitForEndOfFrame();
        GameManager.isPlayClanMatchRecord = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        ReadyToRace();
        RaceManager.instance.InitializeClanRecord(ghostPlayTable, mSelectCarNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    IEnumerator InitClanMissionRace(
            int teamSkillLv, int teamSkillDur, int teamSkillVol,
            short[] items, game_car_level_stat_info levelStatInfo)
    {
        // As in the record race, the tracking event fires before the first yield.
        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_CLAN_MISSION_START);
        yield return new WaitForEndOfFrame();
        GameManager.isPlayClanMission = true;
        yield return StartCoroutine("StartGasConsumeEffect");
        // 아이템 스크롤리스트 삭제
        ReadyToRace();
        RaceManager.instance.InitializeClanMission(mSelectCarNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    IEnumerator InitMissionRace(
            int teamSkillLv, int teamSkillDur, int teamSkillVol,
            short[] items, game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();

        GameManager.isPlayMission = true;
        // Stage and special missions both set needMissionAnimation along with their own mode flag.
        GameManager.needMissionAnimation = true;
        yield return StartCoroutine("StartGasConsumeEffect");

        // The mission-start tracking event is sent only for stage number 1.
        if (StageManager.instance.stageNo == 1)
        {
            PartytrackPlugIn.SendEvent(PartytrackData.Activity.MISSION_NO1_START);
        }

        // 아이템 스크롤리스트 삭제
        ReadyToRace();
        RaceManager.instance.InitializeMission(mSelectCarNo, StageManager.instance.raceNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    IEnumerator InitSpecialMissionRace(
            int teamSkillLv, int teamSkillDur, int teamSkillVol,
            short[] items, game_car_level_stat_info levelStatInfo)
    {
        yield return new WaitForEndOfFrame();

        GameManager.isPlaySpecialMission = true;
        GameManager.needMissionAnimation = true;
        yield return StartCoroutine("StartGasConsumeEffect");

        // 아이템 스크롤리스트 삭제
        ReadyToRace();
        // Special missions pass StageManager's raceNo, the same field stage missions use.
        RaceManager.instance.InitializeSpecialMission(mSelectCarNo, StageManager.instance.raceNo, teamSkillLv, teamSkillDur, teamSkillVol, items, levelStatInfo);
    }

    /// <summary>
    /// Tears down the garage before a race: delegates, scroll list, pending asset loads, this
    /// GameObject and the garage atlas texture.
    /// </summary>
    public void ReadyToRace()
    {
        RemoveAllDelegate();

        // The reference is cleared after RemoveScrollList, so later null checks such as the one in
        // SpendGasComplete see no list.
        if (garageScrollList != null)
        {
            garageScrollList.RemoveScrollList();
            garageScrollList = null;

        }

        ClearAssetList();

        // Unity's overloaded comparison makes a destroyed component equal null, so an already
        // destroyed garage is not destroyed again.
        if (this != null)
        {
            NGUITools.Destroy(this.gameObject);
        }

        //아틀라스 반환(Resources로 로딩한거)
        Resources.UnloadAsset(atlasGarageV2.spriteMaterial.mainTexture);
        atlasGarageV2.spriteMaterial.mainTexture = null;
    }

    IEnumerator StartGasConsumeEffect()
    {
        // Key input stays disabled from here on, so no garage input is handled while the race
        // starts.
        mIsEnableKey = false;
       
        // Item selection objects are destroyed and the list is set to null, so any later use of
        // these lists needs a null check.
        if (mItemSelectTableList != null)
        {
            foreach (GameObject gameObj in mItemSelectTableList)
            {
                if (gameObj != null)
                    NGUITools.Destroy(gameObj);
            }
            mItemSelectTableList.Clear();
        }
        mItemSelectTableList = null;

        if (mItemTableList != null)
        {
            foreach (GameObject gameObj in mItemTableList)
            {
                if (gameObj != null)
                    NGUITools.Destroy(gameObj);
            }
            mItemTableList.Clear();
        }
        mItemTableList = null;
        
        NGUITools.SetActive(panelBuyItem.gameObject, false);

        // The gas bar runs for an owned car, and in Bluetooth or practice mode even when the car
        // is rented.
        if (!mIsRentMode || GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
        {
            // GarageScrollList 로 이벤트 넘기기
            var carInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
            int maxGas = carInfo.GetPropTable((short)722);
            int curGas = carInfo.GetPropTable((short)724);
            // SpendGasComplete removes this handler again when the scroll list raises
            // spendGasSuccess.
            garageScrollList.spendGasSuccess += this.SpendGasComplete;
            garageScrollList.SpendGasBar(maxGas, curGas, mCurRemainGas, mSelectCarNo);
        }

        // The fixed 0.5 second wait is what the Init coroutines wait on; they do not wait for
        // spendGasSuccess.
        yield return new WaitForSeconds(0.5f);

    }

    /// <summary>
    /// Unsubscribes from spendGasSuccess; the null check covers a scroll list already cleared by
    /// ReadyToRace.
    /// </summary>
    public void SpendGasComplete()
    {
        if (garageScrollList != null)
        {
            // 이벤트 연결 삭제
            garageScrollList.spendGasSuccess -= this.SpendGasComplete; 
        }  
    }
    private void ClearAssetList()
    {
        // isForceRace is set even when nothing is pending.
        isForceRace = true;
        // Only when requests are pending are they reset and loadAssetList cleared.
        if (AssetBundleManager.instance.numOfPendingRequest > 0)
        {
            

            foreach (string fileName in AssetBundleManager.instance.loadAssetList)
            {
                
            }

            foreach(int assetID in AssetBundleManager.instance.loadAssetIDList)
            {
               
            }

            AssetBundleManager.instance.resetPendingReq();
            AssetBundleManager.instance.loadAssetList.Clear();
        }
    }
}
