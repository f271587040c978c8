/*
 * Defines serializable data records for shop items, limited and package items, and cup conditions,
 * each implementing IObjectBase. Each class keeps its data in short-keyed dictionaries. Leaf
 * classes hold int values, and game_limited_item_info also holds strings and one nested
 * game_item_info. Table classes hold nested objects, so a platform table nests package tables,
 * which nest limited items. Serialize writes each dictionary as a uint count followed by key/value
 * pairs through the Internal helpers, Deserialize reads the same layout back in the same order,
 * and Size adds up the same pieces. CopyFrom clears and then merges, MergeFrom overwrites matching
 * keys and keeps the rest, and Clone goes through the copy constructor, which merges.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    /// <summary>
    /// Leaf record of int properties keyed by short ids; it has no fixed fields, so every value
    /// lives in propTable_.
    /// </summary>
    public class game_shop_item_info : IObjectBase
    {
        public const short AVAILABLE_COUNT = 25039;
        /// <summary>
        /// Only state of the object. Setting an existing key replaces its value, and GetPropTable()
        /// hands out this same live instance.
        /// </summary>
        private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

        public game_shop_item_info() { }

        /// <summary>
        /// Fills a fresh empty table through MergeFrom, which copies the int values, so the new
        /// object shares no storage with from. A null from throws when MergeFrom reads its table.
        /// </summary>
        public game_shop_item_info(game_shop_item_info from)
        {
            MergeFrom(from);
        }

        /// <summary>
        /// One descriptor for all instances; StaticTypeInfo and RuntimeTypeInfo both return it, so
        /// every instance reports the same TypeInfo object.
        /// </summary>
        private static TypeInfo game_shop_item_infoTypeInfo_ = new TypeInfo(0x00bebe0f, 1, "tellalix.protocol.game_shop_item_info");

        public static TypeInfo StaticTypeInfo()
        {
            return game_shop_item_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        /// <summary>
        /// Returns an empty instance of the same class, unlike Clone, which also copies the data.
        /// </summary>
        public IObjectBase NewInstance()
        {
            return new game_shop_item_info();
        }

        /// <summary>
        /// Goes through the copy constructor, so the clone gets its own dictionary holding the same
        /// pairs.
        /// </summary>
        public IObjectBase Clone()
        {
            return new game_shop_item_info(this);
        }

        public void Clear()
        {
            propTable_.Clear();
        }

        /// <summary>
        /// No field is required, so an object with an empty table still counts as initialized.
        /// </summary>
        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Counts the pieces Serialize writes: 4 for the entry count, then 2 per short key and 4
        /// per int value. For example, 3 entries give 4 + 6 + 12 = 22, and an empty table gives 4.
        /// </summary>
        public int Size()
        {
            int ret = 0;

            ret += 4;
            ret += 2 * propTable_.Count;
            ret += 4 * propTable_.Count;

            return ret;
        }

        /// <summary>
        /// Casts to the concrete type; another IObjectBase type throws InvalidCastException before
        /// anything is cleared.
        /// </summary>
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_shop_item_info)from);
        }

        public void CopyFrom(game_shop_item_info from)
        {
            // Without this check a self-copy would Clear() the source itself and then merge
            // nothing, leaving the object empty.
            if (from == this)
            {
                return;
            }
            // Clearing first makes keys missing from from disappear here. If from is null, the
            // table is already empty by the time MergeFrom throws.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_shop_item_info)from);
        }

        /// <summary>
        /// Acts as an overlay: each key in from overwrites the same key here, and keys found only
        /// here stay. For example, {1:5, 2:7} merged with {2:9, 3:1} gives {1:5, 2:9, 3:1}.
        /// </summary>
        public void MergeFrom(game_shop_item_info from)
        {
            // Merging into itself would change nothing. Returning early also avoids writing into
            // the dictionary being enumerated.
            if (from == this)
            {
                return;
            }

            foreach (KeyValuePair<short, int> de in from.GetPropTable())
            {
                SetPropTable(de.Key, de.Value);
            }
        }

        /// <summary>
        /// Writes a uint entry count, then each key and value in dictionary enumeration order. The
        /// first failed write returns false, and whatever was already written stays on the stream.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            // The writer is never disposed, so the caller's stream stays open after the call.
            BinaryWriter writer = new BinaryWriter(stream);

            // The count goes first so Deserialize knows how many pairs to read.
            uint propTableSize = (uint)propTable_.Count;
            if (!Internal.Serialize(writer, propTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<short, int> de in propTable_)
            {
                if (!Internal.Serialize(writer, de.Key))
                {
                    return false;
                }

                if (!Internal.Serialize(writer, de.Value))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Reads the layout Serialize writes. The table is not cleared first, so read pairs land
        /// over existing entries and a repeated key keeps its last value. On failure, the pairs
        /// read so far stay in the table.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            uint propTableSize = 0;
            if (!Internal.Deserialize(reader, out propTableSize))
            {
                return false;
            }

            // A count of zero reads nothing more and leaves the table unchanged.
            for (uint i = 0; i < propTableSize; i++)
            {
                short key_ = 0;
                if (!Internal.Deserialize(reader, out key_))
                {
                    return false;
                }
                int value_ = 0;
                if (!Internal.Deserialize(reader, out value_))
                {
                    return false;
                }
                // Uses indexer assignment, so a duplicate key in the stream replaces the earlier
                // value instead of throwing.
                SetPropTable(key_, value_);
            }

            return true;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy: changes made through it change this object, and
        /// MergeFrom enumerates the source through it.
        /// </summary>
        public Dictionary<short, int> GetPropTable()
        {
            return propTable_;
        }

        /// <summary>
        /// Tells a missing key apart from a stored zero; on a miss, value is 0 and the result is
        /// false.
        /// </summary>
        public bool GetPropTable(short key, out int value)
        {
            return (propTable_.TryGetValue(key, out value));
        }

        /// <summary>
        /// Returns 0 for a missing key, which looks the same as a stored 0; use the out overload
        /// when the difference matters.
        /// </summary>
        public int GetPropTable(short key)
        {
            int value = 0;
            propTable_.TryGetValue(key, out value);
            return value;
        }

        public void SetPropTable(short key, int value)
        {
            propTable_[key] = value;
        }

    }

    /// <summary>
    /// Table of game_shop_item_info objects keyed by short; each value is a whole nested object.
    /// </summary>
    public class game_shop_item_table_info : IObjectBase
    {
        /// <summary>
        /// Holds references: SetItemTable and MergeFrom store the given objects themselves, not
        /// copies.
        /// </summary>
        private Dictionary<short, game_shop_item_info> itemTable_ = new Dictionary<short, game_shop_item_info>();

        public game_shop_item_table_info() { }

        /// <summary>
        /// Because MergeFrom stores references, the new table is a separate dictionary holding the
        /// same game_shop_item_info objects as from. Editing an item through either table shows in
        /// both.
        /// </summary>
        public game_shop_item_table_info(game_shop_item_table_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_shop_item_table_infoTypeInfo_ = new TypeInfo(0x0228199f, 1, "tellalix.protocol.game_shop_item_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            return game_shop_item_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_shop_item_table_info();
        }

        /// <summary>
        /// The dictionary is new but the item objects are shared with this one, as in the copy
        /// constructor.
        /// </summary>
        public IObjectBase Clone()
        {
            return new game_shop_item_table_info(this);
        }

        /// <summary>
        /// Removes only the entries; the item objects themselves are left untouched.
        /// </summary>
        public void Clear()
        {
            itemTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Adds 4 for the count, 2 per key, and whatever Internal.Size reports for each item. For
        /// example, if Internal.Size reports 22 and 10 for two items, the result is 4 + 4 + 22 + 10
        /// = 40.
        /// </summary>
        public int Size()
        {
            int ret = 0;
            ret += 4;
            ret += 2 * itemTable_.Count;

            foreach (KeyValuePair<short, game_shop_item_info> de in itemTable_)
            {
                ret += Internal.Size(de.Value);
            }

            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_shop_item_table_info)from);
        }

        public void CopyFrom(game_shop_item_table_info from)
        {
            if (from == this)
            {
                return;
            }
            // Clearing before the merge makes this a replace rather than an overlay; the self
            // check above keeps it from wiping the source.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_shop_item_table_info)from);
        }

        /// <summary>
        /// Overlays by key and stores from's item objects by reference.
        /// </summary>
        public void MergeFrom(game_shop_item_table_info from)
        {
            if (from == this)
            {
                return;
            }

            foreach (KeyValuePair<short, game_shop_item_info> de in from.GetItemTable())
            {
                SetItemTable(de.Key, de.Value);
            }
        }

        /// <summary>
        /// Uses the same count-then-pairs layout as the leaf classes, except each value is a nested
        /// object written by Internal.Serialize.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            uint itemTableSize = (uint)itemTable_.Count;
            if (!Internal.Serialize(writer, itemTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<short, game_shop_item_info> de in itemTable_)
            {
                if (!Internal.Serialize(writer, de.Key))
                {
                    return false;
                }

                // The cast makes the call use the Internal.Serialize overload that takes
                // IObjectBase.
                if (!Internal.Serialize(writer, (IObjectBase)de.Value))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Reads a count, then a key and a nested object for each entry. It returns false at the
        /// first failed read, and entries stored before that stay in the table.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            uint itemTableSize = 0;
            if (!Internal.Deserialize(reader, out itemTableSize))
            {
                return false;
            }

            for (uint i = 0; i < itemTableSize; i++)
            {
                short key_ = 0;
                if (!Internal.Deserialize(reader, out key_))
                {
                    return false;
                }
                // Creates a fresh object for each entry, so entries never share an instance, and
                // the item is stored only after it reads fully.
                game_shop_item_info value_ = new game_shop_item_info();
                if (!Internal.Deserialize(reader, (IObjectBase)value_))
                {
                    return false;
                }
                SetItemTable(key_, value_);
            }

            return true;
        }

        /// <summary>
        /// Returns the live dictionary; changes to it or to the items in it change this table.
        /// </summary>
        public Dictionary<short, game_shop_item_info> GetItemTable()
        {
            return itemTable_;
        }

        /// <summary>
        /// On a miss, value is null, since game_shop_item_info is a class.
        /// </summary>
        public bool GetItemTable(short key, out game_shop_item_info value)
        {
            return (itemTable_.TryGetValue(key, out value));
        }

        /// <summary>
        /// Stores the reference as given, replacing any existing entry for key.
        /// </summary>
        public void SetItemTable(short key, game_shop_item_info value)
        {
            itemTable_[key] = value;
        }

    }

    /// <summary>
    /// Record combining int properties, string texts and one nested game_item_info; all three are
    /// serialized in that fixed order.
    /// </summary>
    public class game_limited_item_info : IObjectBase
    {
        /// <summary>
        /// Each constant takes its value from a member of prop, so these names always match those
        /// keys.
        /// </summary>
        public static class ETellalixProp
        {
            public const short ERP_BONUS_CASH = prop.bonus_count;
            public const short ERP_PAYCASH = prop.currency_price;
            public const short ERP_PAYNO = prop.product_no;
        }
        // Text keys: the store product id, the price text and the name.
        public static class ETellalixText
        {
            public const short ERT_ID = prop.store_code;
            public const short ERT_KR_PRICE = 25040;
            public const short ERT_NAME = prop.buy_name;
        }
        /// <summary>
        /// Int properties keyed by short; Serialize writes this section first.
        /// </summary>
        private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
        /// <summary>
        /// Strings keyed by short; Serialize writes this section second, through the Unicode string
        /// helpers.
        /// </summary>
        private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
        /// <summary>
        /// Starts as an empty object, so a new instance can be sized and serialized without a call
        /// to SetItemInfo.
        /// </summary>
        private game_item_info itemInfo_ = new game_item_info();

        public game_limited_item_info() { }

        /// <summary>
        /// MergeFrom copies the prop and text values but takes over from's game_item_info
        /// reference, so both objects then share one item info.
        /// </summary>
        public game_limited_item_info(game_limited_item_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_limited_item_infoTypeInfo_ = new TypeInfo(0x01419a9f, 1, "tellalix.protocol.game_limited_item_info");

        public static TypeInfo StaticTypeInfo()
        {
            return game_limited_item_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_limited_item_info();
        }

        public IObjectBase Clone()
        {
            return new game_limited_item_info(this);
        }

        /// <summary>
        /// Clears the item info object in place, so any other holder of the same game_item_info
        /// reference also sees it emptied.
        /// </summary>
        public void Clear()
        {
            propTable_.Clear();
            textTable_.Clear();
            itemInfo_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Adds two counts of 4 each, 6 per int property, and 2 per text key plus each string's
        /// size from Internal.SizeUnicodeString, then the nested item's size. For example, 2 props
        /// and 1 text give 4 + 12 + 4 + 2 = 22, plus the string and item sizes.
        /// </summary>
        public int Size()
        {
            int ret = 0;

            ret += 4;
            ret += 2 * propTable_.Count;
            ret += 4 * propTable_.Count;
            ret += 4;
            ret += 2 * textTable_.Count;
            foreach (KeyValuePair<short, string> de in textTable_)
            {
                ret += Internal.SizeUnicodeString(de.Value);
            }
            ret += Internal.Size(itemInfo_);

            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_limited_item_info)from);
        }

        public void CopyFrom(game_limited_item_info from)
        {
            if (from == this)
            {
                return;
            }
            // Clear empties the current item info object; MergeFrom then replaces that reference
            // with from's.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_limited_item_info)from);
        }

        /// <summary>
        /// Props and texts overlay by key. The item info is not merged: from's object replaces the
        /// current reference outright.
        /// </summary>
        public void MergeFrom(game_limited_item_info from)
        {
            if (from == this)
            {
                return;
            }

            foreach (KeyValuePair<short, int> de in from.GetPropTable())
            {
                SetPropTable(de.Key, de.Value);
            }

            foreach (KeyValuePair<short, string> de in from.GetTextTable())
            {
                SetTextTable(de.Key, de.Value);
            }

            SetItemInfo(from.GetItemInfo());
        }

        /// <summary>
        /// Writes three sections in order: the prop count and pairs, the text count and pairs, and
        /// then the nested item info. Deserialize reads them back in the same order.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            uint propTableSize = (uint)propTable_.Count;
            if (!Internal.Serialize(writer, propTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<short, int> de in propTable_)
            {
                if (!Internal.Serialize(writer, de.Key))
                {
                    return false;
                }

                if (!Internal.Serialize(writer, de.Value))
                {
                    return false;
                }
            }

            uint textTableSize = (uint)textTable_.Count;
            if (!Internal.Serialize(writer, textTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<short, string> de in textTable_)
            {
                if (!Internal.Serialize(writer, de.Key))
                {
                    return false;
                }

                // Strings go through the Unicode helper, which matches SizeUnicodeString in Size.
                if (!Internal.SerializeUnicodeString(writer, de.Value))
                {
                    return false;
                }
            }

            // No count or key here: exactly one nested item follows the text section.
            if (!Internal.Serialize(writer, itemInfo_))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Reads the three sections in Serialize's order. Neither table is cleared first, so read
        /// pairs land over existing ones. The existing itemInfo_ object is passed in to be read
        /// into, so the field keeps its current reference.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            uint propTableSize = 0;
            if (!Internal.Deserialize(reader, out propTableSize))
            {
                return false;
            }

            for (uint i = 0; i < propTableSize; i++)
            {
                short key_ = 0;
                if (!Internal.Deserialize(reader, out key_))
                {
                    return false;
                }
                int value_ = 0;
                if (!Internal.Deserialize(reader, out value_))
                {
                    return false;
                }
                SetPropTable(key_, value_);
            }

            uint textTableSize = 0;
            if (!Internal.Deserialize(reader, out textTableSize))
            {
                return false;
            }

            // As with props, a repeated text key keeps its last string, and a zero count leaves
            // the text table unchanged.
            for (uint i = 0; i < textTableSize; i++)
            {
                short key_ = 0;
                if (!Internal.Deserialize(reader, out key_))
                {
                    return false;
                }
                string value_ = string.Empty;
                if (!Internal.DeserializeUnicodeString(reader, out value_))
                {
                    return false;
                }
                SetTextTable(key_, value_);
            }

            // Fails the whole call if the nested item cannot be read; props and texts already read
            // stay set.
            if (!Internal.Deserialize(reader, itemInfo_))
            {
                return false;
            }

            return true;
        }

        public Dictionary<short, int> GetPropTable()
        {
            return propTable_;
        }

        public bool GetPropTable(short key, out int value)
        {
            return (propTable_.TryGetValue(key, out value));
        }

        /// <summary>
        /// Returns 0 for a missing key, which looks the same as a stored 0.
        /// </summary>
        public int GetPropTable(short key)
        {
            int value = 0;
            propTable_.TryGetValue(key, out value);
            return value;
        }

        public void SetPropTable(short key, int value)
        {
            propTable_[key] = value;
        }

        public Dictionary<short, string> GetTextTable()
        {
            return textTable_;
        }

        /// <summary>
        /// On a miss, value is null, unlike the single-argument overload, which returns an empty
        /// string.
        /// </summary>
        public bool GetTextTable(short key, out string value)
        {
            return (textTable_.TryGetValue(key, out value));
        }

        /// <summary>
        /// TryGetValue sets value to null on a miss, so the reset makes a missing key return an
        /// empty string; a stored empty string looks the same.
        /// </summary>
        public string GetTextTable(short key)
        {
            string value = string.Empty;
            if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
            return value;
        }

        public void SetTextTable(short key, string value)
        {
            textTable_[key] = value;
        }

        /// <summary>
        /// Returns the held object itself; changes to it change this record.
        /// </summary>
        public game_item_info GetItemInfo()
        {
            return itemInfo_;
        }

        /// <summary>
        /// Stores the reference without copying; later changes made through the caller's object
        /// show here.
        /// </summary>
        public void SetItemInfo(game_item_info value)
        {
            itemInfo_ = value;
        }

    }

    /// <summary>
    /// Table of game_limited_item_info objects keyed by short, with the same layout and
    /// reference-sharing rules as game_shop_item_table_info.
    /// </summary>
    public class game_shop_package_item_table_info : IObjectBase
    {
        private Dictionary<short, game_limited_item_info> packageTable_ = new Dictionary<short, game_limited_item_info>();

        public game_shop_package_item_table_info() { }

        /// <summary>
        /// Shares the limited item objects with from. Those items share their game_item_info too,
        /// so a clone reaches the very same item info objects.
        /// </summary>
        public game_shop_package_item_table_info(game_shop_package_item_table_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_shop_package_item_table_infoTypeInfo_ = new TypeInfo(0x0a442d0f, 1, "tellalix.protocol.game_shop_package_item_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            return game_shop_package_item_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_shop_package_item_table_info();
        }

        public IObjectBase Clone()
        {
            return new game_shop_package_item_table_info(this);
        }

        public void Clear()
        {
            packageTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Adds 4 for the count, 2 per key, and what Internal.Size reports for each limited item.
        /// For example, one item reported as 40 gives 4 + 2 + 40 = 46.
        /// </summary>
        public int Size()
        {
            int ret = 0;
            ret += 4;
            ret += 2 * packageTable_.Count;

            foreach (KeyValuePair<short, game_limited_item_info> de in packageTable_)
            {
                ret += Internal.Size(de.Value);
            }

            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_shop_package_item_table_info)from);
        }

        public void CopyFrom(game_shop_package_item_table_info from)
        {
            if (from == this)
            {
                return;
            }
            // The self check above keeps this Clear from emptying the source during a self-copy.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_shop_package_item_table_info)from);
        }

        /// <summary>
        /// Overlays by key and stores from's limited item objects by reference.
        /// </summary>
        public void MergeFrom(game_shop_package_item_table_info from)
        {
            if (from == this)
            {
                return;
            }

            foreach (KeyValuePair<short, game_limited_item_info> de in from.GetPackageTable())
            {
                SetPackageTable(de.Key, de.Value);
            }
        }

        /// <summary>
        /// Writes the entry count, then each key followed by its nested limited item.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            uint packageTableSize = (uint)packageTable_.Count;
            if (!Internal.Serialize(writer, packageTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<short, game_limited_item_info> de in packageTable_)
            {
                if (!Internal.Serialize(writer, de.Key))
                {
                    return false;
                }

                if (!Internal.Serialize(writer, (IObjectBase)de.Value))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Reads a count, then a key and a nested limited item for each entry, returning false at
        /// the first failed read. Entries stored before the failure stay in the table.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            uint packageTableSize = 0;
            if (!Internal.Deserialize(reader, out packageTableSize))
            {
                return false;
            }

            for (uint i = 0; i < packageTableSize; i++)
            {
                short key_ = 0;
                if (!Internal.Deserialize(reader, out key_))
                {
                    return false;
                }
                // Each new object gets its own empty game_item_info from its field initializer, so
                // entries read here never share item info.
                game_limited_item_info value_ = new game_limited_item_info();
                if (!Internal.Deserialize(reader, (IObjectBase)value_))
                {
                    return false;
                }
                SetPackageTable(key_, value_);
            }

            return true;
        }

        public Dictionary<short, game_limited_item_info> GetPackageTable()
        {
            return packageTable_;
        }

        /// <summary>
        /// On a miss, value is null.
        /// </summary>
        public bool GetPackageTable(short key, out game_limited_item_info value)
        {
            return (packageTable_.TryGetValue(key, out value));
        }

        /// <summary>
        /// Stores the reference as given, replacing any existing entry for key.
        /// </summary>
        public void SetPackageTable(short key, game_limited_item_info value)
        {
            packageTable_[key] = value;
        }

    }

    /// <summary>
    /// Outermost level: short keys map to whole package tables, so data nests platform table, then
    /// package table, then limited item, then item info.
    /// </summary>
    public class game_shop_package_item_platform_table_info : IObjectBase
    {
        private Dictionary<short, game_shop_package_item_table_info> packageItemPlatformTable_ = new Dictionary<short, game_shop_package_item_table_info>();

        public game_shop_package_item_platform_table_info() { }

        /// <summary>
        /// Copies only this outer dictionary; the package tables and everything below them are
        /// shared with from.
        /// </summary>
        public game_shop_package_item_platform_table_info(game_shop_package_item_platform_table_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_shop_package_item_platform_table_infoTypeInfo_ = new TypeInfo(0x0e6886cf, 1, "tellalix.protocol.game_shop_package_item_platform_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            return game_shop_package_item_platform_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_shop_package_item_platform_table_info();
        }

        public IObjectBase Clone()
        {
            return new game_shop_package_item_platform_table_info(this);
        }

        public void Clear()
        {
            packageItemPlatformTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Adds 4 for the count, 2 per key, and what Internal.Size reports for each package table.
        /// For example, tables reported as 46 and 4 give 4 + 4 + 50 = 58.
        /// </summary>
        public int Size()
        {
            int ret = 0;
            ret += 4;
            ret += 2 * packageItemPlatformTable_.Count;

            foreach (KeyValuePair<short, game_shop_package_item_table_info> de in packageItemPlatformTable_)
            {
                ret += Internal.Size(de.Value);
            }

            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_shop_package_item_platform_table_info)from);
        }

        public void CopyFrom(game_shop_package_item_platform_table_info from)
        {
            if (from == this)
            {
                return;
            }
            // Replaces rather than overlays, as in the other tables; the self check above protects
            // the source.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_shop_package_item_platform_table_info)from);
        }

        /// <summary>
        /// Overlays by key and stores from's package tables by reference.
        /// </summary>
        public void MergeFrom(game_shop_package_item_platform_table_info from)
        {
            if (from == this)
            {
                return;
            }

            foreach (KeyValuePair<short, game_shop_package_item_table_info> de in from.GetPackageItemPlatformTable())
            {
                SetPackageItemPlatformTable(de.Key, de.Value);
            }
        }

        /// <summary>
        /// Writes the entry count, then each key followed by its nested package table.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            uint packageItemPlatformTableSize = (uint)packageItemPlatformTable_.Count;
            if (!Internal.Serialize(writer, packageItemPlatformTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<short, game_shop_package_item_table_info> de in packageItemPlatformTable_)
            {
                if (!Internal.Serialize(writer, de.Key))
                {
                    return false;
                }

                if (!Internal.Serialize(writer, (IObjectBase)de.Value))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Builds a fresh package table for each entry and stores it only after it reads fully. A
        /// failed nested read anywhere below returns false for the whole call.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            uint packageItemPlatformTableSize = 0;
            if (!Internal.Deserialize(reader, out packageItemPlatformTableSize))
            {
                return false;
            }

            for (uint i = 0; i < packageItemPlatformTableSize; i++)
            {
                short key_ = 0;
                if (!Internal.Deserialize(reader, out key_))
                {
                    return false;
                }
                game_shop_package_item_table_info value_ = new game_shop_package_item_table_info();
                if (!Internal.Deserialize(reader, (IObjectBase)value_))
                {
                    return false;
                }
                SetPackageItemPlatformTable(key_, value_);
            }

            return true;
        }

        public Dictionary<short, game_shop_package_item_table_info> GetPackageItemPlatformTable()
        {
            return packageItemPlatformTable_;
        }

        /// <summary>
        /// On a miss, value is null.
        /// </summary>
        public bool GetPackageItemPlatformTable(short key, out game_shop_package_item_table_info value)
        {
            return (packageItemPlatformTable_.TryGetValue(key, out value));
        }

        /// <summary>
        /// Stores the reference as given; the table is not copied.
        /// </summary>
        public void SetPackageItemPlatformTable(short key, game_shop_package_item_table_info value)
        {
            packageItemPlatformTable_[key] = value;
        }

    }

    /// <summary>
    /// Leaf record of int properties keyed by short, with the same layout and merge rules as
    /// game_shop_item_info.
    /// </summary>
    public class game_cup_condition_info : IObjectBase
    {
        private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

        public game_cup_condition_info() { }

        public game_cup_condition_info(game_cup_condition_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_cup_condition_infoTypeInfo_ = new TypeInfo(0x096944bf, 1, "tellalix.protocol.game_cup_condition_info");

        public static TypeInfo StaticTypeInfo()
        {
            return game_cup_condition_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_cup_condition_info();
        }

        public IObjectBase Clone()
        {
            return new game_cup_condition_info(this);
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
        /// Adds 4 for the count and 6 per entry. For example, 1 entry gives 4 + 2 + 4 = 10.
        /// </summary>
        public int Size()
        {
            int ret = 0;

            ret += 4;
            ret += 2 * propTable_.Count;
            ret += 4 * propTable_.Count;

            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_cup_condition_info)from);
        }

        public void CopyFrom(game_cup_condition_info from)
        {
            if (from == this)
            {
                return;
            }
            // Without the self check above, this Clear would empty the source before the merge.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_cup_condition_info)from);
        }

        /// <summary>
        /// Overlays by key; int values are copied, so no storage is shared.
        /// </summary>
        public void MergeFrom(game_cup_condition_info from)
        {
            if (from == this)
            {
                return;
            }

            foreach (KeyValuePair<short, int> de in from.GetPropTable())
            {
                SetPropTable(de.Key, de.Value);
            }
        }

        /// <summary>
        /// Writes a uint count, then each short key and int value in enumeration order, returning
        /// false at the first failed write.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            uint propTableSize = (uint)propTable_.Count;
            if (!Internal.Serialize(writer, propTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<short, int> de in propTable_)
            {
                if (!Internal.Serialize(writer, de.Key))
                {
                    return false;
                }

                if (!Internal.Serialize(writer, de.Value))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Does not clear first: read pairs land over existing ones, and pairs read before a
        /// failure stay in the table.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            uint propTableSize = 0;
            if (!Internal.Deserialize(reader, out propTableSize))
            {
                return false;
            }

            for (uint i = 0; i < propTableSize; i++)
            {
                short key_ = 0;
                if (!Internal.Deserialize(reader, out key_))
                {
                    return false;
                }
                int value_ = 0;
                if (!Internal.Deserialize(reader, out value_))
                {
                    return false;
                }
                SetPropTable(key_, value_);
            }

            return true;
        }

        public Dictionary<short, int> GetPropTable()
        {
            return propTable_;
        }

        public bool GetPropTable(short key, out int value)
        {
            return (propTable_.TryGetValue(key, out value));
        }

        /// <summary>
        /// Returns 0 for a missing key, which looks the same as a stored 0.
        /// </summary>
        public int GetPropTable(short key)
        {
            int value = 0;
            propTable_.TryGetValue(key, out value);
            return value;
        }

        public void SetPropTable(short key, int value)
        {
            propTable_[key] = value;
        }

    }

    /// <summary>
    /// Table of game_cup_condition_info objects keyed by short; values are nested objects held by
    /// reference.
    /// </summary>
    public class game_cup_condition_table_info : IObjectBase
    {
        private Dictionary<short, game_cup_condition_info> conditionTable_ = new Dictionary<short, game_cup_condition_info>();

        public game_cup_condition_table_info() { }

        /// <summary>
        /// The new dictionary holds the same condition objects as from, so editing one shows in
        /// both tables.
        /// </summary>
        public game_cup_condition_table_info(game_cup_condition_table_info from)
        {
            MergeFrom(from);
        }

        private static TypeInfo game_cup_condition_table_infoTypeInfo_ = new TypeInfo(0x0bdfaccf, 1, "tellalix.protocol.game_cup_condition_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            return game_cup_condition_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_cup_condition_table_info();
        }

        public IObjectBase Clone()
        {
            return new game_cup_condition_table_info(this);
        }

        public void Clear()
        {
            conditionTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        /// <summary>
        /// Adds 4 for the count, 2 per key, and what Internal.Size reports for each condition. For
        /// example, two conditions of 10 each give 4 + 4 + 20 = 28.
        /// </summary>
        public int Size()
        {
            int ret = 0;
            ret += 4;
            ret += 2 * conditionTable_.Count;

            foreach (KeyValuePair<short, game_cup_condition_info> de in conditionTable_)
            {
                ret += Internal.Size(de.Value);
            }

            return ret;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_cup_condition_table_info)from);
        }

        public void CopyFrom(game_cup_condition_table_info from)
        {
            if (from == this)
            {
                return;
            }
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_cup_condition_table_info)from);
        }

        /// <summary>
        /// Overlays by key and stores from's condition objects by reference.
        /// </summary>
        public void MergeFrom(game_cup_condition_table_info from)
        {
            if (from == this)
            {
                return;
            }

            foreach (KeyValuePair<short, game_cup_condition_info> de in from.GetConditionTable())
            {
                SetConditionTable(de.Key, de.Value);
            }
        }

        /// <summary>
        /// Writes the entry count, then each key followed by its nested condition object.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            uint conditionTableSize = (uint)conditionTable_.Count;
            if (!Internal.Serialize(writer, conditionTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<short, game_cup_condition_info> de in conditionTable_)
            {
                if (!Internal.Serialize(writer, de.Key))
                {
                    return false;
                }

                if (!Internal.Serialize(writer, (IObjectBase)de.Value))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Reads a count, then a key and a nested condition for each entry, returning false at the
        /// first failed read.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            uint conditionTableSize = 0;
            if (!Internal.Deserialize(reader, out conditionTableSize))
            {
                return false;
            }

            for (uint i = 0; i < conditionTableSize; i++)
            {
                short key_ = 0;
                if (!Internal.Deserialize(reader, out key_))
                {
                    return false;
                }
                // Creates a fresh object for each entry, so conditions never share an instance,
                // and each is stored only after it reads fully.
                game_cup_condition_info value_ = new game_cup_condition_info();
                if (!Internal.Deserialize(reader, (IObjectBase)value_))
                {
                    return false;
                }
                SetConditionTable(key_, value_);
            }

            return true;
        }

        public Dictionary<short, game_cup_condition_info> GetConditionTable()
        {
            return conditionTable_;
        }

        /// <summary>
        /// On a miss, value is null.
        /// </summary>
        public bool GetConditionTable(short key, out game_cup_condition_info value)
        {
            return (conditionTable_.TryGetValue(key, out value));
        }

        /// <summary>
        /// Stores the reference as given, replacing any existing entry for key.
        /// </summary>
        public void SetConditionTable(short key, game_cup_condition_info value)
        {
            conditionTable_[key] = value;
        }

    }
}
