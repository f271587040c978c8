// Stand-in for the game server's lobby server (see GameServer.cs): the gem shop and packs (the
// products of gamedata.json's shop section and its limited_item), their purchases, and the race
// items with their slots. A product with a store code is paid in the store: the server grants it
// only for a receipt that the billing stand-in's test purchase made (stubs/Plugins/CylarixHubIAB:
// signature "test", an order id "TEST.n" and the product's store code), once per order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		readonly HashSet<string> grantedOrders = new HashSet<string>();

		void AddShopHandlers()
		{
			OnPlayer<gc_ls_game_shop_req>(ShopTable);
			OnPlayer<gc_ls_player_special_shop_req>(SpecialShop);
			OnPlayer<gc_ls_player_shop_product_buy_req>(BuyProduct);
			OnPlayer<gc_ls_player_item_req>(RaceItems);
			OnPlayer<gc_ls_player_buy_item_slot_req>(BuyItemSlot);
		}

		/// <summary>
		/// A product: its store code (none for one paid in the game's money), its price in the
		/// game's money and what it gives.
		/// </summary>
		class Product
		{
			public int No;
			public string StoreCode;
			public short CostKey;
			public int Cost;
			public Dictionary<short, int> Items = new Dictionary<short, int>();
		}

		/// <summary>
		/// A shop product or the limited offer, by number, or by store code for a number 0 (a
		/// store purchase found unfinished at start); null for none.
		/// </summary>
		Product FindProduct(int productNo, string storeCode)
		{
			List<Product> products = new List<Product>();
			foreach (KeyValuePair<short, game_shop_product_info> info in FromData(new gc_ls_game_shop_ans(), "shop").GetProductTableInfo().GetInfoTable())
			{
				Product product = new Product
				{
					No = info.Key,
					StoreCode = info.Value.GetTextTable(tellalix.prop.store_code),
					CostKey = (short)info.Value.GetPropTable(tellalix.prop.cost_no),
					Cost = info.Value.GetPropTable(tellalix.prop.cost_count)
				};
				product.Items[(short)info.Value.GetPropTable(tellalix.prop.buy_no)] = info.Value.GetPropTable(tellalix.prop.buy_count) + info.Value.GetPropTable(tellalix.prop.bonus_count);
				products.Add(product);
			}
			game_limited_item_info limited = ProtocolJson.Fill(new game_limited_item_info(), data.Root["limited_item"]);
			Product offer = new Product
			{
				No = limited.GetPropTable(game_limited_item_info.ETellalixProp.ERP_PAYNO),
				StoreCode = limited.GetTextTable(game_limited_item_info.ETellalixText.ERT_ID),
				Items = new Dictionary<short, int>(limited.GetItemInfo().GetItemTable())
			};
			offer.Items[tellalix.prop.trophy] = offer.Items.GetValueOrDefault(tellalix.prop.trophy) + limited.GetPropTable(game_limited_item_info.ETellalixProp.ERP_BONUS_CASH);
			products.Add(offer);
			return products.FirstOrDefault(p => productNo != 0 ? p.No == productNo : !string.IsNullOrEmpty(storeCode) && p.StoreCode == storeCode);
		}

		/// <summary>
		/// The limited offer (gamedata.json's limited_item) that a lost race's answer makes: its
		/// product number in the answer, its details beside it.
		/// </summary>
		game_limited_item_info LimitedOffer(player_answer_info answer)
		{
			game_limited_item_info offer = ProtocolJson.Fill(new game_limited_item_info(), data.Root["limited_item"]);
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_SELECT_ITEM_REF_NO), offer.GetPropTable(game_limited_item_info.ETellalixProp.ERP_PAYNO));
			return offer;
		}

		/// <summary>
		/// The shop's products of the item type asked for.
		/// </summary>
		IObjectBase ShopTable(Session session, Player player, gc_ls_game_shop_req req)
		{
			gc_ls_game_shop_ans ans = FromData(new gc_ls_game_shop_ans(), "shop");
			int itemType = req.GetRequestInfo().GetPropTable(game_request_info.ITEM_TYPE);
			foreach (short productNo in ans.GetProductTableInfo().GetInfoTable().Where(p => p.Value.GetPropTable(game_request_info.ITEM_TYPE) != itemType).Select(p => p.Key).ToList())
			{
				ans.GetProductTableInfo().GetInfoTable().Remove(productNo);
			}
			return ans;
		}

		/// <summary>
		/// The product number and store code of a pack on offer to the player; none (0) for a pack
		/// that is not.
		/// </summary>
		IObjectBase SpecialShop(Session session, Player player, gc_ls_player_special_shop_req req)
		{
			int packNo = req.GetRequestInfo().GetPropTable(player_request_info.SPECIAL_SHOP_NO);
			Product pack = FindProduct(packNo, null);
			gc_ls_player_special_shop_ans ans = new gc_ls_player_special_shop_ans();
			if (pack != null && (packNo == (int)eMoneyNo.GEM_10000 && player.PackType == 1 || packNo == (int)eMoneyNo.MONTHLY_PACK && player.PackType == 2))
			{
				ans.GetAnswerInfo().SetPropTable(player_request_info.SPECIAL_SHOP_NO, packNo);
				ans.SetTextTable(player_request_info.GOOGLEPLAY_CODE, pack.StoreCode);
			}
			return Ok(ans);
		}

		/// <summary>
		/// Grants a product: a store product for a test purchase's receipt of it (an order already
		/// granted is answered again without a second grant), any other for its price. A starter
		/// pack ends the starter offer; a monthly pack runs for the rule's days.
		/// </summary>
		IObjectBase BuyProduct(Session session, Player player, gc_ls_player_shop_product_buy_req req)
		{
			string storeCode = req.GetTextTable(player_request_info.GOOGLEPLAY_CODE);
			Product product = FindProduct(req.GetRequestInfo().GetPropTable(player_request_info.SPECIAL_SHOP_NO), storeCode);
			if (product == null) return Refuse(req.GetType(), ErrorCode.PAY_ERROR_ITEM_NO);
			string order = null;
			if (!string.IsNullOrEmpty(product.StoreCode))
			{
				order = TestOrder(req.GetTextTable(player_request_info.RECEIPT), req.GetTextTable(player_request_info.SIGNATURE), product.StoreCode);
				if (order == null || storeCode != product.StoreCode) return Refuse(req.GetType(), ErrorCode.PAY_ERROR_ITEM_NO);
			}
			else if (player.Money(product.CostKey) < product.Cost)
			{
				return Refuse(req.GetType(), ErrorCode.COIN_SHORT);
			}
			if (order == null || grantedOrders.Add(order))
			{
				if (order == null) player.AddMoney(product.CostKey, -product.Cost);
				player.Grant(product.Items);
				if (product.No == (int)eMoneyNo.GEM_10000) player.PackType = 2;
				if (product.No == (int)eMoneyNo.MONTHLY_PACK)
				{
					player.PackType = 3;
					player.MonthlyUntil = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + Rule("monthly_pack_days") * 86400L;
				}
			}
			gc_ls_player_shop_product_buy_ans ans = new gc_ls_player_shop_product_buy_ans();
			ans.GetAnswerInfo().SetPropTable(player_answer_info.EVENT_TIME_ID, 1);
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// The order id of a receipt that the billing stand-in's test purchase wrote for this store
		/// code, or null.
		/// </summary>
		static string TestOrder(string receipt, string signature, string storeCode)
		{
			try
			{
				JsonObject order = JsonNode.Parse(receipt ?? string.Empty).AsObject();
				string id = (string)order["orderId"];
				bool valid = signature == "test" && id != null && id.StartsWith("TEST.") && (string)order["productId"] == storeCode && (int)order["purchaseState"] == 0;
				return valid ? id : null;
			}
			catch (Exception e) when (e is System.Text.Json.JsonException || e is InvalidOperationException || e is NullReferenceException)
			{
				return null;
			}
		}

		/// <summary>
		/// The pack the main menu offers: the starter pack until it closes, then the monthly pack,
		/// which once bought shows its days left and the time to the next day.
		/// </summary>
		static void PackState(Player player, player_answer_info info, long now)
		{
			if (player.PackType == 1 && now >= player.PackClose || player.PackType == 3 && now >= player.MonthlyUntil) player.PackType = 2;
			info.SetPropTable((short)eProp.MAIL_PACK_TYPE, player.PackType);
			if (player.PackType == 1) info.SetPropTable((short)eProp.MAIL_PACK_EXPIRED_TIME, (int)(player.PackClose - now));
			if (player.PackType == 3)
			{
				info.SetPropTable((short)eProp.MAIL_PACK_REMAIN_TIME, (int)((player.MonthlyUntil - now + 86399) / 86400));
				info.SetPropTable((short)eProp.MAIL_PACK_EXPIRED_TIME, (int)(86400 - now % 86400));
			}
		}

		/// <summary>
		/// The race items (the same for every race mode), with the player's item slots.
		/// </summary>
		IObjectBase RaceItems(Session session, Player player, gc_ls_player_item_req req)
		{
			gc_ls_player_item_ans ans = FromData(new gc_ls_player_item_ans(), "item");
			ans.GetAnswerInfo().SetPropTable(player_answer_info.BUY_SLOT_COUNT, player.ItemSlots);
			return ans;
		}

		/// <summary>
		/// One more race item slot, up to the rule's maximum, for the config's slot price in gems.
		/// </summary>
		IObjectBase BuyItemSlot(Session session, Player player, gc_ls_player_buy_item_slot_req req)
		{
			int cost = FromData(new gc_ls_game_config_ans(), "game_config").GetConfigInfo().GetPropTable((short)p_tbl.slot);
			if (player.ItemSlots >= Rule("item_slots_max")) return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			if (player.Money((short)pl.total_get_star) < cost) return Refuse(req.GetType(), ErrorCode.COIN_SHORT);
			player.AddMoney((short)pl.total_get_star, -cost);
			player.ItemSlots++;
			gc_ls_player_buy_item_slot_ans ans = new gc_ls_player_buy_item_slot_ans();
			ans.GetAnswerInfo().SetPropTable(player_answer_info.BUY_SLOT_COUNT, player.ItemSlots);
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			return Ok(ans);
		}
	}
}
