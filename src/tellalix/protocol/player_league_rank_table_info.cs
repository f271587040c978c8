/*
 * Keeps a table of player_league_rank_info values keyed by short and streams it as a count
 * followed by each key and its nested value through the SpringCat Wave helpers. Deserialize builds
 * a new player_league_rank_info per entry, fills it through Internal.Deserialize and stores it
 * with SetLeagueRankTable. MergeFrom, and through it CopyFrom, Clone and the copy constructor,
 * stores value objects by reference, so a copy shares its rank entries with the source.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class player_league_rank_table_info:    SpringCat.NET.Wave.IObjectBase
{
    public player_league_rank_table_info() { }
    public player_league_rank_table_info(player_league_rank_table_info from)
    {
       MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_league_rank_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(168404031, 1, "tellalix.protocol.player_league_rank_table_info");
    static public SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return player_league_rank_table_infoTypeInfo_; }

    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    } 

    public SpringCat.NET.Wave.IObjectBase NewInstance() { return new player_league_rank_table_info(); }
    public SpringCat.NET.Wave.IObjectBase Clone() { return new player_league_rank_table_info(this); }

    public void Clear()
    {
        leagueRankTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    } 

    /// <summary>
    /// Adds 4 for the count, 2 per key and Internal.Size of each rank entry; three entries whose
    /// values each report 24 give 4 + 6 + 72 = 82.
    /// </summary>
    public int Size()
    {
        int tColumnSize = 0;

        tColumnSize += 4;
        tColumnSize += 2 * leagueRankTable_.Count;

        foreach (KeyValuePair<short, player_league_rank_info> leagueRankTable in leagueRankTable_)
        {
            tColumnSize += SpringCat.NET.Wave.Internal.Size(leagueRankTable.Value);
        }

        return tColumnSize;
    } 

    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
        CopyFrom((player_league_rank_table_info)from);
    }

    public void CopyFrom(player_league_rank_table_info from)
    {
        // Skipping self-copy stops Clear from emptying the very table MergeFrom would then read.
        if (System.Object.ReferenceEquals(from, this))
        {
            return;
        }
            Clear();
            MergeFrom(from);
    } 

    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
        MergeFrom((player_league_rank_table_info)from);
    }

    /// <summary>
    /// Overwrites matching keys with the source's objects and leaves other keys as they are.
    /// </summary>
    public void MergeFrom(player_league_rank_table_info from)
    {
        if (System.Object.ReferenceEquals(from, this))
        {
            return;
        }
            foreach (KeyValuePair<short, player_league_rank_info> leagueRankTable in from.GetLeagueRankTable())
            {
                SetLeagueRankTable(leagueRankTable.Key, leagueRankTable.Value);
            }
    }

    /// <summary>
    /// Stops with false at the first failing helper call; pairs already written remain in the
    /// stream.
    /// </summary>
    public bool Serialize(System.IO.Stream stream)
    {
        System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(stream);

        uint leagueRankTableCount = (uint)leagueRankTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, leagueRankTableCount))
        {
            return false;
        }
        foreach (KeyValuePair<short, player_league_rank_info> leagueRankTable in leagueRankTable_)
        {
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, leagueRankTable.Key))
            {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, leagueRankTable.Value))
            {
                return false;
            }
        }
        return true;
    }

    public bool Deserialize(System.IO.Stream stream)
    {
        System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(stream);

        uint leagueRankTableCount = 0; 
        if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out leagueRankTableCount))
        {
            return false;
        }
        // The loop runs for the stream's uint count; a read failure returns false with earlier
        // entries already added to the table.
        for (uint leagueRankTableIndex = 0; leagueRankTableIndex < leagueRankTableCount; ++leagueRankTableIndex)
        {
            short key;
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out key))
            {
                return false;
            }
            player_league_rank_info value = new player_league_rank_info(); 
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, value))
            {
                return false;
            }
            SetLeagueRankTable(key, value);
        }
        return true;
    } 

    /// <summary>
    /// The returned dictionary is the live field, so edits through it change this object.
    /// </summary>
    public Dictionary<short, player_league_rank_info> GetLeagueRankTable()
    {
        return leagueRankTable_;
    }
    public bool GetLeagueRankTable(short key, out player_league_rank_info value)
    {
        return leagueRankTable_.TryGetValue(key, out value);
    }
	/// <summary>
	/// Adding or replacing by indexer means a duplicate key in a stream overwrites rather than
	/// throws.
	/// </summary>
	public  void SetLeagueRankTable(short key, player_league_rank_info value)
	{
		leagueRankTable_[key] = value;
	}
    private Dictionary<short, player_league_rank_info> leagueRankTable_ = new Dictionary<short, player_league_rank_info>(); 
}
}
