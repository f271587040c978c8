/*
 * Keeps two short-keyed maps, propTable_ of plain ints and cardRatioTable_ of game_card_ratio_info
 * objects, and moves them to and from a byte stream with the Wave serializer. Serialize and
 * Deserialize both handle propTable_ first and cardRatioTable_ second, each as a count followed by
 * key/value pairs. The two methods must keep that order in step or every later byte is misread.
 * Size totals the bytes expected for that layout. MergeFrom and Deserialize store entries through
 * the Set methods, which overwrite matching keys; on copy the ints are copied while card ratio
 * objects are shared.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;
using Wave = SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class game_evolution_const_info : IObjectBase
        {
            public game_evolution_const_info() {}

            /// <summary>
            /// The new object gets its own two dictionaries, filled from the source through
            /// MergeFrom.
            /// </summary>
            public game_evolution_const_info(game_evolution_const_info from)
            {
                MergeFrom(from);
            }

                
            /// <summary>
            /// One TypeInfo instance serves every object of this class, and RuntimeTypeInfo returns
            /// it as well.
            /// </summary>
            private static TypeInfo game_evolution_const_infoTypeInfo_ = new TypeInfo(61649759,
                1, "tellalix.protocol.game_evolution_const_info");

            public static TypeInfo StaticTypeInfo()
            {
                return game_evolution_const_infoTypeInfo_;
            }
            
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            
            public IObjectBase NewInstance()
            {
                return new game_evolution_const_info();
            }
            
            public IObjectBase Clone()
            {
                return new game_evolution_const_info(this);
            }
            
            public void Clear()
            {
                // Both maps are emptied. The card ratio objects they held are not cleared and stay
                // as they were for any other holder.
                propTable_.Clear();
                cardRatioTable_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            public int Size()
            {
                int len = 0;
                //propTable_
                //protoType 1 unsigned shortlen 2
                len += 4;
                // Each prop entry is a fixed 6 bytes: 2 for the key and 4 for the int value. Three
                // props give 4 + 3 * 2 + 3 * 4 = 22 bytes for this block.
                len += 2 * propTable_.Count;
                len += 4 * propTable_.Count;
                //cardRatioTable_
                //protoType 1 unsigned shortmem game_card_ratio_info len 2
                len += 4;
                // Card ratio entries vary in size, so only their keys count as a fixed 2 bytes
                // each and the values are measured one by one below. With the three props above
                // and an empty card table, the total is 22 + 4 = 26.
                len += 2 * cardRatioTable_.Count;
                foreach (KeyValuePair<short, game_card_ratio_info> it in cardRatioTable_)
                {
                    len += Wave.Internal.Size(it.Value);
                }
                
                return len;
            }

            public void CopyFrom(IObjectBase from)
            {
                CopyFrom((game_evolution_const_info)from);
            }
            
            public void CopyFrom(game_evolution_const_info from)
            {
                // Guards against copying onto itself, where the Clear below would destroy the
                // source before it is read.
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                Clear();
                // Clear then merge leaves exactly the source's keys in both maps.
                MergeFrom(from);
            }
        
            public void MergeFrom(IObjectBase from)
            {
                MergeFrom((game_evolution_const_info)from);
            }
        
            public void MergeFrom(game_evolution_const_info from)
            {
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                foreach (KeyValuePair<short, int> it in from.GetPropTable())
                {
                    // Int values are copied, so later changes to the source's props do not reach
                    // this object.
                    SetPropTable(it.Key, it.Value);
                }
                foreach (KeyValuePair<short, game_card_ratio_info> it in from.GetCardRatioTable())
                {
                    // Card ratio values are references, so both objects now point at the same
                    // game_card_ratio_info instances.
                    SetCardRatioTable(it.Key, it.Value);
                }
            }


            public bool Serialize(Stream stream)
            {
                // The writer is not disposed, so the caller's stream remains open afterwards.
                BinaryWriter writer = new BinaryWriter(stream);
                //propTable_
                {
                    // The prop block opens with its own entry count. An empty prop table writes
                    // only this count and moves straight on to the card block.
                    uint propTable_Count = (uint)propTable_.Count;
                    if (!Wave.Internal.Serialize(writer, propTable_Count))
                    {
                        return false;
                    }
                    foreach (KeyValuePair<short, int> it in propTable_)
                    {
                        //protoType 1 unsigned short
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
                //cardRatioTable_
                //protoType 1 unsigned shortmem game_card_ratio_info
                {
                    // The card block starts right after the last prop pair and carries a separate
                    // count, so a reader must finish the prop block before reaching it.
                    uint cardRatioTable_Count = (uint)cardRatioTable_.Count;
                    if (!Wave.Internal.Serialize(writer, cardRatioTable_Count))
                    {
                        return false;
                    }
                    foreach (KeyValuePair<short, game_card_ratio_info> it in cardRatioTable_)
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
                //propTable_
                {
                    // A zero count skips the loop and goes directly to the card block's count.
                    uint propTable_Count = 0;
                    if (!Wave.Internal.Deserialize(reader, out propTable_Count))
                    {
                        return false;
                    }
                    for (uint i = 0; i < propTable_Count; ++i)
                    {                         
                        //protoType 1 unsigned short
                        short propTable_key;
                        if (!Wave.Internal.Deserialize(reader, out propTable_key))
                        {
                            return false;
                        }  
                        int propTable_Value;
                        if (!Wave.Internal.Deserialize(reader, out propTable_Value))
                        {
                            return false;
                        }
                        // Pairs are added to any entries already present. A repeated key keeps the
                        // value read last, and a failed read returns false with earlier pairs
                        // kept.
                        SetPropTable(propTable_key, propTable_Value);
                    }        
                }
                //cardRatioTable_
                //protoType 1 unsigned shortmem game_card_ratio_info
                {
                    // The card count is read only after every prop pair, matching the order
                    // Serialize wrote them in.
                    uint cardRatioTable_Count = 0;
                    if (!Wave.Internal.Deserialize(reader, out cardRatioTable_Count))
                    {
                        return false;
                    }
                    for (uint i = 0; i < cardRatioTable_Count; ++i)
                    {                         
                        short cardRatioTable_key;
                        if (!Wave.Internal.Deserialize(reader, out cardRatioTable_key))
                        {
                            return false;
                        }
                        // Each key gets a fresh game_card_ratio_info for Deserialize to fill.
                        game_card_ratio_info cardRatioTable_Value = new game_card_ratio_info();
                        if (!Wave.Internal.Deserialize(reader, cardRatioTable_Value))
                        {
                            return false;
                        }
                        SetCardRatioTable(cardRatioTable_key, cardRatioTable_Value);
                    }        
                }
                
                return true;
            }
        

            //unsigned short, int
            public Dictionary<short, int> GetPropTable()
            {
                // Returns the live dictionary, so edits through it change this object directly.
                return propTable_;
            }
            
            public bool GetPropTable(short key, out int value)
            {
                // A missing key returns false with value set to 0.
                return propTable_.TryGetValue(key, out value);
            }
            
            //default value
            public int GetPropTable(short key) 
            {
                // A missing key yields 0, the same as a stored 0. Use the overload with the out
                // parameter when the two cases must be told apart.
                int value_temp = 0;
                propTable_.TryGetValue(key, out value_temp);
                return value_temp;
            }
            
            public void SetPropTable(short key, int value) 
            {
                // Adds or overwrites the key and never fails on a duplicate.
                propTable_[key] = value;
            }
            

            //unsigned short, game_card_ratio_info
            public Dictionary<short, game_card_ratio_info> GetCardRatioTable()
            {
                // Live dictionary: changes through it reach this object and what it serializes.
                return cardRatioTable_;
            }
            
            public bool GetCardRatioTable(short key, out game_card_ratio_info value)
            {
                // A missing key returns false and leaves value null.
                return cardRatioTable_.TryGetValue(key, out value);
            }
            
            
            public void SetCardRatioTable(short key, game_card_ratio_info value) 
            {
                // Stores the given object itself, so later changes to that object show here.
                cardRatioTable_[key] = value;
            }
            


            //unsigned short, int
            private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
            //unsigned short, game_card_ratio_info
            private Dictionary<short, game_card_ratio_info> cardRatioTable_ = new Dictionary<short, game_card_ratio_info>();
        }

    }   
    
}
