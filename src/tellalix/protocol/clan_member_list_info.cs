/*
 * Holds an ordered array of clan_member_info records and serializes it as an element count
 * followed by each record, using the Wave Internal helpers. The array's length never changes in
 * place: Add, Remove, Merge and Clear build a resized array, and Deserialize and SetClanMemberList
 * swap in a new one. Copies share the member objects with their source, because MergeFrom copies
 * references.
 */
using System.IO;
using System.Collections.Generic;

namespace tellalix.protocol
{
	public class clan_member_list_info : SpringCat.NET.Wave.IObjectBase
	{
		private tellalix.protocol.clan_member_info[] clanMemberList_ = new tellalix.protocol.clan_member_info[0];
		public clan_member_list_info() {}
		public clan_member_list_info(clan_member_list_info from)
		{
			MergeFrom(from);
		}
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return clan_member_list_infoTypeInfo_;
		}
		private static SpringCat.NET.Wave.TypeInfo clan_member_list_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(252384639, 1, "tellalix.protocol.clan_member_list_info");
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new clan_member_list_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new clan_member_list_info(this);
		}
		public void Clear()
		{
			System.Array.Resize(ref clanMemberList_, 0);
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int __size__ = 0;
			// The 4 covers the element count prefix, and each member's own size is added from
			// Internal.Size.
			__size__ += 4;
			for(uint __i__ = 0; __i__ != clanMemberList_.Length; ++__i__)
			{
				__size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)clanMemberList_[__i__]);
			}
			return __size__;
		}
		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((clan_member_list_info)from);
		}
		public void CopyFrom(clan_member_list_info from)
		{
			if(from == this)
			{
				return;
			}
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((clan_member_list_info)from);
		}
		public void MergeFrom(clan_member_list_info from)
		{
			if(from == this)
			{
				// Merging into itself would otherwise double the array with repeats of its own
				// elements.
				return;
			}
			int oldSize = clanMemberList_.Length;
			// For example, 4 members here and 1 in the source give 5, with the source's member
			// object in the last slot.
			System.Array.Resize(ref clanMemberList_, oldSize + from.clanMemberList_.Length);
			System.Array.Copy(from.clanMemberList_,0, clanMemberList_, oldSize, from.clanMemberList_.Length);
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			uint clanMemberList_count = (uint)clanMemberList_.Length;
			if(!SpringCat.NET.Wave.Internal.Serialize(w, clanMemberList_count)) return false;
			for(uint i = 0; i < clanMemberList_count; ++i)
			{
				if(!SpringCat.NET.Wave.Internal.Serialize(w, (SpringCat.NET.Wave.IObjectBase)clanMemberList_[i])) return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint clanMemberList_count = 0;
			if(!SpringCat.NET.Wave.Internal.Deserialize(r, out clanMemberList_count)) return false;
			List<tellalix.protocol.clan_member_info> clanMemberList_items = new List<tellalix.protocol.clan_member_info>();
			// Members are built into a list and stored only after all reads succeed, so a failure
			// returns false with the old array still in place.
			for(uint i = 0; i < clanMemberList_count; ++i)
			{
				tellalix.protocol.clan_member_info clanMemberList_value = new tellalix.protocol.clan_member_info();
				if(!SpringCat.NET.Wave.Internal.Deserialize(r, (SpringCat.NET.Wave.IObjectBase)clanMemberList_value)) return false;
				clanMemberList_items.Add(clanMemberList_value);
			}
			clanMemberList_ = clanMemberList_items.ToArray();
			return true;
		}
		public tellalix.protocol.clan_member_info[] GetClanMemberList()
		{
			return clanMemberList_;
		}
		public tellalix.protocol.clan_member_info GetClanMemberList(int index)
		{
			// Indexes the array directly, so an index outside 0 to length minus 1 throws
			// IndexOutOfRangeException.
			return clanMemberList_[index];
		}
		public void SetClanMemberList(tellalix.protocol.clan_member_info[] clanMemberList)
		{
			clanMemberList_ = clanMemberList;
		}
		public void AddClanMemberList(tellalix.protocol.clan_member_info clanMemberList)
		{
			// Each add allocates a new array one element longer and copies every member into it.
			System.Array.Resize(ref clanMemberList_, clanMemberList_.Length + 1);
			clanMemberList_[clanMemberList_.Length - 1] = clanMemberList;
		}
		public void RemoveClanMemberList(tellalix.protocol.clan_member_info clanMemberList)
		{
			int i = 0;
			for(i = 0; i < clanMemberList_.Length; ++i)
			{
				// Matches by object reference, and only the first match is removed.
				if(clanMemberList_[i] == clanMemberList)
				{
					break;
				}
			}
			if(i == clanMemberList_.Length)
			{
				return;
			}
			// Moves each later member down one slot, and the resize then drops the duplicated last
			// slot. Removing the member at index 1 of 4 leaves 3 members in their original order.
			for(;i < clanMemberList_.Length - 1; ++i)
			{
				clanMemberList_[i] = clanMemberList_[i + 1];
			}
			System.Array.Resize(ref clanMemberList_, clanMemberList_.Length - 1);
		}
	}
}
