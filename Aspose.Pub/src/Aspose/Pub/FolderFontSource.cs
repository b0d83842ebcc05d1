namespace Aspose.Pub
{
	/// <summary>
	/// Represents a folder that contains TrueType fonts.
	/// </summary>
	public sealed class FolderFontSource : FontSource
	{
		private string folderPath;

		/// <summary>
		/// Path to the folder with fonts.
		/// </summary>
		public string FolderPath
		{
			get
			{
				return folderPath;
			}
			set
			{
				// Changing the path also changes the result of Equals for this instance.
				folderPath = value;
			}
		}

		/// <summary>
		/// Constructs a new instance of the <see cref="T:Aspose.Pub.FolderFontSource" /> class.
		/// </summary>
		/// <param name="folderPath">Path to the folder with fonts.</param>
		public FolderFontSource(string folderPath)
		{
			this.folderPath = folderPath;
		}

		/// <summary>
		/// Indicates whether the current font source is equal to another object.
		/// </summary>
		/// <param name="obj">An object to compare with this font source.</param>
		/// <returns>true if the current font source is equal to the obj parameter; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			// Any other object is compared with the base Equals. Two folder sources are equal when
			// their paths match by exact, case-sensitive string comparison, so the same folder
			// written differently counts as a different source.
			if (!(obj is FolderFontSource))
			{
				return base.Equals(obj);
			}
			return ((FolderFontSource)obj).FolderPath == FolderPath;
		}
	}
}
