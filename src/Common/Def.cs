namespace Common
{
	/// <summary>
	/// Client constants: the request time-out, the link keys and the values of the game screens.
	/// </summary>
	public static class Def
	{
		/// <summary>
		/// Request time-out in milliseconds. The connectors take 100 off it every 0.1 s, and the
		/// server info's request_timeout replaces it.
		/// </summary>
		public static int TIME_OUT = 10000;

		public static void SetTimeOut(int timeOut)
		{
			if (timeOut > 0) TIME_OUT = timeOut;
		}

		/// <summary>
		/// Keys of the login-server and lobby links. The connectors split them into 8 bytes, most
		/// significant first; the game server uses the same values.
		/// </summary>
		public static ulong TELLALIX_AUTH_CRYPTO_KEY() { return 0x5A3C96E1B2D47F08UL; }
		public static ulong TELLALIX_LOBBY_CRYPTO_SEED() { return 0x1F2E3D4C5B6A7988UL; }

		/// <summary>
		/// Billing key handed to the store at start. The store stand-in checks no signature.
		/// </summary>
		public static string GOOGLE_PLAY_PUBLIC_KEY() { return "local-store-key"; }

		public const int InGameFrameRate = 60;
		public const int InUIFrameRate = 30;

		/// <summary>
		/// Car grades run from 1 to MAX_CAR_GRADE (the thousands digit of a car number); the sort
		/// panels have TOGGLE_GRADE_COUNT grade toggles and hide the ones above the maximum.
		/// </summary>
		public const int MAX_CAR_GRADE = 5;
		public const int TOGGLE_GRADE_COUNT = 6;

		/// <summary>
		/// Bounds of the number of draws in one coupon batch.
		/// </summary>
		public const int MAX_GACHA_SEQUENCE = 10;
		public const int MIN_GACHA_SEQUENCE = 2;

		/// <summary>
		/// Indices into the gacha screen's effect objects.
		/// </summary>
		public enum UIEffectType
		{
			UI_GACHA_OBJECT,
			UI_GACHA_GOLD,
			UI_GACHA_LIGHT_EFFECT,
			UI_GACHA_SEQUENCE,
			UI_GACHA_DUST,
			UI_GACHA_HIGH_CARD,
			UI_GACHA_CARD,
			UI_GACHA_CARD2,
			UI_GACHA_CARDINFO,
			UI_GACHA_BTN_EXIST,
			UI_GACHA_BTN_NEW,
			UI_GACHA_BTN_COIN_SHOP
		}

		/// <summary>
		/// The TAG value of a gacha in the gacha table.
		/// </summary>
		public enum GachaTag
		{
			TAG_SET_DEFAULT,
			TAG_SET_EVENT,
			TAG_SET_NEW
		}

		/// <summary>
		/// Last digit of a card number: a card ending in 2 is the special version of the one ending in 1.
		/// </summary>
		public enum CarGradeCardType
		{
			SPECIAL = 2
		}

		/// <summary>
		/// Road and weather types of a car, as GarageDataManager.GetCarTypeIconSpriteName numbers them.
		/// </summary>
		public enum CarTypeIcon
		{
			TYPE_ONROAD,
			TYPE_ONROAD_RAIN,
			TYPE_OFFROAD,
			TYPE_OFFROAD_RAIN
		}

		public enum CarUniqueType
		{
			TYPE_UNIQUE,
			TYPE_NORMAL
		}

		public enum GachaCoinResultBtnType
		{
			TYPE_BUILD,
			TYPE_FORWARD,
			TYPE_OVER_LIMIT,
			TYPE_INSUFFICIENT_COIN
		}

		public enum CoinShopBtnType
		{
			TYPE_BUY,
			TYPE_CANCEL
		}
	}

	public static class TEXT_DETAIL
	{
		/// <summary>
		/// Label of a cup class's car grade limit; {GRADE} is replaced with the grade.
		/// </summary>
		public const string TEXT_CUP_CLASS_LEVEL_FORMAT = "Grade {GRADE}";
	}
}
