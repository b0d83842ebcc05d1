/*
 * An exception that carries an integer error code alongside its message; the code can be read and
 * changed after construction.
 */
using System;

	internal sealed class ErrorCodeException : Exception
	{
		private int code;

		public ErrorCodeException(int errorCode, string message)
			: base(message)
		{
			code = errorCode;
		}

		public int GetCode()
		{
			return code;
		}

		public void SetCode(int errorCode)
		{
			code = errorCode;
		}
	}
