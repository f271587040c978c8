/*
 * Holds a short result code, a player_answer_info object and a table of short-keyed strings, and
 * reads and writes them in that fixed order through the Wave serializer. Strings use the Wave
 * Unicode string helpers for size, write and read. answerInfo_ is held by reference: MergeFrom and
 * SetAnswerInfo point this object at the caller's answer object. Clear and Deserialize change the
 * current answer object in place, so any other holder of it sees those changes.
 * GetTextTable(short) turns a missing key into an empty string.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;
using Wave = SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class gc_as_player_verify_nickname_ans : IObjectBase
        {
            public gc_as_player_verify_nickname_ans() {}

            /// <summary>
            /// Merges from the source into fresh defaults. Afterwards both objects share the same
            /// answer object, and the new text dictionary holds the same strings.
            /// </summary>
            public gc_as_player_verify_nickname_ans(gc_as_player_verify_nickname_ans from)
            {
                MergeFrom(from);
            }

                
            /// <summary>
            /// Shared TypeInfo for every instance, also returned by RuntimeTypeInfo.
            /// </summary>
            private static TypeInfo gc_as_player_verify_nickname_ansTypeInfo_ = new TypeInfo(262295875,
                1, "tellalix.protocol.gc_as_player_verify_nickname_ans");

            public static TypeInfo StaticTypeInfo()
            {
                return gc_as_player_verify_nickname_ansTypeInfo_;
            }
            
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            
            public IObjectBase NewInstance()
            {
                return new gc_as_player_verify_nickname_ans();
            }
            
            public IObjectBase Clone()
            {
                return new gc_as_player_verify_nickname_ans(this);
            }
            
            public void Clear()
            {
                result_ = 0;
                // The answer object is cleared in place rather than replaced, so any other message
                // sharing it is cleared too.
                answerInfo_.Clear();
                textTable_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            public int Size()
            {
                // Internal here resolves to Wave.Internal through the using directive. The result
                // and answer sizes come from the library, and the text table adds the 4-byte count
                // below.
                int len = 0;
                //result_
                //signed short
                len += Internal.Size(result_);
                //answerInfo_
                //player_answer_info
                len += Internal.Size(answerInfo_);
                //textTable_
                //protoType 1 unsigned shortsig utf16_le len 2
                len += 4;
                // Two bytes per key; an empty text table adds only the 4-byte count.
                len += 2 * textTable_.Count;
                foreach (KeyValuePair<short, string> it in textTable_)
                {
                    // String lengths vary, so each value is measured with SizeUnicodeString.
                    len += Wave.Internal.SizeUnicodeString(it.Value);
                }
                
                return len;
            }

            public void CopyFrom(IObjectBase from)
            {
                CopyFrom((gc_as_player_verify_nickname_ans)from);
            }
            
            public void CopyFrom(gc_as_player_verify_nickname_ans from)
            {
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                // Clearing first resets result_, empties the current answer object and the text
                // table before the merge replaces them.
                Clear();
                MergeFrom(from);
            }
        
            public void MergeFrom(IObjectBase from)
            {
                MergeFrom((gc_as_player_verify_nickname_ans)from);
            }
        
            public void MergeFrom(gc_as_player_verify_nickname_ans from)
            {
                if (object.ReferenceEquals(from, this))
                {
                    // A self-merge would only set each field to itself, so it returns.
                    return;
                }
                SetResult(from.GetResult());
                // Stores the source's answer object itself, so both messages now share it.
                SetAnswerInfo(from.GetAnswerInfo());
                foreach (KeyValuePair<short, string> it in from.GetTextTable())
                {
                    // Keys in both tables take the source's string, and other keys stay.
                    SetTextTable(it.Key, it.Value);
                }
            }


            public bool Serialize(Stream stream)
            {
                // The writer is not disposed, so the stream stays open.
                BinaryWriter writer = new BinaryWriter(stream);
                //result_
                //signed short
                if (!Wave.Internal.Serialize(writer, result_))
                {
                    // Any failure returns false immediately, leaving the bytes already written in
                    // the stream.
                    return false;
                }
                //answerInfo_
                //player_answer_info
                if (!Wave.Internal.Serialize(writer, answerInfo_))
                {
                    return false;
                }
                //textTable_
                //protoType 1 unsigned shortsig utf16_le
                {
                    // The text table is written as a count, then each key and its string.
                    uint textTable_Count = (uint)textTable_.Count;
                    if (!Wave.Internal.Serialize(writer, textTable_Count))
                    {
                        return false;
                    }
                    foreach (KeyValuePair<short, string> it in textTable_)
                    {
                        if (!Wave.Internal.Serialize(writer, it.Key))
                        {
                            return false;
                        }
                        if (!Wave.Internal.SerializeUnicodeString(writer, it.Value))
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
                //result_
                //signed short
                if (!Wave.Internal.Deserialize(reader, out result_))
                {
                    // A failed result_ read returns before answerInfo_ is touched.
                    return false;
                }
                //answerInfo_
                //player_answer_info
                if (!Wave.Internal.Deserialize(reader, answerInfo_))
                {
                    // answerInfo_ is filled in place rather than replaced, so other holders of
                    // this object see the values read.
                    return false;
                }
                //textTable_
                //protoType 1 unsigned shortsig utf16_le
                {
                    uint textTable_Count = 0;
                    if (!Wave.Internal.Deserialize(reader, out textTable_Count))
                    {
                        return false;
                    }
                    // Strings are added to whatever the table holds, and a repeated key keeps the
                    // later string.
                    for (uint i = 0; i < textTable_Count; ++i)
                    {                         
                        short textTable_key;
                        if (!Wave.Internal.Deserialize(reader, out textTable_key))
                        {
                            return false;
                        }
                        string textTable_Value;
                        if (!Wave.Internal.DeserializeUnicodeString(reader, out textTable_Value))
                        {
                            return false;
                        }
                        SetTextTable(textTable_key, textTable_Value);
                    }        
                }
                
                return true;
            }
        

            //signed short
            public short GetResult()
            {
                return result_;
            }
            
            
            public void SetResult(short value) 
            {
                result_ = value;
                return;
            }
        
        //player_answer_info
        public player_answer_info GetAnswerInfo()
        {
            // Returns the live object, not a copy.
            return answerInfo_;
        }
        
        
        public void SetAnswerInfo(player_answer_info value) 
        {
            // Stores the reference given; later Clear and Deserialize calls modify that same
            // object.
            answerInfo_ = value;
            return;
        }
        

            //unsigned short, string
            public Dictionary<short, string> GetTextTable()
            {
                // Live dictionary, so changes through it reach this object and its serialized
                // form.
                return textTable_;
            }
            
            public bool GetTextTable(short key, out string value)
            {
                // On a miss it returns false with value null.
                return textTable_.TryGetValue(key, out value);
            }
            
            //default value
            public string GetTextTable(short key) 
            {
                string value_temp = string.Empty;
                // TryGetValue resets value_temp to null on a miss, so the empty string is assigned
                // again here. A stored null is still returned as null.
                if (!textTable_.TryGetValue(key, out value_temp))
                {
                    value_temp = string.Empty;
                }
                return value_temp;
            }
            
            public void SetTextTable(short key, string value) 
            {
                // Adds or replaces the string for the key.
                textTable_[key] = value;
            }
            

            //signed short
            private short result_;
            //player_answer_info
            private player_answer_info answerInfo_ = new player_answer_info();
            //unsigned short, string
            private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
        }

    }   
    
}
