/*
 * Holds three short-keyed tables, of int properties, Unicode text and nested
 * player_league_final_race_car_info values, and moves them over a binary stream through the
 * SpringCat Wave helpers. Each table is written as a uint count followed by its key, value pairs,
 * properties first, then text, then race cars, and Deserialize must read them in that same order
 * because Serialize writes nothing else between the sections. Clear, MergeFrom and Size each cover
 * all three tables, so a new table would have to be added to each of them as well as to both
 * stream methods.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class player_league_rank_info:   SpringCat.NET.Wave.IObjectBase
{
    public player_league_rank_info() { }
    public player_league_rank_info(player_league_rank_info from)
    {
       MergeFrom(from);
    }


    /// <summary>
    /// Both StaticTypeInfo and RuntimeTypeInfo return this one descriptor, so every instance
    /// reports the same type.
    /// </summary>
    private static SpringCat.NET.Wave.TypeInfo player_league_rank_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(190792623, 1, "tellalix.protocol.player_league_rank_info");
    static public SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return player_league_rank_infoTypeInfo_; }

    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    } 

    public SpringCat.NET.Wave.IObjectBase NewInstance() { return new player_league_rank_info(); }
    public SpringCat.NET.Wave.IObjectBase Clone() { return new player_league_rank_info(this); }

    /// <summary>
    /// All three tables are emptied, which CopyFrom relies on before merging.
    /// </summary>
    public void Clear()
    {
        propTable_.Clear();
        textTable_.Clear(); 
        raceCarTableInfo_.Clear(); 
    }

    public bool Initialized()
    {
        return true;
    } 

    /// <summary>
    /// Sums the three sections: 4 plus 6 per property, 4 plus 2 per text key plus each string's
    /// SizeUnicodeString, and 4 plus 2 per race car key plus each value's Internal.Size; with two
    /// properties and empty text and race car tables the result is 4 + 12 + 4 + 4 = 24.
    /// </summary>
    public int Size()
    {
        int tColumnSize = 0;

        tColumnSize += 4;
        tColumnSize += (2+4) * propTable_.Count;
        tColumnSize += 4;
        tColumnSize += 2 * textTable_.Count;
        foreach (KeyValuePair<short, string> textTable in textTable_)
        {
            tColumnSize += SpringCat.NET.Wave.Internal.SizeUnicodeString(textTable.Value);
        }
            // This 4 is the race car table's count, counted even when that table is empty.
            tColumnSize += 4;
        tColumnSize += 2 * raceCarTableInfo_.Count;
        foreach (KeyValuePair<short, player_league_final_race_car_info> raceCarTableInfo in raceCarTableInfo_)
        {
            tColumnSize += SpringCat.NET.Wave.Internal.Size(raceCarTableInfo.Value);
        }

        return tColumnSize;
    } 

    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
        CopyFrom((player_league_rank_info)from);
    }

    public void CopyFrom(player_league_rank_info from)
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
        MergeFrom((player_league_rank_info)from);
    }

    /// <summary>
    /// Merges each table independently: matching keys take the source's entry, other keys remain,
    /// and race car objects are stored by reference, so the two instances then share them.
    /// </summary>
    public void MergeFrom(player_league_rank_info from)
    {
        if (System.Object.ReferenceEquals(from, this))
        {
            return;
        }
            foreach (KeyValuePair<short, int> propTable in from.GetPropTable())
            {
                SetPropTable(propTable.Key, propTable.Value);
            }
            foreach (KeyValuePair<short, string> textTable in from.GetTextTable())
            {
                SetTextTable(textTable.Key, textTable.Value);
            }
            foreach (KeyValuePair<short, player_league_final_race_car_info> raceCarTableInfo in from.GetRaceCarTableInfo())
            {
                SetRaceCarTableInfo(raceCarTableInfo.Key, raceCarTableInfo.Value);
            }
    }

    /// <summary>
    /// Sections are written properties, text, race cars, each as a count then pairs in enumeration
    /// order; a false from any helper returns at once, leaving earlier sections in the stream.
    /// </summary>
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
        uint textTableCount = (uint)textTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, textTableCount))
        {
            return false;
        }
        foreach (KeyValuePair<short, string> textTable in textTable_)
        {
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, textTable.Key))
            {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.SerializeUnicodeString(binaryWriter, textTable.Value))
            {
                return false;
            }
        }
        uint raceCarTableInfoCount = (uint)raceCarTableInfo_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, raceCarTableInfoCount))
        {
            return false;
        }
        foreach (KeyValuePair<short, player_league_final_race_car_info> raceCarTableInfo in raceCarTableInfo_)
        {
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, raceCarTableInfo.Key))
            {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, raceCarTableInfo.Value))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads the sections in the order Serialize wrote them, adding to the current tables without
    /// clearing; a failure in a later section returns false with earlier sections already stored.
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
        uint textTableCount = 0; 
        if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out textTableCount))
        {
            return false;
        }
        for (uint textTableIndex = 0; textTableIndex < textTableCount; ++textTableIndex)
        {
            short key;
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out key))
            {
                return false;
            }
            string value; 
            // Strings go through the Unicode helpers rather than the generic Deserialize overloads
            // used for keys and ints.
            if (!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(binaryReader, out value))
            {
                return false;
            }
            SetTextTable(key, value);
        }
        uint raceCarTableInfoCount = 0; 
        if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out raceCarTableInfoCount))
        {
            return false;
        }
        for (uint raceCarTableInfoIndex = 0; raceCarTableInfoIndex < raceCarTableInfoCount; ++raceCarTableInfoIndex)
        {
            short key;
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out key))
            {
                return false;
            }
            // Each race car entry gets its own fresh instance to fill, so no two keys share one
            // object after a read.
            player_league_final_race_car_info value = new player_league_final_race_car_info(); 
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, value))
            {
                return false;
            }
            SetRaceCarTableInfo(key, value);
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
    /// Returns 0 when the key is absent, indistinguishable from a stored 0.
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
    public Dictionary<short, string> GetTextTable()
    {
        return textTable_;
    }
    public bool GetTextTable(short key, out string value)
    {
        return textTable_.TryGetValue(key, out value);
    }
    /// <summary>
    /// TryGetValue sets value to null on a miss, so it is reset to string.Empty; a null stored
    /// through SetTextTable still comes back as null.
    /// </summary>
    public string GetTextTable(short key)
    {
        string value = string.Empty; 
        if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
        return value;
    } 
	public  void SetTextTable(short key, string value)
	{
		textTable_[key] = value;
	}
    /// <summary>
    /// Returns the live dictionary, so changes made through it affect Size and Serialize.
    /// </summary>
    public Dictionary<short, player_league_final_race_car_info> GetRaceCarTableInfo()
    {
        return raceCarTableInfo_;
    }
    public bool GetRaceCarTableInfo(short key, out player_league_final_race_car_info value)
    {
        return raceCarTableInfo_.TryGetValue(key, out value);
    }
	public  void SetRaceCarTableInfo(short key, player_league_final_race_car_info value)
	{
		raceCarTableInfo_[key] = value;
	}
    /// <summary>
    /// Each table is created with the object and only ever cleared, never replaced, so dictionaries
    /// handed out by the getters stay attached.
    /// </summary>
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
    private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
    private Dictionary<short, player_league_final_race_car_info> raceCarTableInfo_ = new Dictionary<short, player_league_final_race_car_info>(); 
}
}
