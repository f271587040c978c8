// Stand-in for the game server's player records (see GameData.cs): what the garage, gacha, shop,
// mailbox and account requests keep of a player besides the player info answer, and the changes
// they make to it (money, cards, cars, progress flags).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using tellalix.protocol;
using tellalix.util;

namespace LocalServer
{
	public partial class Player
	{
		// The player's clan (0: none), and the clan cars rented today: kept by the clan and race requests.
		public int ClanNo;
		public int RentsToday;
		public long DailyMissionDay;
		public int DailyMissionCount;
		public int DailyMissionRewarded;
		public bool Reviewed;
		public int ItemSlots;
		public int InviteRewardsGiven;
		// Pack offer: 1 the starter pack (until PackClose), 2 the monthly pack, 3 the monthly pack bought (until MonthlyUntil).
		public int PackType;
		public long PackClose;
		public long MonthlyUntil;
		public readonly HashSet<string> Coupons = new HashSet<string>();
		public readonly HashSet<string> Achievements = new HashSet<string>();
		public readonly Dictionary<int, Mail> Mails = new Dictionary<int, Mail>();
		public readonly Dictionary<short, int> LuckyPoints = new Dictionary<short, int>();
		public readonly HashSet<short> Collection = new HashSet<short>();

		public Dictionary<short, player_car_info> Cars { get { return Info.GetCarTableInfo().GetCarTable(); } }
		public Dictionary<short, player_card_info> Cards { get { return Info.GetCardTableInfo().GetCardTable(); } }

		/// <summary>
		/// The rest of a new player's start: the mailbox of new_player.messages, the race item slots,
		/// the starter pack offer and the cars owned so far.
		/// </summary>
		public void Start(JsonObject root)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			AddMails(root["new_player"]["messages"]);
			ItemSlots = (int)root["player_rules"]["item_slots"];
			PackType = 1;
			PackClose = now + (int)root["player_rules"]["starter_pack_seconds"];
			Collection.UnionWith(Cars.Keys);
		}

		/// <summary>
		/// Mailbox messages, each "info" in the shape of a mailbox message (its end time counts from
		/// now) and its "gift".
		/// </summary>
		public void AddMails(JsonNode messages)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (JsonNode message in messages?.AsArray() ?? new JsonArray())
			{
				Post(ProtocolJson.Fill(new player_message_box_info(), message["info"]), ProtocolJson.Fill(new game_item_info(), message["gift"]), now);
			}
		}

		/// <summary>
		/// A message into the mailbox under its number, with its gift; its end time counts from now.
		/// </summary>
		public void Post(player_message_box_info info, game_item_info gift, long now)
		{
			Mails[info.GetPropTable((short)PropertyCodeEx.MSGBOX_NO)] = new Mail { Info = info, Gift = gift, Close = now + info.GetPropTable((short)PropertyCodeEx.CDN_MAILBOX_ENDTIME) };
		}

		public int Money(short key)
		{
			return Info.GetMoneyInfo().GetPropTable(key);
		}

		public void SetProp(PROPERTYTABLE key, int value)
		{
			Info.GetAnswerInfo().SetPropTable((short)key, value);
		}

		public int CardCount(short cardNo)
		{
			player_card_info card;
			return Cards.TryGetValue(cardNo, out card) ? card.GetPropTable((short)PlayerCardInfoCode.VALUE) : 0;
		}

		/// <summary>
		/// A card that runs out leaves the table.
		/// </summary>
		public void AddCard(short cardNo, int count)
		{
			int left = CardCount(cardNo) + count;
			if (left <= 0)
			{
				Cards.Remove(cardNo);
				return;
			}
			player_card_info card = new player_card_info();
			card.SetPropTable((short)PlayerCardInfoCode.VALUE, left);
			Cards[cardNo] = card;
		}

		/// <summary>
		/// Whether the player holds every card of a request's card table in the count it names (at least one).
		/// </summary>
		public bool HasCards(Dictionary<short, player_card_info> cards)
		{
			return cards.Count > 0 && cards.All(c => c.Value.GetPropTable((short)PlayerCardInfoCode.VALUE) > 0
				&& CardCount(c.Key) >= c.Value.GetPropTable((short)PlayerCardInfoCode.VALUE));
		}

		/// <summary>
		/// Gives a reward's items: a key the money info holds (coins, gems, coupons, clovers,
		/// gasoline, race items …) is money, any other key a card.
		/// </summary>
		public void Grant(Dictionary<short, int> items)
		{
			foreach (KeyValuePair<short, int> item in items)
			{
				if (Info.GetMoneyInfo().GetPropTable().ContainsKey(item.Key)) AddMoney(item.Key, item.Value);
				else AddCard(item.Key, item.Value);
			}
		}

		/// <summary>
		/// The day's quest count, back to none on a new day.
		/// </summary>
		public void DailyMission(long now)
		{
			if (DailyMissionDay == now / 86400) return;
			DailyMissionDay = now / 86400;
			DailyMissionCount = 0;
			DailyMissionRewarded = 0;
		}
	}

	/// <summary>
	/// A mailbox message, its attached items and the time it closes.
	/// </summary>
	public class Mail
	{
		public player_message_box_info Info;
		public game_item_info Gift;
		public long Close;
	}
}
