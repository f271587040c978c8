// Stand-in for the link of the SpringCat.NET.Wave runtime (the network half), which is not in the
// repo. Written from its callers (the connectors) and shared with the game server stand-in.
// A frame is the message's type id (uint32), the body's length (uint32), then the body (the
// message's own Serialize output), all little-endian. Once SetCryptoKey is called, every byte of
// the frames is XORed with a keystream made from the 8-byte key: xorshift64* seeded with the key
// read most significant byte first, one keystream per direction, both starting at the key.
using System;
using System.IO;

namespace SpringCat.NET.Wave
{
	/// <summary>
	/// Handles one received message: the body stream starts at the message's first byte.
	/// </summary>
	public delegate void DispatchFunction(Link link, Stream stream);

	public class Link
	{
		const int MaxBody = 16 << 20;

		readonly Stream stream;
		readonly object sendLock = new object();
		volatile KeyStream sendKey;
		volatile KeyStream receiveKey;

		public Link(Stream stream)
		{
			this.stream = stream;
		}

		public void SetCryptoKey(byte[] key)
		{
			sendKey = new KeyStream(key);
			receiveKey = new KeyStream(key);
		}

		/// <summary>
		/// Writes one frame; false when the message does not serialize or the connection is gone.
		/// </summary>
		public bool Send(IObjectBase msg)
		{
			MemoryStream body = new MemoryStream();
			if (msg == null || !msg.Serialize(body)) return false;
			byte[] frame = new byte[8 + body.Length];
			BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 4), msg.RuntimeTypeInfo().Id);
			BitConverter.TryWriteBytes(new Span<byte>(frame, 4, 4), (uint)body.Length);
			body.Position = 0;
			body.Read(frame, 8, (int)body.Length);
			try
			{
				lock (sendLock)
				{
					if (sendKey != null) sendKey.Apply(frame, 0, frame.Length);
					stream.Write(frame, 0, frame.Length);
				}
				return true;
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
			{
				return false;
			}
		}

		/// <summary>
		/// Blocks for the next frame; false once the connection is closed or broken.
		/// </summary>
		public bool Receive(out uint typeId, out byte[] body)
		{
			typeId = 0;
			body = null;
			byte[] header = new byte[8];
			if (!ReadFully(header)) return false;
			typeId = BitConverter.ToUInt32(header, 0);
			uint length = BitConverter.ToUInt32(header, 4);
			if (length > MaxBody) return false;
			body = new byte[length];
			return ReadFully(body);
		}

		bool ReadFully(byte[] buffer)
		{
			try
			{
				int read = 0;
				while (read < buffer.Length)
				{
					int n = stream.Read(buffer, read, buffer.Length - read);
					if (n <= 0) return false;
					read += n;
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
			{
				return false;
			}
			KeyStream key = receiveKey;
			if (key != null) key.Apply(buffer, 0, buffer.Length);
			return true;
		}

		class KeyStream
		{
			ulong state;
			ulong block;
			int used = 8;

			public KeyStream(byte[] key)
			{
				for (int i = 0; i < 8; i++) state = (state << 8) | (i < key.Length ? key[i] : (byte)0);
				if (state == 0) state = 0x9E3779B97F4A7C15UL;
			}

			public void Apply(byte[] data, int offset, int count)
			{
				for (int i = offset; i < offset + count; i++)
				{
					if (used == 8)
					{
						state ^= state >> 12;
						state ^= state << 25;
						state ^= state >> 27;
						block = state * 0x2545F4914F6CDD1DUL;
						used = 0;
					}
					data[i] ^= (byte)(block >> (8 * used++));
				}
			}
		}
	}
}
