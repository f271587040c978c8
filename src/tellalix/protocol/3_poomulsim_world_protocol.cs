/*
 * Defines binary records: per-race property tables with a music value, short-keyed tables of
 * races, missions holding a property table and three nested race tables, a table of missions, clan
 * summaries with a player number and text table, and a list of summaries. Each class implements
 * SpringCat.NET.Wave.IObjectBase: Serialize writes count-prefixed fields through a BinaryWriter,
 * Deserialize reads them back in the same order, and Size sums the same pieces. Nested records go
 * through SpringCat.NET.Wave.Internal, so writing a mission table descends through missions, race
 * tables and race infos. CopyFrom clears, then calls MergeFrom, which overwrites matching keys and
 * keeps the source's object references instead of copying them.
 */
namespace tellalix.protocol
{
	/// <summary>
	/// A table of short keys to int property values, written as a counted list of pairs, then the music.
	/// </summary>
	public class game_mission_race_info : SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Each key appears once, so setting an existing key replaces its value. Entries are
		/// written in the dictionary's enumeration order, and that order is what Deserialize sees.
		/// </summary>
		System.Collections.Generic.
		Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();
		/// <summary>
		/// Written after the whole property table, so Deserialize reads it last; Clear resets it to
		/// 0.
		/// </summary>
		int music_ = 0;

		public game_mission_race_info() { }

		/// <summary>
		/// Builds a copy by merging into the fresh, empty table; the int entries and the music
		/// value are plain values, so nothing is shared with the source.
		/// </summary>
		public game_mission_race_info( game_mission_race_info from ) { this.MergeFrom( from ); }

		/// <summary>
		/// One descriptor per class, created once and returned by both StaticTypeInfo and
		/// RuntimeTypeInfo, so every instance reports the same one.
		/// </summary>
		private static SpringCat.NET.Wave.TypeInfo game_mission_race_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( 163928271, 1, typeof( game_mission_race_info ).ToString() );
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_mission_race_infoTypeInfo_; }

		#region IObjectBase 구현
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

		/// <summary>
		/// Returns an empty instance, unlike Clone, which carries this object's data.
		/// </summary>
		public SpringCat.NET.Wave.IObjectBase NewInstance() { return new game_mission_race_info(); }

		public SpringCat.NET.Wave.IObjectBase Clone() { return new game_mission_race_info( this ); }

		public void Clear()
		{
			propTable_.Clear();
			music_ = 0;
		}

	    /// <summary>
	    /// Returns true unconditionally.
	    /// </summary>
	    public bool Initialized() {
            return true;
        }

		/// <summary>
		/// Matches the bytes Serialize writes: a 4-byte count, then 2 bytes per key and 4 per
		/// value, then the 4-byte music. For 3 entries the size is 4 + 3*2 + 3*4 + 4 = 26.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( uint ) );
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( short ) ) * propTable_.Count;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( int ) ) * propTable_.Count;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( int ) );

			return size;
		}

		/// <summary>
		/// The cast throws InvalidCastException when the object is another IObjectBase type; a null
		/// passes through to the typed overload.
		/// </summary>
		public void CopyFrom( SpringCat.NET.Wave.IObjectBase from ) { this.CopyFrom( (game_mission_race_info) from ); }
		/// <summary>
		/// The self check comes before Clear because clearing first would empty the source before
		/// it is read. A null argument gets past the check, clears this object, then throws in
		/// MergeFrom when it reads from the null.
		/// </summary>
		public void CopyFrom( game_mission_race_info from )
		{
			if( from == this )
				return;

			this.Clear();
			this.MergeFrom( from );
		}

		public void MergeFrom( SpringCat.NET.Wave.IObjectBase from ) { this.MergeFrom( (game_mission_race_info) from ); }
		/// <summary>
		/// Adds from's entries, overwriting the values of keys both share, and takes from's music
		/// even when it is 0. Example: this {1:5, 2:6} merged with from {2:9, 3:7} gives {1:5, 2:9,
		/// 3:7}. Returning on self avoids writing into a table while enumerating it.
		/// </summary>
		public void MergeFrom( game_mission_race_info from )
		{
			if( from == this ) 
				return;
			
			foreach( System.Collections.Generic.KeyValuePair<short, int> pair in from.GetPropTable() )
				this.SetPropTable( pair.Key, pair.Value );
			this.SetMusic( from.GetMusic() );
		}

		/// <summary>
		/// Writes the count as a uint, then each key and value, then music. Returns false at the
		/// first write the library reports as failed, so the stream may hold a partial record. The
		/// field order must match Deserialize.
		/// </summary>
		public bool Serialize( System.IO.Stream stream )
		{
			// The writer is not disposed here, which leaves the caller's stream open for whatever
			// is written next.
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter( stream );
			uint propTableCount = (uint) propTable_.Count;
            if (SpringCat.NET.Wave.Internal.Serialize(writer, propTableCount) == false)
				return false;

			foreach (System.Collections.Generic.KeyValuePair<short, int> pair in propTable_)
            {
                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Key) == false)
					return false;

                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Value) == false)
					return false;

			}
			if( SpringCat.NET.Wave.Internal.Serialize( writer, music_ ) == false )
				return false;

			return true;
		}

		/// <summary>
		/// Entries are added to the existing table without clearing it. A read into a used object
		/// keeps old keys that are absent from the stream, and a key repeated in the stream ends
		/// with its last value. On a failed read it returns false and keeps the entries read so
		/// far.
		/// </summary>
		public bool Deserialize( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader( stream );
			uint propTableCount = 0;
            if (SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableCount) == false)
				return false;

			// The uint count from the stream alone decides how many pairs are read; each pass
			// reads exactly one key and then one value.
			for( uint i = 0; i < propTableCount; ++i )
			{
				short propTableKey;
                if (SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableKey) == false)
					return false;

				int propTableValue;
                if (SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableValue) == false)
					return false;

				this.SetPropTable( propTableKey, propTableValue );
			}
			// Reads straight into the field, after the table, matching the write order.
			if( SpringCat.NET.Wave.Internal.Deserialize( reader, out music_ ) == false )
				return false;

			return true;
		}
		#endregion

		/// <summary>
		/// Returns the live dictionary, not a copy; changes made through it change this object and
		/// what Serialize writes.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, int> GetPropTable() { return propTable_; }
		/// <summary>
		/// Returns false, with value set to 0, when the key is absent.
		/// </summary>
		public bool GetPropTable( short key, out int value ) { return propTable_.TryGetValue( key, out value ); }
		/// <summary>
		/// Returns 0 for an absent key, so a missing key and a stored 0 look the same to the
		/// caller.
		/// </summary>
		public int GetPropTable( short key ) { int value = 0; propTable_.TryGetValue( key, out value ); return value; }
        public void SetPropTable(short key, int value)
        {
            // The indexer adds a new key or replaces an existing key's value, so duplicates never
            // throw.
            propTable_[key] = value;
        }

		/// <summary>
		/// The race's music: the song number of GameManager's song table.
		/// </summary>
		public int GetMusic() { return music_; }
		public void SetMusic( int value ) { music_ = value; }
	}

	/// <summary>
	/// Maps short keys to race info records, serialized as a uint count followed by each key and
	/// its nested record.
	/// </summary>
	public class game_mission_race_table_info : SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Values are held by reference; SetMissionRaceTable and MergeFrom store the given record
		/// objects without copying them.
		/// </summary>
		System.Collections.Generic.
		Dictionary<short, game_mission_race_info> missionRaceTable_ = new System.Collections.Generic.Dictionary<short, game_mission_race_info>();

		public game_mission_race_table_info() { }

		/// <summary>
		/// The copy holds the same game_mission_race_info objects as the source, so a change made
		/// to a record through one table shows through the other. Clone builds on this constructor.
		/// </summary>
		public game_mission_race_table_info( game_mission_race_table_info from ) { this.MergeFrom( from ); }

		private static SpringCat.NET.Wave.TypeInfo game_mission_race_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( 192151391, 1, typeof( game_mission_race_table_info ).ToString() );
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_mission_race_table_infoTypeInfo_; }

		#region IObjectBase 구현
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

		public SpringCat.NET.Wave.IObjectBase NewInstance() { return new game_mission_race_table_info(); }

		public SpringCat.NET.Wave.IObjectBase Clone() { return new game_mission_race_table_info( this ); }

		public void Clear()
		{
			missionRaceTable_.Clear();
		}

	    public bool Initialized() {
            return true;
        }

		/// <summary>
		/// Adds 4 for the count, 2 per key, and the size the library reports for each value.
		/// Example: 3 entries whose values each report 26 give 4 + 3*2 + 78 = 88.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( uint ) );
            size += System.Runtime.InteropServices.Marshal.SizeOf(typeof(short)) * missionRaceTable_.Count;
			foreach (System.Collections.Generic.KeyValuePair<short, game_mission_race_info> pair in missionRaceTable_)
            {
                size += SpringCat.NET.Wave.Internal.Size( pair.Value );
            }
			return size;
		}

		public void CopyFrom( SpringCat.NET.Wave.IObjectBase from ) { this.CopyFrom( (game_mission_race_table_info) from ); }
		public void CopyFrom( game_mission_race_table_info from )
		{
			if( from == this )
				return;

			this.Clear();
			this.MergeFrom( from );
		}

		public void MergeFrom( SpringCat.NET.Wave.IObjectBase from ) { this.MergeFrom( (game_mission_race_table_info) from ); }
		/// <summary>
		/// Copies each key and record reference from from; where both hold a key, this table ends
		/// up pointing at from's record object.
		/// </summary>
		public void MergeFrom( game_mission_race_table_info from )
		{
			if( from == this ) 
				return;
			
			foreach( System.Collections.Generic.KeyValuePair<short, game_mission_race_info> pair in from.GetMissionRaceTable() )
				this.SetMissionRaceTable( pair.Key, pair.Value );
		}

		/// <summary>
		/// Writes the count, then for each entry the key followed by the nested record through the
		/// library. Returns false at the first failure. No trailing field follows the entries.
		/// </summary>
		public bool Serialize( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter( stream );
			uint missionRaceTableCount = (uint) missionRaceTable_.Count;
            if (SpringCat.NET.Wave.Internal.Serialize(writer, missionRaceTableCount) == false)
				return false;

			foreach (System.Collections.Generic.KeyValuePair<short, game_mission_race_info> pair in missionRaceTable_)
            {
                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Key) == false)
					return false;

                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Value) == false)
					return false;

			}

			return true;
		}

		/// <summary>
		/// Each value is a new game_mission_race_info filled from the stream, so records read here
		/// are not shared with existing entries. A record read under an existing key replaces the
		/// old one. The table is not cleared first.
		/// </summary>
		public bool Deserialize( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader( stream );
			uint missionRaceTableCount = 0;
            if (SpringCat.NET.Wave.Internal.Deserialize(reader, out missionRaceTableCount) == false)
				return false;

			for( uint i = 0; i < missionRaceTableCount; ++i )
			{
				short missionRaceTableKey;
                if (SpringCat.NET.Wave.Internal.Deserialize(reader, out missionRaceTableKey) == false)
					return false;

				game_mission_race_info missionRaceTableValue;
                // The library call takes an instance to fill, so the record is created before the
                // read.
                missionRaceTableValue = new game_mission_race_info();
                if (SpringCat.NET.Wave.Internal.Deserialize( reader, missionRaceTableValue ) == false)
					return false;

				this.SetMissionRaceTable( missionRaceTableKey, missionRaceTableValue );
			}

			return true;
		}
		#endregion

		public System.Collections.Generic.Dictionary<short, game_mission_race_info> GetMissionRaceTable() { return missionRaceTable_; }
		/// <summary>
		/// Returns false, with value set to null, when the key is absent.
		/// </summary>
		public bool GetMissionRaceTable( short key, out game_mission_race_info value ) { return missionRaceTable_.TryGetValue( key, out value ); }
        public void SetMissionRaceTable(short key, game_mission_race_info value)
        {
            missionRaceTable_[key] = value;
        }
	}

	/// <summary>
	/// A mission record: a short-keyed int property table followed by three nested race tables,
	/// written and read in that fixed order.
	/// </summary>
	public class game_mission_info : SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Named key numbers that fit the short range of propTable_ keys.
		/// </summary>
		public enum KEYS
		{
			MISSION_SPECIAL_REWARD_TROPHY_KEY = 25034,
			SPECIAL_TRACK_COUNT_KEY = 25035,
		}
		System.Collections.Generic.
		Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();
		/// <summary>
		/// Each nested table starts as an empty instance, so Serialize and Size have an object for
		/// every field. The setters and MergeFrom can replace these with objects owned by another
		/// mission.
		/// </summary>
		game_mission_race_table_info raceTableInfo_ = new game_mission_race_table_info();
		game_each_race_position_table_info racePositionTable_ = new game_each_race_position_table_info();
		game_each_race_condition_table_info raceConditionTable_ = new game_each_race_condition_table_info();

		public game_mission_info() { }

		/// <summary>
		/// Property entries are copied as values, but MergeFrom takes the source's three nested
		/// table objects by reference. A clone therefore shares those tables with the original.
		/// </summary>
		public game_mission_info( game_mission_info from ) { this.MergeFrom( from ); }

		private static SpringCat.NET.Wave.TypeInfo game_mission_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( 17351631, 1, typeof( game_mission_info ).ToString() );
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_mission_infoTypeInfo_; }

		#region IObjectBase 구현
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

		public SpringCat.NET.Wave.IObjectBase NewInstance() { return new game_mission_info(); }

		public SpringCat.NET.Wave.IObjectBase Clone() { return new game_mission_info( this ); }

		/// <summary>
		/// Clears the nested tables in place rather than replacing them. If they are shared with
		/// another mission through MergeFrom or a setter, that mission's tables are emptied too.
		/// </summary>
		public void Clear()
		{
			propTable_.Clear();
            raceTableInfo_.Clear();
            racePositionTable_.Clear();
            raceConditionTable_.Clear();
		}

	    public bool Initialized() {
            return true;
        }

		/// <summary>
		/// Counts the count, keys and values as game_mission_race_info does, with no music, plus
		/// each nested table's reported size. Example: 2 properties and nested sizes 10, 4 and 4
		/// give 4 + 2*2 + 2*4 + 18 = 34.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( uint ) );
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( short ) ) * propTable_.Count;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( int ) ) * propTable_.Count;
            size += SpringCat.NET.Wave.Internal.Size(raceTableInfo_);
            size += SpringCat.NET.Wave.Internal.Size(racePositionTable_);
            size += SpringCat.NET.Wave.Internal.Size(raceConditionTable_);

			return size;
		}

		public void CopyFrom( SpringCat.NET.Wave.IObjectBase from ) { this.CopyFrom( (game_mission_info) from ); }
		public void CopyFrom( game_mission_info from )
		{
			if( from == this )
				return;

			this.Clear();
			this.MergeFrom( from );
		}

		public void MergeFrom( SpringCat.NET.Wave.IObjectBase from ) { this.MergeFrom( (game_mission_info) from ); }
		/// <summary>
		/// Property entries merge key by key. The three nested tables are replaced wholesale by
		/// from's objects instead of being merged, so race entries this mission held are no longer
		/// reachable from it.
		/// </summary>
		public void MergeFrom( game_mission_info from )
		{
			if( from == this ) 
				return;
			
			foreach( System.Collections.Generic.KeyValuePair<short, int> pair in from.GetPropTable() )
				this.SetPropTable( pair.Key, pair.Value );
			
            this.SetRaceTableInfo(from.GetRaceTableInfo());
            this.SetRacePositionTable(from.GetRacePositionTable());
            this.SetRaceConditionTable(from.GetRaceConditionTable());
		}

		/// <summary>
		/// Writes the property count, the pairs, the race table, the position table and then the
		/// condition table; Deserialize relies on this exact order.
		/// </summary>
		public bool Serialize( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter( stream );
			uint propTableCount = (uint) propTable_.Count;
            if (SpringCat.NET.Wave.Internal.Serialize(writer, propTableCount) == false)
				return false;

			foreach (System.Collections.Generic.KeyValuePair<short, int> pair in propTable_)
            {
                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Key) == false)
					return false;

                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Value) == false)
					return false;

			}

            if (SpringCat.NET.Wave.Internal.Serialize(writer, raceTableInfo_) == false)
				return false;

            if (SpringCat.NET.Wave.Internal.Serialize(writer, racePositionTable_) == false)
				return false;

            if (SpringCat.NET.Wave.Internal.Serialize(writer, raceConditionTable_) == false)
				return false;

			return true;
		}

		/// <summary>
		/// The property table is added to without clearing. The three nested tables are read into
		/// the objects already held, not into new ones.
		/// </summary>
		public bool Deserialize( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader( stream );
			uint propTableCount = 0;
            if (SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableCount) == false)
				return false;

			for( uint i = 0; i < propTableCount; ++i )
			{
				short propTableKey;
                if (SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableKey) == false)
					return false;

				int propTableValue;
                if (SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableValue) == false)
					return false;

				this.SetPropTable( propTableKey, propTableValue );
			}

            if (SpringCat.NET.Wave.Internal.Deserialize(reader, raceTableInfo_) == false)
				return false;

            if (SpringCat.NET.Wave.Internal.Deserialize(reader, racePositionTable_) == false)
				return false;

            if (SpringCat.NET.Wave.Internal.Deserialize(reader, raceConditionTable_) == false)
				return false;

			return true;
		}
		#endregion

		public System.Collections.Generic.Dictionary<short, int> GetPropTable() { return propTable_; }
		public bool GetPropTable( short key, out int value ) { return propTable_.TryGetValue( key, out value ); }
		public int GetPropTable( short key ) { int value = 0; propTable_.TryGetValue( key, out value ); return value; }
        public void SetPropTable(short key, int value)
        {
            propTable_[key] = value;
        }
		public game_mission_race_table_info GetRaceTableInfo() { return raceTableInfo_; }
		/// <summary>
		/// Stores the given object itself, so later changes through either reference affect this
		/// mission.
		/// </summary>
		public void SetRaceTableInfo( game_mission_race_table_info value ) { raceTableInfo_ = value; }
		public game_each_race_position_table_info GetRacePositionTable() { return racePositionTable_; }
		public void SetRacePositionTable( game_each_race_position_table_info value ) { racePositionTable_ = value; }
		public game_each_race_condition_table_info GetRaceConditionTable() { return raceConditionTable_; }
		public void SetRaceConditionTable( game_each_race_condition_table_info value ) { raceConditionTable_ = value; }
	}

	/// <summary>
	/// Maps short mission keys to game_mission_info records.
	/// </summary>
	public class game_mission_table_info : SpringCat.NET.Wave.IObjectBase
	{
		System.Collections.Generic.
		Dictionary<short, game_mission_info> missionTable_ = new System.Collections.Generic.Dictionary<short, game_mission_info>();

		public game_mission_table_info() { }

		public game_mission_table_info( game_mission_table_info from ) { this.MergeFrom( from ); }

		private static SpringCat.NET.Wave.TypeInfo game_mission_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( 62792799, 1, typeof( game_mission_table_info ).ToString() );
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_mission_table_infoTypeInfo_; }

		#region IObjectBase 구현
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

		public SpringCat.NET.Wave.IObjectBase NewInstance() { return new game_mission_table_info(); }

		public SpringCat.NET.Wave.IObjectBase Clone() { return new game_mission_table_info( this ); }

		public void Clear()
		{
			missionTable_.Clear();
		}

	    public bool Initialized() {
            return true;
        }

		/// <summary>
		/// Adds 4 for the count, 2 per key, and each mission's reported size. Example: two missions
		/// reporting 34 and 40 give 4 + 2*2 + 74 = 82.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( uint ) );
            size += System.Runtime.InteropServices.Marshal.SizeOf(typeof(short)) * missionTable_.Count;
			foreach (System.Collections.Generic.KeyValuePair<short, game_mission_info> pair in missionTable_)
            {
                size += SpringCat.NET.Wave.Internal.Size( pair.Value );
            }
			return size;
		}

		public void CopyFrom( SpringCat.NET.Wave.IObjectBase from ) { this.CopyFrom( (game_mission_table_info) from ); }
		public void CopyFrom( game_mission_table_info from )
		{
			if( from == this )
				return;

			this.Clear();
			this.MergeFrom( from );
		}

		public void MergeFrom( SpringCat.NET.Wave.IObjectBase from ) { this.MergeFrom( (game_mission_table_info) from ); }
		/// <summary>
		/// Takes from's game_mission_info objects by reference; a key present in both tables now
		/// points at from's object.
		/// </summary>
		public void MergeFrom( game_mission_table_info from )
		{
			if( from == this ) 
				return;
			
			foreach( System.Collections.Generic.KeyValuePair<short, game_mission_info> pair in from.GetMissionTable() )
				this.SetMissionTable( pair.Key, pair.Value );
		}

		public bool Serialize( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter( stream );
			uint missionTableCount = (uint) missionTable_.Count;
            if (SpringCat.NET.Wave.Internal.Serialize(writer, missionTableCount) == false)
				return false;

			foreach (System.Collections.Generic.KeyValuePair<short, game_mission_info> pair in missionTable_)
            {
                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Key) == false)
					return false;

                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Value) == false)
					return false;

			}

			return true;
		}

		/// <summary>
		/// Creates a fresh game_mission_info for each entry, so its three nested tables start empty
		/// before the library fills them. The table is not cleared first.
		/// </summary>
		public bool Deserialize( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader( stream );
			uint missionTableCount = 0;
            if (SpringCat.NET.Wave.Internal.Deserialize(reader, out missionTableCount) == false)
				return false;

			for( uint i = 0; i < missionTableCount; ++i )
			{
				short missionTableKey;
                if (SpringCat.NET.Wave.Internal.Deserialize(reader, out missionTableKey) == false)
					return false;

				game_mission_info missionTableValue;
                missionTableValue = new game_mission_info();
                if (SpringCat.NET.Wave.Internal.Deserialize( reader, missionTableValue ) == false)
					return false;

				this.SetMissionTable( missionTableKey, missionTableValue );
			}

			return true;
		}
		#endregion

		public System.Collections.Generic.Dictionary<short, game_mission_info> GetMissionTable() { return missionTable_; }
		/// <summary>
		/// Returns false, with value set to null, when the key is absent.
		/// </summary>
		public bool GetMissionTable( short key, out game_mission_info value ) { return missionTable_.TryGetValue( key, out value ); }
        public void SetMissionTable(short key, game_mission_info value)
        {
            missionTable_[key] = value;
        }
	}

	/// <summary>
	/// A clan mission summary: an int property table, a long player number and a short-keyed text
	/// table, serialized in that order.
	/// </summary>
	public class game_clan_mission_summary_info : SpringCat.NET.Wave.IObjectBase
	{
		// creator is a text key.
		public enum table
		{
			creator = prop.nickname,
			level = prop.clan_mission_level,
			prize_badge = prop.reward_badge,
			/// <summary>
			/// racer and win use literal numbers, while the other members take their values from
			/// prop's members.
			/// </summary>
			racer = 25037,
			target = prop.clan_mission_no,
			win = 25038,
		}
		System.Collections.Generic.
		Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();
		/// <summary>
		/// Written between the two tables; Clear resets it to 0.
		/// </summary>
		long playerNo_;
		/// <summary>
		/// Written as its own uint count, then each key followed by its string through the
		/// library's Unicode string routines.
		/// </summary>
		System.Collections.Generic.
		Dictionary<short, string> textTable_ = new System.Collections.Generic.Dictionary<short, string>();

		public game_clan_mission_summary_info() { }

		public game_clan_mission_summary_info( game_clan_mission_summary_info from ) { this.MergeFrom( from ); }

		private static SpringCat.NET.Wave.TypeInfo game_clan_mission_summary_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( 221050591, 1, typeof( game_clan_mission_summary_info ).ToString() );
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_clan_mission_summary_infoTypeInfo_; }

		#region IObjectBase 구현
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

		public SpringCat.NET.Wave.IObjectBase NewInstance() { return new game_clan_mission_summary_info(); }

		public SpringCat.NET.Wave.IObjectBase Clone() { return new game_clan_mission_summary_info( this ); }

		public void Clear()
		{
			propTable_.Clear();
			playerNo_ = 0;
			textTable_.Clear();
		}

	    public bool Initialized() {
            return true;
        }

		/// <summary>
		/// Adds up two count-prefixed tables: 4 plus 6 per property entry, then the library's size
		/// for the long, then 4 plus 2 per text key plus each string's size from SizeUnicodeString.
		/// Example: 1 property and no text entries give 4 + 6 + the long's size + 4.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( uint ) );
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( short ) ) * propTable_.Count;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( int ) ) * propTable_.Count;
            size += SpringCat.NET.Wave.Internal.Size(playerNo_);
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( uint ) );
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( short ) ) * textTable_.Count;
			foreach (System.Collections.Generic.KeyValuePair<short, string> pair in textTable_)
            {
                size += SpringCat.NET.Wave.Internal.SizeUnicodeString(pair.Value);
            }

			return size;
		}

		public void CopyFrom( SpringCat.NET.Wave.IObjectBase from ) { this.CopyFrom( (game_clan_mission_summary_info) from ); }
		public void CopyFrom( game_clan_mission_summary_info from )
		{
			if( from == this )
				return;

			this.Clear();
			this.MergeFrom( from );
		}

		public void MergeFrom( SpringCat.NET.Wave.IObjectBase from ) { this.MergeFrom( (game_clan_mission_summary_info) from ); }
		/// <summary>
		/// Properties and texts merge key by key, with from's values winning. The player number is
		/// always replaced by from's, even when it is 0.
		/// </summary>
		public void MergeFrom( game_clan_mission_summary_info from )
		{
			if( from == this ) 
				return;
			
			foreach( System.Collections.Generic.KeyValuePair<short, int> pair in from.GetPropTable() )
				this.SetPropTable( pair.Key, pair.Value );
			
            this.SetPlayerNo(from.GetPlayerNo());
			
			foreach( System.Collections.Generic.KeyValuePair<short, string> pair in from.GetTextTable() )
				this.SetTextTable( pair.Key, pair.Value );
		}

		/// <summary>
		/// The text table comes last, after the player number. Its values go through
		/// SerializeUnicodeString, not the plain Serialize used for the keys.
		/// </summary>
		public bool Serialize( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter( stream );
			uint propTableCount = (uint) propTable_.Count;
            if (SpringCat.NET.Wave.Internal.Serialize(writer, propTableCount) == false)
				return false;

			foreach (System.Collections.Generic.KeyValuePair<short, int> pair in propTable_)
            {
                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Key) == false)
					return false;

                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Value) == false)
					return false;

			}

            if (SpringCat.NET.Wave.Internal.Serialize(writer, playerNo_) == false)
				return false;

			uint textTableCount = (uint) textTable_.Count;
            if (SpringCat.NET.Wave.Internal.Serialize(writer, textTableCount) == false)
				return false;

			foreach (System.Collections.Generic.KeyValuePair<short, string> pair in textTable_)
            {
                if (SpringCat.NET.Wave.Internal.Serialize(writer, pair.Key) == false)
					return false;

                if (SpringCat.NET.Wave.Internal.SerializeUnicodeString(writer, pair.Value) == false)
					return false;

			}

			return true;
		}

		/// <summary>
		/// Both tables are added to without clearing, while the player number is overwritten.
		/// Returns false at the first failed read and keeps the fields read so far.
		/// </summary>
		public bool Deserialize( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader( stream );
			uint propTableCount = 0;
            if (SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableCount) == false)
				return false;

			for( uint i = 0; i < propTableCount; ++i )
			{
				short propTableKey;
                if (SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableKey) == false)
					return false;

				int propTableValue;
                if (SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableValue) == false)
					return false;

				this.SetPropTable( propTableKey, propTableValue );
			}

            if (SpringCat.NET.Wave.Internal.Deserialize(reader, out playerNo_) == false)
				return false;

			uint textTableCount = 0;
            if (SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableCount) == false)
				return false;

			// This loop runs on the text table's own count, read after the player number and
			// independent of the property count.
			for( uint i = 0; i < textTableCount; ++i )
			{
				short textTableKey;
                if (SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableKey) == false)
					return false;

				string textTableValue;
                if (SpringCat.NET.Wave.Internal.DeserializeUnicodeString(reader, out textTableValue) == false)
					return false;

				this.SetTextTable( textTableKey, textTableValue );
			}

			return true;
		}
		#endregion

		public System.Collections.Generic.Dictionary<short, int> GetPropTable() { return propTable_; }
		public bool GetPropTable( short key, out int value ) { return propTable_.TryGetValue( key, out value ); }
		public int GetPropTable( short key ) { int value = 0; propTable_.TryGetValue( key, out value ); return value; }
        public void SetPropTable(short key, int value)
        {
            propTable_[key] = value;
        }
		public long GetPlayerNo() { return playerNo_; }
		public void SetPlayerNo( long value ) { playerNo_ = value; }
		public System.Collections.Generic.Dictionary<short, string> GetTextTable() { return textTable_; }
		public bool GetTextTable( short key, out string value ) { return textTable_.TryGetValue( key, out value ); }
		public string GetTextTable( short key ) { string value = string.Empty; textTable_.TryGetValue( key, out value ); return value; }
        public void SetTextTable(short key, string value)
        {
            textTable_[key] = value;
        }
	}

	/// <summary>
	/// An ordered array of clan mission summaries, serialized as a uint length followed by each
	/// summary, so element order survives a round trip.
	/// </summary>
	public class game_clan_mission_summary_list_info : SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Starts as an empty array rather than null, so Size, Serialize and MergeFrom can read
		/// Length on a new instance.
		/// </summary>
		game_clan_mission_summary_info[] listInfo_ = new game_clan_mission_summary_info[0];

		public game_clan_mission_summary_list_info() { }

		public game_clan_mission_summary_list_info( game_clan_mission_summary_list_info from ) { this.MergeFrom( from ); }

		private static SpringCat.NET.Wave.TypeInfo game_clan_mission_summary_list_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( 190263535, 1, typeof( game_clan_mission_summary_list_info ).ToString() );
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() { return game_clan_mission_summary_list_infoTypeInfo_; }

		#region IObjectBase 구현
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }

		public SpringCat.NET.Wave.IObjectBase NewInstance() { return new game_clan_mission_summary_list_info(); }

		public SpringCat.NET.Wave.IObjectBase Clone() { return new game_clan_mission_summary_list_info( this ); }

		public void Clear()
		{
			// Resizing to 0 assigns a new empty array when the old one had elements; an array a
			// caller got from GetListInfo keeps its old elements.
			System.Array.Resize<game_clan_mission_summary_info>( ref listInfo_, 0 );
		}

	    public bool Initialized() {
            return true;
        }

		/// <summary>
		/// Adds 4 for the length plus each element's reported size, with no per-element key.
		/// Example: three summaries reporting 20 each give 4 + 60 = 64.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += System.Runtime.InteropServices.Marshal.SizeOf( typeof( uint ) );
			for ( uint i = 0; i != listInfo_.Length; ++i )
                size += SpringCat.NET.Wave.Internal.Size(listInfo_[i]);
			return size;
		}

		public void CopyFrom( SpringCat.NET.Wave.IObjectBase from ) { this.CopyFrom( (game_clan_mission_summary_list_info) from ); }
		public void CopyFrom( game_clan_mission_summary_list_info from )
		{
			if( from == this )
				return;

			this.Clear();
			this.MergeFrom( from );
		}

		public void MergeFrom( SpringCat.NET.Wave.IObjectBase from ) { this.MergeFrom( (game_clan_mission_summary_list_info) from ); }
		/// <summary>
		/// Appends from's elements after this object's own, keeping both orders; the element
		/// objects are shared, not copied. Example: lengths 2 and 3 give 5, with from's items at
		/// indices 2 to 4. The self check stops an object from appending its own items.
		/// </summary>
		public void MergeFrom( game_clan_mission_summary_list_info from )
		{
			if( from == this ) 
				return;
			
			int listInfoLength = this.listInfo_.Length;
			System.Array.Resize<game_clan_mission_summary_info>( ref this.listInfo_, listInfoLength + from.listInfo_.Length );
			System.Array.Copy( from.listInfo_, 0, this.listInfo_, listInfoLength, from.listInfo_.Length );
		}

		public bool Serialize( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter( stream );
			uint listInfoLength = (uint) listInfo_.Length;
            if (SpringCat.NET.Wave.Internal.Serialize(writer, listInfoLength) == false)
				return false;

			for ( uint i = 0; i < listInfoLength; ++i )
            {
                if (SpringCat.NET.Wave.Internal.Serialize(writer, listInfo_[i]) == false)
					return false;

			}

			return true;
		}

		/// <summary>
		/// Collects elements in a List and assigns listInfo_ only after every read succeeds, so a
		/// failed read returns false and leaves the previous array untouched. Unlike the dictionary
		/// classes, a successful read replaces the current content rather than extending it.
		/// </summary>
		public bool Deserialize( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader( stream );
			uint listInfoLength = 0;
            if (SpringCat.NET.Wave.Internal.Deserialize(reader, out listInfoLength) == false)
				return false;

			System.Collections.Generic.List<game_clan_mission_summary_info> listInfo = new System.Collections.Generic.List<game_clan_mission_summary_info>();
			for ( uint i = 0; i < listInfoLength; ++i )
            {
                game_clan_mission_summary_info temp = new game_clan_mission_summary_info();
                if (SpringCat.NET.Wave.Internal.Deserialize( reader, temp ) == false)
					return false;

				listInfo.Add( temp );
			}

			listInfo_ = listInfo.ToArray();
			return true;
		}
		#endregion

		/// <summary>
		/// Returns the live array, so writes to its slots change this object. AddListInfo and
		/// RemoveListInfo swap in a new array, after which one returned earlier no longer tracks
		/// this object.
		/// </summary>
		public game_clan_mission_summary_info[] GetListInfo() { return listInfo_; }
		/// <summary>
		/// Indexes the array directly; an index outside 0 to Length-1 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public game_clan_mission_summary_info GetListInfo( int index ) { return listInfo_[index]; }
		/// <summary>
		/// Keeps the caller's array itself, not a copy.
		/// </summary>
		public void SetListInfo( game_clan_mission_summary_info[] listInfo ) { listInfo_ = listInfo; }
		/// <summary>
		/// Grows the array by one and puts the item in the last slot; each call copies the whole
		/// array.
		/// </summary>
		public void AddListInfo( game_clan_mission_summary_info listInfo ) { System.Array.Resize<game_clan_mission_summary_info>( ref listInfo_, listInfo_.Length + 1 ); listInfo_[listInfo_.Length-1] = listInfo; }
		/// <summary>
		/// Removes the first element that is the same object as listInfo, by reference comparison,
		/// and does nothing if none matches. Example: for [a, b, c], removing b stops at i = 1,
		/// shifts c into index 1, then shrinks the array to [a, c].
		/// </summary>
		public void RemoveListInfo( game_clan_mission_summary_info listInfo )
		{
			int i = 0;
			for ( ; i < listInfo_.Length; ++i )
				if ( listInfo_[i] == listInfo )
					break;

			if ( i == listInfo_.Length )
				return;

			// Starting at the match, shifts each later element one slot left, so the last slot
			// holds a duplicate that the following resize drops.
			for ( ; i < listInfo_.Length-1; ++i )
				listInfo_[i] = listInfo_[i+1];

			System.Array.Resize<game_clan_mission_summary_info>( ref listInfo_, listInfo_.Length - 1 );
		}
	}
}
