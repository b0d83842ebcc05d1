internal sealed class StreamValidator
{
	private ChunkEncoder encoder;

	internal StreamValidator(ChunkEncoder source)
	{
		encoder = source;
	}

	internal int[] ReadAndVerify(uint first, uint second)
	{
		int[] array = new int[encoder.GetPrimaryBuffer().Length];
		// Slot zero, when the buffer has one, gets the sum of both arguments, but the loop below
		// overwrites it whenever the buffer is non-empty and readable.
		if (array.Length > 0)
		{
			array[0] = (int)(first + second);
		}
		if (encoder.GetPrimaryBuffer().Length > 0 && encoder.GetPrimaryBuffer().CanRead)
		{
			// Only the first half of the buffer plus one byte is compared and copied; the rest of
			// the result array stays zero.
			int num = (int)encoder.GetPrimaryBuffer().Length / 2 + 1;
			byte[] array2 = encoder.GetPrimaryBuffer().ToArray();
			for (int num2 = 0; num2 < num; num2++)
			{
				if (array2[num2] != (byte)encoder.GetReference().cvs()[num2])
				{
					CodecState.cwu(150);
				}
				array[num2] = array2[num2];
			}
			CodecState.cwy(false);
		}
		return array;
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
