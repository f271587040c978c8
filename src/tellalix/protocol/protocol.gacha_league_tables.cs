/*
 * Holds seven message types for SpringCat.NET.Wave.IObjectBase: keyed tables, a list or a few
 * scalar fields for gacha pools, badge gacha entries, league rewards and races. Each type follows
 * the same pattern. Size predicts the byte count, Serialize writes the fields in declaration order
 * through a BinaryWriter over the caller's stream, and Deserialize reads them back in that same
 * order, returning false at the first Internal call that fails. Nested types are written and read
 * by passing the child object to Internal, so game_league_reward_table_info carries game_item_info
 * and game_amateur_achieve_table_info values, and game_league_race_info carries a
 * game_league_race_track_info. Copying is Clear followed by MergeFrom, and merges store references
 * to the source's child objects rather than duplicates, so a copy and its source share those
 * children.
 */
using System;
using System.IO;
using SpringCat.NET.Wave;


namespace tellalix.protocol
{
    /// <summary>
    /// Maps an Int16 key to a game_gacha_pool_info; on the wire it is a uint entry count followed
    /// by each key and then its value.
    /// </summary>
    public class game_gacha_pool_table_info : SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// Keys are unique, so setting an existing key replaces its value; values are held by
        /// reference, not copied.
        /// </summary>
        private System.Collections.Generic.Dictionary<Int16, game_gacha_pool_info> tableInfo_ = new System.Collections.Generic.Dictionary<Int16, game_gacha_pool_info>();


        public game_gacha_pool_table_info()
        {
        }
        /// <summary>
        /// The new table starts empty and is filled through MergeFrom, so its entries point at the
        /// same game_gacha_pool_info objects as the source's.
        /// </summary>
        public game_gacha_pool_table_info(game_gacha_pool_table_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Built once and shared by every instance; RuntimeTypeInfo returns this same object, so an
        /// instance and its class always report the same identity.
        /// </summary>
        private static SpringCat.NET.Wave.TypeInfo game_gacha_pool_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo((uint)30127711, 1, "tellalix.protocol.game_gacha_pool_table_info");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_gacha_pool_table_infoTypeInfo_; }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new tellalix.protocol.game_gacha_pool_table_info();
        }

        /// <summary>
        /// Goes through the copy constructor, so the clone gets its own dictionary but shares the
        /// value objects with the source.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new tellalix.protocol.game_gacha_pool_table_info(this);
        }

        public void Clear()
        {
            tableInfo_.Clear();
        }

        /// <summary>
        /// Always true: nothing in this type must be set before Serialize.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Counts 4 bytes for the entry count, 2 bytes per key from sizeof(Int16), and each value's
        /// size from Internal.Size; an empty table gives 4. With 3 pools whose values report 10
        /// bytes each, the result is 4 + 3*2 + 30 = 40.
        /// </summary>
        public int Size()
        {
            int bytes = 0;
            bytes += 4; //_dictSize_ tableInfo_
            // Keys have a fixed width, so they are counted in one step; values vary and are summed
            // one by one below.
            bytes += sizeof(Int16) * tableInfo_.Count;
            foreach (System.Collections.Generic.KeyValuePair<Int16, tellalix.protocol.game_gacha_pool_info> it in tableInfo_)
            {
                bytes += SpringCat.NET.Wave.Internal.Size(it.Value);
            }


            return bytes;
        }

        /// <summary>
        /// The cast throws InvalidCastException when from is another IObjectBase type, before
        /// anything is cleared.
        /// </summary>
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((tellalix.protocol.game_gacha_pool_table_info)from);
        }

        public void CopyFrom(tellalix.protocol.game_gacha_pool_table_info from)
        {
            // Without this check, Clear would empty the source itself before MergeFrom could read
            // it, leaving nothing to copy.
            if (from == this) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((tellalix.protocol.game_gacha_pool_table_info)from);
        }

        /// <summary>
        /// Keeps existing entries and overwrites those whose keys also appear in from. For example,
        /// {1→A, 2→B} merged with {2→C, 3→D} gives {1→A, 2→C, 3→D}.
        /// </summary>
        public void MergeFrom(tellalix.protocol.game_gacha_pool_table_info from)
        {
            if (from == this) return;
            foreach (System.Collections.Generic.KeyValuePair<Int16, tellalix.protocol.game_gacha_pool_info> it in from.GetTableInfo())
            {
                SetTableInfo(it.Key, it.Value);
            }
        }

        /// <summary>
        /// Writes the count, then each key followed by its value, in the dictionary's enumeration
        /// order. The writer is not disposed, so the caller's stream stays open. A false return can
        /// come after some bytes were already written.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter bw = new BinaryWriter(stream);
            // The count goes out as a uint and Deserialize reads a uint back, matching the 4 bytes
            // Size counts for it.
            uint size_tableInfo_ = (uint)tableInfo_.Count;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, size_tableInfo_))
                return false;
            foreach (System.Collections.Generic.KeyValuePair<Int16, tellalix.protocol.game_gacha_pool_info> it in tableInfo_)
            {
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Key))
                    return false;
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Value))
                    return false;

            }

            return true;
        }

        /// <summary>
        /// Does not clear first, so decoded entries are added to what the table already holds, and
        /// a key repeated in the stream keeps its last value. On a failed read it returns false
        /// with the entries read so far still in the table.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader bw = new BinaryReader(stream);
            uint size_tableInfo_ = 0;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out size_tableInfo_))
                return false;
            // The count is taken from the stream as is; the loop stops early only when a read
            // fails.
            for (uint i = 0; i < size_tableInfo_; ++i)
            {
                Int16 temp_tableInfo_key;
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out temp_tableInfo_key))
                    return false;
                // A fresh value object for each entry, so decoded entries never share an instance.
                tellalix.protocol.game_gacha_pool_info temp_tableInfo_value = new tellalix.protocol.game_gacha_pool_info();
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, temp_tableInfo_value))
                    return false;
                SetTableInfo(temp_tableInfo_key, temp_tableInfo_value);

            }


            return true;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy; changes made through it show up in Size,
        /// Serialize and later merges.
        /// </summary>
        public System.Collections.Generic.Dictionary<Int16, game_gacha_pool_info> GetTableInfo()
        {
            return tableInfo_;
        }

        /// <summary>
        /// Returns false when the key is absent, and value is then null.
        /// </summary>
        public bool GetTableInfo(Int16 key, out tellalix.protocol.game_gacha_pool_info value)
        {
            bool ret = tableInfo_.TryGetValue(key, out value);
            return ret;
        }

        /// <summary>
        /// Adds or replaces. MergeFrom and Deserialize both go through here, so both follow its
        /// last-write-wins rule.
        /// </summary>
        public void SetTableInfo(Int16 key, tellalix.protocol.game_gacha_pool_info value)
        {
            tableInfo_[key] = value;
        }
    }

    /// <summary>
    /// One badge gacha entry: an Int16 ratio, two Int32 date values and a nested game_item_info,
    /// written and read in that order.
    /// </summary>
    public class game_badge_gacha_info : SpringCat.NET.Wave.IObjectBase
    {
        private Int16 ratio_ = (Int16)0;

        private Int32 startDate_ = (Int32)0;

        private Int32 endDate_ = (Int32)0;

        /// <summary>
        /// Starts as this object's own empty item, but SetItemInfo and MergeFrom replace it with
        /// the caller's instance, after which both share it.
        /// </summary>
        private tellalix.protocol.game_item_info itemInfo_ = new tellalix.protocol.game_item_info();


        public game_badge_gacha_info()
        {
        }
        /// <summary>
        /// The new entry takes the source's item instance by reference, so editing the item through
        /// either one shows in both.
        /// </summary>
        public game_badge_gacha_info(game_badge_gacha_info from)
        {
            MergeFrom(from);
        }

        private static SpringCat.NET.Wave.TypeInfo game_badge_gacha_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo((uint)213465375, 1, "tellalix.protocol.game_badge_gacha_info");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_badge_gacha_infoTypeInfo_; }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new tellalix.protocol.game_badge_gacha_info();
        }

        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new tellalix.protocol.game_badge_gacha_info(this);
        }

        /// <summary>
        /// Zeroes the scalars and empties the current itemInfo_ in place rather than replacing it,
        /// so any other holder of that same item instance sees it emptied too.
        /// </summary>
        public void Clear()
        {
            ratio_ = 0;
            startDate_ = 0;
            endDate_ = 0;
            itemInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Sums the size Internal reports for each of the four fields; Size and Serialize have to
        /// cover the same fields, or predicted and written byte counts differ.
        /// </summary>
        public int Size()
        {
            int bytes = 0;
            bytes += SpringCat.NET.Wave.Internal.Size(ratio_);
            bytes += SpringCat.NET.Wave.Internal.Size(startDate_);
            bytes += SpringCat.NET.Wave.Internal.Size(endDate_);
            bytes += SpringCat.NET.Wave.Internal.Size(itemInfo_);
            return bytes;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((tellalix.protocol.game_badge_gacha_info)from);
        }

        /// <summary>
        /// Clear runs first, then MergeFrom replaces itemInfo_ with the source's instance, so the
        /// old item ends up emptied and detached.
        /// </summary>
        public void CopyFrom(tellalix.protocol.game_badge_gacha_info from)
        {
            if (from == this) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((tellalix.protocol.game_badge_gacha_info)from);
        }

        /// <summary>
        /// Every field is overwritten, so for this type a merge and a copy leave the same values;
        /// only the item is taken by reference.
        /// </summary>
        public void MergeFrom(tellalix.protocol.game_badge_gacha_info from)
        {
            if (from == this) return;
            SetRatio(from.GetRatio());
            SetStartDate(from.GetStartDate());
            SetEndDate(from.GetEndDate());
            SetItemInfo(from.GetItemInfo());
        }

        /// <summary>
        /// This field order fixes the byte layout: ratio, start date, end date, item. Deserialize
        /// reads in the same order, so reordering one side alone would misread every later field.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter bw = new BinaryWriter(stream);
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, ratio_))
                return false;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, startDate_))
                return false;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, endDate_))
                return false;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, itemInfo_))
                return false;
            return true;
        }

        /// <summary>
        /// Fields are read straight into the members. After a failed read, the fields before it
        /// already hold new values and the rest keep their old ones. The item is decoded into the
        /// existing itemInfo_ object, which may be shared.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader bw = new BinaryReader(stream);
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out ratio_))
                return false;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out startDate_))
                return false;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out endDate_))
                return false;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, itemInfo_))
                return false;
            return true;
        }

        public Int16 GetRatio()
        {
            return ratio_;
        }
        public void SetRatio(Int16 value)
        {
            ratio_ = value;
        }

        public Int32 GetStartDate()
        {
            return startDate_;
        }
        public void SetStartDate(Int32 value)
        {
            startDate_ = value;
        }

        public Int32 GetEndDate()
        {
            return endDate_;
        }
        public void SetEndDate(Int32 value)
        {
            endDate_ = value;
        }

        public game_item_info GetItemInfo()
        {
            return itemInfo_;
        }
        /// <summary>
        /// Keeps the caller's instance; a null here would make a later Clear throw when it calls
        /// itemInfo_.Clear().
        /// </summary>
        public void SetItemInfo(tellalix.protocol.game_item_info value)
        {
            itemInfo_ = value;
        }
    }

    /// <summary>
    /// An ordered list of game_badge_gacha_info in a plain array; on the wire it is a uint length
    /// followed by each element.
    /// </summary>
    public class game_badge_gacha_list_info : SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// Starts as an empty array, not null; every member that reads Length relies on that.
        /// </summary>
        private tellalix.protocol.game_badge_gacha_info[] listInfo_ = new tellalix.protocol.game_badge_gacha_info[] { };


        public game_badge_gacha_list_info()
        {
        }
        public game_badge_gacha_list_info(game_badge_gacha_list_info from)
        {
            MergeFrom(from);
        }

        private static SpringCat.NET.Wave.TypeInfo game_badge_gacha_list_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo((uint)124671007, 1, "tellalix.protocol.game_badge_gacha_list_info");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_badge_gacha_list_infoTypeInfo_; }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new tellalix.protocol.game_badge_gacha_list_info();
        }

        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new tellalix.protocol.game_badge_gacha_list_info(this);
        }

        /// <summary>
        /// Resizing to 0 gives a new empty array, so an array returned earlier by GetListInfo keeps
        /// its elements.
        /// </summary>
        public void Clear()
        {
            System.Array.Resize(ref listInfo_, 0);
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// 4 bytes for the length plus each element's reported size; an empty list gives 4.
        /// </summary>
        public int Size()
        {
            int bytes = 0;
            bytes += 4; //_arraySize_ listInfo_
            for (uint i = 0; i != listInfo_.Length; ++i)
                bytes += SpringCat.NET.Wave.Internal.Size(listInfo_[i]);


            return bytes;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((tellalix.protocol.game_badge_gacha_list_info)from);
        }

        public void CopyFrom(tellalix.protocol.game_badge_gacha_list_info from)
        {
            if (from == this) return;
            // Clear and then append, so the result is a new array holding the source's element
            // references in the source's order.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((tellalix.protocol.game_badge_gacha_list_info)from);
        }

        /// <summary>
        /// Appends from's elements after the current ones and shares the element objects. With 2
        /// elements here and 3 in from, pos is 2, the array grows to 5, and from's elements fill
        /// slots 2 to 4. The self check stops a list from being appended to itself, which would
        /// double it.
        /// </summary>
        public void MergeFrom(tellalix.protocol.game_badge_gacha_list_info from)
        {
            if (from == this) return;
            int pos = listInfo_.Length;
            System.Array.Resize(ref listInfo_, listInfo_.Length + from.listInfo_.Length);
            System.Array.Copy(from.listInfo_, 0, listInfo_, pos, from.listInfo_.Length);
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter bw = new BinaryWriter(stream);
            // The loop bound is the array's own length, so i never indexes past the end.
            uint size_listInfo_ = (uint)listInfo_.Length;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, size_listInfo_))
                return false;
            for (uint i = 0; i < size_listInfo_; ++i)
            {
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, listInfo_[i]))
                    return false;
            }


            return true;
        }

        /// <summary>
        /// Unlike the dictionary types, this replaces the list instead of adding to it, and only
        /// after every element has decoded; on failure the old array is left unchanged.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader bw = new BinaryReader(stream);
            uint size_listInfo_ = 0;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out size_listInfo_))
                return false;
            // Elements are gathered in a List and turned into an array once, avoiding a resize for
            // each element.
            System.Collections.Generic.List<tellalix.protocol.game_badge_gacha_info> listInfo_elements = new System.Collections.Generic.List<tellalix.protocol.game_badge_gacha_info>();
            for (uint i = 0; i < size_listInfo_; ++i)
            {
                tellalix.protocol.game_badge_gacha_info listInfo_element;
                listInfo_element = new tellalix.protocol.game_badge_gacha_info();
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, listInfo_element))
                    return false;
                listInfo_elements.Add(listInfo_element);

            }
            listInfo_ = listInfo_elements.ToArray();


            return true;
        }

        public tellalix.protocol.game_badge_gacha_info[] GetListInfo()
        {
            return listInfo_;
        }
        /// <summary>
        /// Throws IndexOutOfRangeException for an index outside 0 to Length - 1.
        /// </summary>
        public tellalix.protocol.game_badge_gacha_info GetListInfo(int index)
        {
            return listInfo_[index];
        }
        /// <summary>
        /// Stores the caller's array itself, so later edits to that array show up here. Passing
        /// null would make Size, Serialize, MergeFrom and AddListInfo throw when they read Length.
        /// </summary>
        public void SetListInfo(tellalix.protocol.game_badge_gacha_info[] listInfo)
        {
            listInfo_ = listInfo;
        }
        /// <summary>
        /// Array.Resize allocates and copies on every call, so adding n elements one at a time
        /// copies on the order of n² references; arrays returned by earlier GetListInfo calls are
        /// not updated.
        /// </summary>
        public void AddListInfo(tellalix.protocol.game_badge_gacha_info listInfo)
        {
            Array.Resize(ref listInfo_, listInfo_.Length + 1);
            listInfo_[listInfo_.Length - 1] = listInfo;
        }
        /// <summary>
        /// Removes only the first element that is the same object, using reference equality since
        /// this class defines no == operator. It shifts later elements left and shrinks the array
        /// by one. For [a, b, c], removing b gives [a, c, c] and then [a, c].
        /// </summary>
        public void RemoveListInfo(tellalix.protocol.game_badge_gacha_info listInfo)
        {
            int pos = 0;
            for (; pos < listInfo_.Length; ++pos)
            {
                if (listInfo_[pos] == listInfo)
                    break;
            }

            // No match: returning here skips the shrink, which would otherwise drop the last
            // element.
            if (pos == listInfo_.Length)
                return;
            for (; pos < listInfo_.Length - 1; ++pos)
            {
                listInfo_[pos] = listInfo_[pos + 1];
            }
            Array.Resize(ref listInfo_, listInfo_.Length - 1);
        }
    }

    /// <summary>
    /// Two Int16-to-Int32 tables, prop and item, written and read as two count-prefixed blocks,
    /// prop first.
    /// </summary>
    public class game_amateur_achieve_table_info : SpringCat.NET.Wave.IObjectBase
    {
        private System.Collections.Generic.Dictionary<Int16, Int32> propTable_ = new System.Collections.Generic.Dictionary<Int16, Int32>();

        private System.Collections.Generic.Dictionary<Int16, Int32> itemTable_ = new System.Collections.Generic.Dictionary<Int16, Int32>();


        public game_amateur_achieve_table_info()
        {
        }
        public game_amateur_achieve_table_info(game_amateur_achieve_table_info from)
        {
            MergeFrom(from);
        }

        private static SpringCat.NET.Wave.TypeInfo game_amateur_achieve_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo((uint)92240415, 1, "tellalix.protocol.game_amateur_achieve_table_info");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_amateur_achieve_table_infoTypeInfo_; }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new tellalix.protocol.game_amateur_achieve_table_info();
        }

        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new tellalix.protocol.game_amateur_achieve_table_info(this);
        }

        public void Clear()
        {
            propTable_.Clear();
            itemTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Both tables have fixed-width entries, so no per-entry calls are needed: each table costs
        /// 4 bytes plus 6 per entry. With 3 prop and 2 item entries this is 4 + 3*2 + 3*4 + 4 + 2*2
        /// + 2*4 = 38; two empty tables give 8.
        /// </summary>
        public int Size()
        {
            int bytes = 0;
            bytes += 4; //_dictSize_ propTable_
            bytes += sizeof(Int16) * propTable_.Count;
            bytes += sizeof(Int32) * propTable_.Count;

            bytes += 4; //_dictSize_ itemTable_
            bytes += sizeof(Int16) * itemTable_.Count;
            bytes += sizeof(Int32) * itemTable_.Count;


            return bytes;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((tellalix.protocol.game_amateur_achieve_table_info)from);
        }

        public void CopyFrom(tellalix.protocol.game_amateur_achieve_table_info from)
        {
            if (from == this) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((tellalix.protocol.game_amateur_achieve_table_info)from);
        }

        /// <summary>
        /// Values are plain Int32, so unlike the reference-valued tables, a merge copies numbers
        /// and shares nothing with from.
        /// </summary>
        public void MergeFrom(tellalix.protocol.game_amateur_achieve_table_info from)
        {
            if (from == this) return;
            foreach (System.Collections.Generic.KeyValuePair<Int16, Int32> it in from.GetPropTable())
            {
                SetPropTable(it.Key, it.Value);
            }
            foreach (System.Collections.Generic.KeyValuePair<Int16, Int32> it in from.GetItemTable())
            {
                SetItemTable(it.Key, it.Value);
            }
        }

        /// <summary>
        /// The prop block has to come before the item block, because Deserialize reads them in that
        /// order with nothing marking where one ends.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter bw = new BinaryWriter(stream);
            uint size_propTable_ = (uint)propTable_.Count;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, size_propTable_))
                return false;
            foreach (System.Collections.Generic.KeyValuePair<Int16, Int32> it in propTable_)
            {
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Key))
                    return false;
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Value))
                    return false;

            }

            uint size_itemTable_ = (uint)itemTable_.Count;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, size_itemTable_))
                return false;
            foreach (System.Collections.Generic.KeyValuePair<Int16, Int32> it in itemTable_)
            {
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Key))
                    return false;
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Value))
                    return false;

            }


            return true;
        }

        /// <summary>
        /// Entries are added to existing content without clearing first; a failure in the item
        /// block leaves the prop block already applied.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader bw = new BinaryReader(stream);
            uint size_propTable_ = 0;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out size_propTable_))
                return false;
            for (uint i = 0; i < size_propTable_; ++i)
            {
                Int16 temp_propTable_key;
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out temp_propTable_key))
                    return false;
                Int32 temp_propTable_value;
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out temp_propTable_value))
                    return false;
                SetPropTable(temp_propTable_key, temp_propTable_value);

            }

            uint size_itemTable_ = 0;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out size_itemTable_))
                return false;
            for (uint i = 0; i < size_itemTable_; ++i)
            {
                Int16 temp_itemTable_key;
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out temp_itemTable_key))
                    return false;
                Int32 temp_itemTable_value;
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out temp_itemTable_value))
                    return false;
                SetItemTable(temp_itemTable_key, temp_itemTable_value);

            }


            return true;
        }

        public System.Collections.Generic.Dictionary<Int16, Int32> GetPropTable()
        {
            return propTable_;
        }

        public bool GetPropTable(Int16 key, out Int32 value)
        {
            bool ret = propTable_.TryGetValue(key, out value);
            return ret;
        }
        /// <summary>
        /// Returns 0 for a missing key, which cannot be told apart from a stored 0; use the out
        /// overload when that difference matters.
        /// </summary>
        public Int32 GetPropTable(Int16 key)
        {
            Int32 value = 0;
            propTable_.TryGetValue(key, out value);
            return value;
        }
        /// <summary>
        /// Adds or replaces; Deserialize uses it, so a key repeated in the stream keeps its last
        /// value.
        /// </summary>
        public void SetPropTable(Int16 key, Int32 value)
        {
            propTable_[key] = value;
        }

        public System.Collections.Generic.Dictionary<Int16, Int32> GetItemTable()
        {
            return itemTable_;
        }

        public bool GetItemTable(Int16 key, out Int32 value)
        {
            bool ret = itemTable_.TryGetValue(key, out value);
            return ret;
        }
        /// <summary>
        /// Missing keys read as 0 here too, the same as GetPropTable(Int16).
        /// </summary>
        public Int32 GetItemTable(Int16 key)
        {
            Int32 value = 0;
            itemTable_.TryGetValue(key, out value);
            return value;
        }
        public void SetItemTable(Int16 key, Int32 value)
        {
            itemTable_[key] = value;
        }
    }

    /// <summary>
    /// Two keyed tables whose values are nested messages: game_item_info rewards and
    /// game_amateur_achieve_table_info achievements, each written as a uint count followed by
    /// key/value pairs, rewards first.
    /// </summary>
    public class game_league_reward_table_info : SpringCat.NET.Wave.IObjectBase
    {
        private System.Collections.Generic.Dictionary<Int16, tellalix.protocol.game_item_info> rewardItemTable_ = new System.Collections.Generic.Dictionary<Int16, tellalix.protocol.game_item_info>();
        private System.Collections.Generic.Dictionary<Int16, tellalix.protocol.game_amateur_achieve_table_info> achieveTable_ = new System.Collections.Generic.Dictionary<Int16, tellalix.protocol.game_amateur_achieve_table_info>();


        public game_league_reward_table_info()
        {
        }
        public game_league_reward_table_info(game_league_reward_table_info from)
        {
            MergeFrom(from);
        }

        private static SpringCat.NET.Wave.TypeInfo game_league_reward_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo((uint)199040895, 1, "tellalix.protocol.game_league_reward_table_info");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_league_reward_table_infoTypeInfo_; }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new tellalix.protocol.game_league_reward_table_info();
        }

        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new tellalix.protocol.game_league_reward_table_info(this);
        }

        public void Clear()
        {
            rewardItemTable_.Clear();
            achieveTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Per table: 4 bytes for the count, 2 per key, plus each value's own size. With 2 reward
        /// items of 12 bytes each and one empty achievement table (8 bytes), the result is 4 + 2*2
        /// + 24 + 4 + 2 + 8 = 46.
        /// </summary>
        public int Size()
        {
            int bytes = 0;
            bytes += 4; //_dictSize_ rewardItemTable_
            bytes += sizeof(Int16) * rewardItemTable_.Count;
            foreach (System.Collections.Generic.KeyValuePair<Int16, tellalix.protocol.game_item_info> it in rewardItemTable_)
            {
                bytes += SpringCat.NET.Wave.Internal.Size(it.Value);
            }

            bytes += 4; //_dictSize_ achieveTable_
            bytes += sizeof(Int16) * achieveTable_.Count;
            foreach (System.Collections.Generic.KeyValuePair<Int16, tellalix.protocol.game_amateur_achieve_table_info> it in achieveTable_)
            {
                bytes += SpringCat.NET.Wave.Internal.Size(it.Value);
            }


            return bytes;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((tellalix.protocol.game_league_reward_table_info)from);
        }

        public void CopyFrom(tellalix.protocol.game_league_reward_table_info from)
        {
            if (from == this) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((tellalix.protocol.game_league_reward_table_info)from);
        }

        /// <summary>
        /// Both tables take from's value objects by reference; a later change to a shared item or
        /// achievement table through either holder shows in both.
        /// </summary>
        public void MergeFrom(tellalix.protocol.game_league_reward_table_info from)
        {
            if (from == this) return;
            foreach (System.Collections.Generic.KeyValuePair<Int16, tellalix.protocol.game_item_info> it in from.GetRewardItemTable())
            {
                SetRewardItemTable(it.Key, it.Value);
            }
            foreach (System.Collections.Generic.KeyValuePair<Int16, tellalix.protocol.game_amateur_achieve_table_info> it in from.GetAchieveTable())
            {
                SetAchieveTable(it.Key, it.Value);
            }
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter bw = new BinaryWriter(stream);
            uint size_rewardItemTable_ = (uint)rewardItemTable_.Count;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, size_rewardItemTable_))
                return false;
            foreach (System.Collections.Generic.KeyValuePair<Int16, tellalix.protocol.game_item_info> it in rewardItemTable_)
            {
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Key))
                    return false;
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Value))
                    return false;

            }

            uint size_achieveTable_ = (uint)achieveTable_.Count;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, size_achieveTable_))
                return false;
            foreach (System.Collections.Generic.KeyValuePair<Int16, tellalix.protocol.game_amateur_achieve_table_info> it in achieveTable_)
            {
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Key))
                    return false;
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Value))
                    return false;

            }


            return true;
        }

        /// <summary>
        /// Each value gets a fresh object before decoding, so decoded entries are independent. As
        /// in the other tables, existing entries stay, and a failure leaves the partly read content
        /// in place.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader bw = new BinaryReader(stream);
            uint size_rewardItemTable_ = 0;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out size_rewardItemTable_))
                return false;
            for (uint i = 0; i < size_rewardItemTable_; ++i)
            {
                Int16 temp_rewardItemTable_key;
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out temp_rewardItemTable_key))
                    return false;
                tellalix.protocol.game_item_info temp_rewardItemTable_value = new tellalix.protocol.game_item_info();
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, temp_rewardItemTable_value))
                    return false;
                SetRewardItemTable(temp_rewardItemTable_key, temp_rewardItemTable_value);

            }

            uint size_achieveTable_ = 0;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out size_achieveTable_))
                return false;
            for (uint i = 0; i < size_achieveTable_; ++i)
            {
                Int16 temp_achieveTable_key;
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out temp_achieveTable_key))
                    return false;
                // In the stream, the nested value's bytes follow its key directly, matching the
                // key-then-value order Serialize writes.
                tellalix.protocol.game_amateur_achieve_table_info temp_achieveTable_value = new tellalix.protocol.game_amateur_achieve_table_info();
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, temp_achieveTable_value))
                    return false;
                SetAchieveTable(temp_achieveTable_key, temp_achieveTable_value);

            }


            return true;
        }

        public System.Collections.Generic.Dictionary<Int16, game_item_info> GetRewardItemTable()
        {
            return rewardItemTable_;
        }

        public bool GetRewardItemTable(Int16 key, out tellalix.protocol.game_item_info value)
        {
            bool ret = rewardItemTable_.TryGetValue(key, out value);
            return ret;
        }

        public void SetRewardItemTable(Int16 key, tellalix.protocol.game_item_info value)
        {
            rewardItemTable_[key] = value;
        }

        public System.Collections.Generic.Dictionary<Int16, game_amateur_achieve_table_info> GetAchieveTable()
        {
            return achieveTable_;
        }

        public bool GetAchieveTable(Int16 key, out tellalix.protocol.game_amateur_achieve_table_info value)
        {
            bool ret = achieveTable_.TryGetValue(key, out value);
            return ret;
        }

        public void SetAchieveTable(Int16 key, tellalix.protocol.game_amateur_achieve_table_info value)
        {
            achieveTable_[key] = value;
        }
    }

    /// <summary>
    /// A single Int16-to-Int32 property table with a uint count prefix.
    /// </summary>
    public class game_league_race_track_info : SpringCat.NET.Wave.IObjectBase
    {
        private System.Collections.Generic.Dictionary<Int16, Int32> propTable_ = new System.Collections.Generic.Dictionary<Int16, Int32>();


        public game_league_race_track_info()
        {
        }
        public game_league_race_track_info(game_league_race_track_info from)
        {
            MergeFrom(from);
        }

        private static SpringCat.NET.Wave.TypeInfo game_league_race_track_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo((uint)35820127, 1, "tellalix.protocol.game_league_race_track_info");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_league_race_track_infoTypeInfo_; }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new tellalix.protocol.game_league_race_track_info();
        }

        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new tellalix.protocol.game_league_race_track_info(this);
        }

        public void Clear()
        {
            propTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// A fixed 6 bytes per entry plus 4 for the count: 5 entries give 4 + 5*2 + 5*4 = 34.
        /// </summary>
        public int Size()
        {
            int bytes = 0;
            bytes += 4; //_dictSize_ propTable_
            bytes += sizeof(Int16) * propTable_.Count;
            bytes += sizeof(Int32) * propTable_.Count;


            return bytes;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((tellalix.protocol.game_league_race_track_info)from);
        }

        public void CopyFrom(tellalix.protocol.game_league_race_track_info from)
        {
            if (from == this) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((tellalix.protocol.game_league_race_track_info)from);
        }

        public void MergeFrom(tellalix.protocol.game_league_race_track_info from)
        {
            if (from == this) return;
            foreach (System.Collections.Generic.KeyValuePair<Int16, Int32> it in from.GetPropTable())
            {
                SetPropTable(it.Key, it.Value);
            }
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter bw = new BinaryWriter(stream);
            uint size_propTable_ = (uint)propTable_.Count;
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, size_propTable_))
                return false;
            foreach (System.Collections.Generic.KeyValuePair<Int16, Int32> it in propTable_)
            {
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Key))
                    return false;
                if (false == SpringCat.NET.Wave.Internal.Serialize(bw, it.Value))
                    return false;

            }


            return true;
        }

        /// <summary>
        /// Adds to existing entries without clearing; a key repeated in the stream keeps its last
        /// value, and a failed read leaves the earlier entries applied.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader bw = new BinaryReader(stream);
            uint size_propTable_ = 0;
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out size_propTable_))
                return false;
            for (uint i = 0; i < size_propTable_; ++i)
            {
                Int16 temp_propTable_key;
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out temp_propTable_key))
                    return false;
                Int32 temp_propTable_value;
                if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, out temp_propTable_value))
                    return false;
                SetPropTable(temp_propTable_key, temp_propTable_value);

            }


            return true;
        }

        public System.Collections.Generic.Dictionary<Int16, Int32> GetPropTable()
        {
            return propTable_;
        }

        public bool GetPropTable(Int16 key, out Int32 value)
        {
            bool ret = propTable_.TryGetValue(key, out value);
            return ret;
        }
        /// <summary>
        /// Missing keys read as 0, the same as a stored 0.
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
    }

    /// <summary>
    /// Wraps a single game_league_race_track_info and has no fields of its own, so its bytes are
    /// exactly the track's bytes.
    /// </summary>
    public class game_league_race_info : SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// Replaced by SetTrackInfo and MergeFrom with the caller's instance, so it can end up
        /// shared.
        /// </summary>
        private tellalix.protocol.game_league_race_track_info trackInfo_ = new tellalix.protocol.game_league_race_track_info();


        public game_league_race_info()
        {
        }
        public game_league_race_info(game_league_race_info from)
        {
            MergeFrom(from);
        }

        private static SpringCat.NET.Wave.TypeInfo game_league_race_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo((uint)135547439, 1, "tellalix.protocol.game_league_race_info");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_league_race_infoTypeInfo_; }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new tellalix.protocol.game_league_race_info();
        }

        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new tellalix.protocol.game_league_race_info(this);
        }

        /// <summary>
        /// Empties the current track's table in place, so any other holder of the same track
        /// instance sees the change.
        /// </summary>
        public void Clear()
        {
            trackInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int bytes = 0;
            bytes += SpringCat.NET.Wave.Internal.Size(trackInfo_);
            return bytes;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((tellalix.protocol.game_league_race_info)from);
        }

        /// <summary>
        /// Clear empties the current track, then MergeFrom swaps in the source's track object, so
        /// after a copy both messages share one track.
        /// </summary>
        public void CopyFrom(tellalix.protocol.game_league_race_info from)
        {
            if (from == this) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((tellalix.protocol.game_league_race_info)from);
        }

        /// <summary>
        /// The whole track is replaced by reference, not merged key by key as the dictionary types
        /// do.
        /// </summary>
        public void MergeFrom(tellalix.protocol.game_league_race_info from)
        {
            if (from == this) return;
            SetTrackInfo(from.GetTrackInfo());
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter bw = new BinaryWriter(stream);
            if (false == SpringCat.NET.Wave.Internal.Serialize(bw, trackInfo_))
                return false;
            return true;
        }

        /// <summary>
        /// Decodes into the existing trackInfo_ object rather than a new one; if that object is
        /// shared with another message, the other sees the new values.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader bw = new BinaryReader(stream);
            if (false == SpringCat.NET.Wave.Internal.Deserialize(bw, trackInfo_))
                return false;
            return true;
        }

        public tellalix.protocol.game_league_race_track_info GetTrackInfo()
        {
            return trackInfo_;
        }
        /// <summary>
        /// Stores the reference given; passing null would make a later Clear throw on
        /// trackInfo_.Clear().
        /// </summary>
        public void SetTrackInfo(tellalix.protocol.game_league_race_track_info value)
        {
            trackInfo_ = value;
        }
    }

}
