/*
 * Defines car data messages that write themselves to a stream and read themselves back through the
 * Wave.Internal helpers. Three types are flat tables of short keys to int values, and three hold
 * nested objects, either keyed by short or as fields. A game_car_table_info holds game_car_info
 * entries, and each of those holds a property table plus one stat table and one limit table. Every
 * type writes an unsigned entry count and then key and value pairs, and reads them back in that
 * order, so Serialize and Deserialize must change together. Copying and merging pass nested
 * objects by reference rather than duplicating them.
 */
#pragma warning disable 0219

using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
using Wave = SpringCat.NET.Wave;

namespace tellalix.protocol
{
	/// <summary>
	/// A table of game_car_level_stat_info objects keyed by short. Keys are Dictionary keys, so
	/// setting an existing key replaces its value.
	/// </summary>
	public class game_car_level_stat_table_info : IObjectBase
{
		public game_car_level_stat_table_info()
		{
		}

		/// <summary>
		/// Fills the new object through MergeFrom, so it holds the same game_car_level_stat_info
		/// instances as the source, not copies. Changing the contents of one entry shows through
		/// both tables.
		/// </summary>
		public game_car_level_stat_table_info(game_car_level_stat_table_info from)
		{
			MergeFrom(from);
		}
		
		/// <summary>
		/// One static instance is shared by every object of this class; StaticTypeInfo and
		/// RuntimeTypeInfo both return it. The first argument is a constant expression evaluated at
		/// compile time.
		/// </summary>
		private static TypeInfo game_car_level_stat_table_infoTypeInfo_ = new TypeInfo(4294967295 - 4161824176, 1, "tellalix.protocol.game_car_level_stat_table_info");
		public static TypeInfo StaticTypeInfo()
		{
			return game_car_level_stat_table_infoTypeInfo_;
		}
		
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		
		/// <summary>
		/// Returns an empty object of this type, unlike Clone, which carries the entries over.
		/// </summary>
		public IObjectBase NewInstance()
		{
			return new game_car_level_stat_table_info();
		}
		
		public IObjectBase Clone()
		{
			return new game_car_level_stat_table_info(this);
		}
		
		/// <summary>
		/// Removes entries from this table only. The removed value objects are not cleared, so any
		/// other table still holding them keeps their contents.
		/// </summary>
		public void Clear()
		{
			levelStatTable_.Clear();
		}
		
		public bool Initialized()
		{
			// Reports true unconditionally, because no state of this type is checked here.
			return true;
		}
		
		public int Size()
		{
			// Counts 4 bytes for the entry count, 2 for each short key, and each value's size from
			// Wave.Internal.Size. For example, two entries whose values size to 10 and 12 give 4 +
			// 4 + 22 = 30.
			int size = 0;
			size += 4;
			size += 2 * this.levelStatTable_.Count;
			foreach (KeyValuePair<short, game_car_level_stat_info> item in this.levelStatTable_)
			{
				size += Wave.Internal.Size(item.Value);
			}
			return size;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			// The explicit cast throws InvalidCastException for any other IObjectBase type. A null
			// passes the cast and fails later, when it is dereferenced.
			CopyFrom((game_car_level_stat_table_info)(from));
		}
		
		public void CopyFrom(game_car_level_stat_table_info from)
		{
			// Without this guard, Clear would empty the source before MergeFrom reads it, and the
			// object would end up empty.
			if(from == this)
				return;
				
			// Clear runs first so that keys missing from the source do not survive. With a null
			// source the table is already empty by the time MergeFrom throws.
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_car_level_stat_table_info)(from));
		}
		
		public void MergeFrom(game_car_level_stat_table_info from)
		{
			if(from == this)
				return;
				
			// Gives a union in which the source wins: matching keys take the source's value
			// reference, and keys present only here are kept.
			foreach (KeyValuePair<short, game_car_level_stat_info> item in from.GetLevelStatTable())
			{
				this.SetLevelStatTable(item.Key, item.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			// The writer wraps the caller's stream and is never disposed here, so the stream stays
			// open after the call.
			BinaryWriter w = new BinaryWriter(stream);
			// The layout is an unsigned count, then each short key followed by its serialized
			// value, in Dictionary enumeration order. Deserialize rebuilds by key, so it does not
			// rely on that order.
			uint size = (uint)levelStatTable_.Count;
			// Returns false at the first failed write; whatever was written before stays on the
			// stream.
			if(!Wave.Internal.Serialize(w, size))
				return false;
			foreach (KeyValuePair<short, game_car_level_stat_info> item in levelStatTable_)
			{
				if(!Wave.Internal.Serialize(w, item.Key))
					return false;
				if(!Wave.Internal.Serialize(w, item.Value))
					return false;
			}
			return true;
		}
		
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			// Adds to the entries already in the table rather than replacing them, so call Clear
			// first to get exactly the stream's contents. If the stream holds a key twice, the
			// last value read wins.
			uint size = 0;
			if(!Wave.Internal.Deserialize(r, out size))
				return false;
			// The count from the stream is not checked. The loop stops only at that count or at
			// the first failed read, and entries read before a failure stay in the table.
			for(uint i = 0; i < size; ++i)
			{
				short key;
				if (!Wave.Internal.Deserialize(r, out key))
					return false;
				// A fresh value object for each entry, so entries read from the stream never share
				// an instance.
				game_car_level_stat_info value = new game_car_level_stat_info();
				if (!Wave.Internal.Deserialize(r, value))
					return false;
				SetLevelStatTable(key, value);
			}
			return true;
		}
		
		/// <summary>
		/// Returns the live dictionary. Changes made by callers go straight into this object and
		/// are seen by Size, Serialize and MergeFrom.
		/// </summary>
		public Dictionary<short, game_car_level_stat_info> GetLevelStatTable()
		{ 
			return levelStatTable_; 
		}
		public bool GetLevelStatTable(short key, out game_car_level_stat_info value)
		{ 
			// Returns false with a null value when the key is absent.
			return levelStatTable_.TryGetValue(key, out value); 
		}
		public void SetLevelStatTable(short key, game_car_level_stat_info value)
		{ 
			// Indexer assignment adds a new key or replaces an existing one; a null value is
			// stored as given.
			levelStatTable_[key] = value; 
		}
		Dictionary<short, game_car_level_stat_info> levelStatTable_ = new Dictionary<short, game_car_level_stat_info>();
}
	/// <summary>
	/// A flat table of short keys to int values.
	/// </summary>
	public class game_car_level_limit_info : IObjectBase
{
		public game_car_level_limit_info()
		{
		}

		public game_car_level_limit_info(game_car_level_limit_info from)
		{
			MergeFrom(from);
		}
		
		private static TypeInfo game_car_level_limit_infoTypeInfo_ = new TypeInfo(4294967295 - 4036296896, 1, "tellalix.protocol.game_car_level_limit_info");
		public static TypeInfo StaticTypeInfo()
		{
			return game_car_level_limit_infoTypeInfo_;
		}
		
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		
		public IObjectBase NewInstance()
		{
			return new game_car_level_limit_info();
		}
		
		public IObjectBase Clone()
		{
			return new game_car_level_limit_info(this);
		}
		
		public void Clear()
		{
			propTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{
			int size = 0;
			// Each entry takes a 2-byte key plus a 4-byte int. For three entries: 4 + 6 + 12 = 22.
			size += 4;
			size += 2 * this.propTable_.Count;
			size += 4 * this.propTable_.Count;
			return size;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_car_level_limit_info)(from));
		}
		
		public void CopyFrom(game_car_level_limit_info from)
		{
			if(from == this)
				return;
				
			// Clear runs before the merge so that only the source's keys remain afterwards.
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_car_level_limit_info)(from));
		}
		
		public void MergeFrom(game_car_level_limit_info from)
		{
			if(from == this)
				return;
				
			// Int values are copied; matching keys take the source's value, and other keys here
			// are kept.
			foreach (KeyValuePair<short, int> item in from.GetPropTable())
			{
				this.SetPropTable(item.Key, item.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			uint size = (uint)propTable_.Count;
			if(!Wave.Internal.Serialize(w, size))
				return false;
			foreach (KeyValuePair<short, int> item in propTable_)
			{
				if(!Wave.Internal.Serialize(w, item.Key))
					return false;
				if(!Wave.Internal.Serialize(w, item.Value))
					return false;
			}
			return true;
		}
		
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint size = 0;
			// A failed read of the count or of any pair returns false, keeping the pairs already
			// added.
			if(!Wave.Internal.Deserialize(r, out size))
				return false;
			for(uint i = 0; i < size; ++i)
			{
				short key;
				if (!Wave.Internal.Deserialize(r, out key))
					return false;
				int value;
				if (!Wave.Internal.Deserialize(r, out value))
					return false;
				SetPropTable(key, value);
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
		public int GetPropTable(short key)
		{ 
			// Returns 0 for a missing key, which cannot be told apart from a stored 0. Use the
			// bool overload when the difference matters.
			int __v = 0; propTable_.TryGetValue(key, out __v); return __v; 
		}
		public void SetPropTable(short key, int value)
		{ 
			propTable_[key] = value; 
		}
		Dictionary<short, int> propTable_ = new Dictionary<short, int>();
}
	/// <summary>
	/// A table of game_car_level_limit_info objects keyed by short. Its stored values are shared by
	/// reference with any table it was copied or merged from.
	/// </summary>
	public class game_car_level_limit_table_info : IObjectBase
{
		public game_car_level_limit_table_info()
		{
		}

		public game_car_level_limit_table_info(game_car_level_limit_table_info from)
		{
			MergeFrom(from);
		}
		
		private static TypeInfo game_car_level_limit_table_infoTypeInfo_ = new TypeInfo(4294967295 - 4062422960, 1, "tellalix.protocol.game_car_level_limit_table_info");
		public static TypeInfo StaticTypeInfo()
		{
			return game_car_level_limit_table_infoTypeInfo_;
		}
		
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		
		public IObjectBase NewInstance()
		{
			return new game_car_level_limit_table_info();
		}
		
		public IObjectBase Clone()
		{
			return new game_car_level_limit_table_info(this);
		}
		
		public void Clear()
		{
			levelLimitTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{
			int size = 0;
			size += 4;
			// The fixed part is the 4-byte count plus 2 bytes per key; each nested limit table
			// then adds its own size on top.
			size += 2 * this.levelLimitTable_.Count;
			foreach (KeyValuePair<short, game_car_level_limit_info> item in this.levelLimitTable_)
			{
				size += Wave.Internal.Size(item.Value);
			}
			return size;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_car_level_limit_table_info)(from));
		}
		
		public void CopyFrom(game_car_level_limit_table_info from)
		{
			if(from == this)
				return;
				
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_car_level_limit_table_info)(from));
		}
		
		public void MergeFrom(game_car_level_limit_table_info from)
		{
			if(from == this)
				return;
				
			foreach (KeyValuePair<short, game_car_level_limit_info> item in from.GetLevelLimitTable())
			{
				// The source's game_car_level_limit_info instances are stored by reference, so
				// both tables point at the same objects.
				this.SetLevelLimitTable(item.Key, item.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			uint size = (uint)levelLimitTable_.Count;
			if(!Wave.Internal.Serialize(w, size))
				return false;
			foreach (KeyValuePair<short, game_car_level_limit_info> item in levelLimitTable_)
			{
				if(!Wave.Internal.Serialize(w, item.Key))
					return false;
				if(!Wave.Internal.Serialize(w, item.Value))
					return false;
			}
			return true;
		}
		
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint size = 0;
			if(!Wave.Internal.Deserialize(r, out size))
				return false;
			for(uint i = 0; i < size; ++i)
			{
				short key;
				if (!Wave.Internal.Deserialize(r, out key))
					return false;
				// A new limit object for each entry, read in place by Wave.Internal.Deserialize
				// before it is added.
				game_car_level_limit_info value = new game_car_level_limit_info();
				if (!Wave.Internal.Deserialize(r, value))
					return false;
				SetLevelLimitTable(key, value);
			}
			return true;
		}
		
		public Dictionary<short, game_car_level_limit_info> GetLevelLimitTable()
		{ 
			return levelLimitTable_; 
		}
		public bool GetLevelLimitTable(short key, out game_car_level_limit_info value)
		{ 
			return levelLimitTable_.TryGetValue(key, out value); 
		}
		public void SetLevelLimitTable(short key, game_car_level_limit_info value)
		{ 
			levelLimitTable_[key] = value; 
		}
		Dictionary<short, game_car_level_limit_info> levelLimitTable_ = new Dictionary<short, game_car_level_limit_info>();
}
	/// <summary>
	/// Uses the same wire layout and code as game_car_level_limit_info, so the bytes alone do not
	/// tell the two types apart.
	/// </summary>
	public class game_car_common_info : IObjectBase
{
		public game_car_common_info()
		{
		}

		public game_car_common_info(game_car_common_info from)
		{
			MergeFrom(from);
		}
		
		private static TypeInfo game_car_common_infoTypeInfo_ = new TypeInfo(4294967295 - 4283680944, 1, "tellalix.protocol.game_car_common_info");
		public static TypeInfo StaticTypeInfo()
		{
			return game_car_common_infoTypeInfo_;
		}
		
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		
		public IObjectBase NewInstance()
		{
			return new game_car_common_info();
		}
		
		public IObjectBase Clone()
		{
			return new game_car_common_info(this);
		}
		
		public void Clear()
		{
			propTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{
			int size = 0;
			// The same arithmetic as the other flat tables: with five entries, 4 + 10 + 20 = 34.
			size += 4;
			size += 2 * this.propTable_.Count;
			size += 4 * this.propTable_.Count;
			return size;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_car_common_info)(from));
		}
		
		public void CopyFrom(game_car_common_info from)
		{
			if(from == this)
				return;
				
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_car_common_info)(from));
		}
		
		public void MergeFrom(game_car_common_info from)
		{
			if(from == this)
				return;
				
			foreach (KeyValuePair<short, int> item in from.GetPropTable())
			{
				this.SetPropTable(item.Key, item.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			uint size = (uint)propTable_.Count;
			if(!Wave.Internal.Serialize(w, size))
				return false;
			foreach (KeyValuePair<short, int> item in propTable_)
			{
				if(!Wave.Internal.Serialize(w, item.Key))
					return false;
				if(!Wave.Internal.Serialize(w, item.Value))
					return false;
			}
			return true;
		}
		
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint size = 0;
			// Pairs are added to the existing table, and a repeated key keeps its last value.
			if(!Wave.Internal.Deserialize(r, out size))
				return false;
			for(uint i = 0; i < size; ++i)
			{
				short key;
				if (!Wave.Internal.Deserialize(r, out key))
					return false;
				int value;
				if (!Wave.Internal.Deserialize(r, out value))
					return false;
				SetPropTable(key, value);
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
		public int GetPropTable(short key)
		{ 
			// Returns 0 when the key is absent, the same value as an explicitly stored 0.
			int __v = 0; propTable_.TryGetValue(key, out __v); return __v; 
		}
		public void SetPropTable(short key, int value)
		{ 
			propTable_[key] = value; 
		}
		Dictionary<short, int> propTable_ = new Dictionary<short, int>();
}
	/// <summary>
	/// A car record: a flat property table plus one stat table and one limit table, held as fields
	/// and written after the properties.
	/// </summary>
	public class game_car_info : IObjectBase
{
		/// <summary>
		/// Each member takes its value from a constant in prop, so changing those constants changes
		/// these values.
		/// </summary>
		public enum PropType
		{
			ENABLE_RAIN_OFF = prop.offroadrain_spec,
			ENABLE_RAIN_ON = prop.onroadrain_spec,
			ENABLE_ROAD_OFF = prop.offroad_spec,
			ENABLE_ROAD_ON = prop.onroad_spec,
		}
		public game_car_info()
		{
		}

		public game_car_info(game_car_info from)
		{
			MergeFrom(from);
		}
		
		private static TypeInfo game_car_infoTypeInfo_ = new TypeInfo(4294967295 - 4199875104, 1, "tellalix.protocol.game_car_info");
		public static TypeInfo StaticTypeInfo()
		{
			return game_car_infoTypeInfo_;
		}
		
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		
		public IObjectBase NewInstance()
		{
			return new game_car_info();
		}
		
		public IObjectBase Clone()
		{
			return new game_car_info(this);
		}
		
		public void Clear()
		{
			// The two nested tables are emptied in place, not replaced. Any other game_car_info
			// that shares them after MergeFrom or Clone sees them emptied too.
			propTable_.Clear();
			levelStatTableInfo_.Clear();
			levelLimitTableInfo_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{
			int size = 0;
			// The property table takes 4 + 6 bytes per entry, for example 4 + 4 + 8 = 16 for two
			// properties, before the two nested sizes are added.
			size += 4;
			size += 2 * this.propTable_.Count;
			size += 4 * this.propTable_.Count;
			size += Wave.Internal.Size(levelStatTableInfo_);
			size += Wave.Internal.Size(levelLimitTableInfo_);
			return size;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_car_info)(from));
		}
		
		public void CopyFrom(game_car_info from)
		{
			if(from == this)
				return;
				
			// Clear empties the current nested tables in place before MergeFrom points this object
			// at the source's nested tables. Any other object still holding the old ones sees them
			// emptied.
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_car_info)(from));
		}
		
		public void MergeFrom(game_car_info from)
		{
			if(from == this)
				return;
				
			foreach (KeyValuePair<short, int> item in from.GetPropTable())
			{
				this.SetPropTable(item.Key, item.Value);
			}
			// The nested tables are taken by reference, replacing rather than merging, so both
			// objects then share the same stat and limit instances. Unlike the property table,
			// entries that only this object's nested tables had are dropped.
			SetLevelStatTableInfo(from.GetLevelStatTableInfo());;
			SetLevelLimitTableInfo(from.GetLevelLimitTableInfo());;
		}
		
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			// The order is the property pairs, then the stat table, then the limit table.
			// Deserialize reads back in exactly this order.
			uint size = (uint)propTable_.Count;
			if(!Wave.Internal.Serialize(w, size))
				return false;
			foreach (KeyValuePair<short, int> item in propTable_)
			{
				if(!Wave.Internal.Serialize(w, item.Key))
					return false;
				if(!Wave.Internal.Serialize(w, item.Value))
					return false;
			}
			if(!Wave.Internal.Serialize(w, levelStatTableInfo_))
				return false;
			if(!Wave.Internal.Serialize(w, levelLimitTableInfo_))
				return false;
			return true;
		}
		
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint size = 0;
			if(!Wave.Internal.Deserialize(r, out size))
				return false;
			for(uint i = 0; i < size; ++i)
			{
				short key;
				if (!Wave.Internal.Deserialize(r, out key))
					return false;
				int value;
				if (!Wave.Internal.Deserialize(r, out value))
					return false;
				SetPropTable(key, value);
			}
			// Reads into the existing nested instances, adding to their entries. If another
			// game_car_info shares them, it sees the added entries as well.
			if(!Wave.Internal.Deserialize(r, levelStatTableInfo_))
				return false;
			if(!Wave.Internal.Deserialize(r, levelLimitTableInfo_))
				return false;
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
		public int GetPropTable(short key)
		{ 
			int __v = 0; propTable_.TryGetValue(key, out __v); return __v; 
		}
		public void SetPropTable(short key, int value)
		{ 
			propTable_[key] = value; 
		}
		Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		public game_car_level_stat_table_info GetLevelStatTableInfo()
		{
			// Returns the live nested table, not a copy.
			return levelStatTableInfo_; 
		}
		public void SetLevelStatTableInfo(game_car_level_stat_table_info value)
		{ 
			// Stores the reference as given. With null stored here, Clear throws when it calls
			// Clear on this field.
			levelStatTableInfo_ = value; 
		}
		game_car_level_stat_table_info levelStatTableInfo_ = new game_car_level_stat_table_info();
		public game_car_level_limit_table_info GetLevelLimitTableInfo()
		{
			return levelLimitTableInfo_; 
		}
		public void SetLevelLimitTableInfo(game_car_level_limit_table_info value)
		{ 
			// Stores the reference without copying, so the caller and this object share one limit
			// table.
			levelLimitTableInfo_ = value; 
		}
		game_car_level_limit_table_info levelLimitTableInfo_ = new game_car_level_limit_table_info();
}
	/// <summary>
	/// A table of game_car_info records keyed by short. The records are shared by reference with
	/// any table they were merged from.
	/// </summary>
	public class game_car_table_info : IObjectBase
{
		public game_car_table_info()
		{
		}

		public game_car_table_info(game_car_table_info from)
		{
			MergeFrom(from);
		}
		
		private static TypeInfo game_car_table_infoTypeInfo_ = new TypeInfo(4294967295 - 4175668624, 1, "tellalix.protocol.game_car_table_info");
		public static TypeInfo StaticTypeInfo()
		{
			return game_car_table_infoTypeInfo_;
		}
		
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		
		public IObjectBase NewInstance()
		{
			return new game_car_table_info();
		}
		
		public IObjectBase Clone()
		{
			return new game_car_table_info(this);
		}
		
		public void Clear()
		{
			carTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{
			int size = 0;
			size += 4;
			// 4 bytes for the count and 2 per key. Each car then adds the size of its own
			// properties and nested tables.
			size += 2 * this.carTable_.Count;
			foreach (KeyValuePair<short, game_car_info> item in this.carTable_)
			{
				size += Wave.Internal.Size(item.Value);
			}
			return size;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_car_table_info)(from));
		}
		
		public void CopyFrom(game_car_table_info from)
		{
			if(from == this)
				return;
				
			Clear();
			// The cleared game_car_info records are not themselves cleared; the source's records
			// are stored in their place by reference.
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_car_table_info)(from));
		}
		
		public void MergeFrom(game_car_table_info from)
		{
			if(from == this)
				return;
				
			foreach (KeyValuePair<short, game_car_info> item in from.GetCarTable())
			{
				// Each game_car_info is stored as the same instance the source holds, so editing a
				// car through either table changes both.
				this.SetCarTable(item.Key, item.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			uint size = (uint)carTable_.Count;
			if(!Wave.Internal.Serialize(w, size))
				return false;
			foreach (KeyValuePair<short, game_car_info> item in carTable_)
			{
				if(!Wave.Internal.Serialize(w, item.Key))
					return false;
				if(!Wave.Internal.Serialize(w, item.Value))
					return false;
			}
			return true;
		}
		
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint size = 0;
			if(!Wave.Internal.Deserialize(r, out size))
				return false;
			for(uint i = 0; i < size; ++i)
			{
				short key;
				if (!Wave.Internal.Deserialize(r, out key))
					return false;
				// A new record for each entry, so cars read from the stream start with their own
				// nested tables.
				game_car_info value = new game_car_info();
				if (!Wave.Internal.Deserialize(r, value))
					return false;
				SetCarTable(key, value);
			}
			return true;
		}
		
		public Dictionary<short, game_car_info> GetCarTable()
		{ 
			return carTable_; 
		}
		public bool GetCarTable(short key, out game_car_info value)
		{ 
			// Returns false with a null record when no car has this key.
			return carTable_.TryGetValue(key, out value); 
		}
		public void SetCarTable(short key, game_car_info value)
		{ 
			carTable_[key] = value; 
		}
		Dictionary<short, game_car_info> carTable_ = new Dictionary<short, game_car_info>();
}
	/// <summary>
	/// Another flat table of short keys to int values, with the same byte layout as the other
	/// property tables.
	/// </summary>
	public class game_car_level_info : IObjectBase
{
		public game_car_level_info()
		{
		}

		public game_car_level_info(game_car_level_info from)
		{
			MergeFrom(from);
		}
		
		private static TypeInfo game_car_level_infoTypeInfo_ = new TypeInfo(4294967295 - 4029754904, 1, "tellalix.protocol.game_car_level_info");
		public static TypeInfo StaticTypeInfo()
		{
			return game_car_level_infoTypeInfo_;
		}
		
		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		
		public IObjectBase NewInstance()
		{
			return new game_car_level_info();
		}
		
		public IObjectBase Clone()
		{
			return new game_car_level_info(this);
		}
		
		public void Clear()
		{
			propTable_.Clear();
		}
		
		public bool Initialized()
		{
			return true;
		}
		
		public int Size()
		{
			int size = 0;
			size += 4;
			size += 2 * this.propTable_.Count;
			// With one entry, Size returns 4 + 2 + 4 = 10.
			size += 4 * this.propTable_.Count;
			return size;
		}
		
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_car_level_info)(from));
		}
		
		public void CopyFrom(game_car_level_info from)
		{
			if(from == this)
				return;
				
			Clear();
			MergeFrom(from);
		}
		
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_car_level_info)(from));
		}
		
		public void MergeFrom(game_car_level_info from)
		{
			if(from == this)
				return;
				
			// Only the int pairs are copied, so after the merge the two objects share nothing.
			foreach (KeyValuePair<short, int> item in from.GetPropTable())
			{
				this.SetPropTable(item.Key, item.Value);
			}
		}
		
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			uint size = (uint)propTable_.Count;
			if(!Wave.Internal.Serialize(w, size))
				return false;
			foreach (KeyValuePair<short, int> item in propTable_)
			{
				if(!Wave.Internal.Serialize(w, item.Key))
					return false;
				if(!Wave.Internal.Serialize(w, item.Value))
					return false;
			}
			return true;
		}
		
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint size = 0;
			// The count read here bounds the loop; a short stream ends it early with false.
			if(!Wave.Internal.Deserialize(r, out size))
				return false;
			for(uint i = 0; i < size; ++i)
			{
				short key;
				if (!Wave.Internal.Deserialize(r, out key))
					return false;
				int value;
				if (!Wave.Internal.Deserialize(r, out value))
					return false;
				SetPropTable(key, value);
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
		public int GetPropTable(short key)
		{ 
			// Gives 0 for a missing key; use the bool overload to tell absent from zero.
			int __v = 0; propTable_.TryGetValue(key, out __v); return __v; 
		}
		public void SetPropTable(short key, int value)
		{ 
			propTable_[key] = value; 
		}
		Dictionary<short, int> propTable_ = new Dictionary<short, int>();
}
};
