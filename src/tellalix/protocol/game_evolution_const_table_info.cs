/*
 * Maps short keys to game_evolution_const_info objects, the level held inside
 * game_evolution_const_grade_table_info, and converts that map to and from a byte stream through
 * the Wave serializer. Serialize writes the count and then each key followed by the full const
 * info, prop block first and card block second. Deserialize reads that back in the same order into
 * fresh objects and stores them with SetEvolutionConstTable. Size gives 4 for the count, 2 per key
 * and each value's own size. Copies hold the same const info objects as their source.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;
using Wave = SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class game_evolution_const_table_info : IObjectBase
        {
            public game_evolution_const_table_info() {}

            public game_evolution_const_table_info(game_evolution_const_table_info from)
            {
                // The new object has its own dictionary, filled by MergeFrom with the source's
                // value objects.
                MergeFrom(from);
            }

                
            /// <summary>
            /// One TypeInfo serves every instance and is what RuntimeTypeInfo returns.
            /// </summary>
            private static TypeInfo game_evolution_const_table_infoTypeInfo_ = new TypeInfo(18486511,
                1, "tellalix.protocol.game_evolution_const_table_info");

            public static TypeInfo StaticTypeInfo()
            {
                return game_evolution_const_table_infoTypeInfo_;
            }
            
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            
            public IObjectBase NewInstance()
            {
                return new game_evolution_const_table_info();
            }
            
            public IObjectBase Clone()
            {
                return new game_evolution_const_table_info(this);
            }
            
            public void Clear()
            {
                // Only the map is emptied; the removed const info objects keep their contents.
                evolutionConstTable_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            public int Size()
            {
                int len = 0;
                //evolutionConstTable_
                //protoType 1 unsigned shortmem game_evolution_const_info len 2
                len += 4;
                // For example, one const info with two props and an empty card table measures 4 +
                // 2 * 2 + 2 * 4 + 4 = 20, so this table is 4 + 2 + 20 = 26.
                len += 2 * evolutionConstTable_.Count;
                foreach (KeyValuePair<short, game_evolution_const_info> it in evolutionConstTable_)
                {
                    len += Wave.Internal.Size(it.Value);
                }
                
                return len;
            }

            public void CopyFrom(IObjectBase from)
            {
                CopyFrom((game_evolution_const_table_info)from);
            }
            
            public void CopyFrom(game_evolution_const_table_info from)
            {
                // Returns early on a self-copy, which would otherwise clear the map before
                // MergeFrom reads it.
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                Clear();
                // Clears first so no key outside the source survives.
                MergeFrom(from);
            }
        
            public void MergeFrom(IObjectBase from)
            {
                MergeFrom((game_evolution_const_table_info)from);
            }
        
            public void MergeFrom(game_evolution_const_table_info from)
            {
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                foreach (KeyValuePair<short, game_evolution_const_info> it in from.GetEvolutionConstTable())
                {
                    // Matching keys take the source's value and other keys are kept. The value is
                    // shared, not copied.
                    SetEvolutionConstTable(it.Key, it.Value);
                }
            }


            public bool Serialize(Stream stream)
            {
                // The writer is undisposed, so the stream remains open.
                BinaryWriter writer = new BinaryWriter(stream);
                //evolutionConstTable_
                //protoType 1 unsigned shortmem game_evolution_const_info
                {
                    // The count goes first; an empty map writes only the count.
                    uint evolutionConstTable_Count = (uint)evolutionConstTable_.Count;
                    if (!Wave.Internal.Serialize(writer, evolutionConstTable_Count))
                    {
                        return false;
                    }
                    foreach (KeyValuePair<short, game_evolution_const_info> it in evolutionConstTable_)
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
                //evolutionConstTable_
                //protoType 1 unsigned shortmem game_evolution_const_info
                {
                    uint evolutionConstTable_Count = 0;
                    if (!Wave.Internal.Deserialize(reader, out evolutionConstTable_Count))
                    {
                        return false;
                    }
                    // Adds to existing entries. A repeated key keeps the later value, and a
                    // failure leaves the pairs already read.
                    for (uint i = 0; i < evolutionConstTable_Count; ++i)
                    {                         
                        short evolutionConstTable_key;
                        if (!Wave.Internal.Deserialize(reader, out evolutionConstTable_key))
                        {
                            return false;
                        }
                        // Each key gets a new const info for Deserialize to fill with its prop and
                        // card blocks.
                        game_evolution_const_info evolutionConstTable_Value = new game_evolution_const_info();
                        if (!Wave.Internal.Deserialize(reader, evolutionConstTable_Value))
                        {
                            return false;
                        }
                        SetEvolutionConstTable(evolutionConstTable_key, evolutionConstTable_Value);
                    }        
                }
                
                return true;
            }
        

            //unsigned short, game_evolution_const_info
            public Dictionary<short, game_evolution_const_info> GetEvolutionConstTable()
            {
                // Live dictionary, so edits through it change this object.
                return evolutionConstTable_;
            }
            
            public bool GetEvolutionConstTable(short key, out game_evolution_const_info value)
            {
                // On a missing key it returns false with value null.
                return evolutionConstTable_.TryGetValue(key, out value);
            }
            
            
            public void SetEvolutionConstTable(short key, game_evolution_const_info value) 
            {
                // Adds or replaces without throwing on duplicates.
                evolutionConstTable_[key] = value;
            }
            


            //unsigned short, game_evolution_const_info
            private Dictionary<short, game_evolution_const_info> evolutionConstTable_ = new Dictionary<short, game_evolution_const_info>();
        }

    }   
    
}
