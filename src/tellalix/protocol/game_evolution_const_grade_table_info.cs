/*
 * Keeps a map from short keys to game_evolution_const_table_info objects and moves it to and from
 * a byte stream through the Wave serializer. Serialize writes the entry count and then each key
 * followed by its nested table. Deserialize reads the same sequence back and stores every pair
 * through SetEvolutionGradeTable, the setter MergeFrom also uses. Size totals the bytes that
 * sequence is expected to take, asking each nested table for its own length. Copies are shallow:
 * Clone, CopyFrom and MergeFrom put the source's nested table objects into this map rather than
 * new copies.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;
using Wave = SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class game_evolution_const_grade_table_info : IObjectBase
        {
            public game_evolution_const_grade_table_info() {}

            /// <summary>
            /// Starts from an empty map and merges the source in. The copy has its own dictionary
            /// but points at the same nested table objects as the source.
            /// </summary>
            public game_evolution_const_grade_table_info(game_evolution_const_grade_table_info from)
            {
                MergeFrom(from);
            }

                
            /// <summary>
            /// One TypeInfo is shared by every instance, and RuntimeTypeInfo returns this same
            /// object, so type checks on any instance match StaticTypeInfo.
            /// </summary>
            private static TypeInfo game_evolution_const_grade_table_infoTypeInfo_ = new TypeInfo(198180031,
                1, "tellalix.protocol.game_evolution_const_grade_table_info");

            public static TypeInfo StaticTypeInfo()
            {
                return game_evolution_const_grade_table_infoTypeInfo_;
            }
            
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            
            public IObjectBase NewInstance()
            {
                return new game_evolution_const_grade_table_info();
            }
            
            public IObjectBase Clone()
            {
                return new game_evolution_const_grade_table_info(this);
            }
            
            public void Clear()
            {
                // Only the map is emptied. The nested tables it pointed at are not cleared and
                // stay reachable from any other object that shares them.
                evolutionGradeTable_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            public int Size()
            {
                int len = 0;
                //evolutionGradeTable_
                //protoType 1 unsigned shortmem game_evolution_const_table_info len 2
                len += 4;
                // The count above is taken as 4 bytes and each key as 2. For example, two entries
                // whose nested tables measure 10 and 6 bytes give 4 + 2 * 2 + 10 + 6 = 24.
                len += 2 * evolutionGradeTable_.Count;
                foreach (KeyValuePair<short, game_evolution_const_table_info> it in evolutionGradeTable_)
                {
                    // Nested tables vary in length, so each one is measured through
                    // Wave.Internal.Size instead of with a fixed figure.
                    len += Wave.Internal.Size(it.Value);
                }
                
                return len;
            }

            public void CopyFrom(IObjectBase from)
            {
                CopyFrom((game_evolution_const_grade_table_info)from);
            }
            
            public void CopyFrom(game_evolution_const_grade_table_info from)
            {
                // Copying onto itself returns at once; otherwise the Clear below would empty the
                // very map MergeFrom is about to read.
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                Clear();
                // Clearing first makes the key set match the source exactly, whereas MergeFrom
                // alone would keep keys the source lacks.
                MergeFrom(from);
            }
        
            public void MergeFrom(IObjectBase from)
            {
                MergeFrom((game_evolution_const_grade_table_info)from);
            }
        
            public void MergeFrom(game_evolution_const_grade_table_info from)
            {
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                foreach (KeyValuePair<short, game_evolution_const_table_info> it in from.GetEvolutionGradeTable())
                {
                    // A key on both sides takes the source's value, and keys only in this map are
                    // kept. The value stored is the source's object itself, not a copy.
                    SetEvolutionGradeTable(it.Key, it.Value);
                }
            }


            public bool Serialize(Stream stream)
            {
                // The writer is not disposed, so the caller's stream stays open after Serialize
                // returns.
                BinaryWriter writer = new BinaryWriter(stream);
                //evolutionGradeTable_
                //protoType 1 unsigned shortmem game_evolution_const_table_info
                {
                    // The count goes first so Deserialize knows how many pairs follow; an empty
                    // map writes only this count.
                    uint evolutionGradeTable_Count = (uint)evolutionGradeTable_.Count;
                    if (!Wave.Internal.Serialize(writer, evolutionGradeTable_Count))
                    {
                        return false;
                    }
                    foreach (KeyValuePair<short, game_evolution_const_table_info> it in evolutionGradeTable_)
                    {
                        if (!Wave.Internal.Serialize(writer, it.Key))
                        {
                            return false;
                        }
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
                //evolutionGradeTable_
                //protoType 1 unsigned shortmem game_evolution_const_table_info
                {
                    uint evolutionGradeTable_Count = 0;
                    if (!Wave.Internal.Deserialize(reader, out evolutionGradeTable_Count))
                    {
                        return false;
                    }
                    // Entries are added to whatever the map already holds, so call Clear first to
                    // get exactly the stream's contents. A key read twice keeps the later value,
                    // and a failure partway leaves the pairs read so far in place.
                    for (uint i = 0; i < evolutionGradeTable_Count; ++i)
                    {                         
                        short evolutionGradeTable_key;
                        if (!Wave.Internal.Deserialize(reader, out evolutionGradeTable_key))
                        {
                            return false;
                        }
                        game_evolution_const_table_info evolutionGradeTable_Value = new game_evolution_const_table_info();
                        if (!Wave.Internal.Deserialize(reader, evolutionGradeTable_Value))
                        {
                            return false;
                        }
                        SetEvolutionGradeTable(evolutionGradeTable_key, evolutionGradeTable_Value);
                    }        
                }
                
                return true;
            }
        

            //unsigned short, game_evolution_const_table_info
            public Dictionary<short, game_evolution_const_table_info> GetEvolutionGradeTable()
            {
                // This is the live dictionary: changes made through it alter this object and what
                // Serialize writes next.
                return evolutionGradeTable_;
            }
            
            public bool GetEvolutionGradeTable(short key, out game_evolution_const_table_info value)
            {
                // On a missing key it returns false and sets value to null.
                return evolutionGradeTable_.TryGetValue(key, out value);
            }
            
            
            public void SetEvolutionGradeTable(short key, game_evolution_const_table_info value) 
            {
                // The indexer adds or replaces, so setting an existing key overwrites it instead
                // of throwing.
                evolutionGradeTable_[key] = value;
            }
            


            //unsigned short, game_evolution_const_table_info
            private Dictionary<short, game_evolution_const_table_info> evolutionGradeTable_ = new Dictionary<short, game_evolution_const_table_info>();
        }

    }   
    
}
