// Stand-in for the game server's lobby server (see GameServer.cs): the gacha (card draws from the
// pools of gamedata.json's gacha_table) and the coin shop (the player's card catalogue).
using System;
using System.Collections.Generic;
using System.Linq;
using SpringCat.NET.Wave;
using tellalix.protocol;
using tellalix.util;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		// The lucky gauge's seven icons.
		const int FullLuck = 7;

		void AddGachaHandlers()
		{
			OnPlayer<gc_ls_player_gacha_run_req>(RunGacha);
			OnPlayer<gc_ls_player_buy_coin_shop_card_req>(BuyCoinShopCard);
		}

		/// <summary>
		/// The gacha table with the player's own lucky gauge in each gacha.
		/// </summary>
		IObjectBase GachaTable(Session session, Player player, gc_ls_game_gacha_table_req req)
		{
			gc_ls_game_gacha_table_ans ans = FromData(new gc_ls_game_gacha_table_ans(), "gacha_table");
			foreach (KeyValuePair<short, game_gacha_info> gacha in ans.GetGachaTableInfo().GetGachaTable())
			{
				int luck;
				player.LuckyPoints.TryGetValue(gacha.Key, out luck);
				gacha.Value.SetPropTable((short)game_gacha_info.PropType.LUCKY_POINT, luck);
			}
			return ans;
		}

		/// <summary>
		/// Draws cards from a gacha's card list for its price in its currency (a player's first,
		/// tutorial draw is free). Drawing with clovers, or with a full lucky gauge, draws from the
		/// pool's highest grade; every other draw but the coupon gacha's fills the gauge by one.
		/// The answer names the best card drawn and, for several draws, how many of each card.
		/// </summary>
		IObjectBase RunGacha(Session session, Player player, gc_ls_player_gacha_run_req req)
		{
			player_request_info info = req.GetRequestInfo();
			short gachaNo = (short)info.GetPropTable(tellalix.prop.gacha_no);
			int count = Math.Max(1, info.GetPropTable(tellalix.prop.gacha_count));
			game_gacha_info gacha;
			if (!FromData(new gc_ls_game_gacha_table_ans(), "gacha_table").GetGachaTableInfo().GetGachaTable().TryGetValue(gachaNo, out gacha) || gacha.GetCardList().Length == 0)
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			bool tutorial = player.Prop(PROPERTYTABLE.INFO_TUTORIAL_GACHA) == 1 && info.GetPropTable(tellalix.prop.gacha_tutorial) == 1;
			bool clover = info.GetPropTable(tellalix.prop.with_clover) == 1;
			short currency = (short)gacha.GetPropTable((short)game_gacha_info.PropType.CURRENCY_TYPE);
			int cost = tutorial ? 0 : gacha.GetPropTable((short)game_gacha_info.PropType.AMOUNT) * count;
			int cloverCost = clover ? gacha.GetPropTable((short)game_gacha_info.PropType.CLOVER_CASH) : 0;
			if (player.Money(currency) < cost || player.Money((short)pl.clover) < cloverCost) return Refuse(req.GetType(), ErrorCode.COIN_SHORT);
			player.AddMoney(currency, -cost);
			player.AddMoney((short)pl.clover, -cloverCost);
			player.SetProp(PROPERTYTABLE.INFO_TUTORIAL_GACHA, 0);

			int topGrade = gacha.GetCardList().Max(c => c / 1000);
			short[] top = gacha.GetCardList().Where(c => c / 1000 == topGrade).ToArray();
			int luck;
			player.LuckyPoints.TryGetValue(gachaNo, out luck);
			Dictionary<short, int> drawn = new Dictionary<short, int>();
			for (int i = 0; i < count; i++)
			{
				bool lucky = luck == FullLuck;
				short[] pool = clover || lucky ? top : gacha.GetCardList();
				short card = pool[random.Next(pool.Length)];
				if (gachaNo != 1) luck = lucky ? 0 : luck + 1;
				int n;
				drawn.TryGetValue(card, out n);
				drawn[card] = n + 1;
				player.AddCard(card, 1);
			}
			player.LuckyPoints[gachaNo] = luck;

			gc_ls_player_gacha_run_ans ans = new gc_ls_player_gacha_run_ans();
			foreach (KeyValuePair<short, int> card in drawn) ans.GetAnswerInfo().SetPropTable(card.Key, card.Value);
			ans.GetAnswerInfo().SetPropTable(tellalix.prop.card_no, drawn.Keys.OrderByDescending(c => c / 1000).First());
			ans.GetAnswerInfo().SetPropTable(tellalix.prop.lucky_point, luck);
			ans.GetAnswerInfo().SetPropTable(tellalix.prop.gacha_tutorial, 0);
			Achieve(player, "gacha", ans.GetAnswerInfo(), tellalix.prop.google_achieve_no);
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// Buys the card of a coin shop entry the player's level has opened, once, for its price in coins.
		/// </summary>
		IObjectBase BuyCoinShopCard(Session session, Player player, gc_ls_player_buy_coin_shop_card_req req)
		{
			player_request_info info = req.GetRequestInfo();
			player_card_coin_shop_info entry;
			if (!player.CoinShop.GetCoinShopTable().TryGetValue((short)info.GetPropTable(tellalix.prop.index_no), out entry)
				|| entry.GetPropTable(tellalix.prop.card_no) != info.GetPropTable(tellalix.prop.card_no)
				|| entry.GetPropTable(tellalix.prop.gain_card) != 0
				|| entry.GetPropTable(tellalix.prop.open_lv) > player.Info.GetLevelInfo().GetPropTable((short)pl.level))
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			int price = entry.GetPropTable(tellalix.prop.cost_coin);
			if (player.Money((short)pl.coin) < price) return Refuse(req.GetType(), ErrorCode.COIN_SHORT);
			short cardNo = (short)entry.GetPropTable(tellalix.prop.card_no);
			player.AddMoney((short)pl.coin, -price);
			player.AddCard(cardNo, 1);
			entry.SetPropTable(tellalix.prop.gain_card, 1);

			gc_ls_player_buy_coin_shop_card_ans ans = new gc_ls_player_buy_coin_shop_card_ans();
			ans.GetAnswerInfo().SetPropTable(tellalix.prop.card_no, cardNo);
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			ans.SetCoinShopTableInfo(new player_card_coin_shop_table_info(player.CoinShop));
			return Ok(ans);
		}
	}
}
