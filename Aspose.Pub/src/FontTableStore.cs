using System.Collections.Generic;
using System.Resources;

using system = System;

	internal sealed class FontTableStore
	{
		/// <summary>
		/// Sorted maps, so key collections enumerate in ascending id order.
		/// </summary>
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

		public void AddOffset(ushort obj, uint offset)
		{
			// Add throws if the id is present; call RemoveOffset first to replace a value.
			offsets.Add(obj, offset);
		}

		public void RemoveOffset(ushort obj)
		{
			offsets.Remove(obj);
		}

		public bool HasOffset(ushort obj)
		{
			return offsets.ContainsKey(obj);
		}

		public uint GetOffset(ushort obj)
		{
			// The indexer throws KeyNotFoundException for an absent id; check HasOffset first.
			return offsets[obj];
		}

		public void AddBlob(ushort obj, byte[] data)
		{
			blobs.Add(obj, data);
		}

		public void RemoveBlob(ushort obj)
		{
			blobs.Remove(obj);
		}

		public bool HasBlob(ushort obj)
		{
			return blobs.ContainsKey(obj);
		}

		public byte[] GetBlob(ushort obj)
		{
			// The stored array is returned as is, so changes by the caller show up in the store.
			return blobs[obj];
		}
	}
