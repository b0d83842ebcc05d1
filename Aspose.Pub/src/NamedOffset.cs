/// <summary>
/// A mutable holder pairing a long length with a string title, exposed through get and set methods
/// with no checks.
/// </summary>
internal sealed class NamedOffset
	{
		private long length;

		private string title;

		public long GetLength()
		{
			return length;
		}

		public void SetLength(long value)
		{
			length = value;
		}

		public string GetTitle()
		{
			return title;
		}

		public void SetTitle(string value)
		{
			title = value;
		}
	}
