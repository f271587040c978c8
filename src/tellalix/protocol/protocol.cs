/*
 * Wave message classes that each hold one dictionary keyed by short, and that can size, copy,
 * merge, clone and stream themselves through the SpringCat.NET.Wave.IObjectBase contract. Three
 * classes map keys to int values. The rest map keys to another message, forming nests such as
 * game_each_race_reward_table_info → game_race_reward_type_table_info →
 * game_race_reward_item_table_info and game_stage_table_info → game_stage_info. Serialize writes a
 * uint entry count, then each key followed by its value, handing nested values to
 * SpringCat.NET.Wave.Internal as IObjectBase. Deserialize reads that layout back and stores
 * entries through the Set method. The copy constructor, Clone and CopyFrom all funnel into
 * MergeFrom, which overwrites per key.
 */
#pragma warning disable 0414
namespace tellalix.protocol
{
	/// <summary>
	/// Table from a short key to a game_race_position_table_info message; every operation here
	/// works on the single dictionary racePositionTable_.
	/// </summary>
	public class game_each_race_position_table_info:SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Holds all of this object's state. It is created once and never reassigned, so a
		/// reference obtained from GetRacePositionTable stays tied to this object across Clear,
		/// CopyFrom and Deserialize.
		/// </summary>
		private System.Collections.Generic.Dictionary<short, game_race_position_table_info> racePositionTable_ = new System.Collections.Generic.Dictionary<short, game_race_position_table_info>();
		public game_each_race_position_table_info()
		{
		}
		/// <summary>
		/// Fills the new, empty table through MergeFrom, storing each value of from under the same
		/// key; no new game_race_position_table_info is built here.
		/// </summary>
		public game_each_race_position_table_info(game_each_race_position_table_info from)
		{
			MergeFrom ( from ) ;
		}
		/// <summary>
		/// Type descriptor shared by all instances and returned by both StaticTypeInfo and
		/// RuntimeTypeInfo; its two numbers and name string are passed unchanged to
		/// SpringCat.NET.Wave.TypeInfo.
		/// </summary>
		private static SpringCat.NET.Wave.TypeInfo game_each_race_position_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo ( (uint)185431951 , (uint) 1 , "tellalix.protocol.game_each_race_position_table_info" ) ;
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo ( )
		{
			return game_each_race_position_table_infoTypeInfo_ ;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo ( )
		{
			return StaticTypeInfo();
		}
		/// <summary>
		/// Returns an empty table of the same type, unlike Clone, which carries the entries over.
		/// </summary>
		public SpringCat.NET.Wave.IObjectBase NewInstance ( )
		{
			return new tellalix.protocol.game_each_race_position_table_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone ( )
		{
			return new game_each_race_position_table_info ( this ) ;
		}
		/// <summary>
		/// Empties the dictionary in place rather than replacing it, so anyone holding the result
		/// of GetRacePositionTable sees it become empty too.
		/// </summary>
		public void Clear ( )
		{
			racePositionTable_.Clear();
		}
		/// <summary>
		/// Reports true unconditionally, so an empty table counts as complete.
		/// </summary>
		public bool Initialized ( )
		{
			return true ;
		}
		/// <summary>
		/// Counts 4 bytes for the entry count and 2 per short key, then adds the library's size for
		/// each nested value. For example, two entries whose values each size to 10 give 4 + 2*2 +
		/// 10 + 10 = 28.
		/// </summary>
		public int Size ( )
		{
			int size = 0;
			size += 4 ;
			size += 2 * racePositionTable_.Count;
			foreach(System.Collections.Generic.KeyValuePair<short, game_race_position_table_info> pair in racePositionTable_)
			{
			size += SpringCat.NET.Wave.Internal.Size ( (SpringCat.NET.Wave.IObjectBase)pair.Value ) ;
			}
			return size ;
		}
		/// <summary>
		/// Casts before delegating, so passing any other IObjectBase type throws
		/// InvalidCastException.
		/// </summary>
		public void CopyFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			CopyFrom((game_each_race_position_table_info)from);
		}
		/// <summary>
		/// Replaces the contents by clearing, then merging. The self check must come first:
		/// clearing this before merging from itself would leave it empty.
		/// </summary>
		public void CopyFrom ( game_each_race_position_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			Clear ( ) ;
			MergeFrom ( from ) ;
		}
		public void MergeFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			MergeFrom((game_each_race_position_table_info)from);
		}
		/// <summary>
		/// Adds or overwrites one entry per key of from and keeps keys that from lacks. For
		/// example, {1:A, 2:B} merged with {2:C} becomes {1:A, 2:C}. Merging with itself returns at
		/// once, and a null from throws NullReferenceException at the GetRacePositionTable call.
		/// </summary>
		public void MergeFrom ( game_each_race_position_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			foreach(System.Collections.Generic.KeyValuePair<short, game_race_position_table_info> pair in from.GetRacePositionTable())
			{
				SetRacePositionTable(pair.Key , pair.Value );
			}
		}
		/// <summary>
		/// Writes the count as a uint, then for each entry the short key and then the value as
		/// IObjectBase. It returns false at the first failed write, leaving whatever was already
		/// written in the stream. Entries go out in dictionary enumeration order; the reader keys
		/// by value, so that order carries no meaning.
		/// </summary>
		public bool Serialize ( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter ( stream ) ;
			uint t_racePositionTable_Count = (uint)racePositionTable_.Count;
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_racePositionTable_Count ) ) {
			return false;
			}
			foreach ( System.Collections.Generic.KeyValuePair<short, game_race_position_table_info> t_racePositionTable_ in racePositionTable_ ) {
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_racePositionTable_.Key ) ) {
			return false;
			}
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , (SpringCat.NET.Wave.IObjectBase)t_racePositionTable_.Value ) ) {
			return false;
			}
			}
			return true ;
		}
		/// <summary>
		/// Reads the layout Serialize writes and builds a fresh game_race_position_table_info for
		/// every value. Existing entries are not cleared first, so read entries merge over them,
		/// and a key repeated in the stream keeps its last value. A failed read returns false with
		/// the entries read so far already stored.
		/// </summary>
		public bool Deserialize ( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader ( stream ) ;
			uint sp_racePositionTable_Count = 0;
			if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_racePositionTable_Count ) ) {
				return false ;
			}
			// The count comes straight from the stream; a count of 0 adds nothing and returns
			// true.
			for ( uint i_racePositionTable_=0; i_racePositionTable_<sp_racePositionTable_Count; ++i_racePositionTable_ ) {
				short sp_racePositionTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_racePositionTable_ ) ) {
					return false ;
				}
				// A new object per entry, so no two keys end up sharing one deserialized value.
				game_race_position_table_info value_racePositionTable_ = new game_race_position_table_info();
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , (SpringCat.NET.Wave.IObjectBase)value_racePositionTable_ ) ) {
					return false ;
				}
			SetRacePositionTable(sp_racePositionTable_ , value_racePositionTable_ );
			}
			return true ;
		}
		/// <summary>
		/// Returns the live dictionary, not a copy. Changes made through it alter this table
		/// directly, and MergeFrom on another table iterates it as the source.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, game_race_position_table_info> GetRacePositionTable ( )
		{
			return racePositionTable_ ;
		}
		/// <summary>
		/// Returns false, with value set to its type's default, when the key is absent.
		/// </summary>
		public bool GetRacePositionTable ( short key , out game_race_position_table_info value )
		{
			return racePositionTable_.TryGetValue(key , out value ) ;
		}
		/// <summary>
		/// The indexer adds a new key or overwrites an existing one, so duplicates never throw.
		/// </summary>
		public void SetRacePositionTable ( short key , game_race_position_table_info value )
		{
			racePositionTable_[key] = value;
		}
	}
	/// <summary>
	/// Property bag from short keys to int values. Because values are plain ints, copies and merges
	/// duplicate the numbers instead of sharing objects.
	/// </summary>
	public class game_stage_info:SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Named key for propTable_. 25036 lies inside the short range (up to 32767), so it can be
		/// cast to short and passed to GetPropTable or SetPropTable.
		/// </summary>
		public enum KEYS
		{
			TOTAL_TROPHY_KEY = 25036,
		}
		// Values of the stage's clear condition key.
		public enum clear_condition_type
		{
			time = 2,
		}
		/// <summary>
		/// Sole state of the message; each key maps to one int, and a key set twice keeps the later
		/// value.
		/// </summary>
		private System.Collections.Generic.Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();
		public game_stage_info()
		{
		}
		/// <summary>
		/// Values are ints, so after construction this copy is independent of from.
		/// </summary>
		public game_stage_info(game_stage_info from)
		{
			MergeFrom ( from ) ;
		}
		/// <summary>
		/// Descriptor returned by StaticTypeInfo and RuntimeTypeInfo for every game_stage_info.
		/// </summary>
		private static SpringCat.NET.Wave.TypeInfo game_stage_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo ( (uint)47178591 , (uint) 1 , "tellalix.protocol.game_stage_info" ) ;
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo ( )
		{
			return game_stage_infoTypeInfo_ ;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo ( )
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance ( )
		{
			return new tellalix.protocol.game_stage_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone ( )
		{
			return new game_stage_info ( this ) ;
		}
		public void Clear ( )
		{
			propTable_.Clear();
		}
		public bool Initialized ( )
		{
			return true ;
		}
		/// <summary>
		/// Fixed-width count: 4 bytes for the entry count plus 6 per entry (2 for the short key, 4
		/// for the int). Three properties give 4 + 6 + 12 = 22; an empty table gives 4.
		/// </summary>
		public int Size ( )
		{
			int size = 0;
			size += 4 ;
			size += 2 * propTable_.Count;
			size += 4 * propTable_.Count;
			return size ;
		}
		public void CopyFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			CopyFrom((game_stage_info)from);
		}
		/// <summary>
		/// Self check first, otherwise Clear would wipe the source before MergeFrom reads it.
		/// </summary>
		public void CopyFrom ( game_stage_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			Clear ( ) ;
			MergeFrom ( from ) ;
		}
		public void MergeFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			MergeFrom((game_stage_info)from);
		}
		/// <summary>
		/// Per-key overwrite: keys only in this table survive, and keys in both take from's value.
		/// </summary>
		public void MergeFrom ( game_stage_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			foreach(System.Collections.Generic.KeyValuePair<short, int> pair in from.GetPropTable())
			{
				SetPropTable(pair.Key , pair.Value );
			}
		}
		/// <summary>
		/// Same count-then-pairs layout as the nested tables, but each int value is written
		/// directly instead of as an IObjectBase.
		/// </summary>
		public bool Serialize ( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter ( stream ) ;
			uint t_propTable_Count = (uint)propTable_.Count;
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_propTable_Count ) ) {
			return false;
			}
			foreach ( System.Collections.Generic.KeyValuePair<short, int> t_propTable_ in propTable_ ) {
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_propTable_.Key ) ) {
			return false;
			}
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_propTable_.Value ) ) {
			return false;
			}
			}
			return true ;
		}
		/// <summary>
		/// Merges read pairs over existing ones without clearing. It stops with false on the first
		/// failed read, keeping the pairs already stored.
		/// </summary>
		public bool Deserialize ( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader ( stream ) ;
			uint sp_propTable_Count = 0;
			if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_propTable_Count ) ) {
				return false ;
			}
			for ( uint i_propTable_=0; i_propTable_<sp_propTable_Count; ++i_propTable_ ) {
				short sp_propTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_propTable_ ) ) {
					return false ;
				}
				int value_propTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out value_propTable_ ) ) {
					return false ;
				}
			SetPropTable(sp_propTable_ , value_propTable_ );
			}
			return true ;
		}
		/// <summary>
		/// Live dictionary; editing it bypasses SetPropTable but has the same effect.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, int> GetPropTable ( )
		{
			return propTable_ ;
		}
		public bool GetPropTable ( short key , out int value )
		{
			return propTable_.TryGetValue(key , out value ) ;
		}
		/// <summary>
		/// Returns 0 for an absent key, which cannot be told apart from a stored 0; use the out
		/// overload when that difference matters.
		/// </summary>
		public int GetPropTable ( short key )
		{
			int ret=0;
			propTable_.TryGetValue ( key , out ret ) ;
			return ret ;
		}
		/// <summary>
		/// Inserts or overwrites the value for key.
		/// </summary>
		public void SetPropTable ( short key , int value )
		{
			propTable_[key] = value;
		}
	}
	/// <summary>
	/// Maps a short key to a game_stage_info. MergeFrom, the copy constructor and Clone store the
	/// very same game_stage_info objects as the source, so changing a nested stage's properties
	/// through one table shows up in the other.
	/// </summary>
	public class game_stage_table_info:SpringCat.NET.Wave.IObjectBase
	{
		private System.Collections.Generic.Dictionary<short, game_stage_info> stageTable_ = new System.Collections.Generic.Dictionary<short, game_stage_info>();
		public game_stage_table_info()
		{
		}
		public game_stage_table_info(game_stage_table_info from)
		{
			MergeFrom ( from ) ;
		}
		private static SpringCat.NET.Wave.TypeInfo game_stage_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo ( (uint)7963887 , (uint) 1 , "tellalix.protocol.game_stage_table_info" ) ;
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo ( )
		{
			return game_stage_table_infoTypeInfo_ ;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo ( )
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance ( )
		{
			return new tellalix.protocol.game_stage_table_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone ( )
		{
			return new game_stage_table_info ( this ) ;
		}
		public void Clear ( )
		{
			stageTable_.Clear();
		}
		public bool Initialized ( )
		{
			return true ;
		}
		/// <summary>
		/// 4 bytes for the count, 2 per key, plus the library's size for each nested
		/// game_stage_info.
		/// </summary>
		public int Size ( )
		{
			int size = 0;
			size += 4 ;
			size += 2 * stageTable_.Count;
			foreach(System.Collections.Generic.KeyValuePair<short, game_stage_info> pair in stageTable_)
			{
			size += SpringCat.NET.Wave.Internal.Size ( (SpringCat.NET.Wave.IObjectBase)pair.Value ) ;
			}
			return size ;
		}
		public void CopyFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			CopyFrom((game_stage_table_info)from);
		}
		/// <summary>
		/// Clears only the outer dictionary. The game_stage_info objects it held are dropped from
		/// it, not emptied, so other tables referencing them keep their contents.
		/// </summary>
		public void CopyFrom ( game_stage_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			Clear ( ) ;
			MergeFrom ( from ) ;
		}
		public void MergeFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			MergeFrom((game_stage_table_info)from);
		}
		/// <summary>
		/// Copies references to the source's game_stage_info values, not their properties; a key in
		/// both tables ends up pointing at from's object.
		/// </summary>
		public void MergeFrom ( game_stage_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			foreach(System.Collections.Generic.KeyValuePair<short, game_stage_info> pair in from.GetStageTable())
			{
				SetStageTable(pair.Key , pair.Value );
			}
		}
		/// <summary>
		/// Each stage is written after its key as an IObjectBase; a failed nested write stops the
		/// loop and returns false.
		/// </summary>
		public bool Serialize ( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter ( stream ) ;
			uint t_stageTable_Count = (uint)stageTable_.Count;
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_stageTable_Count ) ) {
			return false;
			}
			foreach ( System.Collections.Generic.KeyValuePair<short, game_stage_info> t_stageTable_ in stageTable_ ) {
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_stageTable_.Key ) ) {
			return false;
			}
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , (SpringCat.NET.Wave.IObjectBase)t_stageTable_.Value ) ) {
			return false;
			}
			}
			return true ;
		}
		/// <summary>
		/// Every entry gets a newly built game_stage_info, so a deserialized table shares no stage
		/// objects with any other table.
		/// </summary>
		public bool Deserialize ( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader ( stream ) ;
			uint sp_stageTable_Count = 0;
			if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_stageTable_Count ) ) {
				return false ;
			}
			for ( uint i_stageTable_=0; i_stageTable_<sp_stageTable_Count; ++i_stageTable_ ) {
				short sp_stageTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_stageTable_ ) ) {
					return false ;
				}
				game_stage_info value_stageTable_ = new game_stage_info();
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , (SpringCat.NET.Wave.IObjectBase)value_stageTable_ ) ) {
					return false ;
				}
			SetStageTable(sp_stageTable_ , value_stageTable_ );
			}
			return true ;
		}
		/// <summary>
		/// Live dictionary of stage objects; both it and the stages inside can be changed in place.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, game_stage_info> GetStageTable ( )
		{
			return stageTable_ ;
		}
		/// <summary>
		/// On a miss, value is null and the result is false.
		/// </summary>
		public bool GetStageTable ( short key , out game_stage_info value )
		{
			return stageTable_.TryGetValue(key , out value ) ;
		}
		/// <summary>
		/// Stores the given reference itself, so later changes to value show up through this table.
		/// </summary>
		public void SetStageTable ( short key , game_stage_info value )
		{
			stageTable_[key] = value;
		}
	}
	/// <summary>
	/// Same short-to-int property table shape as game_stage_info, with its own type descriptor and
	/// no named-key enums.
	/// </summary>
	public class game_stage_race_info:SpringCat.NET.Wave.IObjectBase
	{
		private System.Collections.Generic.Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();
		public game_stage_race_info()
		{
		}
		public game_stage_race_info(game_stage_race_info from)
		{
			MergeFrom ( from ) ;
		}
		private static SpringCat.NET.Wave.TypeInfo game_stage_race_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo ( (uint)10047183 , (uint) 1 , "tellalix.protocol.game_stage_race_info" ) ;
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo ( )
		{
			return game_stage_race_infoTypeInfo_ ;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo ( )
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance ( )
		{
			return new tellalix.protocol.game_stage_race_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone ( )
		{
			return new game_stage_race_info ( this ) ;
		}
		public void Clear ( )
		{
			propTable_.Clear();
		}
		public bool Initialized ( )
		{
			return true ;
		}
		/// <summary>
		/// One entry gives 4 + 2 + 4 = 10 bytes; each further entry adds 6.
		/// </summary>
		public int Size ( )
		{
			int size = 0;
			size += 4 ;
			size += 2 * propTable_.Count;
			size += 4 * propTable_.Count;
			return size ;
		}
		public void CopyFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			CopyFrom((game_stage_race_info)from);
		}
		/// <summary>
		/// Clear-then-merge; the self check keeps the table from emptying itself.
		/// </summary>
		public void CopyFrom ( game_stage_race_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			Clear ( ) ;
			MergeFrom ( from ) ;
		}
		public void MergeFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			MergeFrom((game_stage_race_info)from);
		}
		/// <summary>
		/// Ints are copied by value, so later edits to from do not reach this table.
		/// </summary>
		public void MergeFrom ( game_stage_race_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			foreach(System.Collections.Generic.KeyValuePair<short, int> pair in from.GetPropTable())
			{
				SetPropTable(pair.Key , pair.Value );
			}
		}
		/// <summary>
		/// Writes a uint count, then short key and int value for each pair, returning false on the
		/// first failure.
		/// </summary>
		public bool Serialize ( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter ( stream ) ;
			uint t_propTable_Count = (uint)propTable_.Count;
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_propTable_Count ) ) {
			return false;
			}
			foreach ( System.Collections.Generic.KeyValuePair<short, int> t_propTable_ in propTable_ ) {
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_propTable_.Key ) ) {
			return false;
			}
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_propTable_.Value ) ) {
			return false;
			}
			}
			return true ;
		}
		/// <summary>
		/// Adds to existing pairs rather than replacing them; call Clear first for a pure load.
		/// </summary>
		public bool Deserialize ( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader ( stream ) ;
			uint sp_propTable_Count = 0;
			if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_propTable_Count ) ) {
				return false ;
			}
			for ( uint i_propTable_=0; i_propTable_<sp_propTable_Count; ++i_propTable_ ) {
				short sp_propTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_propTable_ ) ) {
					return false ;
				}
				int value_propTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out value_propTable_ ) ) {
					return false ;
				}
			SetPropTable(sp_propTable_ , value_propTable_ );
			}
			return true ;
		}
		/// <summary>
		/// Returns the backing dictionary, not a snapshot.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, int> GetPropTable ( )
		{
			return propTable_ ;
		}
		public bool GetPropTable ( short key , out int value )
		{
			return propTable_.TryGetValue(key , out value ) ;
		}
		/// <summary>
		/// Yields 0 for both a missing key and a stored 0.
		/// </summary>
		public int GetPropTable ( short key )
		{
			int ret=0;
			propTable_.TryGetValue ( key , out ret ) ;
			return ret ;
		}
		public void SetPropTable ( short key , int value )
		{
			propTable_[key] = value;
		}
	}
	/// <summary>
	/// Maps a short key to a game_stage_race_info. As with game_stage_table_info, copies made
	/// through MergeFrom share the nested objects with their source.
	/// </summary>
	public class game_stage_race_table_info:SpringCat.NET.Wave.IObjectBase
	{
		private System.Collections.Generic.Dictionary<short, game_stage_race_info> stageRaceTable_ = new System.Collections.Generic.Dictionary<short, game_stage_race_info>();
		public game_stage_race_table_info()
		{
		}
		public game_stage_race_table_info(game_stage_race_table_info from)
		{
			MergeFrom ( from ) ;
		}
		private static SpringCat.NET.Wave.TypeInfo game_stage_race_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo ( (uint)38775135 , (uint) 1 , "tellalix.protocol.game_stage_race_table_info" ) ;
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo ( )
		{
			return game_stage_race_table_infoTypeInfo_ ;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo ( )
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance ( )
		{
			return new tellalix.protocol.game_stage_race_table_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone ( )
		{
			return new game_stage_race_table_info ( this ) ;
		}
		public void Clear ( )
		{
			stageRaceTable_.Clear();
		}
		public bool Initialized ( )
		{
			return true ;
		}
		/// <summary>
		/// Sums 4 for the count, 2 per key and the library's size of each nested
		/// game_stage_race_info.
		/// </summary>
		public int Size ( )
		{
			int size = 0;
			size += 4 ;
			size += 2 * stageRaceTable_.Count;
			foreach(System.Collections.Generic.KeyValuePair<short, game_stage_race_info> pair in stageRaceTable_)
			{
			size += SpringCat.NET.Wave.Internal.Size ( (SpringCat.NET.Wave.IObjectBase)pair.Value ) ;
			}
			return size ;
		}
		public void CopyFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			CopyFrom((game_stage_race_table_info)from);
		}
		/// <summary>
		/// Replaces this table's entries with from's references; the nested objects themselves are
		/// not copied.
		/// </summary>
		public void CopyFrom ( game_stage_race_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			Clear ( ) ;
			MergeFrom ( from ) ;
		}
		public void MergeFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			MergeFrom((game_stage_race_table_info)from);
		}
		/// <summary>
		/// Per key, this table's reference is replaced by from's; keys absent from from are left
		/// alone.
		/// </summary>
		public void MergeFrom ( game_stage_race_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			foreach(System.Collections.Generic.KeyValuePair<short, game_stage_race_info> pair in from.GetStageRaceTable())
			{
				SetStageRaceTable(pair.Key , pair.Value );
			}
		}
		public bool Serialize ( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter ( stream ) ;
			uint t_stageRaceTable_Count = (uint)stageRaceTable_.Count;
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_stageRaceTable_Count ) ) {
			return false;
			}
			foreach ( System.Collections.Generic.KeyValuePair<short, game_stage_race_info> t_stageRaceTable_ in stageRaceTable_ ) {
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_stageRaceTable_.Key ) ) {
			return false;
			}
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , (SpringCat.NET.Wave.IObjectBase)t_stageRaceTable_.Value ) ) {
			return false;
			}
			}
			return true ;
		}
		/// <summary>
		/// Builds a new game_stage_race_info per read entry and stores it under the key read just
		/// before it.
		/// </summary>
		public bool Deserialize ( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader ( stream ) ;
			uint sp_stageRaceTable_Count = 0;
			if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_stageRaceTable_Count ) ) {
				return false ;
			}
			for ( uint i_stageRaceTable_=0; i_stageRaceTable_<sp_stageRaceTable_Count; ++i_stageRaceTable_ ) {
				short sp_stageRaceTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_stageRaceTable_ ) ) {
					return false ;
				}
				game_stage_race_info value_stageRaceTable_ = new game_stage_race_info();
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , (SpringCat.NET.Wave.IObjectBase)value_stageRaceTable_ ) ) {
					return false ;
				}
			SetStageRaceTable(sp_stageRaceTable_ , value_stageRaceTable_ );
			}
			return true ;
		}
		/// <summary>
		/// Live dictionary; callers can add or remove stage entries through it directly.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, game_stage_race_info> GetStageRaceTable ( )
		{
			return stageRaceTable_ ;
		}
		public bool GetStageRaceTable ( short key , out game_stage_race_info value )
		{
			return stageRaceTable_.TryGetValue(key , out value ) ;
		}
		/// <summary>
		/// Stores value by reference under key, overwriting any earlier entry.
		/// </summary>
		public void SetStageRaceTable ( short key , game_stage_race_info value )
		{
			stageRaceTable_[key] = value;
		}
	}
	/// <summary>
	/// Innermost level of the reward nest: short key to int value, read by
	/// game_race_reward_type_table_info entries.
	/// </summary>
	public class game_race_reward_item_table_info:SpringCat.NET.Wave.IObjectBase
	{
		private System.Collections.Generic.Dictionary<short, int> itemTable_ = new System.Collections.Generic.Dictionary<short, int>();
		public game_race_reward_item_table_info()
		{
		}
		public game_race_reward_item_table_info(game_race_reward_item_table_info from)
		{
			MergeFrom ( from ) ;
		}
		private static SpringCat.NET.Wave.TypeInfo game_race_reward_item_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo ( (uint)126676911 , (uint) 1 , "tellalix.protocol.game_race_reward_item_table_info" ) ;
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo ( )
		{
			return game_race_reward_item_table_infoTypeInfo_ ;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo ( )
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance ( )
		{
			return new tellalix.protocol.game_race_reward_item_table_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone ( )
		{
			return new game_race_reward_item_table_info ( this ) ;
		}
		public void Clear ( )
		{
			itemTable_.Clear();
		}
		public bool Initialized ( )
		{
			return true ;
		}
		/// <summary>
		/// An empty table sizes to 4, the count alone; two entries give 4 + 4 + 8 = 16.
		/// </summary>
		public int Size ( )
		{
			int size = 0;
			size += 4 ;
			size += 2 * itemTable_.Count;
			size += 4 * itemTable_.Count;
			return size ;
		}
		public void CopyFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			CopyFrom((game_race_reward_item_table_info)from);
		}
		/// <summary>
		/// Clears, then merges; returning early on self avoids wiping the source.
		/// </summary>
		public void CopyFrom ( game_race_reward_item_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			Clear ( ) ;
			MergeFrom ( from ) ;
		}
		public void MergeFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			MergeFrom((game_race_reward_item_table_info)from);
		}
		/// <summary>
		/// Int values are copied, so the result does not track later edits to from.
		/// </summary>
		public void MergeFrom ( game_race_reward_item_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			foreach(System.Collections.Generic.KeyValuePair<short, int> pair in from.GetItemTable())
			{
				SetItemTable(pair.Key , pair.Value );
			}
		}
		/// <summary>
		/// Count as uint, then each short key and int value; returns false on the first failed
		/// write.
		/// </summary>
		public bool Serialize ( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter ( stream ) ;
			uint t_itemTable_Count = (uint)itemTable_.Count;
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_itemTable_Count ) ) {
			return false;
			}
			foreach ( System.Collections.Generic.KeyValuePair<short, int> t_itemTable_ in itemTable_ ) {
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_itemTable_.Key ) ) {
			return false;
			}
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_itemTable_.Value ) ) {
			return false;
			}
			}
			return true ;
		}
		/// <summary>
		/// Merges read pairs over existing ones; a repeated key in the stream keeps its last value.
		/// </summary>
		public bool Deserialize ( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader ( stream ) ;
			uint sp_itemTable_Count = 0;
			if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_itemTable_Count ) ) {
				return false ;
			}
			for ( uint i_itemTable_=0; i_itemTable_<sp_itemTable_Count; ++i_itemTable_ ) {
				short sp_itemTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_itemTable_ ) ) {
					return false ;
				}
				int value_itemTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out value_itemTable_ ) ) {
					return false ;
				}
			SetItemTable(sp_itemTable_ , value_itemTable_ );
			}
			return true ;
		}
		public System.Collections.Generic.Dictionary<short, int> GetItemTable ( )
		{
			return itemTable_ ;
		}
		public bool GetItemTable ( short key , out int value )
		{
			return itemTable_.TryGetValue(key , out value ) ;
		}
		/// <summary>
		/// Returns 0 when the key is absent, the same as a stored 0.
		/// </summary>
		public int GetItemTable ( short key )
		{
			int ret=0;
			itemTable_.TryGetValue ( key , out ret ) ;
			return ret ;
		}
		public void SetItemTable ( short key , int value )
		{
			itemTable_[key] = value;
		}
	}
	/// <summary>
	/// Middle level of the reward nest: short key to a game_race_reward_item_table_info. Copies
	/// share those item tables with their source.
	/// </summary>
	public class game_race_reward_type_table_info:SpringCat.NET.Wave.IObjectBase
	{
		private System.Collections.Generic.Dictionary<short, game_race_reward_item_table_info> rewardTypeTable_ = new System.Collections.Generic.Dictionary<short, game_race_reward_item_table_info>();
		public game_race_reward_type_table_info()
		{
		}
		public game_race_reward_type_table_info(game_race_reward_type_table_info from)
		{
			MergeFrom ( from ) ;
		}
		private static SpringCat.NET.Wave.TypeInfo game_race_reward_type_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo ( (uint)202118351 , (uint) 1 , "tellalix.protocol.game_race_reward_type_table_info" ) ;
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo ( )
		{
			return game_race_reward_type_table_infoTypeInfo_ ;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo ( )
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance ( )
		{
			return new tellalix.protocol.game_race_reward_type_table_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone ( )
		{
			return new game_race_reward_type_table_info ( this ) ;
		}
		public void Clear ( )
		{
			rewardTypeTable_.Clear();
		}
		public bool Initialized ( )
		{
			return true ;
		}
		/// <summary>
		/// 4 for the count, 2 per key, plus each item table's size as reported by the library.
		/// </summary>
		public int Size ( )
		{
			int size = 0;
			size += 4 ;
			size += 2 * rewardTypeTable_.Count;
			foreach(System.Collections.Generic.KeyValuePair<short, game_race_reward_item_table_info> pair in rewardTypeTable_)
			{
			size += SpringCat.NET.Wave.Internal.Size ( (SpringCat.NET.Wave.IObjectBase)pair.Value ) ;
			}
			return size ;
		}
		public void CopyFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			CopyFrom((game_race_reward_type_table_info)from);
		}
		/// <summary>
		/// Clears only the outer map; the item tables it held keep their own entries.
		/// </summary>
		public void CopyFrom ( game_race_reward_type_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			Clear ( ) ;
			MergeFrom ( from ) ;
		}
		public void MergeFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			MergeFrom((game_race_reward_type_table_info)from);
		}
		/// <summary>
		/// Merges by reference at this level only; item tables under the same key are replaced
		/// whole, not merged entry by entry.
		/// </summary>
		public void MergeFrom ( game_race_reward_type_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			foreach(System.Collections.Generic.KeyValuePair<short, game_race_reward_item_table_info> pair in from.GetRewardTypeTable())
			{
				SetRewardTypeTable(pair.Key , pair.Value );
			}
		}
		public bool Serialize ( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter ( stream ) ;
			uint t_rewardTypeTable_Count = (uint)rewardTypeTable_.Count;
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_rewardTypeTable_Count ) ) {
			return false;
			}
			foreach ( System.Collections.Generic.KeyValuePair<short, game_race_reward_item_table_info> t_rewardTypeTable_ in rewardTypeTable_ ) {
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_rewardTypeTable_.Key ) ) {
			return false;
			}
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , (SpringCat.NET.Wave.IObjectBase)t_rewardTypeTable_.Value ) ) {
			return false;
			}
			}
			return true ;
		}
		/// <summary>
		/// Each value is read into a freshly built game_race_reward_item_table_info before it is
		/// stored.
		/// </summary>
		public bool Deserialize ( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader ( stream ) ;
			uint sp_rewardTypeTable_Count = 0;
			if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_rewardTypeTable_Count ) ) {
				return false ;
			}
			for ( uint i_rewardTypeTable_=0; i_rewardTypeTable_<sp_rewardTypeTable_Count; ++i_rewardTypeTable_ ) {
				short sp_rewardTypeTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_rewardTypeTable_ ) ) {
					return false ;
				}
				game_race_reward_item_table_info value_rewardTypeTable_ = new game_race_reward_item_table_info();
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , (SpringCat.NET.Wave.IObjectBase)value_rewardTypeTable_ ) ) {
					return false ;
				}
			SetRewardTypeTable(sp_rewardTypeTable_ , value_rewardTypeTable_ );
			}
			return true ;
		}
		/// <summary>
		/// Live dictionary of item tables, shared with anything that iterates or edits it.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, game_race_reward_item_table_info> GetRewardTypeTable ( )
		{
			return rewardTypeTable_ ;
		}
		public bool GetRewardTypeTable ( short key , out game_race_reward_item_table_info value )
		{
			return rewardTypeTable_.TryGetValue(key , out value ) ;
		}
		/// <summary>
		/// Stores value by reference; later changes to that item table appear here.
		/// </summary>
		public void SetRewardTypeTable ( short key , game_race_reward_item_table_info value )
		{
			rewardTypeTable_[key] = value;
		}
	}
	/// <summary>
	/// Outermost reward level, so one int is reached by three short keys. For example,
	/// GetRaceRewardTable(a, out t), then t.GetRewardTypeTable(b, out i), then i.GetItemTable(c).
	/// </summary>
	public class game_each_race_reward_table_info:SpringCat.NET.Wave.IObjectBase
	{
		private System.Collections.Generic.Dictionary<short, game_race_reward_type_table_info> raceRewardTable_ = new System.Collections.Generic.Dictionary<short, game_race_reward_type_table_info>();
		public game_each_race_reward_table_info()
		{
		}
		public game_each_race_reward_table_info(game_each_race_reward_table_info from)
		{
			MergeFrom ( from ) ;
		}
		private static SpringCat.NET.Wave.TypeInfo game_each_race_reward_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo ( (uint)76323471 , (uint) 1 , "tellalix.protocol.game_each_race_reward_table_info" ) ;
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo ( )
		{
			return game_each_race_reward_table_infoTypeInfo_ ;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo ( )
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance ( )
		{
			return new tellalix.protocol.game_each_race_reward_table_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone ( )
		{
			return new game_each_race_reward_table_info ( this ) ;
		}
		public void Clear ( )
		{
			raceRewardTable_.Clear();
		}
		public bool Initialized ( )
		{
			return true ;
		}
		/// <summary>
		/// Size is the count's 4 bytes, 2 per key, and each nested type table's size, which itself
		/// includes its item tables.
		/// </summary>
		public int Size ( )
		{
			int size = 0;
			size += 4 ;
			size += 2 * raceRewardTable_.Count;
			foreach(System.Collections.Generic.KeyValuePair<short, game_race_reward_type_table_info> pair in raceRewardTable_)
			{
			size += SpringCat.NET.Wave.Internal.Size ( (SpringCat.NET.Wave.IObjectBase)pair.Value ) ;
			}
			return size ;
		}
		public void CopyFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			CopyFrom((game_each_race_reward_table_info)from);
		}
		/// <summary>
		/// Clear-then-merge at the outer level; nested type tables and item tables are shared with
		/// from afterwards, not duplicated.
		/// </summary>
		public void CopyFrom ( game_each_race_reward_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			Clear ( ) ;
			MergeFrom ( from ) ;
		}
		public void MergeFrom ( SpringCat.NET.Wave.IObjectBase from )
		{
			MergeFrom((game_each_race_reward_table_info)from);
		}
		/// <summary>
		/// Replaces whole type tables per key; it does not combine two type tables found under the
		/// same key.
		/// </summary>
		public void MergeFrom ( game_each_race_reward_table_info from )
		{
			if(object.ReferenceEquals(from , this))
				return ;
			foreach(System.Collections.Generic.KeyValuePair<short, game_race_reward_type_table_info> pair in from.GetRaceRewardTable())
			{
				SetRaceRewardTable(pair.Key , pair.Value );
			}
		}
		public bool Serialize ( System.IO.Stream stream )
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter ( stream ) ;
			uint t_raceRewardTable_Count = (uint)raceRewardTable_.Count;
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_raceRewardTable_Count ) ) {
			return false;
			}
			foreach ( System.Collections.Generic.KeyValuePair<short, game_race_reward_type_table_info> t_raceRewardTable_ in raceRewardTable_ ) {
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , t_raceRewardTable_.Key ) ) {
			return false;
			}
			if ( !SpringCat.NET.Wave.Internal.Serialize ( writer , (SpringCat.NET.Wave.IObjectBase)t_raceRewardTable_.Value ) ) {
			return false;
			}
			}
			return true ;
		}
		/// <summary>
		/// Builds a new type table per entry, and the library fills it, including its item tables,
		/// before it is stored under the key.
		/// </summary>
		public bool Deserialize ( System.IO.Stream stream )
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader ( stream ) ;
			uint sp_raceRewardTable_Count = 0;
			if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_raceRewardTable_Count ) ) {
				return false ;
			}
			for ( uint i_raceRewardTable_=0; i_raceRewardTable_<sp_raceRewardTable_Count; ++i_raceRewardTable_ ) {
				short sp_raceRewardTable_;
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , out sp_raceRewardTable_ ) ) {
					return false ;
				}
				game_race_reward_type_table_info value_raceRewardTable_ = new game_race_reward_type_table_info();
				if ( !SpringCat.NET.Wave.Internal.Deserialize ( reader , (SpringCat.NET.Wave.IObjectBase)value_raceRewardTable_ ) ) {
					return false ;
				}
			SetRaceRewardTable(sp_raceRewardTable_ , value_raceRewardTable_ );
			}
			return true ;
		}
		/// <summary>
		/// Returns the backing dictionary; edits through it change this message directly.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, game_race_reward_type_table_info> GetRaceRewardTable ( )
		{
			return raceRewardTable_ ;
		}
		public bool GetRaceRewardTable ( short key , out game_race_reward_type_table_info value )
		{
			return raceRewardTable_.TryGetValue(key , out value ) ;
		}
		/// <summary>
		/// Inserts or overwrites the type table for key by reference.
		/// </summary>
		public void SetRaceRewardTable ( short key , game_race_reward_type_table_info value )
		{
			raceRewardTable_[key] = value;
		}
	}
}
#pragma warning restore 0414
