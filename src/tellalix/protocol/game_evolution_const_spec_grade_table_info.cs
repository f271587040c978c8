/*
 * Outermost of the nested evolution tables in this set: a map from short keys to
 * game_evolution_const_grade_table_info objects, which map to game_evolution_const_table_info and
 * then to game_evolution_const_info. Serialize writes a count and then each key with its grade
 * table, and that table writes its own map the same way. The whole tree therefore goes out
 * depth-first in one pass, and Deserialize rebuilds it in the same order. Size adds 4 for the
 * count and 2 per key, then asks each grade table for its own length. Copies share the nested
 * grade tables rather than duplicating them.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;
using Wave = SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class game_evolution_const_spec_grade_table_info : IObjectBase
        {
            public game_evolution_const_spec_grade_table_info() {}

            public game_evolution_const_spec_grade_table_info(game_evolution_const_spec_grade_table_info from)
            {
                // The copy owns a new dictionary but references the same grade table objects as
                // the source.
                MergeFrom(from);
            }

                
            /// <summary>
            /// Shared by all instances; RuntimeTypeInfo returns this same object.
            /// </summary>
            private static TypeInfo game_evolution_const_spec_grade_table_infoTypeInfo_ = new TypeInfo(183260223,
                1, "tellalix.protocol.game_evolution_const_spec_grade_table_info");

            public static TypeInfo StaticTypeInfo()
            {
                return game_evolution_const_spec_grade_table_infoTypeInfo_;
            }
            
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            
            public IObjectBase NewInstance()
            {
                return new game_evolution_const_spec_grade_table_info();
            }
            
            public IObjectBase Clone()
            {
                // Clone is shallow, so editing a grade table reached through the clone also
                // changes the original.
                return new game_evolution_const_spec_grade_table_info(this);
            }
            
            public void Clear()
            {
                // Empties this map only; the removed grade tables keep their own entries.
                evolutionSpecGradeTable_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            public int Size()
            {
                int len = 0;
                //evolutionSpecGradeTable_
                //protoType 1 unsigned shortmem game_evolution_const_grade_table_info len 2
                len += 4;
                // Two bytes per key on top of the 4-byte count. Take one key whose grade table
                // holds one entry with a 10-byte nested table: the inner size is 4 + 2 + 10 = 16,
                // and this one is 4 + 2 + 16 = 22.
                len += 2 * evolutionSpecGradeTable_.Count;
                foreach (KeyValuePair<short, game_evolution_const_grade_table_info> it in evolutionSpecGradeTable_)
                {
                    len += Wave.Internal.Size(it.Value);
                }
                
                return len;
            }

            public void CopyFrom(IObjectBase from)
            {
                CopyFrom((game_evolution_const_spec_grade_table_info)from);
            }
            
            public void CopyFrom(game_evolution_const_spec_grade_table_info from)
            {
                // Copying onto itself would clear the source before reading it, so it returns
                // early.
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                Clear();
                // Clears before merging so the result has exactly the source's keys.
                MergeFrom(from);
            }
        
            public void MergeFrom(IObjectBase from)
            {
                MergeFrom((game_evolution_const_spec_grade_table_info)from);
            }
        
            public void MergeFrom(game_evolution_const_spec_grade_table_info from)
            {
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                foreach (KeyValuePair<short, game_evolution_const_grade_table_info> it in from.GetEvolutionSpecGradeTable())
                {
                    // Overwrites matching keys and keeps the rest. The value stored is the
                    // source's object itself.
                    SetEvolutionSpecGradeTable(it.Key, it.Value);
                }
            }


            public bool Serialize(Stream stream)
            {
                // The writer is left undisposed, so the stream stays open.
                BinaryWriter writer = new BinaryWriter(stream);
                //evolutionSpecGradeTable_
                //protoType 1 unsigned shortmem game_evolution_const_grade_table_info
                {
                    // The count goes first so the reader knows how many pairs to expect; an empty
                    // map writes only this count.
                    uint evolutionSpecGradeTable_Count = (uint)evolutionSpecGradeTable_.Count;
                    if (!Wave.Internal.Serialize(writer, evolutionSpecGradeTable_Count))
                    {
                        return false;
                    }
                    foreach (KeyValuePair<short, game_evolution_const_grade_table_info> it in evolutionSpecGradeTable_)
                    {
                        if (!Wave.Internal.Serialize(writer, it.Key))
                        {
                            return false;
                        }
                        // Writing a grade table emits its full nested tree at this point, before
                        // the next key.
                        if (!Wave.Internal.Serialize(writer, it.Value))
                        {
                            return false;
                        }
                    }
                }
                
                return true;
            }

            public bool Deserialize(Stream stream)
            {
                BinaryReader reader = new BinaryReader(stream);
                //evolutionSpecGradeTable_
                //protoType 1 unsigned shortmem game_evolution_const_grade_table_info
                {
                    uint evolutionSpecGradeTable_Count = 0;
                    if (!Wave.Internal.Deserialize(reader, out evolutionSpecGradeTable_Count))
                    {
                        return false;
                    }
                    // Entries are merged into the existing map, so clear first for an exact copy
                    // of the stream. A repeated key keeps the last value, and on failure the pairs
                    // already read remain.
                    for (uint i = 0; i < evolutionSpecGradeTable_Count; ++i)
                    {                         
                        short evolutionSpecGradeTable_key;
                        if (!Wave.Internal.Deserialize(reader, out evolutionSpecGradeTable_key))
                        {
                            return false;
                        }
                        // A fresh grade table per key is filled from the stream, including all the
                        // levels it contains.
                        game_evolution_const_grade_table_info evolutionSpecGradeTable_Value = new game_evolution_const_grade_table_info();
                        if (!Wave.Internal.Deserialize(reader, evolutionSpecGradeTable_Value))
                        {
                            return false;
                        }
                        SetEvolutionSpecGradeTable(evolutionSpecGradeTable_key, evolutionSpecGradeTable_Value);
                    }        
                }
                
                return true;
            }
        

            //unsigned short, game_evolution_const_grade_table_info
            public Dictionary<short, game_evolution_const_grade_table_info> GetEvolutionSpecGradeTable()
            {
                // Returns the live dictionary, so edits through it change this object.
                return evolutionSpecGradeTable_;
            }
            
            public bool GetEvolutionSpecGradeTable(short key, out game_evolution_const_grade_table_info value)
            {
                // A missing key returns false with value null.
                return evolutionSpecGradeTable_.TryGetValue(key, out value);
            }
            
            
            public void SetEvolutionSpecGradeTable(short key, game_evolution_const_grade_table_info value) 
            {
                // The indexer adds or replaces, so duplicates never throw.
                evolutionSpecGradeTable_[key] = value;
            }
            


            //unsigned short, game_evolution_const_grade_table_info
            private Dictionary<short, game_evolution_const_grade_table_info> evolutionSpecGradeTable_ = new Dictionary<short, game_evolution_const_grade_table_info>();
        }

    }   
    
}
