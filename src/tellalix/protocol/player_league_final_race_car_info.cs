/*
 * Stores a short-keyed table of int properties and carries it over a binary stream as a count
 * followed by key, value pairs using the SpringCat Wave helpers. Serialize and Deserialize walk
 * the same layout and stop with false at the first failing helper call. Instances appear as values
 * in player_league_rank_info's race car table.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class player_league_final_race_car_info:    SpringCat.NET.Wave.IObjectBase
{
    public player_league_final_race_car_info() { }
    public player_league_final_race_car_info(player_league_final_race_car_info from)
    {
       MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_league_final_race_car_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(66461135, 1, "tellalix.protocol.player_league_final_race_car_info");
    static public SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return player_league_final_race_car_infoTypeInfo_; }

    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    } 

    public SpringCat.NET.Wave.IObjectBase NewInstance() { return new player_league_final_race_car_info(); }
    public SpringCat.NET.Wave.IObjectBase Clone() { return new player_league_final_race_car_info(this); }

    public void Clear()
    {
        propTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    } 

    /// <summary>
    /// With only fixed-width fields the size is 4 plus 6 per entry; an empty table still sizes to 4
    /// for its count, and five entries give 34.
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
        CopyFrom((player_league_final_race_car_info)from);
    }

    /// <summary>
    /// Self-copy returns early; otherwise Clear would erase the data MergeFrom is about to read.
    /// </summary>
    public void CopyFrom(player_league_final_race_car_info from)
    {
        if (System.Object.ReferenceEquals(from, this))
        {
            return;
        }
            Clear();
            MergeFrom(from);
    } 

    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
        MergeFrom((player_league_final_race_car_info)from);
    }

    /// <summary>
    /// Copies each pair into this table; keys already here are overwritten and keys absent from the
    /// source survive.
    /// </summary>
    public void MergeFrom(player_league_final_race_car_info from)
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
    /// Nothing is cleared before reading, so a repeated key in the stream keeps its last value and
    /// a failed read leaves earlier pairs stored.
    /// </summary>
    public bool Deserialize(System.IO.Stream stream)
    {
        System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(stream);

        uint propTableCount = 0; 
        if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out propTableCount))
        {
            return false;
        }
        // The count comes straight from the stream as a uint, and the loop runs that many times
        // unless a read fails first.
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

    public Dictionary<short, int> GetPropTable()
    {
        return propTable_;
    }
    public bool GetPropTable(short key, out int value)
    {
        return propTable_.TryGetValue(key, out value);
    }
    /// <summary>
    /// Missing keys yield 0, the same as a stored 0; use the bool overload to tell them apart.
    /// </summary>
    public int GetPropTable(short key)
    {
        int value = 0; 
        propTable_.TryGetValue(key, out value);
        return value;
    } 
	public  void SetPropTable(short key, int value)
	{
		propTable_[key] = value;
	}
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>(); 
}
}
