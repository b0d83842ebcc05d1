/*
 * Message-only exception the encoders throw when a value fails to encode.
 */
using System;

namespace Priritia.Data.Index.Index.Fields.Types
{
    public class BadFieldEncodingException : Exception
    {
        public BadFieldEncodingException(string message)
            : base(message)
        {
        }
    }
}
