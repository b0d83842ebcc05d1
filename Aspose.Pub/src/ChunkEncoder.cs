/*
 * Holds state derived from a key: the constructor copies the key into a primary buffer, builds a
 * mask from its high bits and may take header and trailer bytes from it. AppendUnicode grows a
 * secondary buffer. FinishBuffer compares the tail of the primary buffer with the sink stored by
 * SetReference, so SetReference must run first.
 */
using System.IO;
using System.Text;

internal sealed class ChunkEncoder
{
	internal ChunkEncoder(ByteSink cipher, byte[] key, bool isAes256, bool revisionIs6)
	{
		// Header and trailer are read from the key only when exactly one flag is true, and in that
		// case the key needs at least two bytes.
		if (isAes256 != revisionIs6)
		{
			this.headerByte = key[0];
			this.trailerByte = key[1];
		}
		this.primaryBuffer.Write(key, 0, key.Length);
		if (this.BuildMask(key))
		{
			this.counter = 10;
		}
		if (!cipher.cvp())
		{
			ByteSink.cvn(0);
		}
		this.baseSink = cipher;
	}

	internal bool BuildMask(byte[] values)
	{
		// Each mask byte is the key byte's top bit plus 2, so either 0x02 or 0x82; an empty array
		// throws at mask[0].
		this.mask = new byte[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			this.mask[i] = (byte)(values[i] & 128);
			this.mask[i] |= 2;
		}
		return (this.mask[0] & 8) == 8;
	}

	internal bool AppendUnicode(byte[] dbytes, string valsalt)
	{
		dbytes = Encoding.Unicode.GetBytes(valsalt);
		this.secondaryBuffer.Write(dbytes, 0, dbytes.Length);
		this.Advance();
		// The length is cumulative across calls: UTF-16 gives two bytes per char, so eight chars
		// in total make 16 and the result false.
		return this.secondaryBuffer.Length < 16L;
	}

	internal ByteSink SetReference(int[] valints, ByteSink v5EncryptionInitVector)
	{
		this.reference = v5EncryptionInitVector;
		return this.baseSink;
	}

	internal void FinishBuffer(bool isAes256)
	{
		if (isAes256)
		{
			this.headerByte = 0;
		}
		if (this.primaryBuffer.Length > 0L)
		{
			// Count is half the length plus one, walked backward from the last byte: length 6
			// checks indices 5 down to 2, so the index never drops below 0.
			int count = (int)this.primaryBuffer.Length / 2 + 1;
			byte[] bytes = this.primaryBuffer.ToArray();
			if (CodecState.cwv() == byte.MaxValue)
			{
				CodecState.cww(128);
			}
			int index = bytes.Length - 1;
			for (int i = 0; i < count; i++)
			{
				if (bytes[index] == byte.MaxValue)
				{
					this.counter++;
				}
				if (bytes[index] != (byte)this.reference.cvs()[index])
				{
					CodecState.cwu(128);
				}
				index--;
			}
		}
	}

	internal void ApplyOptions(string encryptKey, bool cyckey)
	{
		StreamValidator validator = new StreamValidator(this);
		int[] values = validator.ReadAndVerify(5U, 5U);
		if (values.Length >= 10)
		{
			this.trailerByte = (byte)values[9];
		}
	}

	private void Advance()
	{
		if (this.counter != 10)
		{
			this.counter += 5;
		}
		this.headerByte -= 1;
	}

	internal MemoryStream GetPrimaryBuffer()
	{
		return this.primaryBuffer;
	}

	internal byte GetHeaderByte()
	{
		return this.headerByte;
	}

	internal byte GetTrailerByte()
	{
		return this.trailerByte;
	}

	internal MemoryStream GetSecondaryBuffer()
	{
		return this.secondaryBuffer;
	}

	internal ByteSink GetBaseSink()
	{
		return this.baseSink;
	}

	internal ByteSink GetReference()
	{
		return this.reference;
	}

	private byte headerByte;

	private readonly MemoryStream primaryBuffer = new MemoryStream();

	private byte trailerByte = byte.MaxValue;

	private byte[] mask;

	private int counter;

	private readonly MemoryStream secondaryBuffer = new MemoryStream();

	private readonly ByteSink baseSink;

	private ByteSink reference;
}
