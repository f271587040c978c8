// Stand-in for the serialization half of the SpringCat.NET.Wave runtime, which is not in the repo.
// Written from its callers (the protocol classes): fixed-width little-endian integers, a 4-byte byte
// count before the bytes of a string or a byte[], nested objects inline with no prefix.
using System;
using System.IO;
using System.Text;

namespace SpringCat.NET.Wave
{
	public interface IObjectBase
	{
		TypeInfo RuntimeTypeInfo();
		IObjectBase NewInstance();
		IObjectBase Clone();
		void Clear();
		bool Initialized();
		int Size();
		void CopyFrom(IObjectBase from);
		void MergeFrom(IObjectBase from);
		bool Serialize(Stream stream);
		bool Deserialize(Stream stream);
	}

	public class TypeInfo
	{
		public TypeInfo(uint id, uint version, string name)
		{
			Id = id;
			Version = version;
			Name = name;
		}

		public uint Id { get; private set; }
		public uint Version { get; private set; }
		public string Name { get; private set; }
	}

	public static class Internal
	{
		public const int Size2Byte = 2;
		public const int Size4Byte = 4;

		public static bool Serialize(BinaryWriter w, short v) { w.Write(v); return true; }
		public static bool Serialize(BinaryWriter w, uint v) { w.Write(v); return true; }
		public static bool Serialize(BinaryWriter w, int v) { w.Write(v); return true; }
		public static bool Serialize(BinaryWriter w, long v) { w.Write(v); return true; }

		public static bool Serialize(BinaryWriter w, byte[] v)
		{
			v = v ?? new byte[0];
			w.Write((uint)v.Length);
			w.Write(v);
			return true;
		}

		public static bool Serialize(BinaryWriter w, IObjectBase o)
		{
			if (o == null) return false;
			w.Flush();
			return o.Serialize(w.BaseStream);
		}

		public static bool SerializeUnicodeString(BinaryWriter w, string s) { return SerializeString(w, s, Encoding.Unicode); }
		public static bool SerializeUTF8String(BinaryWriter w, string s) { return SerializeString(w, s, Encoding.UTF8); }

		static bool SerializeString(BinaryWriter w, string s, Encoding encoding)
		{
			byte[] bytes = encoding.GetBytes(s ?? "");
			w.Write((uint)bytes.Length);
			w.Write(bytes);
			return true;
		}

		public static bool Deserialize(BinaryReader r, out short v) { return TryRead(r.ReadInt16, out v); }
		public static bool Deserialize(BinaryReader r, out uint v) { return TryRead(r.ReadUInt32, out v); }
		public static bool Deserialize(BinaryReader r, out int v) { return TryRead(r.ReadInt32, out v); }
		public static bool Deserialize(BinaryReader r, out long v) { return TryRead(r.ReadInt64, out v); }

		public static bool Deserialize(BinaryReader r, out byte[] v)
		{
			v = null;
			uint count;
			if (!Deserialize(r, out count) || !Read(r, count)) return false;
			v = r.ReadBytes((int)count);
			return v.Length == count;
		}

		public static bool Deserialize(BinaryReader r, IObjectBase o)
		{
			return o != null && o.Deserialize(r.BaseStream);
		}

		public static bool DeserializeUnicodeString(BinaryReader r, out string v) { return DeserializeString(r, out v, Encoding.Unicode); }
		public static bool DeserializeUTF8String(BinaryReader r, out string v) { return DeserializeString(r, out v, Encoding.UTF8); }

		static bool DeserializeString(BinaryReader r, out string v, Encoding encoding)
		{
			v = null;
			byte[] bytes;
			if (!Deserialize(r, out bytes)) return false;
			v = encoding.GetString(bytes);
			return true;
		}

		// A short stream gives false, not an exception: the callers map false to a deserialize error.
		static bool TryRead<T>(Func<T> read, out T v)
		{
			try { v = read(); return true; }
			catch (EndOfStreamException) { v = default(T); return false; }
		}

		// Whether count more bytes are left, so that a damaged count allocates nothing; a stream
		// that can't tell its length finds its end in the read itself.
		static bool Read(BinaryReader r, long count)
		{
			Stream s = r.BaseStream;
			return !s.CanSeek || s.Length - s.Position >= count;
		}

		public static int Size(short v) { return 2; }
		public static int Size(int v) { return 4; }
		public static int Size(long v) { return 8; }
		public static int Size(IObjectBase o) { return o == null ? 0 : o.Size(); }
		public static int SizeUnicodeString(string s) { return 4 + Encoding.Unicode.GetByteCount(s ?? ""); }
		public static int SizeUTF8String(string s) { return 4 + Encoding.UTF8.GetByteCount(s ?? ""); }
	}
}
