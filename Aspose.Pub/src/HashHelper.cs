/*
 * Selects the digest routine by HashKind: Legacy goes through ByteTransformer, Sha256 returns a
 * 32-byte SHA-256 hash, and any other kind throws ArgumentException.
 */
using System;
using System.Security.Cryptography;

internal sealed class HashHelper
{
	internal static byte[] ComputeDigest(HashKind kind, byte[] fileKey)
	{
		if (kind == HashKind.Legacy)
		{
			return new ByteTransformer().chz(fileKey);
		}
		if (kind == HashKind.Sha256)
		{
			using (SHA256 sha256 = SHA256.Create())
			{
				return sha256.ComputeHash(fileKey);
			}
		}
		throw new ArgumentException(ResourceStrings.LookupString(1770629093));
	}
}
