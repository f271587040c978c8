/*
 * Defines three serializable tables that all follow one pattern: each object holds a single
 * dictionary keyed by a 16-bit id, and nesting them gives an outer reward table whose values are
 * inner class-reward tables. Serialize writes the entry count and then each key and value in
 * enumeration order. Deserialize reads the same layout back and inserts each pair through the
 * setter, handing nested values to Internal. Copying always goes through MergeFrom, which
 * overwrites matching keys; CopyFrom and the copy constructor start that merge from an empty
 * dictionary.
 */
using System;
using System.IO;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    /// <summary>
    /// 联赛数据
    /// </summary>
    public class game_league_table : IObjectBase
    {
        /// <summary>
        /// This dictionary is the object's only state, so Clear, Size, Serialize and the copy
        /// methods all work on it alone. GetLeagueTable returns this same instance.
        /// </summary>
        private Dictionary<Int16, game_league> leagueTable_ = new Dictionary<Int16, game_league>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public game_league_table()
        { }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="from">要拷贝的数据</param>
		public game_league_table(game_league_table from)
        {
            // The dictionary starts empty, so this gives the same result as CopyFrom. A null
            // argument throws NullReferenceException once MergeFrom reads from it.
            MergeFrom(from);
        }


        /// <summary>
        /// 定义用于快速获取数据的静态对象
        /// </summary>
        private static TypeInfo game_league_tableTypeInfo_ = new TypeInfo(0x01CCEA85, 0x01, "tellalix.protocol.game_league_table");
        /// <summary>
        /// 返回该对象的类型信息
        /// </summary>
        /// <returns>对象的类型信息</returns>
        public static TypeInfo StaticTypeInfo()
        {
            // The TypeInfo is built once for the class and shared, so every call returns the same
            // object.
            return game_league_tableTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            // This returns the class-level value, not anything stored on the instance, so all
            // instances report the same type information.
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            // This returns a fresh, empty table, unlike Clone, which carries the entries over.
            return new game_league_table();
        }

        /// <summary>
        /// 返回当前对象的一个拷贝
        /// </summary>
        /// <returns>对象的一个拷贝</returns>
        public IObjectBase Clone()
        {
            // The clone gets its own dictionary, so adding or removing keys on one object does not
            // change the other.
            return new game_league_table(this);
        }

        /// <summary>
        /// 清空数据成员
        /// </summary>
        public void Clear()
        {
            leagueTable_.Clear();
        }

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        /// <returns>如果初始化了返回true,否则false</returns>
        public bool Initialized()
        {
			// No member is required, so every instance counts as initialized, even an empty one.
			return true;
        }

        /// <summary>
        /// 返回当前对象的大小（这里主要是未压缩的大小，不是精确值）
        /// </summary>
        /// <returns>对象的大小</returns>
        public int Size()
        {
            int size = 0;
			// The estimate is four bytes for the entry count, two per key, plus whatever
			// Internal.Size reports for each value. For example, three entries whose values report
			// 10 each give 4 + 6 + 30 = 40.
			size += sizeof(int);
			size += sizeof(Int16) * leagueTable_.Count;
			foreach(KeyValuePair<Int16, game_league> item in leagueTable_)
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
			// A from of any other IObjectBase type throws InvalidCastException here; it is not
			// silently ignored.
			CopyFrom((game_league_table)from);
        }

        /// <summary>
        /// 从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(game_league_table from)
        {
            // This check must come before Clear. Copying from itself would otherwise empty the
            // dictionary and then merge from that now-empty table, losing every entry.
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
            MergeFrom((game_league_table)from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(game_league_table from)
        {
            if (object.ReferenceEquals(from, this)) return;
			// Keys that only this object has are kept, and keys present in both take from's value.
			// For example, {1:a, 2:b} merged with {2:c, 3:d} gives {1:a, 2:c, 3:d}.
			foreach(KeyValuePair<Int16, game_league> item in from.GetLeagueTable())
			{
				SetLeagueTable(item.Key, item.Value);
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
            // The count is written first so Deserialize knows how many key and value pairs follow
            // it.
            uint leagueTableSize = (uint)leagueTable_.Count;
            if (!Internal.Serialize(write, leagueTableSize))
            {
                return false;
            }
            // Pairs are written key first, then value, in the dictionary's enumeration order. The
            // first failed write returns false, and whatever was already written stays in the
            // stream.
            foreach (KeyValuePair<Int16, game_league> item in leagueTable_)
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
            uint leagueTableSize = 0;
            // If the count cannot be read, the method returns false before any entry is touched.
            if (!Internal.Deserialize(read, out leagueTableSize))
            {
                return false;
            }
            // The table is not cleared first, so decoded entries are added to the existing ones
            // and a repeated key keeps the later value. If a read fails part-way through, the
            // entries already read stay in place.
            for (uint i = 0; i < leagueTableSize; i++)
            {
				Int16 leagueTableKey;
				if(!Internal.Deserialize(read, out leagueTableKey))
				{
					return false;
				}
				// A new value object is made for each entry, so every key gets its own instance.
				game_league leagueTableValue = new game_league();
				if(!Internal.Deserialize(read, leagueTableValue))
				{
					return false;
				}
				SetLeagueTable(leagueTableKey, leagueTableValue);
            }
            return true;
        }
        /// <summary>
        /// 获取list的数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<Int16, game_league> GetLeagueTable()
        {
            // This returns the live dictionary, so any change made through it changes this object
            // and appears in its next Serialize.
            return leagueTable_;
        }

        /// <summary>
        /// 获取指定项
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <returns>true or false</returns>
        public bool GetLeagueTable(Int16 key, out game_league value)
        {
            // For a missing key this returns false and sets value to the type's default.
            return leagueTable_.TryGetValue(key, out value);
        }

        public void SetLeagueTable(Int16 key, game_league value)
        {
            // Indexer assignment adds a new key or replaces an existing one, so a duplicate key
            // never throws.
            leagueTable_[key] = value;
        }
    }

    /// <summary>
    /// 联赛阶级奖励
    /// </summary>
    public class game_league_class_reward : IObjectBase
    {
		/// <summary>
		/// This has the same layout and behaviour as game_league_table, but the values are
		/// game_league_reward_table_info objects. Size, Serialize and Deserialize treat them the
		/// same way: count first, then key and value pairs.
		/// </summary>
		private Dictionary<Int16, game_league_reward_table_info> rewardTableInfo_ = new Dictionary<Int16, game_league_reward_table_info>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public game_league_class_reward()
        { }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="from">要拷贝的数据</param>
		public game_league_class_reward(game_league_class_reward from)
        {
            MergeFrom(from);
        }


        /// <summary>
        /// 定义用于快速获取数据的静态对象
        /// </summary>
        private static TypeInfo game_league_class_rewardTypeInfo_ = new TypeInfo(0x06874834, 0x01, "tellalix.protocol.game_league_class_reward");
        /// <summary>
        /// 返回该对象的类型信息
        /// </summary>
        /// <returns>对象的类型信息</returns>
        public static TypeInfo StaticTypeInfo()
        {
            return game_league_class_rewardTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_league_class_reward();
        }

        /// <summary>
        /// 返回当前对象的一个拷贝
        /// </summary>
        /// <returns>对象的一个拷贝</returns>
        public IObjectBase Clone()
        {
            return new game_league_class_reward(this);
        }

        /// <summary>
        /// 清空数据成员
        /// </summary>
        public void Clear()
        {
            rewardTableInfo_.Clear();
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
			// This is a four-byte count term plus two bytes per key. For example, two entries
			// whose values report 12 each give 4 + 4 + 24 = 32.
			size += sizeof(int);
			size += sizeof(Int16) * rewardTableInfo_.Count;
			foreach(KeyValuePair<Int16, game_league_reward_table_info> item in rewardTableInfo_)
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
			CopyFrom((game_league_class_reward)from);
        }

        /// <summary>
        /// 从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(game_league_class_reward from)
        {
            // Without this check, copying onto itself would clear the dictionary before it could
            // be read back.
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
            MergeFrom((game_league_class_reward)from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(game_league_class_reward from)
        {
            if (object.ReferenceEquals(from, this)) return;
			// A key in both tables takes from's value; other existing keys are left as they are.
			foreach(KeyValuePair<Int16, game_league_reward_table_info> item in from.GetRewardTableInfo())
			{
				SetRewardTableInfo(item.Key, item.Value);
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
            uint rewardTableInfoSize = (uint)rewardTableInfo_.Count;
            if (!Internal.Serialize(write, rewardTableInfoSize))
            {
                return false;
            }
            // Each key is written right before its value, and Deserialize depends on that
            // interleaving.
            foreach (KeyValuePair<Int16, game_league_reward_table_info> item in rewardTableInfo_)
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
            uint rewardTableInfoSize = 0;
            if (!Internal.Deserialize(read, out rewardTableInfoSize))
            {
                return false;
            }
            // A repeated key in the stream overwrites the earlier entry, so the final Count can be
            // less than the count that was read.
            for (uint i = 0; i < rewardTableInfoSize; i++)
            {
				Int16 rewardTableInfoKey;
				if(!Internal.Deserialize(read, out rewardTableInfoKey))
				{
					return false;
				}
				game_league_reward_table_info rewardTableInfoValue = new game_league_reward_table_info();
				if(!Internal.Deserialize(read, rewardTableInfoValue))
				{
					return false;
				}
				SetRewardTableInfo(rewardTableInfoKey, rewardTableInfoValue);
            }
            return true;
        }
        /// <summary>
        /// 获取list的数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<Int16, game_league_reward_table_info> GetRewardTableInfo()
        {
            // Callers share this dictionary; edits through it change this object directly.
            return rewardTableInfo_;
        }

        /// <summary>
        /// 获取指定项
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <returns>true or false</returns>
        public bool GetRewardTableInfo(Int16 key, out game_league_reward_table_info value)
        {
            return rewardTableInfo_.TryGetValue(key, out value);
        }

        public void SetRewardTableInfo(Int16 key, game_league_reward_table_info value)
        {
            rewardTableInfo_[key] = value;
        }
    }

    /// <summary>
    /// 联赛激励
    /// </summary>
    public class game_league_reward : IObjectBase
    {
		/// <summary>
		/// Each value is itself a game_league_class_reward table, so the data is two levels of
		/// Int16 keys. Nested values are sized, written and read through Internal, one whole inner
		/// table per entry.
		/// </summary>
		private Dictionary<Int16, game_league_class_reward> classRewardTable_ = new Dictionary<Int16, game_league_class_reward>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public game_league_reward()
        { }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="from">要拷贝的数据</param>
		public game_league_reward(game_league_reward from)
        {
            MergeFrom(from);
        }


        /// <summary>
        /// 定义用于快速获取数据的静态对象
        /// </summary>
        private static TypeInfo game_league_rewardTypeInfo_ = new TypeInfo(0x0CE5C294, 0x01, "tellalix.protocol.game_league_reward");
        /// <summary>
        /// 返回该对象的类型信息
        /// </summary>
        /// <returns>对象的类型信息</returns>
        public static TypeInfo StaticTypeInfo()
        {
            return game_league_rewardTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new game_league_reward();
        }

        /// <summary>
        /// 返回当前对象的一个拷贝
        /// </summary>
        /// <returns>对象的一个拷贝</returns>
        public IObjectBase Clone()
        {
            // The clone gets a new outer dictionary, but MergeFrom stores the same
            // game_league_class_reward objects, so inner tables are shared with the source.
            return new game_league_reward(this);
        }

        /// <summary>
        /// 清空数据成员
        /// </summary>
        public void Clear()
        {
            classRewardTable_.Clear();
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
			// The outer term is four bytes plus two per key, and each inner table's estimate is
			// added on top. For example, two inner tables of 32 each give 4 + 4 + 64 = 72.
			size += sizeof(Int16) * classRewardTable_.Count;
			foreach(KeyValuePair<Int16, game_league_class_reward> item in classRewardTable_)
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
			CopyFrom((game_league_reward)from);
        }

        /// <summary>
        /// 从数据源中拷贝数据
        /// </summary>
        /// <param name="from">对象</param>
        public void CopyFrom(game_league_reward from)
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
            MergeFrom((game_league_reward)from);
        }

        /// <summary>
        /// mergefrom一个对象
        /// </summary>
        /// <param name="from">对象</param>
        public void MergeFrom(game_league_reward from)
        {
            if (object.ReferenceEquals(from, this)) return;
			// Since game_league_class_reward is a class, the merged entries point at the same
			// inner objects as from. A change made to an inner table through either object shows
			// through the other.
			foreach(KeyValuePair<Int16, game_league_class_reward> item in from.GetClassRewardTable())
			{
				SetClassRewardTable(item.Key, item.Value);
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
            uint classRewardTableSize = (uint)classRewardTable_.Count;
            if (!Internal.Serialize(write, classRewardTableSize))
            {
                return false;
            }
            foreach (KeyValuePair<Int16, game_league_class_reward> item in classRewardTable_)
            {
				if(!Internal.Serialize(write, item.Key))
				{
					return false;
				}
				// The whole inner table is written as the value for this key before the next key
				// starts.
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
            uint classRewardTableSize = 0;
            if (!Internal.Deserialize(read, out classRewardTableSize))
            {
                return false;
            }
            for (uint i = 0; i < classRewardTableSize; i++)
            {
				Int16 classRewardTableKey;
				if(!Internal.Deserialize(read, out classRewardTableKey))
				{
					return false;
				}
				// Each key gets a newly built inner table, which Internal fills from the stream.
				game_league_class_reward classRewardTableValue = new game_league_class_reward();
				if(!Internal.Deserialize(read, classRewardTableValue))
				{
					return false;
				}
				SetClassRewardTable(classRewardTableKey, classRewardTableValue);
            }
            return true;
        }
        /// <summary>
        /// 获取list的数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<Int16, game_league_class_reward> GetClassRewardTable()
        {
            // This returns the live outer dictionary; both its keys and its inner tables can be
            // changed through it.
            return classRewardTable_;
        }

        /// <summary>
        /// 获取指定项
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <returns>true or false</returns>
        public bool GetClassRewardTable(Int16 key, out game_league_class_reward value)
        {
            return classRewardTable_.TryGetValue(key, out value);
        }

        public void SetClassRewardTable(Int16 key, game_league_class_reward value)
        {
            // This stores the given inner table object itself, replacing any table already under
            // that key.
            classRewardTable_[key] = value;
        }
    }
}
