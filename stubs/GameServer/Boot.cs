// Stand-in for the game server's lobby server (see GameServer.cs): the data the game loads after
// login, in the order it asks for it, and what the main menu polls. Game data comes from the
// sections of gamedata.json named after each answer; the player's own parts from their state.
using System;
using System.IO;
using System.Linq;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		int constTableChecksum;

		void AddBootHandlers()
		{
			OnPlayer<gc_ls_player_info_req>(PlayerInfo);
			OnPlayer<gc_ls_game_config_req>((s, p, r) => GameConfig());
			OnPlayer<gc_ls_game_expert_cup_v2_req>((s, p, r) => FromData(new gc_ls_game_expert_cup_v2_ans(), "expert_cup"));
			OnPlayer<gc_ls_game_gacha_table_req>(GachaTable);
			OnPlayer<gc_ls_game_league_req>((s, p, r) => FromData(new gc_ls_game_league_ans(), "league"));
			OnPlayer<gc_ls_game_const_table_req>((s, p, r) => ConstTable());
			OnPlayer<gc_ls_game_stage_reward_table_req>((s, p, r) => FromData(new gc_ls_game_stage_reward_table_ans(), "stage_reward_table"));
			OnPlayer<gc_ls_game_track_pool_req>((s, p, r) => FromData(new gc_ls_game_track_pool_ans(), "track_pool"));
			OnPlayer<gc_ls_player_coin_shop_item_req>(CoinShop);
			OnPlayer<gc_ls_game_invite_gift_reward_table_req>((s, p, r) => FromData(new gc_ls_game_invite_gift_reward_table_ans(), "invite_gift_reward_table"));
			OnPlayer<gc_ls_game_store_code_req>((s, p, r) => FromData(new gc_ls_game_store_code_ans(), "store_code"));
			OnPlayer<gc_ls_player_event_polling_req>(EventPolling);
			OnPlayer<gc_ls_player_notice_message_req>(NoticeMessage);
		}

		/// <summary>
		/// Sets an answer's result to SUCCESS.
		/// </summary>
		static T Ok<T>(T answer) where T : IObjectBase
		{
			answer.GetType().GetMethod("SetResult", new[] { typeof(short) }).Invoke(answer, new object[] { ErrorCode.SUCCESS });
			return answer;
		}

		T FromData<T>(T answer, string section) where T : IObjectBase
		{
			return Ok(ProtocolJson.Fill(answer, data.Root[section]));
		}

		IObjectBase PlayerInfo(Session session, Player player, gc_ls_player_info_req req)
		{
			gc_ls_player_info_ans ans = new gc_ls_player_info_ans(player.Info);
			ans.SetTextTable((short)PROPERTYTABLE.PLAYER_NICKNAME, player.Nickname);
			return Ok(ans);
		}

		/// <summary>
		/// The game settings, with the version and the checksum of the const table: the sum of the
		/// signed bytes of the serialized table answer, as the client sums its saved copy.
		/// </summary>
		IObjectBase GameConfig()
		{
			gc_ls_game_config_ans ans = FromData(new gc_ls_game_config_ans(), "game_config");
			if (constTableChecksum == 0)
			{
				MemoryStream table = new MemoryStream();
				ConstTable().Serialize(table);
				foreach (byte b in table.ToArray()) constTableChecksum += unchecked((sbyte)b);
			}
			ans.GetConfigInfo().SetPropTable((short)p_tbl.game_const_table_ver, (int)data.Root["const_table_version"]);
			ans.GetConfigInfo().SetPropTable((short)p_tbl.game_const_table_checksum, constTableChecksum);
			return ans;
		}

		gc_ls_game_const_table_ans ConstTable()
		{
			return FromData(new gc_ls_game_const_table_ans(), "const_table");
		}

		/// <summary>
		/// The server time, and once a day the next attendance reward: the day count goes up (back
		/// to 1 after the table's last day) and the day's items are added to the player's money.
		/// </summary>
		IObjectBase EventPolling(Session session, Player player, gc_ls_player_event_polling_req req)
		{
			gc_ls_player_event_polling_ans ans = ProtocolJson.Fill(new gc_ls_player_event_polling_ans(), data.Root["event_polling"]);
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			ans.GetAnswerInfo().SetPropTable((short)eProp.CUR_TIME, (int)now);
			PollingState(player, ans.GetAnswerInfo(), now);
			int today = (int)(now / 86400);
			// (none during the tutorial, whose main menu takes none)
			if (today > player.AttendanceDay && ans.GetDailyRewardTable().GetItemTable().Count > 0 && player.Prop(PROPERTYTABLE.INFO_TUTORIAL_MAINMENU) == 0)
			{
				player.AttendanceDay = today;
				player.AttendanceCount = player.AttendanceCount % ans.GetDailyRewardTable().GetItemTable().Count + 1;
				game_item_info reward;
				if (ans.GetDailyRewardTable().GetItemTable().TryGetValue((short)player.AttendanceCount, out reward))
				{
					foreach (var item in reward.GetItemTable()) player.AddMoney(item.Key, item.Value);
					ans.SetObtainedRewards(new game_item_info(reward));
				}
				ans.GetAnswerInfo().SetPropTable((short)eProp.POLLING_DAILY_REWARD_COUNT, player.AttendanceCount);
			}
			ClanPolling(player, ans.GetAnswerInfo());
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		IObjectBase CoinShop(Session session, Player player, gc_ls_player_coin_shop_item_req req)
		{
			gc_ls_player_coin_shop_item_ans ans = new gc_ls_player_coin_shop_item_ans();
			ans.SetCoinShopTableInfo(new player_card_coin_shop_table_info(player.CoinShop));
			return Ok(ans);
		}

		/// <summary>
		/// The notices of gamedata.json that have not closed yet, at most the number the request asks for.
		/// </summary>
		IObjectBase NoticeMessage(Session session, Player player, gc_ls_player_notice_message_req req)
		{
			gc_ls_player_notice_message_ans ans = FromData(new gc_ls_player_notice_message_ans(), "notice_message");
			int max = req.GetRequestInfo().GetPropTable(req_ls_player_notice_message_info.ETellalixProp.ERP_MAXNOTICE);
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			game_notice_info[] open = ans.GetNoticeInfoList().GetInfoList()
				.Where(n => n.GetPropTable(game_notice_info.ETellalixProp.ERP_CLOSETIME) > now)
				.Take(max > 0 ? max : int.MaxValue).ToArray();
			ans.GetNoticeInfoList().SetInfoList(open);
			return ans;
		}
	}
}
