/*
 * Defines eight binary message types for the SpringCat.NET.Wave object interface, all built as
 * keyed tables. Three flat types hold a short-to-int property table, and four table types map
 * short keys to instances of another message type. game_scout_const_info carries both a property
 * table and an embedded game_crew_const_table_info, so the deepest chain is scout const table,
 * scout const record, crew const table, crew const record. Every type's Serialize starts with a
 * uint entry count followed by key and value pairs, and Deserialize reads them back in that same
 * order, so writer and reader must stay aligned field for field. Copying, cloning and merging all
 * run through MergeFrom, which copies int values but shares nested objects by reference.
 */
namespace tellalix.protocol
{
    /// <summary>
    /// A flat record of integer properties keyed by short identifiers; every member reads or writes
    /// its single dictionary.
    /// </summary>
    public class game_crew_level_info : SpringCat.NET.Wave.IObjectBase
    {
        // short -> int32 属性表
        private System.Collections.Generic.Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();

        /// <summary>
        /// Starts with the empty property table created by the field initializer.
        /// </summary>
        public game_crew_level_info()
        {
        }

        /// <summary>
        /// Runs MergeFrom into an empty table, so the new object holds every key and value of from;
        /// because the values are ints, later edits to either object do not reach the other. A null
        /// from throws when MergeFrom reads its table.
        /// </summary>
        public game_crew_level_info(game_crew_level_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Built once when the class is initialised; StaticTypeInfo and RuntimeTypeInfo both hand
        /// out this same instance, and its arguments are specific to this class.
        /// </summary>
        private static SpringCat.NET.Wave.TypeInfo game_crew_level_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(174086751, 1, "tellalix.protocol.game_crew_level_info");

        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
        {
            return game_crew_level_infoTypeInfo_;
        }

        /// <summary>
        /// Returns the class-wide descriptor, so asking through an IObjectBase reference identifies
        /// the type the same way as asking statically.
        /// </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
        {
            return tellalix.protocol.game_crew_level_info.StaticTypeInfo();
        }

        /// <summary>
        /// Gives the framework a blank object of the same type, whereas Clone also copies the
        /// contents.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new game_crew_level_info();
        }

        /// <summary>
        /// The copy constructor copies each int, so the clone's table is fully independent of this
        /// one.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new game_crew_level_info(this);
        }

        /// <summary>
        /// Empties the existing dictionary rather than replacing it, so a reference obtained from
        /// GetPropTable sees the empty table afterwards.
        /// </summary>
        public void Clear()
        {
            this.propTable_.Clear();
        }
        
        /// <summary>
        /// There are no required fields to check, so any content, including an empty table, counts
        /// as initialised.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Counts 4 bytes for the entry count, then 2 per short key and 4 per int value. Three
        /// entries give 4 + 2*3 + 4*3 = 22; an empty table gives 4.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += 4;
            size += 2 * this.propTable_.Count; // key值是short型
            size += 4 * this.propTable_.Count; // value值是int32
            return size;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a different message type; a null passes the
        /// cast and reaches the typed overload.
        /// </summary>
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            CopyFrom((game_crew_level_info)from);
        }

        public void CopyFrom(game_crew_level_info from)
        {
            // Without this guard Clear would empty the source before MergeFrom reads it, leaving
            // the object empty.
            if (from == this) return;
            // Clearing first is what separates copy from merge: keys present only in this object
            // are dropped.
            Clear();
            MergeFrom(from);
        }

        /// <summary>
        /// Same cast behaviour as the untyped CopyFrom.
        /// </summary>
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((game_crew_level_info)from);
        }

        public void MergeFrom(game_crew_level_info from)
        {
            // Merging an object into itself would only rewrite each value with itself, so it
            // returns at once.
            if (from == this) return;
            // Keys in both tables take from's value, keys only in from are added, and keys only in
            // this object stay. For example {1:10, 2:20} merged with {2:99, 3:30} becomes {1:10,
            // 2:99, 3:30}.
            foreach (System.Collections.Generic.KeyValuePair<short, int> i in from.GetPropTable())
            {
                this.SetPropTable(i.Key, i.Value);
            }
        }

        public bool Serialize(System.IO.Stream stream)
        {
            // The writer wraps the caller's stream and is not disposed here, so the stream stays
            // open for whatever the caller writes next.
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);

            // 序列化表大小
            uint propTable_size = (uint)this.propTable_.Count;
            // The count goes first so Deserialize knows how many pairs follow; it comes from
            // Count, which is never negative.
            if (!SpringCat.NET.Wave.Internal.Serialize(bw, propTable_size))
            {
                return false;
            }

            // 序列化表数据
            foreach (System.Collections.Generic.KeyValuePair<short, int> i in this.propTable_)
            {
                // Each key is followed at once by its value; pairs come out in dictionary
                // enumeration order, and Deserialize stores by key, so it does not rely on that
                // order.
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Key)) // key值是short型
                {
                    // A failed write returns false with part of the message already on the stream;
                    // nothing written so far is undone.
                    return false;
                }
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Value)) // value值是int32型
                {
                    return false;
                }
            }

            // An empty table produces only the count.
            return true;
        }

        public bool Deserialize(System.IO.Stream stream)
        {
            // Reads in exactly the order Serialize writes: the count, then key and value pairs.
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

            // 反序列化表大小
            uint propTable_size = 0;
            // If the count cannot be read, the table is left as it was.
            if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_size))
            {
                return false;
            }

            // 反序列化表数据
            for (uint propTable_index = 0; propTable_index < propTable_size; ++propTable_index)
            {
                // The table is not cleared before decoding, so the pairs read here are added to
                // whatever entries the object already holds.
                short propTable_key;// key值是short型
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_key))
                {
                    // Returning here leaves the pairs decoded before the failure already stored in
                    // the table.
                    return false;
                }

                // The pair is stored by indexer, so a repeated key in the input keeps the later
                // value: pairs (5,1) then (5,7) leave key 5 mapped to 7.
                int propTable_value;  // value值是int32型
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_value))
                {
                    return false;
                }

                // 写入表项
                this.propTable_[propTable_key] = propTable_value;
            }

            return true;
        }

        // 返回整个属性表
        public System.Collections.Generic.Dictionary<short, int> GetPropTable()
        {
            // Returns the live dictionary, not a copy; callers that add or remove entries change
            // this object directly.
            return this.propTable_;
        }

        // 按 key 获取表项，找不到返回失败。
        public bool GetPropTable(short key, out int value)
        {
            // On a miss TryGetValue sets value to 0 and the method returns false, which tells a
            // missing key apart from a stored 0.
            return this.propTable_.TryGetValue(key, out value);
        }

        // 按 key 获取表项，找不到返回 0
        public int GetPropTable(short key)
        {
            // A missing key and a key stored as 0 both yield 0 here; the bool overload is the one
            // that can tell them apart.
            int value = 0;
            this.propTable_.TryGetValue(key, out value);
            return value;
        }

        // 写入表项，key 不存在时新增
        public void SetPropTable(short key, int value)
        {
            // Indexer assignment replaces an existing key's value instead of throwing, so the last
            // call for a key wins.
            this.propTable_[key] = value;
        }
    } // class game_crew_level_info

    /// <summary>
    /// Maps short keys to game_crew_level_info records; unlike the flat types its values are
    /// objects, so copies of this table share them.
    /// </summary>
    public class game_crew_level_table_info : SpringCat.NET.Wave.IObjectBase
    {
        // short -> game_crew_level_info 属性表
        private System.Collections.Generic.Dictionary<short, game_crew_level_info> levelTable_ = new System.Collections.Generic.Dictionary<short, game_crew_level_info>();

        /// <summary>
        /// Starts with an empty level table.
        /// </summary>
        public game_crew_level_table_info()
        {
        }

        /// <summary>
        /// The new dictionary holds the same game_crew_level_info instances as from, so editing a
        /// record's properties through either table shows in both.
        /// </summary>
        public game_crew_level_table_info(game_crew_level_table_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// One shared descriptor for the class, built the same way as in the flat record types.
        /// </summary>
        private static SpringCat.NET.Wave.TypeInfo game_crew_level_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(148307439, 1, "tellalix.protocol.game_crew_level_table_info");

        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
        {
            return game_crew_level_table_infoTypeInfo_;
        }

        /// <summary>
        /// Every instance reports the same static descriptor.
        /// </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
        {
            return tellalix.protocol.game_crew_level_table_info.StaticTypeInfo();
        }

        /// <summary>
        /// A blank table with no entries.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new game_crew_level_table_info();
        }

        /// <summary>
        /// The clone gets its own dictionary but the same record objects as this table.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new game_crew_level_table_info(this);
        }

        /// <summary>
        /// Removes the entries only; the records themselves keep their contents, so other tables
        /// sharing them are unaffected.
        /// </summary>
        public void Clear()
        {
            this.levelTable_.Clear();
        }
        
        /// <summary>
        /// Reports true whatever the table holds.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Adds 4 for the count and 2 per key, then asks Internal.Size for each record, whose
        /// length depends on its own entry count. Records with 1 and 3 properties give 4 + 4 + 10 +
        /// 22 = 40, if Internal.Size reports each record's own Size.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += 4;
            size += 2 * this.levelTable_.Count; // key值是short型
            // game_crew_level_info size
            foreach (System.Collections.Generic.KeyValuePair<short, game_crew_level_info> p in this.levelTable_)
            {
                // 内部的非POD类型，需要调用对应类型的 Size
                size += SpringCat.NET.Wave.Internal.Size(p.Value);
            }
            return size;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // The cast throws for any other message type.
            CopyFrom((game_crew_level_table_info)from);
        }

        public void CopyFrom(game_crew_level_table_info from)
        {
            // Guards against clearing the source before reading it.
            if (from == this) return;
            // Only this table's entries are removed; the source's records are then added back by
            // reference.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // Same cast behaviour as the untyped CopyFrom.
            MergeFrom((game_crew_level_table_info)from);
        }

        public void MergeFrom(game_crew_level_table_info from)
        {
            // Self-merge would change nothing, so it returns early.
            if (from == this) return;
            // A key present in both tables ends up pointing at from's record object; the record
            // stored before is replaced whole, not merged property by property.
            foreach (System.Collections.Generic.KeyValuePair<short, game_crew_level_info> i in from.GetLevelTable())
            {
                this.SetLevelTable(i.Key, i.Value);
            }
        }

        public bool Serialize(System.IO.Stream stream)
        {
            // The writer is left undisposed so the caller's stream stays open.
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);

            // 序列化表大小
            uint levelTable_size = (uint)this.levelTable_.Count;
            // Writes the entry count before any record so the reader can size its loop.
            if (!SpringCat.NET.Wave.Internal.Serialize(bw, levelTable_size))
            {
                return false;
            }

            // 序列化表数据
            foreach (System.Collections.Generic.KeyValuePair<short, game_crew_level_info> i in this.levelTable_)
            {
                // The key is written before its nested record, the order Deserialize expects.
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Key)) // key值是short型
                {
                    return false;
                }
                // 内部的非POD类型，需要调用 Serialize 来完成序列化
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Value)) // value值是game_crew_level_info型
                {
                    // A failure inside a nested record stops the whole table, with earlier entries
                    // already written.
                    return false;
                }
            }

            return true;
        }

        public bool Deserialize(System.IO.Stream stream)
        {
            // Mirrors Serialize: count, then for each entry a key and a nested record.
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

            // 反序列化表大小
            uint levelTable_size = 0;
            // A failed count read leaves the table as it was.
            if (!SpringCat.NET.Wave.Internal.Deserialize(br, out levelTable_size))
            {
                return false;
            }

            // 反序列化表数据
            for (uint levelTable_index = 0; levelTable_index < levelTable_size; ++levelTable_index)
            {
                short levelTable_key;// key值是short型
                // Decoded entries are added to the existing contents, and a repeated key replaces
                // the record stored earlier.
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out levelTable_key))
                {
                    return false;
                }

                // A fresh empty record per entry means no two keys share one object and each
                // record's contents come only from the stream.
                game_crew_level_info levelTable_value = new game_crew_level_info(); 
                // On failure the half-filled record is dropped because it has not been stored yet,
                // while entries decoded before it remain.
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, levelTable_value))
                {
                    return false;
                }

                // 写入表项
                this.levelTable_[levelTable_key] = levelTable_value;
            }

            return true;
        }

        // 返回整个等级表
        public System.Collections.Generic.Dictionary<short, game_crew_level_info> GetLevelTable()
        {
            // Returns the live dictionary, so changes made through it change this table.
            return this.levelTable_;
        }

        // 按 key 获取表项，找不到返回失败。
        public bool GetLevelTable(short key, out game_crew_level_info value)
        {
            // On a miss value is set to null and false is returned.
            return this.levelTable_.TryGetValue(key, out value);
        }

        // 写入表项，key 不存在时新增
        public void SetLevelTable(short key, game_crew_level_info value)
        {
            // Stores the given object itself rather than a copy.
            this.levelTable_[key] = value;
        }
    } // class game_crew_level_table_info

    /// <summary>
    /// Same short-to-int layout and behaviour as game_crew_level_info but under its own type
    /// descriptor, so the two stay distinct message types although their bytes look alike.
    /// </summary>
    public class game_crew_const_info : SpringCat.NET.Wave.IObjectBase
    {
        // short -> int32 属性表
        private System.Collections.Generic.Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();

        /// <summary>
        /// Starts with an empty property table.
        /// </summary>
        public game_crew_const_info()
        {
        }

        /// <summary>
        /// Copies every int through MergeFrom, so the new object is independent of from.
        /// </summary>
        public game_crew_const_info(game_crew_const_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Descriptor shared by all instances of this class.
        /// </summary>
        private static SpringCat.NET.Wave.TypeInfo game_crew_const_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(149028047, 1, "tellalix.protocol.game_crew_const_info");

        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
        {
            return game_crew_const_infoTypeInfo_;
        }

        /// <summary>
        /// Returns the class-wide descriptor.
        /// </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
        {
            return tellalix.protocol.game_crew_const_info.StaticTypeInfo();
        }

        /// <summary>
        /// Blank instance of the same type.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new game_crew_const_info();
        }

        /// <summary>
        /// Independent copy, since only ints are held.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new game_crew_const_info(this);
        }

        /// <summary>
        /// Empties the dictionary in place.
        /// </summary>
        public void Clear()
        {
            this.propTable_.Clear();
        }
        
        /// <summary>
        /// Always reports true.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Same arithmetic as the level record: an empty table is 4 and each entry adds 6, so ten
        /// entries give 64.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += 4;
            size += 2 * this.propTable_.Count; // key值是short型
            size += 4 * this.propTable_.Count; // value值是int32
            return size;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // The cast throws for any other message type.
            CopyFrom((game_crew_const_info)from);
        }

        public void CopyFrom(game_crew_const_info from)
        {
            // Guards against erasing the source before it is read.
            if (from == this) return;
            // Clearing first drops keys that exist only in this object.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // Same cast behaviour as the untyped CopyFrom.
            MergeFrom((game_crew_const_info)from);
        }

        public void MergeFrom(game_crew_const_info from)
        {
            // Self-merge returns early.
            if (from == this) return;
            // Shared keys take from's value, new keys are added, and the rest stay.
            foreach (System.Collections.Generic.KeyValuePair<short, int> i in from.GetPropTable())
            {
                this.SetPropTable(i.Key, i.Value);
            }
        }

        public bool Serialize(System.IO.Stream stream)
        {
            // The stream stays open because the writer is not disposed.
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);

            // 序列化表大小
            uint propTable_size = (uint)this.propTable_.Count;
            // Count first, so the reader knows how many pairs follow.
            if (!SpringCat.NET.Wave.Internal.Serialize(bw, propTable_size))
            {
                return false;
            }

            // 序列化表数据
            foreach (System.Collections.Generic.KeyValuePair<short, int> i in this.propTable_)
            {
                // Each key is followed directly by its int value.
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Key)) // key值是short型
                {
                    // Earlier bytes stay on the stream when a write fails.
                    return false;
                }
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Value)) // value值是int32型
                {
                    return false;
                }
            }

            return true;
        }

        public bool Deserialize(System.IO.Stream stream)
        {
            // Reads the count, then that many key and value pairs.
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

            // 反序列化表大小
            uint propTable_size = 0;
            // A failed count read leaves the table unchanged.
            if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_size))
            {
                return false;
            }

            // 反序列化表数据
            for (uint propTable_index = 0; propTable_index < propTable_size; ++propTable_index)
            {
                // Decoded pairs are added to existing entries, since the table is not cleared
                // first.
                short propTable_key;// key值是short型
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_key))
                {
                    return false;
                }

                // A repeated key in the input ends with the later value, as the pair is stored by
                // indexer.
                int propTable_value;  // value值是int32型
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_value))
                {
                    return false;
                }

                // 写入表项
                this.propTable_[propTable_key] = propTable_value;
            }

            return true;
        }

        // 返回整个属性表
        public System.Collections.Generic.Dictionary<short, int> GetPropTable()
        {
            // Live dictionary, not a copy.
            return this.propTable_;
        }

        // 按 key 获取表项，找不到返回失败。
        public bool GetPropTable(short key, out int value)
        {
            // Returns false and sets value to 0 when the key is absent.
            return this.propTable_.TryGetValue(key, out value);
        }

        // 按 key 获取表项，找不到返回 0
        public int GetPropTable(short key)
        {
            // Returns 0 for both a missing key and a stored 0.
            int value = 0;
            this.propTable_.TryGetValue(key, out value);
            return value;
        }

        // 写入表项，key 不存在时新增
        public void SetPropTable(short key, int value)
        {
            // Overwrites an existing key or adds a new one.
            this.propTable_[key] = value;
        }
    } // class game_crew_const_info

    /// <summary>
    /// Keys game_crew_const_info records by short; game_scout_const_info embeds one of these, so
    /// this encoding appears inside every scout const record.
    /// </summary>
    public class game_crew_const_table_info : SpringCat.NET.Wave.IObjectBase
    {
        // short -> game_crew_const_info 属性表
        private System.Collections.Generic.Dictionary<short, game_crew_const_info> crewConstTable_ = new System.Collections.Generic.Dictionary<short, game_crew_const_info>();

        /// <summary>
        /// Starts with an empty const table.
        /// </summary>
        public game_crew_const_table_info()
        {
        }

        /// <summary>
        /// The copy holds the same record objects as from, so property edits through either table
        /// show in both.
        /// </summary>
        public game_crew_const_table_info(game_crew_const_table_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Descriptor shared by all instances of this class.
        /// </summary>
        private static SpringCat.NET.Wave.TypeInfo game_crew_const_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(173497183, 1, "tellalix.protocol.game_crew_const_table_info");

        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
        {
            return game_crew_const_table_infoTypeInfo_;
        }

        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
        {
            return tellalix.protocol.game_crew_const_table_info.StaticTypeInfo();
        }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new game_crew_const_table_info();
        }

        /// <summary>
        /// Own dictionary, shared records.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new game_crew_const_table_info(this);
        }

        /// <summary>
        /// Removes entries without clearing the records, which other tables may still hold.
        /// </summary>
        public void Clear()
        {
            this.crewConstTable_.Clear();
        }
        
        /// <summary>
        /// Always reports true.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// 4 for the count, 2 per key, plus each record's size; one record with two properties
        /// gives 4 + 2 + 16 = 22, if Internal.Size reports the record's own Size.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += 4;
            size += 2 * this.crewConstTable_.Count; // key值是short型
            // game_crew_const_info size
            foreach (System.Collections.Generic.KeyValuePair<short, game_crew_const_info> p in this.crewConstTable_)
            {
                // 内部的非POD类型，需要调用对应类型的 Size
                size += SpringCat.NET.Wave.Internal.Size(p.Value);
            }
            return size;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // The cast throws for any other message type.
            CopyFrom((game_crew_const_table_info)from);
        }

        public void CopyFrom(game_crew_const_table_info from)
        {
            // Guards against clearing the source before reading it.
            if (from == this) return;
            // Drops this table's entries; the source's records are then added by reference.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((game_crew_const_table_info)from);
        }

        public void MergeFrom(game_crew_const_table_info from)
        {
            if (from == this) return;
            // A shared key ends up referring to from's record, replacing the earlier record whole.
            foreach (System.Collections.Generic.KeyValuePair<short, game_crew_const_info> i in from.GetCrewConstTable())
            {
                this.SetCrewConstTable(i.Key, i.Value);
            }
        }

        public bool Serialize(System.IO.Stream stream)
        {
            // The caller's stream stays open because the writer is not disposed.
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);

            // 序列化表大小
            uint crewConstTable_size = (uint)this.crewConstTable_.Count;
            // Count first so Deserialize can loop over the entries.
            if (!SpringCat.NET.Wave.Internal.Serialize(bw, crewConstTable_size))
            {
                return false;
            }

            // 序列化表数据
            foreach (System.Collections.Generic.KeyValuePair<short, game_crew_const_info> i in this.crewConstTable_)
            {
                // Key before nested record, the order Deserialize reads.
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Key)) // key值是short型
                {
                    return false;
                }
                // 内部的非POD类型，需要调用 Serialize 来完成序列化
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Value)) // value值是game_crew_const_info型
                {
                    // A nested failure aborts with earlier entries already written.
                    return false;
                }
            }

            return true;
        }

        public bool Deserialize(System.IO.Stream stream)
        {
            // Reads the count, then a key and a nested record per entry.
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

            // 反序列化表大小
            uint crewConstTable_size = 0;
            // A failed count read leaves the table unchanged.
            if (!SpringCat.NET.Wave.Internal.Deserialize(br, out crewConstTable_size))
            {
                return false;
            }

            // 反序列化表数据
            for (uint crewConstTable_index = 0; crewConstTable_index < crewConstTable_size; ++crewConstTable_index)
            {
                short crewConstTable_key;// key值是short型
                // Entries are added to existing content; a repeated key replaces the earlier
                // record.
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out crewConstTable_key))
                {
                    return false;
                }

                // A new empty record per entry, so keys never share an object and contents come
                // only from the stream.
                game_crew_const_info crewConstTable_value = new game_crew_const_info(); 
                // The unfinished record is dropped on failure, while entries decoded before it
                // stay in the table.
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, crewConstTable_value))
                {
                    return false;
                }

                // 写入表项
                this.crewConstTable_[crewConstTable_key] = crewConstTable_value;
            }

            return true;
        }

        // 返回整个常量表
        public System.Collections.Generic.Dictionary<short, game_crew_const_info> GetCrewConstTable()
        {
            // Live dictionary; game_scout_const_info hands out this table through
            // GetCrewConstTableInfo, so edits here reach that record too.
            return this.crewConstTable_;
        }

        // 按 key 获取表项，找不到返回失败。
        public bool GetCrewConstTable(short key, out game_crew_const_info value)
        {
            // Null with false when the key is absent.
            return this.crewConstTable_.TryGetValue(key, out value);
        }

        // 写入表项，key 不存在时新增
        public void SetCrewConstTable(short key, game_crew_const_info value)
        {
            // Stores the reference, not a copy.
            this.crewConstTable_[key] = value;
        }
    } // class game_crew_const_table_info

    /// <summary>
    /// The only type here with two fields: a short-to-int property table and an embedded
    /// game_crew_const_table_info. Every member that handles both fields handles the property table
    /// first.
    /// </summary>
    public class game_scout_const_info : SpringCat.NET.Wave.IObjectBase
    {
        // short -> int32 属性表
        private System.Collections.Generic.Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();
        // 内部复杂类型 game_crew_const_table_info
        private game_crew_const_table_info crewConstTableInfo_ = new game_crew_const_table_info();

        /// <summary>
        /// Both fields start empty, so a freshly built record never returns null from
        /// GetCrewConstTableInfo.
        /// </summary>
        public game_scout_const_info()
        {
        }

        /// <summary>
        /// Properties are copied as ints, but MergeFrom makes the nested const table the same
        /// instance as from's, so the two records share it afterwards.
        /// </summary>
        public game_scout_const_info(game_scout_const_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Descriptor shared by all instances of this class.
        /// </summary>
        private static SpringCat.NET.Wave.TypeInfo game_scout_const_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(152728863, 1, "tellalix.protocol.game_scout_const_info");

        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
        {
            return game_scout_const_infoTypeInfo_;
        }

        /// <summary>
        /// Returns the class-wide descriptor.
        /// </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
        {
            return tellalix.protocol.game_scout_const_info.StaticTypeInfo();
        }

        /// <summary>
        /// A new instance has its own fresh nested table.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new game_scout_const_info();
        }

        /// <summary>
        /// The clone has its own properties but shares the nested const table with this record.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new game_scout_const_info(this);
        }

        /// <summary>
        /// Clears both fields; since the nested table may be shared after a copy or merge, clearing
        /// it empties it for every record that refers to it.
        /// </summary>
        public void Clear()
        {
            this.propTable_.Clear();
            this.crewConstTableInfo_.Clear();
        }
        
        /// <summary>
        /// Always reports true.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Adds the flat property cost, then the nested table's size from Internal.Size. Two
        /// properties and an empty nested table give 4 + 4 + 8 + 4 = 20, if Internal.Size reports
        /// the nested table's own Size.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += 4;
            size += 2 * this.propTable_.Count; // key值是short型
            size += 4 * this.propTable_.Count; // value值是int32
            // game_crew_const_table_info size
            size += SpringCat.NET.Wave.Internal.Size(this.crewConstTableInfo_);
            return size;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // The cast throws for any other message type.
            CopyFrom((game_scout_const_info)from);
        }

        public void CopyFrom(game_scout_const_info from)
        {
            // Guards against clearing the source before reading it.
            if (from == this) return;
            // This also clears the nested table this record currently refers to, before it is
            // swapped for the source's.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // Same cast behaviour as the untyped CopyFrom.
            MergeFrom((game_scout_const_info)from);
        }

        public void MergeFrom(game_scout_const_info from)
        {
            // Self-merge returns early.
            if (from == this) return;
            // Property merge follows the usual rule: shared keys take from's value.
            foreach (System.Collections.Generic.KeyValuePair<short, int> i in from.GetPropTable())
            {
                this.SetPropTable(i.Key, i.Value);
            }
            // The nested table is not merged entry by entry: this record's reference is replaced
            // with from's, so entries only in the old nested table are no longer reachable from
            // here.
            this.SetCrewConstTableInfo(from.GetCrewConstTableInfo());
        }

        public bool Serialize(System.IO.Stream stream)
        {
            // Writes all property pairs, then the nested table; Deserialize reads in the same
            // order, so moving either block breaks decoding.
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);

            // 序列化表大小
            uint propTable_size = (uint)this.propTable_.Count;
            // The count covers the property pairs only, not the nested table that follows them.
            if (!SpringCat.NET.Wave.Internal.Serialize(bw, propTable_size))
            {
                return false;
            }

            // 序列化表数据
            foreach (System.Collections.Generic.KeyValuePair<short, int> i in this.propTable_)
            {
                // Key then int value for each property.
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Key)) // key值是short型
                {
                    return false;
                }
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Value)) // value值是int32型
                {
                    // Earlier bytes stay on the stream when a write fails.
                    return false;
                }
            }

            // 内部的非POD类型，需要调用 Serialize 来完成序列化
            if (!SpringCat.NET.Wave.Internal.Serialize(bw, this.crewConstTableInfo_)) // crewConstTableInfo
            {
                // A nested failure returns false after every property pair has been written.
                return false;
            }

            return true;
        }

        public bool Deserialize(System.IO.Stream stream)
        {
            // Reads the property pairs first, then the nested table.
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

            // 反序列化表大小
            uint propTable_size = 0;
            // A failed count read leaves both fields unchanged.
            if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_size))
            {
                return false;
            }

            // 反序列化表数据
            for (uint propTable_index = 0; propTable_index < propTable_size; ++propTable_index)
            {
                short propTable_key;// key值是short型
                // Pairs are added to the existing properties.
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_key))
                {
                    return false;
                }

                // A repeated key in the input keeps the later value.
                int propTable_value;  // value值是int32型
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_value))
                {
                    return false;
                }

                // 写入表项
                this.propTable_[propTable_key] = propTable_value;
            }

            // Passes the nested instance this record already refers to, so whatever is decoded
            // lands in that object, which may be shared after a copy or merge.
            if (!SpringCat.NET.Wave.Internal.Deserialize(br, this.crewConstTableInfo_))
            {
                return false;
            }
            return true;
        }

        // 返回整个属性表
        public System.Collections.Generic.Dictionary<short, int> GetPropTable()
        {
            // Live property dictionary.
            return this.propTable_;
        }

        // 按 key 获取表项，找不到返回失败。
        public bool GetPropTable(short key, out int value)
        {
            // False with 0 when the key is absent.
            return this.propTable_.TryGetValue(key, out value);
        }

        // 按 key 获取表项，找不到返回 0
        public int GetPropTable(short key)
        {
            // 0 for both a missing key and a stored 0.
            int value = 0;
            this.propTable_.TryGetValue(key, out value);
            return value;
        }

        // 写入表项，key 不存在时新增
        public void SetPropTable(short key, int value)
        {
            // Overwrites or adds one property.
            this.propTable_[key] = value;
        }
        //取得内部非POD对象 game_crew_const_table_info
        public game_crew_const_table_info GetCrewConstTableInfo()
        {
            // Returns the nested table itself, so changes through it affect this record and any
            // record sharing it.
            return this.crewConstTableInfo_;
        }
        // 设置内部非POD对象 game_crew_const_table_info
        public void SetCrewConstTableInfo(game_crew_const_table_info value)
        {
            // Replaces the reference without copying, so the caller and this record then share the
            // table.
            this.crewConstTableInfo_ = value;
        }
    } // class game_scout_const_info

    /// <summary>
    /// Top of the deepest nesting: short keys to game_scout_const_info records, each carrying its
    /// own crew const table.
    /// </summary>
    public class game_scout_const_table_info : SpringCat.NET.Wave.IObjectBase
    {
        // short -> game_scout_const_info 属性表
        private System.Collections.Generic.Dictionary<short, game_scout_const_info> scoutConstTable_ = new System.Collections.Generic.Dictionary<short, game_scout_const_info>();

        /// <summary>
        /// Starts with an empty table.
        /// </summary>
        public game_scout_const_table_info()
        {
        }

        /// <summary>
        /// The copy holds the same scout const records as from.
        /// </summary>
        public game_scout_const_table_info(game_scout_const_table_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Descriptor shared by all instances of this class.
        /// </summary>
        private static SpringCat.NET.Wave.TypeInfo game_scout_const_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(197972655, 1, "tellalix.protocol.game_scout_const_table_info");

        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
        {
            return game_scout_const_table_infoTypeInfo_;
        }

        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
        {
            return tellalix.protocol.game_scout_const_table_info.StaticTypeInfo();
        }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new game_scout_const_table_info();
        }

        /// <summary>
        /// Own dictionary, shared records.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new game_scout_const_table_info(this);
        }

        /// <summary>
        /// Removes entries only; the records and their nested tables keep their contents.
        /// </summary>
        public void Clear()
        {
            this.scoutConstTable_.Clear();
        }
        
        /// <summary>
        /// Always reports true.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Sizes add up through three levels: one entry whose record has one property and an empty
        /// nested table gives 4 + 2 + (4 + 6 + 4) = 20, if Internal.Size reports each record's own
        /// Size.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += 4;
            size += 2 * this.scoutConstTable_.Count; // key值是short型
            // game_scout_const_info size
            foreach (System.Collections.Generic.KeyValuePair<short, game_scout_const_info> p in this.scoutConstTable_)
            {
                // 内部的非POD类型，需要调用对应类型的 Size
                size += SpringCat.NET.Wave.Internal.Size(p.Value);
            }
            return size;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // The cast throws for any other message type.
            CopyFrom((game_scout_const_table_info)from);
        }

        public void CopyFrom(game_scout_const_table_info from)
        {
            // Guards against clearing the source before reading it.
            if (from == this) return;
            // Drops this table's entries before re-adding the source's records by reference.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((game_scout_const_table_info)from);
        }

        public void MergeFrom(game_scout_const_table_info from)
        {
            if (from == this) return;
            // A shared key ends up referring to from's record, replacing the earlier one whole.
            foreach (System.Collections.Generic.KeyValuePair<short, game_scout_const_info> i in from.GetScoutConstTable())
            {
                this.SetScoutConstTable(i.Key, i.Value);
            }
        }

        public bool Serialize(System.IO.Stream stream)
        {
            // The caller's stream stays open because the writer is not disposed.
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);

            // 序列化表大小
            uint scoutConstTable_size = (uint)this.scoutConstTable_.Count;
            // Count first so the reader can loop over the entries.
            if (!SpringCat.NET.Wave.Internal.Serialize(bw, scoutConstTable_size))
            {
                return false;
            }

            // 序列化表数据
            foreach (System.Collections.Generic.KeyValuePair<short, game_scout_const_info> i in this.scoutConstTable_)
            {
                // Key before nested record.
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Key)) // key值是short型
                {
                    return false;
                }
                // 内部的非POD类型，需要调用 Serialize 来完成序列化
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Value)) // value值是game_scout_const_info型
                {
                    // A nested failure aborts with earlier entries already written.
                    return false;
                }
            }

            return true;
        }

        public bool Deserialize(System.IO.Stream stream)
        {
            // Reads the count, then a key and a nested record per entry.
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

            // 反序列化表大小
            uint scoutConstTable_size = 0;
            // A failed count read leaves the table unchanged.
            if (!SpringCat.NET.Wave.Internal.Deserialize(br, out scoutConstTable_size))
            {
                return false;
            }

            // 反序列化表数据
            for (uint scoutConstTable_index = 0; scoutConstTable_index < scoutConstTable_size; ++scoutConstTable_index)
            {
                short scoutConstTable_key;// key值是short型
                // Entries are added to existing content; a repeated key replaces the earlier
                // record.
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out scoutConstTable_key))
                {
                    return false;
                }

                // A fresh record per entry, with its own empty nested table from its constructor.
                game_scout_const_info scoutConstTable_value = new game_scout_const_info(); 
                // The unfinished record is dropped on failure, while earlier entries stay.
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, scoutConstTable_value))
                {
                    return false;
                }

                // 写入表项
                this.scoutConstTable_[scoutConstTable_key] = scoutConstTable_value;
            }

            return true;
        }

        // 返回整个常量表
        public System.Collections.Generic.Dictionary<short, game_scout_const_info> GetScoutConstTable()
        {
            // Live dictionary, not a copy.
            return this.scoutConstTable_;
        }

        // 按 key 获取表项，找不到返回失败。
        public bool GetScoutConstTable(short key, out game_scout_const_info value)
        {
            // Null with false when the key is absent.
            return this.scoutConstTable_.TryGetValue(key, out value);
        }

        // 写入表项，key 不存在时新增
        public void SetScoutConstTable(short key, game_scout_const_info value)
        {
            // Stores the reference, not a copy.
            this.scoutConstTable_[key] = value;
        }
    } // class game_scout_const_table_info

    /// <summary>
    /// Another short-to-int property record with the same encoding as game_crew_level_info, held as
    /// values by game_scout_table_info.
    /// </summary>
    public class game_scout_info : SpringCat.NET.Wave.IObjectBase
    {
        // short -> int32 属性表
        private System.Collections.Generic.Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();

        /// <summary>
        /// Starts with an empty property table.
        /// </summary>
        public game_scout_info()
        {
        }

        /// <summary>
        /// Copies every int, so the new object is independent of from.
        /// </summary>
        public game_scout_info(game_scout_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Descriptor shared by all instances of this class.
        /// </summary>
        private static SpringCat.NET.Wave.TypeInfo game_scout_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(60813647, 1, "tellalix.protocol.game_scout_info");

        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
        {
            return game_scout_infoTypeInfo_;
        }

        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
        {
            return tellalix.protocol.game_scout_info.StaticTypeInfo();
        }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new game_scout_info();
        }

        /// <summary>
        /// Independent copy, since only ints are held.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new game_scout_info(this);
        }

        /// <summary>
        /// Empties the dictionary in place.
        /// </summary>
        public void Clear()
        {
            this.propTable_.Clear();
        }
        
        /// <summary>
        /// Always reports true.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// 4 for the count plus 6 per entry; five entries give 34.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += 4;
            size += 2 * this.propTable_.Count; // key值是short型
            size += 4 * this.propTable_.Count; // value值是int32
            return size;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // The cast throws for any other message type.
            CopyFrom((game_scout_info)from);
        }

        public void CopyFrom(game_scout_info from)
        {
            // Guards against erasing the source before it is read.
            if (from == this) return;
            // Clearing first drops keys only this object had.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((game_scout_info)from);
        }

        public void MergeFrom(game_scout_info from)
        {
            // Self-merge returns early.
            if (from == this) return;
            // Shared keys take from's value and new keys are added.
            foreach (System.Collections.Generic.KeyValuePair<short, int> i in from.GetPropTable())
            {
                this.SetPropTable(i.Key, i.Value);
            }
        }

        public bool Serialize(System.IO.Stream stream)
        {
            // The stream stays open because the writer is not disposed.
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);

            // 序列化表大小
            uint propTable_size = (uint)this.propTable_.Count;
            // Count first, so the reader knows how many pairs follow.
            if (!SpringCat.NET.Wave.Internal.Serialize(bw, propTable_size))
            {
                return false;
            }

            // 序列化表数据
            foreach (System.Collections.Generic.KeyValuePair<short, int> i in this.propTable_)
            {
                // Each key is followed directly by its int value.
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Key)) // key值是short型
                {
                    // Earlier bytes stay on the stream when a write fails.
                    return false;
                }
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Value)) // value值是int32型
                {
                    return false;
                }
            }

            return true;
        }

        public bool Deserialize(System.IO.Stream stream)
        {
            // Reads the count, then that many key and value pairs.
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

            // 反序列化表大小
            uint propTable_size = 0;
            // A failed count read leaves the table unchanged.
            if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_size))
            {
                return false;
            }

            // 反序列化表数据
            for (uint propTable_index = 0; propTable_index < propTable_size; ++propTable_index)
            {
                // Decoded pairs are added to existing entries.
                short propTable_key;// key值是short型
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_key))
                {
                    return false;
                }

                // A repeated key keeps the later value.
                int propTable_value;  // value值是int32型
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out propTable_value))
                {
                    return false;
                }

                // 写入表项
                this.propTable_[propTable_key] = propTable_value;
            }

            return true;
        }

        // 返回整个属性表
        public System.Collections.Generic.Dictionary<short, int> GetPropTable()
        {
            // Live dictionary, not a copy.
            return this.propTable_;
        }

        // 按 key 获取表项，找不到返回失败。
        public bool GetPropTable(short key, out int value)
        {
            // False with 0 when the key is absent.
            return this.propTable_.TryGetValue(key, out value);
        }

        // 按 key 获取表项，找不到返回 0
        public int GetPropTable(short key)
        {
            // 0 for both a missing key and a stored 0.
            int value = 0;
            this.propTable_.TryGetValue(key, out value);
            return value;
        }

        // 写入表项，key 不存在时新增
        public void SetPropTable(short key, int value)
        {
            // Overwrites or adds one property.
            this.propTable_[key] = value;
        }
    } // class game_scout_info

    /// <summary>
    /// Maps short keys to game_scout_info records; like the other table types, copies share the
    /// record objects.
    /// </summary>
    public class game_scout_table_info : SpringCat.NET.Wave.IObjectBase
    {
        // short -> game_scout_info 属性表
        private System.Collections.Generic.Dictionary<short, game_scout_info> scoutTable_ = new System.Collections.Generic.Dictionary<short, game_scout_info>();

        /// <summary>
        /// Starts with an empty table.
        /// </summary>
        public game_scout_table_info()
        {
        }

        /// <summary>
        /// The copy holds the same game_scout_info instances as from.
        /// </summary>
        public game_scout_table_info(game_scout_table_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// Descriptor shared by all instances of this class.
        /// </summary>
        private static SpringCat.NET.Wave.TypeInfo game_scout_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(21583583, 1, "tellalix.protocol.game_scout_table_info");

        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
        {
            return game_scout_table_infoTypeInfo_;
        }

        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
        {
            return tellalix.protocol.game_scout_table_info.StaticTypeInfo();
        }

        public SpringCat.NET.Wave.IObjectBase NewInstance()
        {
            return new game_scout_table_info();
        }

        /// <summary>
        /// Own dictionary, shared records.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone()
        {
            return new game_scout_table_info(this);
        }

        /// <summary>
        /// Removes entries without clearing the records.
        /// </summary>
        public void Clear()
        {
            this.scoutTable_.Clear();
        }
        
        /// <summary>
        /// Always reports true.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// 4 + 2 per key + each record's size; two empty records give 4 + 4 + 4 + 4 = 16, if
        /// Internal.Size reports each record's own Size.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += 4;
            size += 2 * this.scoutTable_.Count; // key值是short型
            // game_scout_info size
            foreach (System.Collections.Generic.KeyValuePair<short, game_scout_info> p in this.scoutTable_)
            {
                // 内部的非POD类型，需要调用对应类型的 Size
                size += SpringCat.NET.Wave.Internal.Size(p.Value);
            }
            return size;
        }

        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            // The cast throws for any other message type.
            CopyFrom((game_scout_table_info)from);
        }

        public void CopyFrom(game_scout_table_info from)
        {
            // Guards against clearing the source before reading it.
            if (from == this) return;
            // Drops this table's entries before re-adding the source's records.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
        {
            MergeFrom((game_scout_table_info)from);
        }

        public void MergeFrom(game_scout_table_info from)
        {
            if (from == this) return;
            // A shared key ends up referring to from's record.
            foreach (System.Collections.Generic.KeyValuePair<short, game_scout_info> i in from.GetScoutTable())
            {
                this.SetScoutTable(i.Key, i.Value);
            }
        }

        public bool Serialize(System.IO.Stream stream)
        {
            // The caller's stream stays open because the writer is not disposed.
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);

            // 序列化表大小
            uint scoutTable_size = (uint)this.scoutTable_.Count;
            // Count first so the reader can loop.
            if (!SpringCat.NET.Wave.Internal.Serialize(bw, scoutTable_size))
            {
                return false;
            }

            // 序列化表数据
            foreach (System.Collections.Generic.KeyValuePair<short, game_scout_info> i in this.scoutTable_)
            {
                // Key before nested record.
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Key)) // key值是short型
                {
                    return false;
                }
                // 内部的非POD类型，需要调用 Serialize 来完成序列化
                if (!SpringCat.NET.Wave.Internal.Serialize(bw, i.Value)) // value值是game_scout_info型
                {
                    // A nested failure aborts with earlier entries already written.
                    return false;
                }
            }

            return true;
        }

        public bool Deserialize(System.IO.Stream stream)
        {
            // Reads the count, then a key and a record per entry.
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

            // 反序列化表大小
            uint scoutTable_size = 0;
            // A failed count read leaves the table unchanged.
            if (!SpringCat.NET.Wave.Internal.Deserialize(br, out scoutTable_size))
            {
                return false;
            }

            // 反序列化表数据
            for (uint scoutTable_index = 0; scoutTable_index < scoutTable_size; ++scoutTable_index)
            {
                short scoutTable_key;// key值是short型
                // Entries are added to existing content; a repeated key replaces the earlier
                // record.
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, out scoutTable_key))
                {
                    return false;
                }

                // A fresh empty record per entry, so keys never share an object.
                game_scout_info scoutTable_value = new game_scout_info(); 
                // The unfinished record is dropped on failure, while earlier entries stay.
                if (!SpringCat.NET.Wave.Internal.Deserialize(br, scoutTable_value))
                {
                    return false;
                }

                // 写入表项
                this.scoutTable_[scoutTable_key] = scoutTable_value;
            }

            return true;
        }

        // 返回整个表
        public System.Collections.Generic.Dictionary<short, game_scout_info> GetScoutTable()
        {
            // Live dictionary, not a copy.
            return this.scoutTable_;
        }

        // 按 key 获取表项，找不到返回失败。
        public bool GetScoutTable(short key, out game_scout_info value)
        {
            // Null with false when the key is absent.
            return this.scoutTable_.TryGetValue(key, out value);
        }

        // 写入表项，key 不存在时新增
        public void SetScoutTable(short key, game_scout_info value)
        {
            // Stores the reference, not a copy.
            this.scoutTable_[key] = value;
        }
    } // class game_scout_table_info

} // namespace tellalix.protocol
