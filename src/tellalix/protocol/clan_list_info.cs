/*
 * Keeps an ordered array of clan_info records and writes it as a count followed by each record in
 * turn, reading it back the same way. Clear, Deserialize and SetClanList replace the array whole,
 * and AddClanList, RemoveClanList and MergeFrom build a resized copy. Copies made by Clone, the
 * copy constructor or CopyFrom hold the same clan_info objects as the source, not new ones.
 */
using System.IO;
using System.Collections.Generic;

namespace tellalix.protocol
{
	public class clan_list_info : SpringCat.NET.Wave.IObjectBase
	{
		private tellalix.protocol.clan_info[] clanList_ = new tellalix.protocol.clan_info[0];
		public clan_list_info() {}
		public clan_list_info(clan_list_info from)
		{
			MergeFrom(from);
		}
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return clan_list_infoTypeInfo_;
		}
		private static SpringCat.NET.Wave.TypeInfo clan_list_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(40857455, 1, "tellalix.protocol.clan_list_info");
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new clan_list_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new clan_list_info(this);
		}
		public void Clear()
		{
			// Swaps in a zero-length array, so an array earlier returned by GetClanList keeps its
			// elements.
			System.Array.Resize(ref clanList_, 0);
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int __size__ = 0;
			__size__ += 4;
			for(uint __i__ = 0; __i__ != clanList_.Length; ++__i__)
			{
				__size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)clanList_[__i__]);
			}
			return __size__;
		}
		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((clan_list_info)from);
		}
		public void CopyFrom(clan_list_info from)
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
			MergeFrom((clan_list_info)from);
		}
		public void MergeFrom(clan_list_info from)
		{
			if(from == this)
			{
				return;
			}
			int oldSize = clanList_.Length;
			// Appends the source's element references after the current ones. For example, 2 here
			// and 3 there give a 5-element array whose last 3 slots hold the source's objects.
			System.Array.Resize(ref clanList_, oldSize + from.clanList_.Length);
			System.Array.Copy(from.clanList_,0, clanList_, oldSize, from.clanList_.Length);
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			uint clanList_count = (uint)clanList_.Length;
			if(!SpringCat.NET.Wave.Internal.Serialize(w, clanList_count)) return false;
			for(uint i = 0; i < clanList_count; ++i)
			{
				if(!SpringCat.NET.Wave.Internal.Serialize(w, (SpringCat.NET.Wave.IObjectBase)clanList_[i])) return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint clanList_count = 0;
			// Records are gathered in a separate list and stored only after every read succeeds,
			// so a failure returns false and leaves the current array untouched.
			if(!SpringCat.NET.Wave.Internal.Deserialize(r, out clanList_count)) return false;
			List<tellalix.protocol.clan_info> clanList_items = new List<tellalix.protocol.clan_info>();
			for(uint i = 0; i < clanList_count; ++i)
			{
				tellalix.protocol.clan_info clanList_value = new tellalix.protocol.clan_info();
				if(!SpringCat.NET.Wave.Internal.Deserialize(r, (SpringCat.NET.Wave.IObjectBase)clanList_value)) return false;
				clanList_items.Add(clanList_value);
			}
			clanList_ = clanList_items.ToArray();
			return true;
		}
		public tellalix.protocol.clan_info[] GetClanList()
		{
			return clanList_;
		}
		public tellalix.protocol.clan_info GetClanList(int index)
		{
			return clanList_[index];
		}
		public void SetClanList(tellalix.protocol.clan_info[] clanList)
		{
			// Stores the caller's array itself, so later writes into that array show up in this
			// object.
			clanList_ = clanList;
		}
		public void AddClanList(tellalix.protocol.clan_info clanList)
		{
			System.Array.Resize(ref clanList_, clanList_.Length + 1);
			clanList_[clanList_.Length - 1] = clanList;
		}
		public void RemoveClanList(tellalix.protocol.clan_info clanList)
		{
			// Looks for the first element that is the same object as the argument; if none
			// matches, nothing changes.
			int i = 0;
			for(i = 0; i < clanList_.Length; ++i)
			{
				if(clanList_[i] == clanList)
				{
					break;
				}
			}
			if(i == clanList_.Length)
			{
				return;
			}
			// Shifts later elements left by one, then drops the last slot. For example, removing B
			// from [A, B, C] gives [A, C, C] and then [A, C].
			for(;i < clanList_.Length - 1; ++i)
			{
				clanList_[i] = clanList_[i + 1];
			}
			System.Array.Resize(ref clanList_, clanList_.Length - 1);
		}
	}
}
