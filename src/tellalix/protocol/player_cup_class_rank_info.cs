/*
 * Keeps one record as two keyed tables, integer values in propTable_ and strings in textTable_,
 * and implements IObjectBase so shared code can size, copy, clone and stream it. Every copy path
 * goes through MergeFrom, which writes each entry with the Set accessors. CopyFrom clears the
 * tables first, while MergeFrom overwrites only the keys it brings. Serialize writes the integer
 * table and then the text table, each as a count followed by key/value pairs, and Deserialize
 * reads them back in that same order. The PROPERTY constants name the keys, but both tables accept
 * any short.
 */
using System;
using System.IO;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_cup_class_rank_info : IObjectBase
    {
        // OTHER_PLAYER_NAME and OTHER_PLAYER_COUNTRY are text keys.
        public static class PROPERTY
        {
            /// <summary>
            /// Each constant is only an alias of a prop value, so changing a prop value changes the
            /// key that is stored, written and read here.
            /// </summary>
            public const short CAR = prop.car_no;
            public const short CAR_LEVEL = prop.car_lv;
            public const short OTHER_PLAYER_COUNTRY = prop.country_code;
            public const short OTHER_PLAYER_NAME = prop.nickname;
            public const short PRIZE_COUNT = prop.reward_count;
            public const short PRIZE_TYPE = prop.reward_type_no;
            public const short RACE_TIME = prop.race_time;
            public const short USER_NO_FORMAT_API_HIGH = prop.player_no_high;
            public const short USER_NO_FORMAT_API_LOW = prop.player_no_low;
        }
        //  CONSTRUCTORS
        public player_cup_class_rank_info()
        {
        }

        /// <summary>
        /// Starts from empty tables and merges, so the new object holds every entry of from; ints
        /// and strings are immutable, so later edits to either object don't reach the other.
        /// </summary>
        public player_cup_class_rank_info(player_cup_class_rank_info from)
        {
            MergeFrom(from);
        }

        //  TYPE INFORMATION INTERFACE
        private static TypeInfo player_cup_class_rank_infoTypeInfo_ = 
            new TypeInfo(255843151, 1, "tellalix.protocol.player_cup_class_rank_info");

        /// <summary>
        /// A single TypeInfo is built once for the type and shared by every instance;
        /// RuntimeTypeInfo hands back that same object.
        /// </summary>
        public static TypeInfo StaticTypeInfo()
        {
            return player_cup_class_rank_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        /// <summary>
        /// Gives an empty object of the same type, unlike Clone, which carries the entries over.
        /// </summary>
        public IObjectBase NewInstance()
        {
            return new player_cup_class_rank_info();
        }

        public IObjectBase Clone()
        {
            return new player_cup_class_rank_info(this);
        }

        //  DATA MANAGEMENT INTERFACE
        public void Clear()
        {
            // Both tables must be emptied for the object to match a freshly constructed one.
            propTable_.Clear();
            textTable_.Clear();
        }

        /// <summary>
        /// No entry is required, so every instance reports itself initialized, even an empty one.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            // With 2 properties and 1 text entry: 4, plus 2*2 for keys and 2*4 for values gives
            // 16, plus 4 gives 20, plus 2 for the text key, plus whatever
            // Internal.SizeUnicodeString returns for the string.
            int size = 0;
			
            // Reserve for protocol type
            size += sizeof(int);

            // Reserve for map size
            size += sizeof(short) * propTable_.Count;
            size += sizeof(int) * propTable_.Count;

            size += sizeof(int);

            // Reserve for map size
            size += sizeof(short) * textTable_.Count;

            foreach (KeyValuePair<short, string> kvp in textTable_)
            {
                size += Internal.SizeUnicodeString(kvp.Value);
            }

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            // The cast throws InvalidCastException when from is another IObjectBase type.
            CopyFrom((player_cup_class_rank_info)from);
        }

        public void CopyFrom(player_cup_class_rank_info from)
        {
            // Without this check, Clear would empty the source before MergeFrom read it, leaving
            // the object empty.
            if (from == this)
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_cup_class_rank_info)from);
        }

        public void MergeFrom(player_cup_class_rank_info from)
        {
            // Merging an object into itself would change nothing, so it returns at once.
            if (from == this)
                return;

            // Keys found in both objects take the value from from; keys found only in this object
            // keep theirs.
            foreach (KeyValuePair<short, int> kvp in from.GetPropTable())
            {
                SetPropTable(kvp.Key, kvp.Value);
            }

            foreach (KeyValuePair<short, string> kvp in from.GetTextTable())
            {
                SetTextTable(kvp.Key, kvp.Value);
            }
        }

        //  SERIALIZATION INTERFACE
        public bool Serialize(Stream stream)
        {
            BinaryWriter dest = new BinaryWriter(stream);

            // Write collection header for propTable_
			uint sizePropTable = (uint) propTable_.Count;
            // A failed write returns false at once, so the stream may already hold part of the
            // record.
            if (!Internal.Serialize(dest, sizePropTable))
                return false;

            // Entries go out in dictionary enumeration order; each pair carries its own key, so
            // the reader does not depend on that order.
            foreach (KeyValuePair<short, int> kvp in propTable_)
            {
                if (!Internal.Serialize(dest, kvp.Key))
                    return false;

                if (!Internal.Serialize(dest, kvp.Value))
                    return false;
            }
			
            // Write collection header for textTable_
			uint sizeTextTable = (uint) textTable_.Count;
            if (!Internal.Serialize(dest, sizeTextTable))
                return false;

            foreach (KeyValuePair<short, string> kvp in textTable_)
            {
                if (!Internal.Serialize(dest, kvp.Key))
                    return false;

                if (!Internal.SerializeUnicodeString(dest, kvp.Value))
                    return false;
            }
			
            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader src = new BinaryReader(stream);
			
            // Read collection header for propTable_
			uint sizePropTable;
            // The tables are not cleared first, so read entries are added to what the object
            // already holds, and a key already present is overwritten.
            if (!Internal.Deserialize(src, out sizePropTable))
                return false;

            for (uint i = 0; i < sizePropTable; ++i)
            {
                short key;
                if (!Internal.Deserialize(src, out key))
                    return false;

                int value;
                // If a read fails, false is returned and the pairs already read stay in the table.
                if (!Internal.Deserialize(src, out value))
                    return false;

                SetPropTable(key, value);
            }
			
            // Read collection header for textTable_
			uint sizeTextTable;
            if (!Internal.Deserialize(src, out sizeTextTable))
                return false;

            for (uint i = 0; i < sizeTextTable; ++i)
            {
                short key;
                if (!Internal.Deserialize(src, out key))
                    return false;

                String value;
                if (!Internal.DeserializeUnicodeString(src, out value))
                    return false;

                SetTextTable(key, value);
            }
			
            return true;
        }

        //  REFLECTION INTERFACE

        // X1 accessor
        public Dictionary<short, int> GetPropTable()
        {
            // Returns the live dictionary, not a copy, so a caller that adds or removes entries
            // changes this object.
            return propTable_;
        }

        public bool GetPropTable(short key, out int value)
        {
            return propTable_.TryGetValue(key, out value);
        }

        public int GetPropTable(short key)
        {
            int value = 0;
            // A missing key yields 0, which looks the same as a stored 0; the out overload tells
            // the two apart.
            propTable_.TryGetValue(key, out value);
            return value;
        }

        public void SetPropTable(short key, int value)
        {
            // The indexer adds or replaces, so setting an existing key never throws.
            propTable_[key] = value;
        }

        // X1 accessor
        public Dictionary<short, string> GetTextTable()
        {
            return textTable_;
        }

        public bool GetTextTable(short key, out string value)
        {
            return textTable_.TryGetValue(key, out value);
        }

        public string GetTextTable(short key)
        {
            string value = string.Empty;
            // TryGetValue sets value to null on a miss, so it is reset here to keep the result
            // non-null.
            if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
            return value;
        }

        public void SetTextTable(short key, string value)
        {
            textTable_[key] = value;
        }


        // Data section
        private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
        private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
    } // class player_cup_class_rank_info
} // namespace tellalix.protocol
