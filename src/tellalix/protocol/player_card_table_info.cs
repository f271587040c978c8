/*
 * Keeps a table of player_card_info values keyed by short and serializes it as an entry count
 * followed by each key and its nested value. Deserialize reads that layout in the same order,
 * building a fresh player_card_info for each entry and filling it through Internal.Deserialize
 * before storing it. Copying goes through MergeFrom, which stores value objects by reference, so
 * copies and clones share nested instances with their source.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class player_card_table_info:    SpringCat.NET.Wave.IObjectBase
{
    public player_card_table_info() { }
    public player_card_table_info(player_card_table_info from)
    {
       MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_card_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(253526687, 1, "tellalix.protocol.player_card_table_info");
    static public SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return player_card_table_infoTypeInfo_; }

    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    } 

    public SpringCat.NET.Wave.IObjectBase NewInstance() { return new player_card_table_info(); }
    public SpringCat.NET.Wave.IObjectBase Clone() { return new player_card_table_info(this); }

    public void Clear()
    {
        cardTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    } 

    /// <summary>
    /// Sums 4 for the count, 2 per key and each nested value's Internal.Size; one entry whose value
    /// Internal.Size reports as 22 gives 4 + 2 + 22 = 28.
    /// </summary>
    public int Size()
    {
        int tColumnSize = 0;

        tColumnSize += 4;
        tColumnSize += 2 * cardTable_.Count;

        foreach (KeyValuePair<short, player_card_info> cardTable in cardTable_)
        {
            tColumnSize += SpringCat.NET.Wave.Internal.Size(cardTable.Value);
        }

        return tColumnSize;
    } 

    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
        CopyFrom((player_card_table_info)from);
    }

    public void CopyFrom(player_card_table_info from)
    {
        // Without this check Clear would empty the source too, since it is the same object.
        if (System.Object.ReferenceEquals(from, this))
        {
            return;
        }
            Clear();
            MergeFrom(from);
    } 

    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
        MergeFrom((player_card_table_info)from);
    }

    /// <summary>
    /// Only keys present in the source are touched; each is set to the source's object, not a copy
    /// of it.
    /// </summary>
    public void MergeFrom(player_card_table_info from)
    {
        if (System.Object.ReferenceEquals(from, this))
        {
            return;
        }
            foreach (KeyValuePair<short, player_card_info> cardTable in from.GetCardTable())
            {
                SetCardTable(cardTable.Key, cardTable.Value);
            }
    }

    /// <summary>
    /// Entries are written in dictionary enumeration order, and a false from any helper call stops
    /// the write with part of the table already in the stream.
    /// </summary>
    public bool Serialize(System.IO.Stream stream)
    {
        System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(stream);

        uint cardTableCount = (uint)cardTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, cardTableCount))
        {
            return false;
        }
        foreach (KeyValuePair<short, player_card_info> cardTable in cardTable_)
        {
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, cardTable.Key))
            {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, cardTable.Value))
            {
                return false;
            }
        }
        return true;
    }

    public bool Deserialize(System.IO.Stream stream)
    {
        System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(stream);

        uint cardTableCount = 0; 
        if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out cardTableCount))
        {
            return false;
        }
        for (uint cardTableIndex = 0; cardTableIndex < cardTableCount; ++cardTableIndex)
        {
            short key;
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out key))
            {
                return false;
            }
            // A new instance per entry keeps each key from sharing a value object with the others.
            player_card_info value = new player_card_info(); 
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, value))
            {
                return false;
            }
            SetCardTable(key, value);
        }
        return true;
    } 

    public Dictionary<short, player_card_info> GetCardTable()
    {
        return cardTable_;
    }
    public bool GetCardTable(short key, out player_card_info value)
    {
        return cardTable_.TryGetValue(key, out value);
    }
	/// <summary>
	/// Replaces any value already stored under the key.
	/// </summary>
	public  void SetCardTable(short key, player_card_info value)
	{
		cardTable_[key] = value;
	}
    private Dictionary<short, player_card_info> cardTable_ = new Dictionary<short, player_card_info>(); 
}
}
