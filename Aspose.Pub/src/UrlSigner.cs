/*
 * Computes HMAC-SHA512 signatures keyed by the UTF-8 bytes of a key and returns them as URL-safe
 * Base64, with + changed to -, / changed to _, and padding removed. It can also append a timestamp
 * and then such a signature to a URL as query parameters.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

	internal sealed class UrlSigner
	{
		public static string ComputeSignature(string text, string key)
		{
			byte[] keyBytes = Encoding.UTF8.GetBytes(key);
			// The text is lowercased before hashing, so inputs that differ only in letter case get
			// the same signature.
			byte[] textBytes = Encoding.UTF8.GetBytes(text.ToLower());
			string result;
			using (HMACSHA512 hmac = new HMACSHA512(keyBytes))
			{
				// A 64-byte hash encodes to 88 Base64 characters ending in two '=', so 86
				// characters remain after trimming.
				result = Convert.ToBase64String(hmac.ComputeHash(textBytes)).Replace('+', '-').Replace('/', '_')
					.TrimEnd('=');
			}
			return result;
		}

		public static string ComputeSignatureBytes(byte[] data, string key)
		{
			byte[] keyBytes = Encoding.UTF8.GetBytes(key);
			string result;
			using (HMACSHA512 hmac = new HMACSHA512(keyBytes))
			{
				result = Convert.ToBase64String(hmac.ComputeHash(data)).Replace('+', '-').Replace('/', '_')
					.TrimEnd('=');
			}
			return result;
		}

		public static string BuildSignedUrl(string url, string timestamp, string key)
		{
			// Uses ? when the URL has no query yet and & otherwise.
			string separator = ((url.IndexOf('?') == -1) ? "?" : "&");
			url += string.Format(ResourceStrings.LookupString(1770622153), separator, ResourceStrings.LookupString(1770622608), timestamp);
			// The signature is computed over the URL after the timestamp has been appended, so the
			// timestamp is covered by it.
			url += string.Format(ResourceStrings.LookupString(1770622202), ResourceStrings.LookupString(1770622560), ComputeSignature(url, key));
			return url;
		}

		private static string StripByteOrderMark(string text)
		{
			if (text.Length > 0 && text[0] == '\ufeff')
			{
				return text.Remove(0, 1);
			}
			return text;
		}
	}
