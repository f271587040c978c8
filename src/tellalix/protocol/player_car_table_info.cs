/*
 * Keeps a table of player_car_info values keyed by short and moves it to and from a binary stream
 * through the SpringCat Wave helpers. Serialize writes the entry count and then each key with its
 * nested value, and Deserialize reads the same layout back and stores each pair through
 * SetCarTable. Clone and the copy constructor go through MergeFrom, which stores the source's
 * value objects by reference, so a clone shares its player_car_info instances with the original.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class player_car_table_info:    SpringCat.NET.Wave.IObjectBase
{
    public player_car_table_info() { }
    public player_car_table_info(player_car_table_info from)
    {
       MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_car_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(245608815, 1, "tellalix.protocol.player_car_table_info");
    static public SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return player_car_table_infoTypeInfo_; }

    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    } 

    public SpringCat.NET.Wave.IObjectBase NewInstance() { return new player_car_table_info(); }
    public SpringCat.NET.Wave.IObjectBase Clone() { return new player_car_table_info(this); }

    public void Clear()
    {
        carTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    } 

    /// <summary>
    /// Adds 4 for the entry count, 2 per short key and Internal.Size of each nested value; two
    /// entries whose values each size to 22 give 4 + 4 + 44 = 52.
    /// </summary>
    public int Size()
    {
        int tColumnSize = 0;

        tColumnSize += 4;
        tColumnSize += 2 * carTable_.Count;

        foreach (KeyValuePair<short, player_car_info> carTable in carTable_)
        {
            tColumnSize += SpringCat.NET.Wave.Internal.Size(carTable.Value);
        }

        return tColumnSize;
    } 

    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
        CopyFrom((player_car_table_info)from);
    }

    /// <summary>
    /// The self check matters here: without it Clear would empty this table before MergeFrom read
    /// it, leaving nothing to copy.
    /// </summary>
    public void CopyFrom(player_car_table_info from)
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
        MergeFrom((player_car_table_info)from);
    }

    /// <summary>
    /// Existing keys take the source's value and keys missing from the source are kept, so merging
    /// is not the same as copying.
    /// </summary>
    public void MergeFrom(player_car_table_info from)
    {
        if (System.Object.ReferenceEquals(from, this))
        {
            return;
        }
            foreach (KeyValuePair<short, player_car_info> carTable in from.GetCarTable())
            {
                SetCarTable(carTable.Key, carTable.Value);
            }
    }

    public bool Serialize(System.IO.Stream stream)
    {
        System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(stream);

        uint carTableCount = (uint)carTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, carTableCount))
        {
            return false;
        }
        foreach (KeyValuePair<short, player_car_info> carTable in carTable_)
        {
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, carTable.Key))
            {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, carTable.Value))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The table is not cleared first, so read pairs join any existing entries, a repeated key
    /// keeps the last value read, and a failure partway leaves the pairs read so far in place.
    /// </summary>
    public bool Deserialize(System.IO.Stream stream)
    {
        System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(stream);

        uint carTableCount = 0; 
        if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out carTableCount))
        {
            return false;
        }
        for (uint carTableIndex = 0; carTableIndex < carTableCount; ++carTableIndex)
        {
            short key;
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out key))
            {
                return false;
            }
            player_car_info value = new player_car_info(); 
            if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, value))
            {
                return false;
            }
            SetCarTable(key, value);
        }
        return true;
    } 

    /// <summary>
    /// Returns the live dictionary, so a caller's edits change this object.
    /// </summary>
    public Dictionary<short, player_car_info> GetCarTable()
    {
        return carTable_;
    }
    public bool GetCarTable(short key, out player_car_info value)
    {
        return carTable_.TryGetValue(key, out value);
    }
	public  void SetCarTable(short key, player_car_info value)
	{
		carTable_[key] = value;
	}
    private Dictionary<short, player_car_info> carTable_ = new Dictionary<short, player_car_info>(); 
}
}
