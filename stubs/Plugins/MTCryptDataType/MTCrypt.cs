// Stand-in for the MTCryptDataType memory guard (MTFloat, MTInt): a value kept in memory only
// scrambled with a key, plus a second scrambled copy; reading _Value compares the two and calls the
// error handler when they disagree (the memory was changed behind the program's back).
using System;

namespace MTCryptDataType
{
	public abstract class MTCrypt
	{
		const uint CheckMask = 0x5A17C3E9;

		uint key;
		uint stored;
		uint check;
		Func<string, bool> errorHandler;

		protected void Store(uint bits)
		{
			stored = bits ^ key;
			check = ~bits ^ key ^ CheckMask;
		}

		protected uint Plain()
		{
			return stored ^ key;
		}

		protected uint Checked()
		{
			uint bits = stored ^ key;
			if ((~check ^ key ^ CheckMask) != bits && errorHandler != null)
				errorHandler(GetType().Name + ": stored value was changed");
			return bits;
		}

		public void SetCryptKey(uint newKey)
		{
			uint bits = Plain();
			key = newKey;
			Store(bits);
		}

		public void SetCryptErrorHandler(Func<string, bool> handler)
		{
			errorHandler = handler;
		}
	}

	public class MTFloat : MTCrypt
	{
		public MTFloat(float value)
		{
			_Value = value;
		}

		public float _Value
		{
			get { return BitConverter.UInt32BitsToSingle(Checked()); }
			set { Store(BitConverter.SingleToUInt32Bits(value)); }
		}

		public float _PlainValue
		{
			get { return BitConverter.UInt32BitsToSingle(Plain()); }
		}
	}

	public class MTInt : MTCrypt
	{
		public MTInt(int value)
		{
			_Value = value;
		}

		public int _Value
		{
			get { return (int)Checked(); }
			set { Store((uint)value); }
		}

		public int _PlainValue
		{
			get { return (int)Plain(); }
		}
	}
}
