namespace Aspose.Pub.Utils
{
	/// <summary>
	/// Lists line dash styles, numbered in declared order from zero.
	/// </summary>
	internal enum DashTypes
	{
		Solid,
		System,
		DotSystem,
		DashDotSystem,
		DashDotDotSystem,
		DotGel,
		DashGel,
		LongDashGel,
		DashDotGel,
		LongDashDotGel,
		LongDashDotDotGel,
	}
}
