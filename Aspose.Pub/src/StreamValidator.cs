internal sealed class StreamValidator
{
	private ChunkEncoder encoder;

	internal StreamValidator(ChunkEncoder source)
	{
		encoder = source;
	}

	internal int[] ReadAndVerify(uint first, uint second)
	{
		int[] values = new int[encoder.GetPrimaryBuffer().Length];
		// Slot zero, when the buffer has one, gets the sum of both arguments, but the loop below
		// overwrites it whenever the buffer is non-empty and readable.
		if (values.Length > 0)
		{
			values[0] = (int)(first + second);
		}
		if (encoder.GetPrimaryBuffer().Length > 0 && encoder.GetPrimaryBuffer().CanRead)
		{
			// Only the first half of the buffer plus one byte is compared and copied; the rest of
			// the result array stays zero.
			int count = (int)encoder.GetPrimaryBuffer().Length / 2 + 1;
			byte[] bytes = encoder.GetPrimaryBuffer().ToArray();
			for (int i = 0; i < count; i++)
			{
				if (bytes[i] != (byte)encoder.GetReference().cvs()[i])
				{
					CodecState.cwu(150);
				}
				values[i] = bytes[i];
			}
			CodecState.cwy(false);
		}
		return values;
	}

	internal ChunkEncoder GetSource()
	{
		return encoder;
	}

	internal void SetSource(ChunkEncoder source)
	{
		encoder = source;
	}
}
