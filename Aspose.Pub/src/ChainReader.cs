/*
 * Follows a chain through a table of little-endian int32 slots, where each slot holds the index of
 * the next slot and a negative value ends the chain. A negative start or a revisited index throws
 * ParseException with message code 10.
 */
using System.Collections.Generic;
using System.Linq;

	internal sealed class ChainReader
	{
		private readonly byte[] table;

		public ChainReader(byte[] table)
		{
			this.table = table;
		}

		public int[] ReadChain(int number)
		{
			if (number < 0)
			{
				throw new ParseException(MessageFormatter.Format(10u, new object[] { number }));
			}
			List<int> list = new List<int>();
			HashSet<int> visited = new HashSet<int>();
			do
			{
				// HashSet.Add returns false for an index already in the chain, so a loop such as
				// 2→5→2 throws instead of running forever.
				if (!visited.Add(number))
				{
					throw new ParseException(MessageFormatter.Format(10u, new object[] { number }));
				}
				list.Add(number);
				number = ReadNext(number);
			}
			while (number >= 0);
			return list.ToArray();
		}

		private int ReadNext(int index)
		{
			// Slot n covers bytes 4n to 4n+3, so index 3 is read from offset 12.
			return LittleEndianReader.ReadInt32LE(table, index * 4);
		}
	}
