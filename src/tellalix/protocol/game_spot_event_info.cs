/*
 * Carries two keyed tables, one from Int16 to Int32 numbers and one from Int16 to strings, as a
 * single binary record. Serialize writes the number table first and the string table second, each
 * as a UInt32 count followed by key-value pairs. Deserialize must read them in that same order for
 * the offsets to line up. Size adds up the same parts, and MergeFrom unions both tables, with the
 * source winning on duplicate keys.
 */
namespace tellalix.protocol
{
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

public class game_spot_event_info : IObjectBase
{
	////////////////////////////////////////////////////////////////
	//
	// Class construction
	//
	
	public game_spot_event_info()
	{
	}

	public game_spot_event_info(game_spot_event_info from)
	{
		MergeFrom(from);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Bonding facility
	//
	private static TypeInfo game_spot_event_infoTypeInfo_ = new TypeInfo(233941583u, 1, "tellalix.protocol.game_spot_event_info");
	
	public static TypeInfo StaticTypeInfo()
	{
		return game_spot_event_infoTypeInfo_;
	}
	
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	
	public IObjectBase NewInstance()
	{
		return new game_spot_event_info();
	}
	
	public IObjectBase Clone()
	{
		return new game_spot_event_info(this);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	
	public void Clear()
	{
		// Both tables are emptied so that the MergeFrom in CopyFrom starts from nothing.
		propTable_.Clear();
		
		textTable_.Clear();
	}
	
	public bool Initialized()
	{
		return true;
	}
	
	public int Size()
	{
		int size = 0;

		// Number table: four bytes of count plus six per entry, two for the key and four for the
		// Int32; two entries give 4 + 12 = 16.
		size += 4;
		
		size += propTable_.Count * 2;
		
		size += propTable_.Count * 4;
		
		// String table: another four-byte count and two bytes per key, with each string's length
		// taken from Internal.SizeUnicodeString.
		size += 4;
		
		size += textTable_.Count * 2;
		
		foreach (KeyValuePair<Int16, String> i in textTable_)
		{
			size += Internal.SizeUnicodeString(i.Value);
		}
		
		return size;
	}
	
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_spot_event_info)from);
	}

	public void CopyFrom(game_spot_event_info from)
	{
		if (from == this)
		{
			return;
		}
		
		Clear();

		MergeFrom(from);
	}
	
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_spot_event_info)from);
	}

	public void MergeFrom(game_spot_event_info from)
	{
		if (from == this)
		{
			return;
		}

		foreach (KeyValuePair<Int16, Int32> i in from.GetPropTable())
		{
			SetPropTable(i.Key, i.Value);
		}
		
		foreach (KeyValuePair<Int16, String> i in from.GetTextTable())
		{
			// Strings are immutable, so sharing them with the source is harmless, and Int32 values
			// are copied; a clone of this type is therefore independent of its source.
			SetTextTable(i.Key, i.Value);
		}
		
	}
	
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		{
			UInt32 tmp_size = (UInt32)propTable_.Count;

			if (!Internal.Serialize(writer, tmp_size))
			{
				return false;
			}
			
			foreach (KeyValuePair<Int16, Int32> i in propTable_)
			{
				if (!Internal.Serialize(writer, i.Key))
				{
					return false;
				}

				if (!Internal.Serialize(writer, i.Value))
				{
					return false;
				}
			}
		}
		
		{
			UInt32 tmp_size = (UInt32)textTable_.Count;

			if (!Internal.Serialize(writer, tmp_size))
			{
				return false;
			}
			
			foreach (KeyValuePair<Int16, String> i in textTable_)
			{
				if (!Internal.Serialize(writer, i.Key))
				{
					return false;
				}

				// Strings go through the Unicode string helper rather than the generic Serialize,
				// and Deserialize uses the matching DeserializeUnicodeString.
				if (!Internal.SerializeUnicodeString(writer, i.Value))
				{
					return false;
				}
			}
		}
		return true;
	}
	
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);

		{
			UInt32 tmp_size = 0;

			if (!Internal.Deserialize(reader, out tmp_size))
			{
				return false;
			}
			
			for (UInt32 i = 0; i < tmp_size; ++i)
			{
				Int16 tmp_key;
				
				Int32 tmp_value;
					
				if (!Internal.Deserialize(reader, out tmp_key))
				{
					return false;
				}

				if (!Internal.Deserialize(reader, out tmp_value))
				{
					return false;
				}

				SetPropTable(tmp_key, tmp_value);
			}
		}
		
		{
			UInt32 tmp_size = 0;

			if (!Internal.Deserialize(reader, out tmp_size))
			{
				return false;
			}
			
			for (UInt32 i = 0; i < tmp_size; ++i)
			{
				Int16 tmp_key;
				
				String tmp_value;
					
				if (!Internal.Deserialize(reader, out tmp_key))
				{
					return false;
				}

				if (!Internal.DeserializeUnicodeString(reader, out tmp_value))
				{
					return false;
				}

				SetTextTable(tmp_key, tmp_value);
			}
		}
		return true;
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Field accessors
	//
	
	private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
	
	public Dictionary<Int16, Int32> GetPropTable()
	{
		return propTable_;
	}

	public bool GetPropTable(Int16 key, out Int32 value)
	{
		return propTable_.TryGetValue(key, out value);
	}

	/// <summary>
	/// Returns 0 for a missing key, so a stored 0 and an absent key look the same; use the bool
	/// overload to tell them apart.
	/// </summary>
	public Int32 GetPropTable(Int16 key)
	{
		Int32 value = 0;
	
		propTable_.TryGetValue(key, out value);

		return value;
	}

	public void SetPropTable(Int16 key, Int32 value)
	{
		propTable_[key] = value;
	}
	
	private Dictionary<Int16, String> textTable_ = new Dictionary<Int16, String>();
	
	public Dictionary<Int16, String> GetTextTable()
	{
		return textTable_;
	}

	public bool GetTextTable(Int16 key, out String value)
	{
		return textTable_.TryGetValue(key, out value);
	}

	public String GetTextTable(Int16 key)
	{
		String value = string.Empty;
	
		// TryGetValue sets value to null on a miss, so the empty string must be assigned again
		// here, or a missing key would return null.
		if (!textTable_.TryGetValue(key, out value)) value = string.Empty;

		return value;
	}

	public void SetTextTable(Int16 key, String value)
	{
		textTable_[key] = value;
	}
	
}

}
