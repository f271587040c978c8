// Stand-in for the game server's lobby server (see GameServer.cs): the player's mailbox. Reading
// a message takes it out of the box and gives its attached items.
using System;
using System.Collections.Generic;
using System.Linq;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		void AddMessageHandlers()
		{
			OnPlayer<gc_ls_player_message_box_req>(MessageBox);
			OnPlayer<gc_ls_player_message_box_read_req>(ReadMessage);
			OnPlayer<gc_ls_player_message_box_all_read_req>(ReadAllMessages);
		}

		/// <summary>
		/// The messages that have not closed, each with its seconds left.
		/// </summary>
		IObjectBase MessageBox(Session session, Player player, gc_ls_player_message_box_req req)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (int closed in player.Mails.Where(m => m.Value.Close <= now).Select(m => m.Key).ToList()) player.Mails.Remove(closed);
			gc_ls_player_message_box_ans ans = new gc_ls_player_message_box_ans();
			foreach (KeyValuePair<int, Mail> mail in player.Mails)
			{
				player_message_box_info info = new player_message_box_info(mail.Value.Info);
				info.SetPropTable((short)PropertyCodeEx.CDN_MAILBOX_ENDTIME, (int)(mail.Value.Close - now));
				ans.GetMessageBoxTable().SetMsgTable(mail.Key, info);
			}
			return Ok(ans);
		}

		IObjectBase ReadMessage(Session session, Player player, gc_ls_player_message_box_read_req req)
		{
			Mail mail;
			int messageNo = req.GetRequestInfo().GetPropTable((short)player_request_info_value_table.e_message_no);
			if (!player.Mails.TryGetValue(messageNo, out mail)) return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			player.Mails.Remove(messageNo);
			player.Grant(mail.Gift.GetItemTable());
			gc_ls_player_message_box_read_ans ans = new gc_ls_player_message_box_read_ans();
			Achieve(player, "mail", ans.GetAnswerInfo(), (short)player_answer_info_value_table.e_action_id);
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCarTableInfo(new player_car_table_info(player.Info.GetCarTableInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			ans.SetItemTableInfo(new game_item_info(mail.Gift));
			return Ok(ans);
		}

		/// <summary>
		/// Reads every message that carries a reward, and answers with all their items together.
		/// </summary>
		IObjectBase ReadAllMessages(Session session, Player player, gc_ls_player_message_box_all_read_req req)
		{
			gc_ls_player_message_box_all_read_ans ans = new gc_ls_player_message_box_all_read_ans();
			Achieve(player, "mail", ans.GetAnswerInfo(), (short)player_answer_info_value_table.e_action_id);
			foreach (KeyValuePair<int, Mail> mail in player.Mails.Where(m => m.Value.Info.GetPropTable((short)player_message_box_info_value_table.e_reward_flag)
				== (int)player_message_box_info_value_table_reward_flag_enum.REWARD).ToList())
			{
				player.Mails.Remove(mail.Key);
				player.Grant(mail.Value.Gift.GetItemTable());
				foreach (KeyValuePair<short, int> item in mail.Value.Gift.GetItemTable())
				{
					ans.GetItemTableInfo().SetItemTable(item.Key, ans.GetItemTableInfo().GetItemTable(item.Key) + item.Value);
				}
			}
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCarTableInfo(new player_car_table_info(player.Info.GetCarTableInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}
	}
}
