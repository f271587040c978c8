/*
 * Holds an ordered array of clan_match_attack_info entries and moves it to and from a binary
 * stream through the SpringCat Wave helpers. The wire form is a count followed by each element in
 * array order. Size adds up the same pieces, four bytes for the count plus each element's size,
 * and Deserialize reads them back in that order. CopyFrom clears and then merges, MergeFrom
 * appends, and Clone goes through the copy constructor, so all three share the append logic.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace tellalix.protocol
{

	public class clan_match_attack_list_info : SpringCat.NET.Wave.IObjectBase
	{
		public clan_match_attack_list_info()
		{
		}

		public clan_match_attack_list_info(clan_match_attack_list_info from)
		{
			// Merging into the empty starting array leaves the new object holding the same
			// elements in the same order.
			this.MergeFrom(from);
		}

		// Typeinfo
		private static SpringCat.NET.Wave.TypeInfo clan_match_attack_list_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(
			146118735, 
			1, 
			"tellalix.protocol.clan_match_attack_list_info");

		// CALLBACKS

		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return clan_match_attack_list_infoTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new clan_match_attack_list_info();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new clan_match_attack_list_info(this);
		}

		public void Clear()
		{
			// Array.Resize to zero swaps in a new empty array, so an array handed out earlier by
			// GetInfoList keeps its elements.
			Array.Resize<clan_match_attack_info>(ref this.infoList_, 0);

		}

		public bool Initialized()
		{
			return true;
		}

		public int Size()
		{
			// Example: two elements sized 10 and 12 give 4 + 10 + 12 = 26.
			int size = 0;

			// infoList count
			size += 4;
			for (uint i = 0; i != infoList_.Length; ++i)
			{
				size += 
					SpringCat.NET.Wave.Internal.Size(infoList_[i]);
			}
			return size;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			this.CopyFrom((clan_match_attack_list_info)from);
		}

		public void CopyFrom(clan_match_attack_list_info from)
		{
			// Without this guard, Clear would empty the source before MergeFrom reads it, and the
			// data would be lost.
			if (object.ReferenceEquals(from, this))
				return;

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			this.MergeFrom((clan_match_attack_list_info)from);
		}

		public void MergeFrom(clan_match_attack_list_info from)
		{
			if (object.ReferenceEquals(from, this))
				return;

			// Source elements are appended after the existing ones, so merging [C] into [A, B]
			// gives [A, B, C].
			int oldLength = infoList_.Length;
			Array.Resize<clan_match_attack_info>(ref this.infoList_, 
				oldLength + from.infoList_.Length);
			Array.Copy(from.infoList_, 0, 
				this.infoList_, oldLength, from.infoList_.Length);

		}

		public bool Serialize(Stream stream)
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);


			// Write infoList count
			uint infoListCount = (uint)infoList_.Length;
			// Serialize returns false at the first failed write, and any bytes already written
			// stay in the stream.
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, infoListCount)) 
				return false;
			// Write infoList elements
			for (uint i = 0; i < infoListCount; ++i)
			{
				if (!SpringCat.NET.Wave.Internal.Serialize(writer, infoList_[i])) 
					return false;
			}


			return true;
		}

		public bool Deserialize(Stream stream)
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);

			// Read infoList count
			uint infoListCount = 0;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out infoListCount)) 
				return false;
			// Read infoList elements
			List<clan_match_attack_info> values = new List<clan_match_attack_info>();
			for (uint i = 0; i < infoListCount; ++i)
			{
				clan_match_attack_info value = new clan_match_attack_info();
				if (!SpringCat.NET.Wave.Internal.Deserialize(reader, value)) 
					return false;
				values.Add(value);
			}
			// infoList_ is replaced only after every element has been read, so a failed read
			// returns false and leaves the previous list in place.
			infoList_ = values.ToArray();

			return true;
		}

		// Public Accessors

		public clan_match_attack_info[] GetInfoList()
		{
			return infoList_;
		}

		public clan_match_attack_info GetInfoList(int index)
		{
			return infoList_[index];
		}

		public void SetInfoList(
			clan_match_attack_info[] infoList)
		{
			// The caller's array is stored as given, so later changes to it show up here. Size,
			// Serialize and the other members read its Length, so it must not be null.
			this.infoList_ = infoList;
		}

		public void AddInfoList(clan_match_attack_info infoList)
		{
			// Each add grows the array by one. A length-2 array becomes length 3 and the new entry
			// lands at index 2.
			Array.Resize<clan_match_attack_info>(
				ref this.infoList_, this.infoList_.Length + 1);
			this.infoList_[this.infoList_.Length - 1] = infoList;
		}

		public void RemoveInfoList(clan_match_attack_info infoList)
		{
			int i = 0;
			for (; i < infoList_.Length; ++i)
			{
				// Matching is by reference, not by Equals, and only the first match is removed.
				if (object.ReferenceEquals(infoList_[i], infoList))
					break;
			}
			if (i == infoList_.Length)
				return;

			// Example: removing B from [A, B, C] stops at i = 1, shifts C down to index 1, then
			// trims to [A, C]. A value that is not found leaves the array unchanged.
			for (; i < infoList_.Length - 1; ++i)
			{
				infoList_[i] = infoList_[i + 1];
			}
			Array.Resize<clan_match_attack_info>(ref infoList_, 
				infoList_.Length - 1);
		}

		// Member variables
		private clan_match_attack_info[] infoList_ = new clan_match_attack_info[] { };
	}

} // namespace tellalix.protocol
