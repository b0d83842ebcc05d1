using System.Drawing;

internal static class Defaults
{
    public static Color DefaultColor()
    {
        // default(Color) equals Color.Empty: ARGB value zero, not a named or known color.
        Color Result = default;

        return Result;
    }

    public static double DefaultScale()
    {
        double Result = 10;

        return Result;
    }

    /// <summary>
    /// Each of these calls allocates a new zero-length array.
    /// </summary>
    public static int[] EmptyIntArray()
    {
        int[] Result = new int[] { };

        return Result;
    }

    public static ushort[] EmptyUShortArray()
    {
        ushort[] Result = new ushort[] { };

        return Result;
    }

    public static Segment[] EmptySegmentArray()
    {
        Segment[] Result = new Segment[] { };

        return Result;
    }
}
