using System;
using System.Security.Cryptography;

internal sealed class HashHelper
{
	/// <summary>
	/// Any kind other than Legacy or Sha256 throws ArgumentException.
	/// </summary>
	internal static byte[] ComputeDigest(HashKind version, byte[] fileKey)
	{
		bool flag = version == HashKind.Legacy;
		if (flag)
		{
			return new ByteTransformer().chz(fileKey);
		}
		bool flag2 = version == HashKind.Sha256;
		if (flag2)
		{
			using (SHA256 sha256 = SHA256.Create())
			{
				return sha256.ComputeHash(fileKey);
			}
		}
		throw new ArgumentException(ResourceStrings.LookupString(1770629093));
	}
}
