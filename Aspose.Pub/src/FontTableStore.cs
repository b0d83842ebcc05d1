/*
 * Keeps two independent maps keyed by ushort id, one holding uint offsets and one holding byte
 * arrays. Both are SortedDictionary, so key collections enumerate in ascending id order. An id may
 * have an offset, a blob, both or neither.
 */
using System.Collections.Generic;

	internal sealed class FontTableStore
	{
		private SortedDictionary<ushort, uint> offsets = new SortedDictionary<ushort, uint>();

		private SortedDictionary<ushort, byte[]> blobs = new SortedDictionary<ushort, byte[]>();

		public int GetOffsetCount()
		{
			return offsets.Count;
		}

		public SortedDictionary<ushort, uint>.KeyCollection GetOffsetKeys()
		{
			return offsets.Keys;
		}

		public int GetBlobCount()
		{
			return blobs.Count;
		}

		public SortedDictionary<ushort, byte[]>.KeyCollection GetBlobKeys()
		{
			return blobs.Keys;
		}

		public void AddOffset(ushort id, uint offset)
		{
			// Throws if the id already has an offset; there is no overwrite, so remove the old
			// entry first.
			offsets.Add(id, offset);
		}

		public void RemoveOffset(ushort id)
		{
			offsets.Remove(id);
		}

		public bool HasOffset(ushort id)
		{
			return offsets.ContainsKey(id);
		}

		public uint GetOffset(ushort id)
		{
			// Throws KeyNotFoundException for an absent id, so check HasOffset first.
			return offsets[id];
		}

		public void AddBlob(ushort id, byte[] data)
		{
			blobs.Add(id, data);
		}

		public void RemoveBlob(ushort id)
		{
			blobs.Remove(id);
		}

		public bool HasBlob(ushort id)
		{
			return blobs.ContainsKey(id);
		}

		public byte[] GetBlob(ushort id)
		{
			// Returns the stored array itself, so changes the caller makes to it show up in the
			// store.
			return blobs[id];
		}
	}
