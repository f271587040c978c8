/*
 * Holds a short-to-int property table and writes or reads it as a count followed by key, value
 * pairs through the SpringCat Wave helpers. Both the count and each pair go through
 * Internal.Serialize or Internal.Deserialize in the same order, and each method stops with false
 * at the first helper call that fails. CopyFrom clears then merges, and MergeFrom overwrites
 * matching keys while keeping the rest.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class player_card_info:  SpringCat.NET.Wave.IObjectBase
{
    public player_card_info() { }
    public player_card_info(player_card_info from)
    {
       MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_card_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(229303567, 1, "tellalix.protocol.player_card_info");
    static public SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return player_card_infoTypeInfo_; }

    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    } 

    public SpringCat.NET.Wave.IObjectBase NewInstance() { return new player_card_info(); }
    public SpringCat.NET.Wave.IObjectBase Clone() { return new player_card_info(this); }

    public void Clear()
    {
        propTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    } 

    /// <summary>
    /// Every entry costs a fixed 2 + 4 for its short key and int value on top of 4 for the count,
    /// so three entries give 4 + 18 = 22; no per-value helper is needed.
    /// </summary>
    public int Size()
    {
        int tColumnSize = 0;

        tColumnSize += 4;
        tColumnSize += (2+4) * propTable_.Count;

        return tColumnSize;
    } 

    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
        CopyFrom((player_card_info)from);
    }

    public void CopyFrom(player_card_info from)
    {
        // Returning early on self-copy keeps Clear from wiping the source before it is read.
        if (System.Object.ReferenceEquals(from, this))
        {
            return;
        }
            Clear();
            MergeFrom(from);
    } 

    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
        MergeFrom((player_card_info)from);
    }

    public void MergeFrom(player_card_info from)
    {
        if (System.Object.ReferenceEquals(from, this))
        {
            return;
        }
            foreach (KeyValuePair<short, int> propTable in from.GetPropTable())
            {
                SetPropTable(propTable.Key, propTable.Value);
            }
    }

    public bool Serialize(System.IO.Stream stream)
    {
        System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(stream);

        uint propTableCount = (uint)propTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, propTableCount))
        {
            return false;
        }
        foreach (KeyValuePair<short, int> propTable in propTable_)
        {
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, propTable.Key))
            {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, propTable.Value))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Entries read are added to the current table without clearing it, and a failure midway
    /// returns false with the earlier pairs already stored.
    /// </summary>
    public bool Deserialize(System.IO.Stream stream)
    {
        System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(stream);

        uint propTableCount = 0; 
        if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out propTableCount))
        {
            return false;
        }
        for (uint propTableIndex = 0; propTableIndex < propTableCount; ++propTableIndex)
        {
            short key;
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out key))
            {
                return false;
            }
            int value; 
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out value))
            {
                return false;
            }
            SetPropTable(key, value);
        }
        return true;
    } 

    /// <summary>
    /// Hands out the live dictionary rather than a copy.
    /// </summary>
    public Dictionary<short, int> GetPropTable()
    {
        return propTable_;
    }
    public bool GetPropTable(short key, out int value)
    {
        return propTable_.TryGetValue(key, out value);
    }
    /// <summary>
    /// Returns 0 for a missing key, which cannot be told apart from a stored 0; the out overload
    /// above reports presence.
    /// </summary>
    public int GetPropTable(short key)
    {
        int value = 0; 
        propTable_.TryGetValue(key, out value);
        return value;
    } 
	/// <summary>
	/// Indexer assignment adds or replaces, so setting an existing key never throws.
	/// </summary>
	public  void SetPropTable(short key, int value)
	{
		propTable_[key] = value;
	}
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>(); 
}
}
