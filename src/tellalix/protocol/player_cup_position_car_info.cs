/*
 * Holds a record as an integer table and a string table keyed by short, and exposes them through
 * IObjectBase for sizing, copying, cloning and streaming. The copy constructor, Clone and CopyFrom
 * all reach MergeFrom, which copies entries through SetPropTable and SetTextTable. The wire layout
 * is the integer table's count and pairs followed by the text table's count and pairs, and
 * Deserialize must read it in that order. Other table classes hold instances of this type as
 * nested values.
 */
using System;
using System.IO;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_cup_position_car_info : IObjectBase
    {
        //  CONSTRUCTORS
        public player_cup_position_car_info()
        {
        }

        public player_cup_position_car_info(player_cup_position_car_info from)
        {
            // The new object starts empty, so after the merge it has exactly the source's entries;
            // the values are ints and immutable strings, so the two objects stay independent.
            MergeFrom(from);
        }

        //  TYPE INFORMATION INTERFACE
        private static TypeInfo player_cup_position_car_infoTypeInfo_ = 
            new TypeInfo(64327135, 1, "tellalix.protocol.player_cup_position_car_info");

        public static TypeInfo StaticTypeInfo()
        {
            // The same static TypeInfo object is returned for every instance and by
            // RuntimeTypeInfo.
            return player_cup_position_car_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            // Returns an empty instance; only Clone carries entries across.
            return new player_cup_position_car_info();
        }

        public IObjectBase Clone()
        {
            return new player_cup_position_car_info(this);
        }

        //  DATA MANAGEMENT INTERFACE
        public void Clear()
        {
            // Empties both tables; the text table must be cleared too, or old strings would
            // survive CopyFrom.
            propTable_.Clear();
            textTable_.Clear();
        }

        public bool Initialized()
        {
            // The type has no required entries, so the answer is true even when both tables are
            // empty.
            return true;
        }

        public int Size()
        {
            // Example with no properties and 2 text entries: 4 + 0 + 0 = 4, plus 4 gives 8, plus
            // 2*2 for the keys gives 12, plus the two values of Internal.SizeUnicodeString.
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
            // A wrong runtime type makes this cast throw InvalidCastException.
            CopyFrom((player_cup_position_car_info)from);
        }

        public void CopyFrom(player_cup_position_car_info from)
        {
            // Copying from itself must be skipped, since Clear would otherwise erase the very
            // entries about to be copied.
            if (from == this)
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_cup_position_car_info)from);
        }

        public void MergeFrom(player_cup_position_car_info from)
        {
            // Self-merge would write each entry back unchanged, so it is skipped.
            if (from == this)
                return;

            // Source values win on shared keys; keys the source lacks are left as they are.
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
            // Each write is checked, and the first failure stops the method with false, with part
            // of the record possibly already written.
            if (!Internal.Serialize(dest, sizePropTable))
                return false;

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
            // Entries read here are added on top of the current contents, since nothing is cleared
            // first; a repeated key keeps its last value.
            if (!Internal.Deserialize(src, out sizePropTable))
                return false;

            for (uint i = 0; i < sizePropTable; ++i)
            {
                short key;
                if (!Internal.Deserialize(src, out key))
                    return false;

                int value;
                // A failed read returns false, keeping any pairs already stored.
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
            // The caller gets the internal dictionary itself, so changes through it affect this
            // object directly.
            return propTable_;
        }

        public bool GetPropTable(short key, out int value)
        {
            return propTable_.TryGetValue(key, out value);
        }

        public int GetPropTable(short key)
        {
            int value = 0;
            // Returns 0 for a missing key, the same as a stored 0; callers that need to know use
            // the out overload.
            propTable_.TryGetValue(key, out value);
            return value;
        }

        public void SetPropTable(short key, int value)
        {
            // Adding and replacing both go through the indexer, so duplicates replace rather than
            // throw.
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
            // A miss leaves value null after TryGetValue, so the empty string is put back before
            // returning.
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
    } // class player_cup_position_car_info
} // namespace tellalix.protocol
