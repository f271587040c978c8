/*
 * Starts a cup race from the garage in normal or expert mode, for one of three class numbers read
 * from ExpertCupManager. Each handler records the mode in isExpertModeSelected, blocks the middle
 * and upper classes by the player's highest class, and asks for confirmation. It then sends a
 * start request through networkManager. A successful answer updates DataManager, RaceManager, the
 * cup manager's remaining tries and the achievement service, and unpacks the ghost data.
 * Positions, ranks, rank-up values, items and car stats then go to InitCupRace or
 * InitExpertCupRace as a coroutine, while failures end in a popup or ShowErrorResult.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;
using WrtSoundEffect;

/* garage message */
using tellalix.protocol;

using PlayerNo = System.Int64;
using GameItem = System.Int16;
using RacingMeter = System.Int16;
using GetMeter = System.Int16;

/// <summary>
/// 개조 UI 관련 매니져
/// </summary>
public partial class GarageUIManager : MonoBehaviour
{
	/* 개조에서 컨트롤하고자 하는 화면의 상태를 정의하여 컨트롤 */
	private enum GarageState
	{
		STATE_NONE = 0,
		STATE_GARAGE_MAIN = 1,
		/// <summary>
		/// Values after STATE_GARAGE_MAIN count up from 1, so RACE is 2, TUNING 3, TUNING_DETAIL 4,
		/// CARD_LIST 5, COMPOUND 6 and COMPOUND_DETAIL 7; inserting a member in the middle shifts
		/// every later value.
		/// </summary>
		STATE_GARAGE_RACE,
		STATE_GARAGE_TUNING,
		STATE_GARAGE_TUNING_DETAIL,
		STATE_GARAGE_CARD_LIST,
		STATE_GARAGE_COMPOUND,
		STATE_GARAGE_COMPOUND_DETAIL
	}
	/// <summary>
	/// Normal-mode start for the lower class; unlike OnCup2Race and OnCup3Race it has no max-class
	/// check and goes straight to the confirmation popup.
	/// </summary>
	private void OnCup1Race ()
	{
		// The mode flag is set before any popup, so it stays false even if the player never
		// confirms.
		isExpertModeSelected = false;
		// The class is read into a local that the callbacks capture, so the request carries the
		// value read at the click even if cupNoDown changes before confirmation.
		int classNo = ExpertCupManager.cupNoDown;
		// The request is built inside the START callback, so nothing is sent while the
		// confirmation is open.
		popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_MESSAGE_WARNING_RACE"), Localization.Localize ("START"), () => {
			gc_ls_player_cup_race_start request = new gc_ls_player_cup_race_start ();
			request.SetSerialNo (networkManager.GetRequestSerialNo ());
			// classNo is narrowed to byte: values 0 to 255 pass unchanged, while 256 would arrive
			// as 0.
			request.SetClassNo ((byte)classNo);
			networkManager.SendGameMessage (request, (Response) => {
				gc_ls_player_cup_race_start_ans ans = Response.Get<gc_ls_player_cup_race_start_ans> ();
				int result = ans.GetResult ();
				// Only RESULT_OK changes local state; the invalid cup number code gets its own
				// popup and every other code goes to ShowErrorResult.
				if (result == (int)result_code.RESULT_OK) {
					// GOOGLE ACHIEVEMENT : 컵시리즈 도전 횟수
					int achievementNo = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_GOOGLE_ACHIEVEMENT);
					// An achievement number of 0 or below is skipped, so only positive values are
					// sent.
					if (achievementNo > 0) {
						GoogleAchieveManager.SendAchievement (achievementNo);
					}
					// The race server key is stored on RaceManager before the race coroutine is
					// started, so it is already set when InitCupRace runs.
					RaceManager.raceServerKey = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RACE_SERVER_KEY);
					// Car and money tables are replaced from the answer before ShowPlayerCoin is
					// called, so the coin refresh comes after the money update.
					DataManager.instance.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
					DataManager.instance.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
					ShowPlayerCoin ();
					int remainTryChance = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_CHALLENGE_PROCESS_COUNT);
					// The remaining try count is stored per class in CupManager; the expert
					// handlers write to ExpertCupManager instead.
					CupManager.instance.UpdateRemainChance (classNo, remainTryChance);
					// The Dictionary copy constructor gives the coroutine its own dictionary with
					// the same entries, so later key changes in the answer's table don't reach it.
					Dictionary<short, player_cup_position_car_info> positionList = new Dictionary<short, player_cup_position_car_info> (ans.GetPositionTableInfo ().GetPositionTable ());
					player_cup_class_rank_table_info rankList = new player_cup_class_rank_table_info (ans.GetRankTable ());
					// Bronze, silver and gold rank-up values come straight from the answer's
					// property table and are passed to InitCupRace in that order.
					int new_bronze = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_BRONZE);
					int new_silver = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_SILVER);
					int new_gold = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_GOLD);
					// The items are copied into a new array of the same length; an empty item list
					// yields an empty array.
					GameItem[] useItemList = new GameItem[ans.GetGameItems ().Length];
					System.Array.Copy (ans.GetGameItems (), useItemList, ans.GetGameItems ().Length);
					player_ghost_play_table_info raceData = new player_ghost_play_table_info (ans.GetGhostTableInfo ());
					// Ghost bytes go through Decompress only when present, and the result replaces
					// them; an empty ghost is kept as is, so Decompress never gets a zero-length
					// array.
					if (raceData.GetGhostInfo ().Length > 0) {
						byte[] result_unzip = Decompress (raceData.GetGhostInfo ());
						raceData.SetGhostInfo (result_unzip);
					}
					game_car_level_stat_info Cti_Info = new game_car_level_stat_info (ans.GetCarLevelStatInfo ());
					// InitCupRace runs as a coroutine owned by this manager, so it stops if this
					// GameObject is deactivated or destroyed.
					StartCoroutine (InitCupRace (positionList, rankList, raceData, new_bronze, new_silver, new_gold, useItemList, Cti_Info));
				} else if (result == (int)result_code.RESULT_ERROR_CUP_INVAILD_CUP_NO) {				
					// An invalid cup number leaves player data as it was and only shows a popup
					// tagged with the fail-count popup index.
					popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize ("OK"), (int)PopupIndexType.CUI_POPUP_FAILCOUNT);
				} else {
					ShowErrorResult (result);
				}
			});
		}, Localization.Localize ("CANCLE"));
	}
	/// <summary>
	/// Normal-mode start for the middle class; past the gate, the flow matches OnCup1Race.
	/// </summary>
	private void OnCup2Race ()
	{
		isExpertModeSelected = false;
		int classNo = ExpertCupManager.cupNoMiddle;
		// The player is blocked when the highest class reached is below the requested one. For
		// example, max class 2 and cupNoMiddle 3 give 2 < 3 and the need-coin popup, with no
		// request; max class 3 passes to the confirmation.
		if (DataManager.instance.GetPlayerMaxClassNo () < classNo) {

			//소지금 부족창 
			int require_coin = DataManager.instance.GetCupRequireCoin (classNo);
			int player_coin = DataManager.instance.GetPlayerMoney ();
			popupUIManager.OpenNeedCoinPopup ("CUI_POPUP_TICKET_NOT", 45, require_coin, player_coin);
		} else {
			// Confirmation, request and answer handling repeat OnCup1Race line for line; a change
			// to one of the six handlers usually needs the same change in the others.
			popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_MESSAGE_WARNING_RACE"), Localization.Localize ("START"), () => {
				gc_ls_player_cup_race_start request = new gc_ls_player_cup_race_start ();
				request.SetSerialNo (networkManager.GetRequestSerialNo ());
				request.SetClassNo ((byte)classNo);
				networkManager.SendGameMessage (request, (Response) => {
					gc_ls_player_cup_race_start_ans ans = Response.Get<gc_ls_player_cup_race_start_ans> ();
					int result = ans.GetResult ();
					if (result == (int)result_code.RESULT_OK) {
						// GOOGLE ACHIEVEMENT : 컵시리즈 도전 횟수
						int achievementNo = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_GOOGLE_ACHIEVEMENT);
						if (achievementNo > 0) {
							GoogleAchieveManager.SendAchievement (achievementNo);
						}
						RaceManager.raceServerKey = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RACE_SERVER_KEY);
						DataManager.instance.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
						DataManager.instance.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
						ShowPlayerCoin ();
						int remainTryChance = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_CHALLENGE_PROCESS_COUNT);
						// Remaining tries are stored under the middle class number captured at the
						// top of the method.
						CupManager.instance.UpdateRemainChance (classNo, remainTryChance);
						Dictionary<short, player_cup_position_car_info> positionList = new Dictionary<short, player_cup_position_car_info> (ans.GetPositionTableInfo ().GetPositionTable ());
						player_cup_class_rank_table_info rankList = new player_cup_class_rank_table_info (ans.GetRankTable ());
						int new_bronze = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_BRONZE);
						int new_silver = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_SILVER);
						int new_gold = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_GOLD);
						GameItem[] useItemList = new GameItem[ans.GetGameItems ().Length];
						System.Array.Copy (ans.GetGameItems (), useItemList, ans.GetGameItems ().Length);
						player_ghost_play_table_info raceData = new player_ghost_play_table_info (ans.GetGhostTableInfo ());
						// As in the other handlers, the ghost table is wrapped before
						// decompression, and the unpacked bytes are written back into that
						// wrapper.
						if (raceData.GetGhostInfo ().Length > 0) {
							byte[] result_unzip = Decompress (raceData.GetGhostInfo ());
							raceData.SetGhostInfo (result_unzip);
						}
						game_car_level_stat_info Cti_Info = new game_car_level_stat_info (ans.GetCarLevelStatInfo ());
						StartCoroutine (InitCupRace (positionList, rankList, raceData, new_bronze, new_silver, new_gold, useItemList, Cti_Info));
					} else if (result == (int)result_code.RESULT_ERROR_CUP_INVAILD_CUP_NO) {				
						popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize ("OK"), (int)PopupIndexType.CUI_POPUP_FAILCOUNT);
					} else {
						ShowErrorResult (result);
					}
				});
			}, Localization.Localize ("CANCLE"));
		}
	}
	/// <summary>
	/// Normal-mode start for the upper class, with the same gate as OnCup2Race applied to cupNoUp.
	/// </summary>
	private void OnCup3Race ()
	{
		isExpertModeSelected = false;
		int classNo = ExpertCupManager.cupNoUp;
		// Equal values pass: a max class equal to cupNoUp reaches the confirmation popup.
		if (DataManager.instance.GetPlayerMaxClassNo () < classNo) {

			//소지금 부족창 
			int require_coin = DataManager.instance.GetCupRequireCoin (classNo);
			int player_coin = DataManager.instance.GetPlayerMoney ();
			popupUIManager.OpenNeedCoinPopup ("CUI_POPUP_TICKET_NOT", 45, require_coin, player_coin);
		} else {
			popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_MESSAGE_WARNING_RACE"), Localization.Localize ("START"), () => {
				gc_ls_player_cup_race_start request = new gc_ls_player_cup_race_start ();
				request.SetSerialNo (networkManager.GetRequestSerialNo ());
				request.SetClassNo ((byte)classNo);
				networkManager.SendGameMessage (request, (Response) => {
					gc_ls_player_cup_race_start_ans ans = Response.Get<gc_ls_player_cup_race_start_ans> ();
					int result = ans.GetResult ();
					if (result == (int)result_code.RESULT_OK) {
						// GOOGLE ACHIEVEMENT : 컵시리즈 도전 횟수
						int achievementNo = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_GOOGLE_ACHIEVEMENT);
						if (achievementNo > 0) {
							GoogleAchieveManager.SendAchievement (achievementNo);
						}
						RaceManager.raceServerKey = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RACE_SERVER_KEY);
						DataManager.instance.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
						DataManager.instance.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
						ShowPlayerCoin ();
						int remainTryChance = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_CHALLENGE_PROCESS_COUNT);
						// CupManager is updated here even though the class number comes from
						// ExpertCupManager; only the expert handlers write to ExpertCupManager.
						CupManager.instance.UpdateRemainChance (classNo, remainTryChance);
						Dictionary<short, player_cup_position_car_info> positionList = new Dictionary<short, player_cup_position_car_info> (ans.GetPositionTableInfo ().GetPositionTable ());
						player_cup_class_rank_table_info rankList = new player_cup_class_rank_table_info (ans.GetRankTable ());
						int new_bronze = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_BRONZE);
						int new_silver = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_SILVER);
						int new_gold = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_GOLD);
						GameItem[] useItemList = new GameItem[ans.GetGameItems ().Length];
						System.Array.Copy (ans.GetGameItems (), useItemList, ans.GetGameItems ().Length);
						player_ghost_play_table_info raceData = new player_ghost_play_table_info (ans.GetGhostTableInfo ());
						if (raceData.GetGhostInfo ().Length > 0) {
							byte[] result_unzip = Decompress (raceData.GetGhostInfo ());
							raceData.SetGhostInfo (result_unzip);
						}
						game_car_level_stat_info Cti_Info = new game_car_level_stat_info (ans.GetCarLevelStatInfo ());
						// Normal handlers always end in InitCupRace, taking the normal position
						// and rank types built just above.
						StartCoroutine (InitCupRace (positionList, rankList, raceData, new_bronze, new_silver, new_gold, useItemList, Cti_Info));
					} else if (result == (int)result_code.RESULT_ERROR_CUP_INVAILD_CUP_NO) {				
						popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize ("OK"), (int)PopupIndexType.CUI_POPUP_FAILCOUNT);
					} else {
						ShowErrorResult (result);
					}
				});
			}, Localization.Localize ("CANCLE"));
		}
	}
	/// <summary>
	/// Expert-mode start for the lower class: it has the same shape as OnCup1Race, but it sends
	/// gc_ls_player_expert_cup_race_start, reads the expert answer types and ends in
	/// InitExpertCupRace. Like OnCup1Race, it has no max-class check.
	/// </summary>
	private void OnExpertCup1Race ()
	{
		// Set to true before the popup, so the flag reads expert even if the player cancels.
		isExpertModeSelected = true;
		int classNo = ExpertCupManager.cupNoDown;
		popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_MESSAGE_WARNING_RACE"), Localization.Localize ("START"), () => {
			gc_ls_player_expert_cup_race_start request = new gc_ls_player_expert_cup_race_start ();
			request.SetSerialNo (networkManager.GetRequestSerialNo ());
			request.SetClassNo ((byte)classNo);
			networkManager.SendGameMessage (request, (Response) => {
				gc_ls_player_expert_cup_race_start_ans ans = Response.Get<gc_ls_player_expert_cup_race_start_ans> ();
				int result = ans.GetResult ();
				if (result == (int)result_code.RESULT_OK) {
					// GOOGLE ACHIEVEMENT : 컵시리즈 도전 횟수
					int achievementNo = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_GOOGLE_ACHIEVEMENT);
					if (achievementNo > 0) {
						GoogleAchieveManager.SendAchievement (achievementNo);
					}
					RaceManager.raceServerKey = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RACE_SERVER_KEY);
					DataManager.instance.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
					DataManager.instance.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
					ShowPlayerCoin ();
					int remainTryChance = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_CHALLENGE_PROCESS_COUNT);
					// Remaining tries go to ExpertCupManager, which keeps expert counts apart from
					// the normal counts in CupManager.
					ExpertCupManager.instance.UpdateRemainChance (classNo, remainTryChance);
					// Position and rank tables use the expert types, which is why
					// InitExpertCupRace receives them rather than InitCupRace.
					Dictionary<short, player_expert_cup_position_car_info> positionList = new Dictionary<short, player_expert_cup_position_car_info> (ans.GetPositionTableInfo ().GetPositionTable ());
					player_expert_cup_class_rank_table_info rankList = new player_expert_cup_class_rank_table_info (ans.GetRankTable ());
					int new_bronze = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_BRONZE);
					int new_silver = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_SILVER);
					int new_gold = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_GOLD);
					GameItem[] useItemList = new GameItem[ans.GetGameItems ().Length];
					System.Array.Copy (ans.GetGameItems (), useItemList, ans.GetGameItems ().Length);
					player_ghost_play_table_info raceData = new player_ghost_play_table_info (ans.GetGhostTableInfo ());
					if (raceData.GetGhostInfo ().Length > 0) {
						byte[] result_unzip = Decompress (raceData.GetGhostInfo ());
						raceData.SetGhostInfo (result_unzip);
					}
					game_car_level_stat_info Cti_Info = new game_car_level_stat_info (ans.GetCarLevelStatInfo ());
					// The expert coroutine gets the same argument order as InitCupRace: positions,
					// ranks, ghost data, bronze, silver, gold, items, car stats.
					StartCoroutine (InitExpertCupRace (positionList, rankList, raceData, new_bronze, new_silver, new_gold, useItemList, Cti_Info));
				} else if (result == (int)result_code.RESULT_ERROR_CUP_INVAILD_CUP_NO) {				
					popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize ("OK"), (int)PopupIndexType.CUI_POPUP_FAILCOUNT);
				} else {
					ShowErrorResult (result);
				}
			});
		}, Localization.Localize ("CANCLE"));
	}
	/// <summary>
	/// Expert-mode start for the middle class; the gate is the same as in OnCup2Race, so a player
	/// blocked from the normal middle class is blocked here too.
	/// </summary>
	private void OnExpertCup2Race ()
	{
		isExpertModeSelected = true;
		int classNo = ExpertCupManager.cupNoMiddle;
		// The blocked path shows the same need-coin popup as the normal handlers, with the same
		// localization key and arguments.
		if (DataManager.instance.GetPlayerMaxClassNo () < classNo) {

			//소지금 부족창 
			int require_coin = DataManager.instance.GetCupRequireCoin (classNo);
			int player_coin = DataManager.instance.GetPlayerMoney ();
			popupUIManager.OpenNeedCoinPopup ("CUI_POPUP_TICKET_NOT", 45, require_coin, player_coin);
		} else {
			popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_MESSAGE_WARNING_RACE"), Localization.Localize ("START"), () => {
				gc_ls_player_expert_cup_race_start request = new gc_ls_player_expert_cup_race_start ();
				request.SetSerialNo (networkManager.GetRequestSerialNo ());
				request.SetClassNo ((byte)classNo);
				networkManager.SendGameMessage (request, (Response) => {
					gc_ls_player_expert_cup_race_start_ans ans = Response.Get<gc_ls_player_expert_cup_race_start_ans> ();
					int result = ans.GetResult ();
					if (result == (int)result_code.RESULT_OK) {
						// GOOGLE ACHIEVEMENT : 컵시리즈 도전 횟수
						int achievementNo = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_GOOGLE_ACHIEVEMENT);
						if (achievementNo > 0) {
							GoogleAchieveManager.SendAchievement (achievementNo);
						}
						RaceManager.raceServerKey = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RACE_SERVER_KEY);
						DataManager.instance.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
						DataManager.instance.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
						ShowPlayerCoin ();
						int remainTryChance = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_CHALLENGE_PROCESS_COUNT);
						// The expert middle class keeps its own remaining-try count in
						// ExpertCupManager.
						ExpertCupManager.instance.UpdateRemainChance (classNo, remainTryChance);
						Dictionary<short, player_expert_cup_position_car_info> positionList = new Dictionary<short, player_expert_cup_position_car_info> (ans.GetPositionTableInfo ().GetPositionTable ());
						player_expert_cup_class_rank_table_info rankList = new player_expert_cup_class_rank_table_info (ans.GetRankTable ());
						int new_bronze = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_BRONZE);
						int new_silver = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_SILVER);
						int new_gold = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_GOLD);
						GameItem[] useItemList = new GameItem[ans.GetGameItems ().Length];
						System.Array.Copy (ans.GetGameItems (), useItemList, ans.GetGameItems ().Length);
						player_ghost_play_table_info raceData = new player_ghost_play_table_info (ans.GetGhostTableInfo ());
						if (raceData.GetGhostInfo ().Length > 0) {
							byte[] result_unzip = Decompress (raceData.GetGhostInfo ());
							raceData.SetGhostInfo (result_unzip);
						}
						game_car_level_stat_info Cti_Info = new game_car_level_stat_info (ans.GetCarLevelStatInfo ());
						StartCoroutine (InitExpertCupRace (positionList, rankList, raceData, new_bronze, new_silver, new_gold, useItemList, Cti_Info));
					} else if (result == (int)result_code.RESULT_ERROR_CUP_INVAILD_CUP_NO) {				
						popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize ("OK"), (int)PopupIndexType.CUI_POPUP_FAILCOUNT);
					} else {
						ShowErrorResult (result);
					}
				});
			}, Localization.Localize ("CANCLE"));
		}
	}
	/// <summary>
	/// Expert-mode start for the upper class, pairing the OnCup3Race gate with the expert request
	/// and answer types.
	/// </summary>
	private void OnExpertCup3Race ()
	{
		isExpertModeSelected = true;
		int classNo = ExpertCupManager.cupNoUp;
		// A blocked player never reaches the confirmation, so no expert request is sent and no
		// state changes except isExpertModeSelected.
		if (DataManager.instance.GetPlayerMaxClassNo () < classNo) {
			
			//소지금 부족창 
			int require_coin = DataManager.instance.GetCupRequireCoin (classNo);
			int player_coin = DataManager.instance.GetPlayerMoney ();
			popupUIManager.OpenNeedCoinPopup ("CUI_POPUP_TICKET_NOT", 45, require_coin, player_coin);
		} else {
			popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_MESSAGE_WARNING_RACE"), Localization.Localize ("START"), () => {
				gc_ls_player_expert_cup_race_start request = new gc_ls_player_expert_cup_race_start ();
				request.SetSerialNo (networkManager.GetRequestSerialNo ());
				request.SetClassNo ((byte)classNo);
				networkManager.SendGameMessage (request, (Response) => {
					gc_ls_player_expert_cup_race_start_ans ans = Response.Get<gc_ls_player_expert_cup_race_start_ans> ();
					int result = ans.GetResult ();
					if (result == (int)result_code.RESULT_OK) {
						// GOOGLE ACHIEVEMENT : 컵시리즈 도전 횟수
						int achievementNo = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_GOOGLE_ACHIEVEMENT);
						if (achievementNo > 0) {
							GoogleAchieveManager.SendAchievement (achievementNo);
						}
						RaceManager.raceServerKey = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RACE_SERVER_KEY);
						DataManager.instance.UpdatePlayerCarInfoDic (ans.GetCarTableInfo ().GetCarTable ());
						DataManager.instance.UpdatePlayerMoneyInfo (ans.GetMoneyInfo ().GetPropTable ());
						ShowPlayerCoin ();
						int remainTryChance = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_CHALLENGE_PROCESS_COUNT);
						ExpertCupManager.instance.UpdateRemainChance (classNo, remainTryChance);
						Dictionary<short, player_expert_cup_position_car_info> positionList = new Dictionary<short, player_expert_cup_position_car_info> (ans.GetPositionTableInfo ().GetPositionTable ());
						player_expert_cup_class_rank_table_info rankList = new player_expert_cup_class_rank_table_info (ans.GetRankTable ());
						int new_bronze = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_BRONZE);
						int new_silver = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_SILVER);
						int new_gold = ans.GetAnswerInfo ().GetPropTable ((short)prop_index.PROP_ANSWER_RANKUP_TYPE_GOLD);
						GameItem[] useItemList = new GameItem[ans.GetGameItems ().Length];
						System.Array.Copy (ans.GetGameItems (), useItemList, ans.GetGameItems ().Length);
						player_ghost_play_table_info raceData = new player_ghost_play_table_info (ans.GetGhostTableInfo ());
						if (raceData.GetGhostInfo ().Length > 0) {
							byte[] result_unzip = Decompress (raceData.GetGhostInfo ());
							raceData.SetGhostInfo (result_unzip);
						}
						game_car_level_stat_info Cti_Info = new game_car_level_stat_info (ans.GetCarLevelStatInfo ());
						// Apart from the type names, everything from the request onward is the
						// same as in OnExpertCup1Race and OnExpertCup2Race.
						StartCoroutine (InitExpertCupRace (positionList, rankList, raceData, new_bronze, new_silver, new_gold, useItemList, Cti_Info));
					} else if (result == (int)result_code.RESULT_ERROR_CUP_INVAILD_CUP_NO) {				
						popupUIManager.OpenSinglePopup (Localization.Localize ("CUI_POPUP_TITLE"), Localization.Localize ("CUI_POPUP_INVALID_CUP_NO"), Localization.Localize ("OK"), (int)PopupIndexType.CUI_POPUP_FAILCOUNT);
					} else {
						ShowErrorResult (result);
					}
				});
			}, Localization.Localize ("CANCLE"));
		}
	}
}
