/*
 * Describes shop products with four serializable types. game_shop_product_info keeps two
 * Int16-keyed tables, one of ints and one of strings, and its single-key lookups fall back to 0 or
 * "" when a key is missing. game_shop_product_table_info keys product objects by Int16.
 * game_shop_product_list_info keeps products in an ordered array, and
 * game_shop_product_platform_table_info keys such arrays by Int16. Each Serialize writes a count
 * and then the entries, Deserialize reads them back in the same order, and copying goes through
 * MergeFrom, which overwrites by key for the tables and appends for the array.
 */
using System;
using System.IO;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    /// <summary>
    /// The two tables share a key type but not their keys: a key may appear in propTable_, in
    /// textTable_, in both or in neither. Every size, copy and wire method handles them in one
    /// fixed order, ints first.
    /// </summary>
    public class game_shop_product_info : IObjectBase
    {
		/// <summary>
		/// This maps a 16-bit key to an int, read back through GetPropTable.
		/// </summary>
		private Dictionary<Int16, int> propTable_ = new Dictionary<Int16, int>();
		/// <summary>
		/// This maps a 16-bit key to a string. Its values go on the wire through the Unicode string
		/// helpers, not the plain Serialize.
		/// </summary>
		private Dictionary<Int16, string> textTable_ = new Dictionary<Int16, string>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public game_shop_product_info()
        { }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="from">要拷贝的数据</param>
		public game_shop_product_info(game_shop_product_info from)
        {
            // Both tables start empty, so this merge is a full copy.
            MergeFrom(from);
        }


        /// <summary>
        /// 定义用于快速获取数据的静态对象
        /// </summary>
        private static TypeInfo game_shop_product_infoTypeInfo_ = new TypeInfo(0x0D5FF7CF, 0x01, "tellalix.protocol.game_shop_product_info");
        /// <summary>
        /// 返回该对象的类型信息
        /// </summary>
        /// <returns>对象的类型信息</returns>
        public static TypeInfo StaticTypeInfo()
        {
            return game_shop_product_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_shop_product_info();
        }

        /// <summary>
        /// 返回当前对象的一个拷贝
        /// </summary>
        /// <returns>对象的一个拷贝</returns>
        public IObjectBase Clone()
        {
            // Ints are values and strings are immutable, so after this the clone changes
            // independently of the source.
            return new game_shop_product_info(this);
        }

        /// <summary>
        /// 清空数据成员
        /// </summary>
        public void Clear()
        {
            propTable_.Clear();
            // Both tables are emptied here; if one were missed, CopyFrom would keep its stale
            // entries.
            textTable_.Clear();
        }

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        /// <returns>如果初始化了返回true,否则false</returns>
        public bool Initialized()
        {
			return true;
        }

        /// <summary>
        /// 返回当前对象的大小（这里主要是未压缩的大小，不是精确值）
        /// </summary>
        /// <returns>对象的大小</returns>
        public int Size()
        {
            int size = 0;
			size += sizeof(int);
			size += sizeof(Int16) * propTable_.Count;
			// Each int entry counts two bytes for its key and four for its value, after a
			// four-byte count.
			size += sizeof(int) * propTable_.Count;
			// The text table has its own count term. For example, two ints and one string give 4 +
			// 4 + 8 for the ints and 4 + 2 plus the string's size for the text.
			size += sizeof(int);
			size += sizeof(Int16) * textTable_.Count;
			foreach(KeyValuePair<Int16, string> item in textTable_)
			{
				size += Internal.SizeUnicodeString(item.Value);
			}
            return size;
        }

        /// <summary>
        ///从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(IObjectBase from)
        {
			CopyFrom((game_shop_product_info)from);
        }

        /// <summary>
        /// 从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(game_shop_product_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
            Clear();
            MergeFrom(from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_shop_product_info)from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(game_shop_product_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
			// The int table is merged before the text table, each by its own keys. A key 5 in
			// from's int table never touches key 5 in the text table.
			foreach(KeyValuePair<Int16, int> item in from.GetPropTable())
			{
				SetPropTable(item.Key, item.Value);
			}
			foreach(KeyValuePair<Int16, string> item in from.GetTextTable())
			{
				SetTextTable(item.Key, item.Value);
			}
        }


        /// <summary>
        /// 将该对象序列化
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <returns>true or false</returns>
        public bool Serialize(Stream stream)
        {
            BinaryWriter write = new BinaryWriter(stream);
            uint propTableSize = (uint)propTable_.Count;
            if (!Internal.Serialize(write, propTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<Int16, int> item in propTable_)
            {
				if(!Internal.Serialize(write, item.Key))
				{
					return false;
				}
				if(!Internal.Serialize(write, item.Value))
				{
					return false;
				}
			}
            // This count is written only after every int pair, so a reader must get through the
            // whole int table before it reaches this count.
            uint textTableSize = (uint)textTable_.Count;
            if (!Internal.Serialize(write, textTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<Int16, string> item in textTable_)
            {
				if(!Internal.Serialize(write, item.Key))
				{
					return false;
				}
				// Deserialize reads these strings with DeserializeUnicodeString, so the two
				// helpers must stay matched.
				if(!Internal.SerializeUnicodeString(write, item.Value))
				{
					return false;
				}
			}
            return true;
        }

        /// <summary>
        /// 将该对象反序列化
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <returns>true or false</returns>
        public bool Deserialize(Stream stream)
        {
            BinaryReader read = new BinaryReader(stream);
            uint propTableSize = 0;
            // If this first count cannot be read, the method returns false with both tables
            // untouched.
            if (!Internal.Deserialize(read, out propTableSize))
            {
                return false;
            }
            // Entries are added on top of the existing ones, not after a clear. A failure part-way
            // through leaves the ints read so far in place.
            for (uint i = 0; i < propTableSize; i++)
            {
				Int16 propTableKey;
				if(!Internal.Deserialize(read, out propTableKey))
				{
					return false;
				}
				int propTableValue;
				if(!Internal.Deserialize(read, out propTableValue))
				{
					return false;
				}
				SetPropTable(propTableKey, propTableValue);
            }
            uint textTableSize = 0;
            // The read order matches Serialize: the text count only comes after all the int pairs.
            if (!Internal.Deserialize(read, out textTableSize))
            {
                return false;
            }
            for (uint i = 0; i < textTableSize; i++)
            {
				Int16 textTableKey;
				if(!Internal.Deserialize(read, out textTableKey))
				{
					return false;
				}
				string textTableValue;
				if(!Internal.DeserializeUnicodeString(read, out textTableValue))
				{
					return false;
				}
				// A string under an existing key replaces the earlier one.
				SetTextTable(textTableKey, textTableValue);
            }
            return true;
        }
        /// <summary>
        /// 获取list的数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<Int16, int> GetPropTable()
        {
            return propTable_;
        }

        /// <summary>
        /// 获取指定项
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <returns>true or false</returns>
        public bool GetPropTable(Int16 key, out int value)
        {
            // This overload tells a missing key (false) apart from a stored 0.
            return propTable_.TryGetValue(key, out value);
        }
        /// <summary>
        /// 通过键直接获取对应值的接口，如果不存在，返回默认值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetPropTable(Int16 key)
        {
			// v starts at 0 and a miss leaves it at 0, so to callers of this overload a missing
			// key looks the same as a stored 0.
			int v = 0;
            propTable_.TryGetValue(key, out v);
            return v;
        }


        public void SetPropTable(Int16 key, int value)
        {
            propTable_[key] = value;
        }
        /// <summary>
        /// 获取list的数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<Int16, string> GetTextTable()
        {
            return textTable_;
        }

        /// <summary>
        /// 获取指定项
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <returns>true or false</returns>
        public bool GetTextTable(Int16 key, out string value)
        {
            return textTable_.TryGetValue(key, out value);
        }
        /// <summary>
        /// 通过键直接获取对应值的接口，如果不存在，返回默认值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetTextTable(Int16 key)
        {
			string v = "";
            // On a miss TryGetValue sets v to null, so v is set back to "" after the call. The
            // initializer alone would not survive the lookup.
            if (!textTable_.TryGetValue(key, out v)) v = "";
            return v;
        }


        public void SetTextTable(Int16 key, string value)
        {
            // Indexer assignment adds or replaces, so setting a key twice keeps the last string.
            textTable_[key] = value;
        }
    }

    /// <summary>
    /// This keys product objects by a 16-bit id. Copies get a new dictionary but hold the same
    /// game_shop_product_info instances as their source.
    /// </summary>
    public class game_shop_product_table_info : IObjectBase
    {
		/// <summary>
		/// The only state: each key maps to one product object.
		/// </summary>
		private Dictionary<Int16, game_shop_product_info> infoTable_ = new Dictionary<Int16, game_shop_product_info>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public game_shop_product_table_info()
        { }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="from">要拷贝的数据</param>
		public game_shop_product_table_info(game_shop_product_table_info from)
        {
            MergeFrom(from);
        }


        /// <summary>
        /// 定义用于快速获取数据的静态对象
        /// </summary>
        private static TypeInfo game_shop_product_table_infoTypeInfo_ = new TypeInfo(0x0009506F, 0x01, "tellalix.protocol.game_shop_product_table_info");
        /// <summary>
        /// 返回该对象的类型信息
        /// </summary>
        /// <returns>对象的类型信息</returns>
        public static TypeInfo StaticTypeInfo()
        {
            return game_shop_product_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_shop_product_table_info();
        }

        /// <summary>
        /// 返回当前对象的一个拷贝
        /// </summary>
        /// <returns>对象的一个拷贝</returns>
        public IObjectBase Clone()
        {
            // The clone's keys change independently, but each product object is shared with the
            // source.
            return new game_shop_product_table_info(this);
        }

        /// <summary>
        /// 清空数据成员
        /// </summary>
        public void Clear()
        {
            infoTable_.Clear();
        }

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        /// <returns>如果初始化了返回true,否则false</returns>
        public bool Initialized()
        {
			return true;
        }

        /// <summary>
        /// 返回当前对象的大小（这里主要是未压缩的大小，不是精确值）
        /// </summary>
        /// <returns>对象的大小</returns>
        public int Size()
        {
            int size = 0;
			size += sizeof(int);
			// This is four bytes for the count and two per key, plus each product's own estimate.
			// For example, one product of 30 gives 4 + 2 + 30 = 36.
			size += sizeof(Int16) * infoTable_.Count;
			foreach(KeyValuePair<Int16, game_shop_product_info> item in infoTable_)
			{
				size += Internal.Size(item.Value);
			}
            return size;
        }

        /// <summary>
        ///从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(IObjectBase from)
        {
			CopyFrom((game_shop_product_table_info)from);
        }

        /// <summary>
        /// 从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(game_shop_product_table_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
            Clear();
            MergeFrom(from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_shop_product_table_info)from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(game_shop_product_table_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
			foreach(KeyValuePair<Int16, game_shop_product_info> item in from.GetInfoTable())
			{
				// This stores from's product instance itself, so later edits to that product show
				// in both tables.
				SetInfoTable(item.Key, item.Value);
			}
        }


        /// <summary>
        /// 将该对象序列化
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <returns>true or false</returns>
        public bool Serialize(Stream stream)
        {
            BinaryWriter write = new BinaryWriter(stream);
            uint infoTableSize = (uint)infoTable_.Count;
            if (!Internal.Serialize(write, infoTableSize))
            {
                return false;
            }
            // Each product is written whole, straight after its key.
            foreach (KeyValuePair<Int16, game_shop_product_info> item in infoTable_)
            {
				if(!Internal.Serialize(write, item.Key))
				{
					return false;
				}
				if(!Internal.Serialize(write, item.Value))
				{
					return false;
				}
			}
            return true;
        }

        /// <summary>
        /// 将该对象反序列化
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <returns>true or false</returns>
        public bool Deserialize(Stream stream)
        {
            BinaryReader read = new BinaryReader(stream);
            uint infoTableSize = 0;
            if (!Internal.Deserialize(read, out infoTableSize))
            {
                return false;
            }
            for (uint i = 0; i < infoTableSize; i++)
            {
				Int16 infoTableKey;
				if(!Internal.Deserialize(read, out infoTableKey))
				{
					return false;
				}
				// A new product is built for each key, so decoded entries never share instances.
				game_shop_product_info infoTableValue = new game_shop_product_info();
				if(!Internal.Deserialize(read, infoTableValue))
				{
					return false;
				}
				SetInfoTable(infoTableKey, infoTableValue);
            }
            return true;
        }
        /// <summary>
        /// 获取list的数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<Int16, game_shop_product_info> GetInfoTable()
        {
            // This returns the live dictionary, not a copy.
            return infoTable_;
        }

        /// <summary>
        /// 获取指定项
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <returns>true or false</returns>
        public bool GetInfoTable(Int16 key, out game_shop_product_info value)
        {
            return infoTable_.TryGetValue(key, out value);
        }

        public void SetInfoTable(Int16 key, game_shop_product_info value)
        {
            infoTable_[key] = value;
        }
    }

    /// <summary>
    /// Keeps products in an array whose order survives the wire: Serialize writes them by index and
    /// Deserialize rebuilds them in that order. There is no key, so the same product, even the same
    /// instance, can appear more than once.
    /// </summary>
    public class game_shop_product_list_info : IObjectBase
    {
		/// <summary>
		/// The array starts empty rather than null, so Length and the loops work on a new object.
		/// </summary>
		private game_shop_product_info[] infoList_ = new game_shop_product_info[0];

        /// <summary>
        /// 构造函数
        /// </summary>
        public game_shop_product_list_info()
        { }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="from">要拷贝的数据</param>
		public game_shop_product_list_info(game_shop_product_list_info from)
        {
            // Merging into an empty array copies from's elements over, sharing the same product
            // instances.
            MergeFrom(from);
        }


        /// <summary>
        /// 定义用于快速获取数据的静态对象
        /// </summary>
        private static TypeInfo game_shop_product_list_infoTypeInfo_ = new TypeInfo(0x0A5400FF, 0x01, "tellalix.protocol.game_shop_product_list_info");
        /// <summary>
        /// 返回该对象的类型信息
        /// </summary>
        /// <returns>对象的类型信息</returns>
        public static TypeInfo StaticTypeInfo()
        {
            return game_shop_product_list_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_shop_product_list_info();
        }

        /// <summary>
        /// 返回当前对象的一个拷贝
        /// </summary>
        /// <returns>对象的一个拷贝</returns>
        public IObjectBase Clone()
        {
            return new game_shop_product_list_info(this);
        }

        /// <summary>
        /// 清空数据成员
        /// </summary>
        public void Clear()
        {
            // Array.Resize to zero gives this object a new empty array. An array fetched earlier
            // through GetInfoList keeps its elements.
            Array.Resize(ref infoList_, 0);
        }

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        /// <returns>如果初始化了返回true,否则false</returns>
        public bool Initialized()
        {
			return true;
        }

        /// <summary>
        /// 返回当前对象的大小（这里主要是未压缩的大小，不是精确值）
        /// </summary>
        /// <returns>对象的大小</returns>
        public int Size()
        {
            int size = 0;
			// Only the four-byte count is added on top of the items, with no key term. For
			// example, two items reporting 20 and 30 give 54.
			size += sizeof(int);
			for(uint i = 0; i != infoList_.Length; i++)
			{
				size += Internal.Size(infoList_[i]);
			}
            return size;
        }

        /// <summary>
        ///从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(IObjectBase from)
        {
			CopyFrom((game_shop_product_list_info)from);
        }

        /// <summary>
        /// 从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(game_shop_product_list_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
            Clear();
            MergeFrom(from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_shop_product_list_info)from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(game_shop_product_list_info from)
        {
            // Merging into itself is skipped, so the object's own items are never doubled.
            if (object.ReferenceEquals(from, this)) return;
			int oldLen = infoList_.Length;
			// The new items go after the existing ones. For example, 2 here and 3 in from give
			// length 5, with from's items at indexes 2 to 4 as the same instances.
			Array.Resize(ref infoList_, oldLen + from.infoList_.Length);
			Array.Copy(from.infoList_, 0, infoList_, oldLen, from.infoList_.Length);
        }


        /// <summary>
        /// 将该对象序列化
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <returns>true or false</returns>
        public bool Serialize(Stream stream)
        {
            BinaryWriter write = new BinaryWriter(stream);
            uint infoListSize = (uint)infoList_.Length;
			if(!Internal.Serialize(write, infoListSize))
			{
				return false;
			}
			for(uint i = 0; i < infoListSize; i++)
			{
				// Items are written strictly by index, so their order is part of the format.
				if(!Internal.Serialize(write, infoList_[i]))
				{
					return false;
				}
			}
            return true;
        }

        /// <summary>
        /// 将该对象反序列化
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <returns>true or false</returns>
        public bool Deserialize(Stream stream)
        {
            BinaryReader read = new BinaryReader(stream);
            uint infoListSize = 0;
			if(!Internal.Deserialize(read, out infoListSize))
			{
				return false;
			}
			// Items are collected in a temporary list and replace infoList_ only at the end. A
			// failed read leaves the previous array untouched, and a successful read replaces the
			// contents instead of adding to them.
			List<game_shop_product_info> infoList = new List<game_shop_product_info>();
			for(uint i = 0; i < infoListSize; i++)
			{
				game_shop_product_info infoListItem = new game_shop_product_info();
				if(!Internal.Deserialize(read, infoListItem))
				{
					return false;
				}
				infoList.Add(infoListItem);
			}
			infoList_ = infoList.ToArray();
            return true;
        }

        public game_shop_product_info[] GetInfoList()
        {
            return infoList_;
        }

        public game_shop_product_info GetInfoList(int index)
        {
            // The index must be from 0 to Length - 1; anything else throws
            // IndexOutOfRangeException.
            return infoList_[index];
        }

        public void SetInfoList(game_shop_product_info[] infoList)
        {
            // This keeps the caller's array itself, not a copy, so later writes to its elements
            // show up here. The argument must not be null, since the other methods read its
            // Length.
            infoList_ = infoList;
        }

        public void AddInfoList(game_shop_product_info infoList)
        {
            // Each call copies the array into one a slot longer. For example, length 2 becomes 3,
            // with the new item at index 2.
            Array.Resize(ref infoList_, infoList_.Length + 1);
            infoList_[infoList_.Length - 1] = infoList;
        }

        public void RemoveInfoList(game_shop_product_info infoList)
        {
            int i = 0;
            // This matches by reference identity, not equality, and stops at the first match, so
            // only the first occurrence is removed.
            for(; i < infoList_.Length; i++)
            {
                if(object.ReferenceEquals(infoList_[i], infoList))
                {
                    break;
                }
            }
            // If the search ran off the end, the item is not present and nothing changes.
            if(i == infoList_.Length)
            {
                return ;
            }
            // Later items shift left by one, and the resize then drops the last slot. For example,
            // removing b from [a, b, c] moves c to index 1 and leaves [a, c].
            for(; i < infoList_.Length - 1; i++)
            {
                infoList_[i] = infoList_[i + 1];
            }
            Array.Resize(ref infoList_, infoList_.Length - 1);
        }
    }

    /// <summary>
    /// This keys whole product lists by a 16-bit id, so one key leads to an ordered group of
    /// products. It sizes, copies and serializes exactly as the other Int16 tables do.
    /// </summary>
    public class game_shop_product_platform_table_info : IObjectBase
    {
		private Dictionary<Int16, game_shop_product_list_info> infoTable_ = new Dictionary<Int16, game_shop_product_list_info>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public game_shop_product_platform_table_info()
        { }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="from">要拷贝的数据</param>
		public game_shop_product_platform_table_info(game_shop_product_platform_table_info from)
        {
            MergeFrom(from);
        }


        /// <summary>
        /// 定义用于快速获取数据的静态对象
        /// </summary>
        private static TypeInfo game_shop_product_platform_table_infoTypeInfo_ = new TypeInfo(0x03FB39FF, 0x01, "tellalix.protocol.game_shop_product_platform_table_info");
        /// <summary>
        /// 返回该对象的类型信息
        /// </summary>
        /// <returns>对象的类型信息</returns>
        public static TypeInfo StaticTypeInfo()
        {
            return game_shop_product_platform_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_shop_product_platform_table_info();
        }

        /// <summary>
        /// 返回当前对象的一个拷贝
        /// </summary>
        /// <returns>对象的一个拷贝</returns>
        public IObjectBase Clone()
        {
            return new game_shop_product_platform_table_info(this);
        }

        /// <summary>
        /// 清空数据成员
        /// </summary>
        public void Clear()
        {
            infoTable_.Clear();
        }

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        /// <returns>如果初始化了返回true,否则false</returns>
        public bool Initialized()
        {
			return true;
        }

        /// <summary>
        /// 返回当前对象的大小（这里主要是未压缩的大小，不是精确值）
        /// </summary>
        /// <returns>对象的大小</returns>
        public int Size()
        {
            int size = 0;
			size += sizeof(int);
			// This is four bytes for the count and two per key, plus each list's estimate. For
			// example, one list of 54 gives 4 + 2 + 54 = 60.
			size += sizeof(Int16) * infoTable_.Count;
			foreach(KeyValuePair<Int16, game_shop_product_list_info> item in infoTable_)
			{
				size += Internal.Size(item.Value);
			}
            return size;
        }

        /// <summary>
        ///从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(IObjectBase from)
        {
			CopyFrom((game_shop_product_platform_table_info)from);
        }

        /// <summary>
        /// 从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(game_shop_product_platform_table_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
            Clear();
            MergeFrom(from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_shop_product_platform_table_info)from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(game_shop_product_platform_table_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
			foreach(KeyValuePair<Int16, game_shop_product_list_info> item in from.GetInfoTable())
			{
				// A key in both tables takes from's whole list instance; the two lists are not
				// joined. For example, {1:[a]} merged with {1:[b]} gives {1:[b]}.
				SetInfoTable(item.Key, item.Value);
			}
        }


        /// <summary>
        /// 将该对象序列化
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <returns>true or false</returns>
        public bool Serialize(Stream stream)
        {
            BinaryWriter write = new BinaryWriter(stream);
            uint infoTableSize = (uint)infoTable_.Count;
            if (!Internal.Serialize(write, infoTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<Int16, game_shop_product_list_info> item in infoTable_)
            {
				if(!Internal.Serialize(write, item.Key))
				{
					return false;
				}
				if(!Internal.Serialize(write, item.Value))
				{
					return false;
				}
			}
            return true;
        }

        /// <summary>
        /// 将该对象反序列化
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <returns>true or false</returns>
        public bool Deserialize(Stream stream)
        {
            BinaryReader read = new BinaryReader(stream);
            uint infoTableSize = 0;
            if (!Internal.Deserialize(read, out infoTableSize))
            {
                return false;
            }
            for (uint i = 0; i < infoTableSize; i++)
            {
				Int16 infoTableKey;
				if(!Internal.Deserialize(read, out infoTableKey))
				{
					return false;
				}
				// Each key gets a new list object, and its Deserialize replaces that list's
				// contents with the decoded items.
				game_shop_product_list_info infoTableValue = new game_shop_product_list_info();
				if(!Internal.Deserialize(read, infoTableValue))
				{
					return false;
				}
				SetInfoTable(infoTableKey, infoTableValue);
            }
            return true;
        }
        /// <summary>
        /// 获取list的数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<Int16, game_shop_product_list_info> GetInfoTable()
        {
            // This returns the live dictionary; the lists inside it are the same objects this
            // table serializes.
            return infoTable_;
        }

        /// <summary>
        /// 获取指定项
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <returns>true or false</returns>
        public bool GetInfoTable(Int16 key, out game_shop_product_list_info value)
        {
            return infoTable_.TryGetValue(key, out value);
        }

        public void SetInfoTable(Int16 key, game_shop_product_list_info value)
        {
            // This stores the caller's list object itself, replacing any list already under that
            // key.
            infoTable_[key] = value;
        }
    }
}
