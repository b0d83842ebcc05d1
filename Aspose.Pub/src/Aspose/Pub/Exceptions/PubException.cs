using System;
using System.Runtime.Serialization;

namespace Aspose.Pub.Exceptions
{
	/// <summary>
	/// Represents an exception that can be thrown while working with Pub documents.
	/// </summary>
	[Serializable]
	public class PubException : ApplicationException
	{
		private string extraMessage = string.Empty;

		private string extraStackTrace = string.Empty;

		/// <summary>
		/// Message of the exception.
		/// </summary>
		public override string Message => base.Message + extraMessage;

		/// <summary>
		/// Stack trace of the exception.
		/// </summary>
		public override string StackTrace => base.StackTrace + extraStackTrace;

		/// <summary>
		/// Creates PUB exception object with a given message.
		/// </summary>
		/// <param name="message">Exception message</param>
		public PubException(string message)
			: base(message)
		{
		}

		public PubException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Chains to the message-only constructor, so InnerException stays null. The inner
		/// exception's message and stack trace are added to Message and StackTrace as text instead.
		/// </summary>
		internal PubException(string message, Exception innerException, string source)
			: this(message)
		{
			// With a null inner exception both extras stay empty, so Message and StackTrace equal
			// the base values.
			if (innerException != null)
			{
				extraMessage = ResourceStrings.LookupString(1770625633) + source + ResourceStrings.LookupString(1770625693) + innerException.Message;
				extraStackTrace = Environment.NewLine + ResourceStrings.LookupString(1770625686) + source + ResourceStrings.LookupString(1770625664) + Environment.NewLine + innerException.StackTrace;
			}
		}

		internal PubException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
