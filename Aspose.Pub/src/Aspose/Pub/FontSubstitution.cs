namespace Aspose.Pub
{
	/// <summary>
	/// Represents a font substitution setting.
	/// </summary>
	public class FontSubstitution
	{
		private string originalFontName;

		private string substitutionFontName;

		private bool replaceAlways;

		/// <summary>
		/// Gets the original font name.
		/// </summary>
		public string OriginalFontName => originalFontName;

		/// <summary>
		/// Gets the substitution font name.
		/// </summary>
		public string SubstitutionFontName => substitutionFontName;

		/// <summary>
		/// Gets a value indicating whether the original font should be replaced if it is present.
		/// </summary>
		public bool ReplaceAlways => replaceAlways;

		/// <summary>
		/// By default replaceAlways is false, so the substitute is used only when the original font
		/// is not present.
		/// </summary>
		public FontSubstitution(string originalFontName, string substitutionFontName, bool replaceAlways = false)
		{
			// The names are stored as given, without any null or empty check.
			this.originalFontName = originalFontName;
			this.substitutionFontName = substitutionFontName;
			this.replaceAlways = replaceAlways;
		}
	}
}
