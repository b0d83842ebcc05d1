/*
 * Names the numeric codes that tag each kind of content descriptor; unlisted codes have no name,
 * while zero is UnknownType.
 */
namespace Aspose.Pub
{
	internal enum ContentDescriptorType
	{
		UnknownType,
		Shape = 1,
		Table = 16,
		AltShape = 32,
		Group = 48,
		Logo = 49,
		Page = 67,
		Document = 68,
		BorderArt = 70,
		Palette = 92,
		Cells = 99,
		Font = 108,
		Image2k = 109,
		Image2kData = 110,
	}
}
