/*
 * Holds a player number as a long, a player_request_info object and a table of short-keyed
 * strings, and writes and reads them in that fixed order with the Wave serializer. The text table
 * is a count followed by key and Unicode string pairs. requestInfo_ is kept by reference:
 * MergeFrom and SetRequestInfo make this object point at the caller's request object. Clear and
 * Deserialize alter the current request object in place, and GetTextTable(short) answers an empty
 * string for an absent key.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;
using Wave = SpringCat.NET.Wave;

namespace tellalix
{
    namespace protocol
    {
        public class gc_as_player_verify_nickname_req : IObjectBase
        {
            public gc_as_player_verify_nickname_req() {}

            /// <summary>
            /// Filled through MergeFrom, so the copy and the source end up sharing one request
            /// object while each has its own text dictionary.
            /// </summary>
            public gc_as_player_verify_nickname_req(gc_as_player_verify_nickname_req from)
            {
                MergeFrom(from);
            }

                
            /// <summary>
            /// Every instance returns this one TypeInfo from both StaticTypeInfo and
            /// RuntimeTypeInfo.
            /// </summary>
            private static TypeInfo gc_as_player_verify_nickname_reqTypeInfo_ = new TypeInfo(262303697,
                1, "tellalix.protocol.gc_as_player_verify_nickname_req");

            public static TypeInfo StaticTypeInfo()
            {
                return gc_as_player_verify_nickname_reqTypeInfo_;
            }
            
            public TypeInfo RuntimeTypeInfo()
            {
                return StaticTypeInfo();
            }
            
            public IObjectBase NewInstance()
            {
                return new gc_as_player_verify_nickname_req();
            }
            
            public IObjectBase Clone()
            {
                return new gc_as_player_verify_nickname_req(this);
            }
            
            public void Clear()
            {
                playerNo_ = 0;
                // The request object is emptied in place, which also affects any other message
                // that shares it.
                requestInfo_.Clear();
                textTable_.Clear();
            }

            public bool Initialized()
            {
                return true;
            }

            public int Size()
            {
                // Internal resolves to Wave.Internal via the using directive. The long and request
                // sizes come from the library, and the text table begins with the 4-byte count
                // added below.
                int len = 0;
                //playerNo_
                //int64
                len += Internal.Size(playerNo_);
                //requestInfo_
                //player_request_info
                len += Internal.Size(requestInfo_);
                //textTable_
                //protoType 1 unsigned shortsig utf16_le len 2
                len += 4;
                // Each key adds 2 bytes; with no strings the table costs only its 4-byte count.
                len += 2 * textTable_.Count;
                foreach (KeyValuePair<short, string> it in textTable_)
                {
                    // Each string is measured separately because its size depends on its content.
                    len += Wave.Internal.SizeUnicodeString(it.Value);
                }
                
                return len;
            }

            public void CopyFrom(IObjectBase from)
            {
                CopyFrom((gc_as_player_verify_nickname_req)from);
            }
            
            public void CopyFrom(gc_as_player_verify_nickname_req from)
            {
                if (object.ReferenceEquals(from, this))
                {
                    return;
                }
                // The reset before merging removes text keys the source does not have.
                Clear();
                MergeFrom(from);
            }
        
            public void MergeFrom(IObjectBase from)
            {
                MergeFrom((gc_as_player_verify_nickname_req)from);
            }
        
            public void MergeFrom(gc_as_player_verify_nickname_req from)
            {
                if (object.ReferenceEquals(from, this))
                {
                    // Merging into itself would change nothing, so it returns early.
                    return;
                }
                SetPlayerNo(from.GetPlayerNo());
                // The source's request object is stored directly, so the two messages share it
                // from here on.
                SetRequestInfo(from.GetRequestInfo());
                foreach (KeyValuePair<short, string> it in from.GetTextTable())
                {
                    // Source strings overwrite matching keys, and keys found only here remain.
                    SetTextTable(it.Key, it.Value);
                }
            }


            public bool Serialize(Stream stream)
            {
                // The writer is left undisposed, so the caller's stream is not closed.
                BinaryWriter writer = new BinaryWriter(stream);
                //playerNo_
                //int64
                if (!Wave.Internal.Serialize(writer, playerNo_))
                {
                    // Any write failure ends Serialize with false, and bytes already written stay
                    // in the stream.
                    return false;
                }
                //requestInfo_
                //player_request_info
                if (!Wave.Internal.Serialize(writer, requestInfo_))
                {
                    return false;
                }
                //textTable_
                //protoType 1 unsigned shortsig utf16_le
                {
                    // The text table goes last: its count, then each key with its string.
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
                //playerNo_
                //int64
                if (!Wave.Internal.Deserialize(reader, out playerNo_))
                {
                    // A failed playerNo_ read returns before requestInfo_ is read.
                    return false;
                }
                //requestInfo_
                //player_request_info
                if (!Wave.Internal.Deserialize(reader, requestInfo_))
                {
                    // requestInfo_ is read into the existing object, not a new one, so holders of
                    // that object see the result.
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
                    // Strings are merged into the current table, and a key that appears twice
                    // keeps the later string.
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
        

            //int64
            public long GetPlayerNo()
            {
                return playerNo_;
            }
            
            
            public void SetPlayerNo(long value) 
            {
                playerNo_ = value;
                return;
            }
        
        //player_request_info
        public player_request_info GetRequestInfo()
        {
            // Hands out the stored object itself, not a copy.
            return requestInfo_;
        }
        
        
        public void SetRequestInfo(player_request_info value) 
        {
            // Keeps the caller's reference; later Clear or Deserialize calls on this message
            // change that object.
            requestInfo_ = value;
            return;
        }
        

            //unsigned short, string
            public Dictionary<short, string> GetTextTable()
            {
                // The live dictionary, so edits through it change this message.
                return textTable_;
            }
            
            public bool GetTextTable(short key, out string value)
            {
                // An absent key gives false with value null.
                return textTable_.TryGetValue(key, out value);
            }
            
            //default value
            public string GetTextTable(short key) 
            {
                string value_temp = string.Empty;
                // On a miss TryGetValue sets value_temp to null, so the conditional returns the
                // empty string instead. A stored null comes back as null.
                return textTable_.TryGetValue(key, out value_temp) ? value_temp : string.Empty;
            }
            
            public void SetTextTable(short key, string value) 
            {
                // Inserts the key or replaces its string.
                textTable_[key] = value;
            }
            

            //int64
            private long playerNo_;
            //player_request_info
            private player_request_info requestInfo_ = new player_request_info();
            //unsigned short, string
            private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
        }

    }   
    
}
