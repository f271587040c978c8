/*
 * Defines five player-state messages that implement IObjectBase: an achievement holder with five
 * arrays, a car map from short to int, and a three-level mission nesting. In that nesting, a top
 * table maps short keys to mission progress, mission progress maps short keys to race progress,
 * and race progress holds a score table. Every class follows one lifecycle. Clone and the copy
 * constructor go through MergeFrom into empty fields, CopyFrom clears and then merges, and Size
 * predicts the byte count. Serialize writes count-prefixed sections through Internal in a fixed
 * order that Deserialize reads back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Net.Sockets;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	/// <summary>
	/// Holds five independent arrays of achievement entries. Every method handles them in the same
	/// fixed order (common, game, garage, shop, clan), which is also their order on the wire.
	/// </summary>
	public class player_achieve_table_info : IObjectBase
	{
		/// <summary>
		/// Each table starts as an empty array rather than null, so Size, Serialize and MergeFrom
		/// can read Length without checks.
		/// </summary>
		private player_achieve_info[] commonTable_ = new player_achieve_info[0];
		private player_achieve_info[] gameTable_ = new player_achieve_info[0];
		private player_achieve_info[] garageTable_ = new player_achieve_info[0];
		private player_achieve_info[] shopTable_ = new player_achieve_info[0];
		private player_achieve_info[] clanTable_ = new player_achieve_info[0];

		public player_achieve_table_info()
		{
		}

		public player_achieve_table_info(player_achieve_table_info from)
		{
			// Merging into freshly empty fields gives this object new arrays that hold the same
			// element references as the source.
			MergeFrom(from);
		}

		/// <summary>
		/// One descriptor per class; RuntimeTypeInfo returns this same static instance for every
		/// object.
		/// </summary>
		private static TypeInfo player_achieve_table_infoTypeInfo_ = new TypeInfo(215940111, 1, "tellalix.protocol.player_achieve_table_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_achieve_table_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_achieve_table_info();
		}

		public IObjectBase Clone()
		{
			return new player_achieve_table_info(this);
		}

		public void Clear()
		{
			// Resizing to zero gives each field a fresh empty array; arrays handed out earlier by
			// the getters keep their contents.
			System.Array.Resize(ref commonTable_, 0);
			System.Array.Resize(ref gameTable_, 0);
			System.Array.Resize(ref garageTable_, 0);
			System.Array.Resize(ref shopTable_, 0);
			System.Array.Resize(ref clanTable_, 0);
		}

		public bool Initialized()
		{
			// Always true, so this message never reports itself as incomplete.
			return true;
		}

		public int Size()
		{
			int size = 0;
			// Each table costs a 4-byte count plus its elements' sizes; with all tables empty the
			// result is 5 * 4 = 20 bytes.
			size += 4;
			for (uint i = 0; i != commonTable_.Length; ++i)
				size += Internal.Size(commonTable_[i]);
			size += 4;
			for (uint i = 0; i != gameTable_.Length; ++i)
				size += Internal.Size(gameTable_[i]);
			size += 4;
			for (uint i = 0; i != garageTable_.Length; ++i)
				size += Internal.Size(garageTable_[i]);
			size += 4;
			for (uint i = 0; i != shopTable_.Length; ++i)
				size += Internal.Size(shopTable_[i]);
			size += 4;
			for (uint i = 0; i != clanTable_.Length; ++i)
				size += Internal.Size(clanTable_[i]);
			return size;
		}

		public void CopyFrom(IObjectBase from)
		{
			// The cast throws InvalidCastException if from is a different IObjectBase type.
			CopyFrom((player_achieve_table_info)from);
		}

		public void CopyFrom(player_achieve_table_info from)
		{
			// The self check matters because Clear would otherwise empty the source before
			// MergeFrom reads it.
			if (from == this)
				return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_achieve_table_info)from);
		}

		public void MergeFrom(player_achieve_table_info from)
		{
			// Merging an object into itself returns with no change.
			if (from == this)
				return;
			{
				// Merge appends the source elements after the existing ones, so merging a 2-entry
				// table into a 3-entry one gives 5 entries, duplicates included.
				int i = commonTable_.Length;
				System.Array.Resize(ref commonTable_, i + from.commonTable_.Length);
				System.Array.Copy(from.commonTable_, 0, commonTable_, i, from.commonTable_.Length);
			}
			{
				int i = gameTable_.Length;
				System.Array.Resize(ref gameTable_, i + from.gameTable_.Length);
				System.Array.Copy(from.gameTable_, 0, gameTable_, i, from.gameTable_.Length);
			}
			{
				int i = garageTable_.Length;
				System.Array.Resize(ref garageTable_, i + from.garageTable_.Length);
				System.Array.Copy(from.garageTable_, 0, garageTable_, i, from.garageTable_.Length);
			}
			{
				int i = shopTable_.Length;
				System.Array.Resize(ref shopTable_, i + from.shopTable_.Length);
				System.Array.Copy(from.shopTable_, 0, shopTable_, i, from.shopTable_.Length);
			}
			{
				int i = clanTable_.Length;
				System.Array.Resize(ref clanTable_, i + from.clanTable_.Length);
				System.Array.Copy(from.clanTable_, 0, clanTable_, i, from.clanTable_.Length);
			}
		}

		public bool Serialize(System.IO.Stream stream)
		{
			// The writer is not disposed, because disposing a BinaryWriter would also close the
			// caller's stream.
			BinaryWriter _s = new BinaryWriter(stream);
			{
				// Each table is written as a uint count followed by its elements, and this order
				// must match Deserialize. A false from Internal stops writing and leaves the bytes
				// already written in the stream.
				uint _cs = (uint)commonTable_.Length;
				if (!Internal.Serialize(_s, _cs)) return false;
				for (uint i = 0; i < _cs; ++i)
					if (!Internal.Serialize(_s, commonTable_[(int)i])) return false;
			}
			{
				uint _cs = (uint)gameTable_.Length;
				if (!Internal.Serialize(_s, _cs)) return false;
				for (uint i = 0; i < _cs; ++i)
					if (!Internal.Serialize(_s, gameTable_[(int)i])) return false;
			}
			{
				uint _cs = (uint)garageTable_.Length;
				if (!Internal.Serialize(_s, _cs)) return false;
				for (uint i = 0; i < _cs; ++i)
					if (!Internal.Serialize(_s, garageTable_[(int)i])) return false;
			}
			{
				uint _cs = (uint)shopTable_.Length;
				if (!Internal.Serialize(_s, _cs)) return false;
				for (uint i = 0; i < _cs; ++i)
					if (!Internal.Serialize(_s, shopTable_[(int)i])) return false;
			}
			{
				uint _cs = (uint)clanTable_.Length;
				if (!Internal.Serialize(_s, _cs)) return false;
				for (uint i = 0; i < _cs; ++i)
					if (!Internal.Serialize(_s, clanTable_[(int)i])) return false;
			}
			return true;
		}

		public bool Deserialize(System.IO.Stream stream)
		{
			BinaryReader _s = new BinaryReader(stream);
			{
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				// Elements are gathered in a list and assigned only after all are read. A failure
				// inside this table leaves the field as it was, while tables read before it have
				// already been replaced.
				List<player_achieve_info> _items = new List<player_achieve_info>();
				// len comes from the stream, so the loop runs until that many elements are read or
				// a read fails.
				for (uint i = 0; i < len; ++i)
				{
					player_achieve_info _e = new player_achieve_info();
					if (!Internal.Deserialize(_s, _e)) return false;
					_items.Add(_e);
				}
				commonTable_ = _items.ToArray();
			}
			{
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				List<player_achieve_info> _items = new List<player_achieve_info>();
				for (uint i = 0; i < len; ++i)
				{
					player_achieve_info _e = new player_achieve_info();
					if (!Internal.Deserialize(_s, _e)) return false;
					_items.Add(_e);
				}
				gameTable_ = _items.ToArray();
			}
			{
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				List<player_achieve_info> _items = new List<player_achieve_info>();
				for (uint i = 0; i < len; ++i)
				{
					player_achieve_info _e = new player_achieve_info();
					if (!Internal.Deserialize(_s, _e)) return false;
					_items.Add(_e);
				}
				garageTable_ = _items.ToArray();
			}
			{
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				List<player_achieve_info> _items = new List<player_achieve_info>();
				for (uint i = 0; i < len; ++i)
				{
					player_achieve_info _e = new player_achieve_info();
					if (!Internal.Deserialize(_s, _e)) return false;
					_items.Add(_e);
				}
				shopTable_ = _items.ToArray();
			}
			{
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				List<player_achieve_info> _items = new List<player_achieve_info>();
				for (uint i = 0; i < len; ++i)
				{
					player_achieve_info _e = new player_achieve_info();
					if (!Internal.Deserialize(_s, _e)) return false;
					_items.Add(_e);
				}
				clanTable_ = _items.ToArray();
			}
			return true;
		}

		public player_achieve_info[] GetCommonTable() { return commonTable_; }
		/// <summary>
		/// Throws IndexOutOfRangeException for an index outside 0 to length - 1.
		/// </summary>
		public player_achieve_info GetCommonTable(int index) { return commonTable_[index]; }
		/// <summary>
		/// Stores the caller's array itself, not a copy, so later changes to it show up here. It
		/// must not be null, since the other methods read its Length.
		/// </summary>
		public void SetCommonTable(player_achieve_info[] commonTable) { commonTable_ = commonTable; }
		public void AddCommonTable(player_achieve_info commonTable)
		{
			// Each add allocates an array one longer and copies into it, so adding n items one at
			// a time copies on the order of n squared elements in total.
			System.Array.Resize(ref commonTable_, commonTable_.Length + 1);
			commonTable_[commonTable_.Length - 1] = commonTable;
		}
		public void RemoveCommonTable(player_achieve_info commonTable)
		{
			// Finds the first element equal to the argument by ==, shifts the rest left over it
			// and drops the last slot. For [A, B, C], removing B gives [A, C, C] and then [A, C];
			// an absent item leaves the table unchanged.
			int index = 0;
			for (; index < commonTable_.Length; ++index)
				if (commonTable_[index] == commonTable)
					break;
			if (index == commonTable_.Length) return;
			for (; index < commonTable_.Length - 1; ++index)
				commonTable_[index] = commonTable_[index + 1];
			System.Array.Resize(ref commonTable_, commonTable_.Length - 1);
		}
		/// <summary>
		/// The game, garage, shop and clan accessors follow the same rules as the common table
		/// ones.
		/// </summary>
		public player_achieve_info[] GetGameTable() { return gameTable_; }
		public player_achieve_info GetGameTable(int index) { return gameTable_[index]; }
		public void SetGameTable(player_achieve_info[] gameTable) { gameTable_ = gameTable; }
		public void AddGameTable(player_achieve_info gameTable)
		{
			System.Array.Resize(ref gameTable_, gameTable_.Length + 1);
			gameTable_[gameTable_.Length - 1] = gameTable;
		}
		public void RemoveGameTable(player_achieve_info gameTable)
		{
			int index = 0;
			for (; index < gameTable_.Length; ++index)
				if (gameTable_[index] == gameTable)
					break;
			if (index == gameTable_.Length) return;
			for (; index < gameTable_.Length - 1; ++index)
				gameTable_[index] = gameTable_[index + 1];
			System.Array.Resize(ref gameTable_, gameTable_.Length - 1);
		}
		public player_achieve_info[] GetGarageTable() { return garageTable_; }
		public player_achieve_info GetGarageTable(int index) { return garageTable_[index]; }
		public void SetGarageTable(player_achieve_info[] garageTable) { garageTable_ = garageTable; }
		public void AddGarageTable(player_achieve_info garageTable)
		{
			System.Array.Resize(ref garageTable_, garageTable_.Length + 1);
			garageTable_[garageTable_.Length - 1] = garageTable;
		}
		public void RemoveGarageTable(player_achieve_info garageTable)
		{
			int index = 0;
			for (; index < garageTable_.Length; ++index)
				if (garageTable_[index] == garageTable)
					break;
			if (index == garageTable_.Length) return;
			for (; index < garageTable_.Length - 1; ++index)
				garageTable_[index] = garageTable_[index + 1];
			System.Array.Resize(ref garageTable_, garageTable_.Length - 1);
		}
		public player_achieve_info[] GetShopTable() { return shopTable_; }
		public player_achieve_info GetShopTable(int index) { return shopTable_[index]; }
		public void SetShopTable(player_achieve_info[] shopTable) { shopTable_ = shopTable; }
		public void AddShopTable(player_achieve_info shopTable)
		{
			System.Array.Resize(ref shopTable_, shopTable_.Length + 1);
			shopTable_[shopTable_.Length - 1] = shopTable;
		}
		public void RemoveShopTable(player_achieve_info shopTable)
		{
			int index = 0;
			for (; index < shopTable_.Length; ++index)
				if (shopTable_[index] == shopTable)
					break;
			if (index == shopTable_.Length) return;
			for (; index < shopTable_.Length - 1; ++index)
				shopTable_[index] = shopTable_[index + 1];
			System.Array.Resize(ref shopTable_, shopTable_.Length - 1);
		}
		public player_achieve_info[] GetClanTable() { return clanTable_; }
		public player_achieve_info GetClanTable(int index) { return clanTable_[index]; }
		public void SetClanTable(player_achieve_info[] clanTable) { clanTable_ = clanTable; }
		public void AddClanTable(player_achieve_info clanTable)
		{
			System.Array.Resize(ref clanTable_, clanTable_.Length + 1);
			clanTable_[clanTable_.Length - 1] = clanTable;
		}
		public void RemoveClanTable(player_achieve_info clanTable)
		{
			int index = 0;
			for (; index < clanTable_.Length; ++index)
				if (clanTable_[index] == clanTable)
					break;
			if (index == clanTable_.Length) return;
			for (; index < clanTable_.Length - 1; ++index)
				clanTable_[index] = clanTable_[index + 1];
			System.Array.Resize(ref clanTable_, clanTable_.Length - 1);
		}
	}

	/// <summary>
	/// This maps short keys to int values for a single race, then holds the race's score entries. The
	/// props are written as a count followed by key/value pairs, and the score table after them.
	/// </summary>
	public class player_mission_progress_race_info : IObjectBase
	{
		/// <summary>
		/// Member values come from the prop constants rather than being numbered here.
		/// </summary>
		public enum KEYS
		{
			SPECIAL_PROGRESS_RACE_ACHIEVE_NO_KEY = prop.achieve_no,
		}
		/// <summary>
		/// Keys are unique, so setting an existing key overwrites its value.
		/// </summary>
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		/// <summary>
		/// Owned by this object and never replaced: Clear, MergeFrom and Deserialize all work on
		/// this one instance.
		/// </summary>
		private player_mission_progress_score_table_info scoreInfonMap_ = new player_mission_progress_score_table_info();

		public player_mission_progress_race_info()
		{
		}

		public player_mission_progress_race_info(player_mission_progress_race_info from)
		{
			// Props are copied value by value, while the score table is merged into this object's
			// own instance.
			MergeFrom(from);
		}

		private static TypeInfo player_mission_progress_race_infoTypeInfo_ = new TypeInfo(127855167, 1, "tellalix.protocol.player_mission_progress_race_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_mission_progress_race_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_mission_progress_race_info();
		}

		public IObjectBase Clone()
		{
			return new player_mission_progress_race_info(this);
		}

		public void Clear()
		{
			propTable_.Clear();
			scoreInfonMap_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		public int Size()
		{
			int size = 0;
			size += 4;
			// Each entry is a 2-byte short key plus a 4-byte int value, after a 4-byte count. For
			// example, 3 entries and no scores give 4 + 6 * 3 + 4 = 26 bytes.
			size += (2 + 4) * propTable_.Count;
			size += Internal.Size(scoreInfonMap_);
			return size;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_mission_progress_race_info)from);
		}

		public void CopyFrom(player_mission_progress_race_info from)
		{
			if (from == this)
				return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_mission_progress_race_info)from);
		}

		public void MergeFrom(player_mission_progress_race_info from)
		{
			if (from == this)
				return;
			// Source keys overwrite matching keys here and other keys are kept, so merging {1:5}
			// into {1:2, 3:7} gives {1:5, 3:7}.
			foreach (var p in from.GetPropTable())
				SetPropTable(p.Key, p.Value);
			scoreInfonMap_.MergeFrom(from.GetScoreInfonMap());
		}

		public bool Serialize(System.IO.Stream stream)
		{
			BinaryWriter _s = new BinaryWriter(stream);
			{
				// Dictionary enumeration order decides the pair order on the wire; Deserialize
				// does not depend on it, since it rebuilds the table by key.
				uint _cs = (uint)propTable_.Count;
				if (!Internal.Serialize(_s, _cs)) return false;
				foreach (var _ki in propTable_)
				{
					if (!Internal.Serialize(_s, _ki.Key)) return false;
					if (!Internal.Serialize(_s, _ki.Value)) return false;
				}
			}
			if (!Internal.Serialize(_s, scoreInfonMap_)) return false;
			return true;
		}

		public bool Deserialize(System.IO.Stream stream)
		{
			BinaryReader _s = new BinaryReader(stream);
			{
				// Entries are added without clearing the table first. Keys already present but
				// missing from the stream survive, and a key repeated in the stream keeps its last
				// value.
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				for (uint i = 0; i < len; ++i)
				{
					short _key;
					if (!Internal.Deserialize(_s, out _key)) return false;
					int _value;
					if (!Internal.Deserialize(_s, out _value)) return false;
					SetPropTable(_key, _value);
				}
			}
			// The score table is read into the existing instance after all props, matching the
			// order in Serialize.
			if (!Internal.Deserialize(_s, scoreInfonMap_)) return false;
			return true;
		}

		public Dictionary<short, int> GetPropTable() { return propTable_; }
		public bool GetPropTable(short key, out int value) { return propTable_.TryGetValue(key, out value); }
		/// <summary>
		/// Returns 0 for a missing key, which cannot be told apart from a stored 0; the out
		/// overload reports whether the key is present.
		/// </summary>
		public int GetPropTable(short key) { int value = 0; propTable_.TryGetValue(key, out value); return value; }
		public void SetPropTable(short key, int value) { propTable_[key] = value; }
		/// <summary>
		/// The race's score entries, written after the props.
		/// </summary>
		public player_mission_progress_score_table_info GetScoreInfonMap() { return scoreInfonMap_; }
	}

	/// <summary>
	/// Progress for one mission: int props keyed by short plus race progress records keyed by
	/// short.
	/// </summary>
	public class player_mission_progress_info : IObjectBase
	{
		public enum KEYS
		{
			SPECIAL_PROGRESS_ACHIEVE_NO_KEY = prop.achieve_no,
			SPECIAL_PROGRESS_RACE_COMPLETE_COUNT_KEY = prop.race_complete,
		}
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		private Dictionary<short, player_mission_progress_race_info> raceProgressTable_ = new Dictionary<short, player_mission_progress_race_info>();

		public player_mission_progress_info()
		{
		}

		public player_mission_progress_info(player_mission_progress_info from)
		{
			MergeFrom(from);
		}

		private static TypeInfo player_mission_progress_infoTypeInfo_ = new TypeInfo(45198383, 1, "tellalix.protocol.player_mission_progress_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_mission_progress_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_mission_progress_info();
		}

		public IObjectBase Clone()
		{
			return new player_mission_progress_info(this);
		}

		public void Clear()
		{
			propTable_.Clear();
			raceProgressTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		public int Size()
		{
			int size = 0;
			size += 4;
			size += (2 + 4) * propTable_.Count;
			size += 4;
			// Each race entry costs a 2-byte key plus the record's own size. With 2 props and one
			// race of 26 bytes: 4 + 12 + 4 + 2 + 26 = 48.
			size += 2 * raceProgressTable_.Count;
			foreach (KeyValuePair<short, player_mission_progress_race_info> p in raceProgressTable_)
				size += Internal.Size(p.Value);
			return size;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_mission_progress_info)from);
		}

		public void CopyFrom(player_mission_progress_info from)
		{
			if (from == this)
				return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_mission_progress_info)from);
		}

		public void MergeFrom(player_mission_progress_info from)
		{
			if (from == this)
				return;
			foreach (var p in from.GetPropTable())
				SetPropTable(p.Key, p.Value);
			// Race records are stored by reference, not cloned. After a merge, copy or Clone both
			// objects share the same record instances, so a change made through one shows in the
			// other.
			foreach (var p in from.GetRaceProgressTable())
				SetRaceProgressTable(p.Key, p.Value);
		}

		public bool Serialize(System.IO.Stream stream)
		{
			BinaryWriter _s = new BinaryWriter(stream);
			{
				uint _cs = (uint)propTable_.Count;
				if (!Internal.Serialize(_s, _cs)) return false;
				foreach (var _ki in propTable_)
				{
					if (!Internal.Serialize(_s, _ki.Key)) return false;
					if (!Internal.Serialize(_s, _ki.Value)) return false;
				}
			}
			{
				// Each race is written as its short key followed by the nested record.
				uint _cs = (uint)raceProgressTable_.Count;
				if (!Internal.Serialize(_s, _cs)) return false;
				foreach (var _ki in raceProgressTable_)
				{
					if (!Internal.Serialize(_s, _ki.Key)) return false;
					if (!Internal.Serialize(_s, _ki.Value)) return false;
				}
			}
			return true;
		}

		public bool Deserialize(System.IO.Stream stream)
		{
			BinaryReader _s = new BinaryReader(stream);
			{
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				for (uint i = 0; i < len; ++i)
				{
					short _key;
					if (!Internal.Deserialize(_s, out _key)) return false;
					int _value;
					if (!Internal.Deserialize(_s, out _value)) return false;
					SetPropTable(_key, _value);
				}
			}
			{
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				for (uint i = 0; i < len; ++i)
				{
					short _key;
					if (!Internal.Deserialize(_s, out _key)) return false;
					// A fresh record is made for each key before reading into it, so each key read
					// from the stream gets its own instance.
					player_mission_progress_race_info _value = new player_mission_progress_race_info();
					if (!Internal.Deserialize(_s, _value)) return false;
					SetRaceProgressTable(_key, _value);
				}
			}
			return true;
		}

		public Dictionary<short, int> GetPropTable() { return propTable_; }
		public bool GetPropTable(short key, out int value) { return propTable_.TryGetValue(key, out value); }
		public int GetPropTable(short key) { int value = 0; propTable_.TryGetValue(key, out value); return value; }
		public void SetPropTable(short key, int value) { propTable_[key] = value; }
		public Dictionary<short, player_mission_progress_race_info> GetRaceProgressTable() { return raceProgressTable_; }
		public bool GetRaceProgressTable(short key, out player_mission_progress_race_info value) { return raceProgressTable_.TryGetValue(key, out value); }
		/// <summary>
		/// Stores the given instance; an existing record under the key is replaced, not merged.
		/// </summary>
		public void SetRaceProgressTable(short key, player_mission_progress_race_info value) { raceProgressTable_[key] = value; }
	}

	/// <summary>
	/// Top-level map from short keys to per-mission progress, the outermost layer of the mission
	/// nesting.
	/// </summary>
	public class player_mission_progress_table_info : IObjectBase
	{
		private Dictionary<short, player_mission_progress_info> progressTable_ = new Dictionary<short, player_mission_progress_info>();

		public player_mission_progress_table_info()
		{
		}

		public player_mission_progress_table_info(player_mission_progress_table_info from)
		{
			MergeFrom(from);
		}

		private static TypeInfo player_mission_progress_table_infoTypeInfo_ = new TypeInfo(2575295, 1, "tellalix.protocol.player_mission_progress_table_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_mission_progress_table_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_mission_progress_table_info();
		}

		public IObjectBase Clone()
		{
			return new player_mission_progress_table_info(this);
		}

		public void Clear()
		{
			progressTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		public int Size()
		{
			int size = 0;
			size += 4;
			// A 4-byte count, then a 2-byte key plus the nested size for each mission; an empty
			// table is 4 bytes.
			size += 2 * progressTable_.Count;
			foreach (KeyValuePair<short, player_mission_progress_info> p in progressTable_)
				size += Internal.Size(p.Value);
			return size;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_mission_progress_table_info)from);
		}

		public void CopyFrom(player_mission_progress_table_info from)
		{
			if (from == this)
				return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_mission_progress_table_info)from);
		}

		public void MergeFrom(player_mission_progress_table_info from)
		{
			if (from == this)
				return;
			// Mission records are shared by reference, in the same way as the race records in
			// player_mission_progress_info's merge.
			foreach (var p in from.GetProgressTable())
				SetProgressTable(p.Key, p.Value);
		}

		public bool Serialize(System.IO.Stream stream)
		{
			BinaryWriter _s = new BinaryWriter(stream);
			{
				uint _cs = (uint)progressTable_.Count;
				if (!Internal.Serialize(_s, _cs)) return false;
				foreach (var _ki in progressTable_)
				{
					if (!Internal.Serialize(_s, _ki.Key)) return false;
					if (!Internal.Serialize(_s, _ki.Value)) return false;
				}
			}
			return true;
		}

		public bool Deserialize(System.IO.Stream stream)
		{
			BinaryReader _s = new BinaryReader(stream);
			{
				// As with the other dictionary readers, existing keys are kept and matching keys
				// get the newly read records.
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				for (uint i = 0; i < len; ++i)
				{
					short _key;
					if (!Internal.Deserialize(_s, out _key)) return false;
					player_mission_progress_info _value = new player_mission_progress_info();
					if (!Internal.Deserialize(_s, _value)) return false;
					SetProgressTable(_key, _value);
				}
			}
			return true;
		}

		public Dictionary<short, player_mission_progress_info> GetProgressTable() { return progressTable_; }
		public bool GetProgressTable(short key, out player_mission_progress_info value) { return progressTable_.TryGetValue(key, out value); }
		public void SetProgressTable(short key, player_mission_progress_info value) { progressTable_[key] = value; }
	}

	/// <summary>
	/// Flat map from short keys to int values, with no nested objects.
	/// </summary>
	public class player_car_collection_info : IObjectBase
	{
		private Dictionary<short, int> carTable_ = new Dictionary<short, int>();

		public player_car_collection_info()
		{
		}

		public player_car_collection_info(player_car_collection_info from)
		{
			MergeFrom(from);
		}

		private static TypeInfo player_car_collection_infoTypeInfo_ = new TypeInfo(49092943, 1, "tellalix.protocol.player_car_collection_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_car_collection_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_car_collection_info();
		}

		public IObjectBase Clone()
		{
			return new player_car_collection_info(this);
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
			// Grows by 6 bytes per entry, so 10 entries give 4 + 60 = 64 bytes.
			size += (2 + 4) * carTable_.Count;
			return size;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_car_collection_info)from);
		}

		public void CopyFrom(player_car_collection_info from)
		{
			if (from == this)
				return;
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((player_car_collection_info)from);
		}

		public void MergeFrom(player_car_collection_info from)
		{
			if (from == this)
				return;
			// Values are ints, so a merge copies them outright, and later changes to the source do
			// not affect this table.
			foreach (var p in from.GetCarTable())
				SetCarTable(p.Key, p.Value);
		}

		public bool Serialize(System.IO.Stream stream)
		{
			BinaryWriter _s = new BinaryWriter(stream);
			{
				uint _cs = (uint)carTable_.Count;
				if (!Internal.Serialize(_s, _cs)) return false;
				foreach (var _ki in carTable_)
				{
					if (!Internal.Serialize(_s, _ki.Key)) return false;
					if (!Internal.Serialize(_s, _ki.Value)) return false;
				}
			}
			return true;
		}

		public bool Deserialize(System.IO.Stream stream)
		{
			BinaryReader _s = new BinaryReader(stream);
			{
				uint len;
				if (!Internal.Deserialize(_s, out len)) return false;
				for (uint i = 0; i < len; ++i)
				{
					short _key;
					if (!Internal.Deserialize(_s, out _key)) return false;
					int _value;
					if (!Internal.Deserialize(_s, out _value)) return false;
					// A key repeated in the stream keeps the last value read.
					SetCarTable(_key, _value);
				}
			}
			return true;
		}

		public Dictionary<short, int> GetCarTable() { return carTable_; }
		public bool GetCarTable(short key, out int value) { return carTable_.TryGetValue(key, out value); }
		/// <summary>
		/// Returns 0 when the key is absent; use the out overload to tell an absent key from a
		/// stored 0.
		/// </summary>
		public int GetCarTable(short key) { int value = 0; carTable_.TryGetValue(key, out value); return value; }
		public void SetCarTable(short key, int value) { carTable_[key] = value; }
	}
}
