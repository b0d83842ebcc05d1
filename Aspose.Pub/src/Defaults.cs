/*
 * Supplies fixed fallback values: an empty Color, a scale of 10, and zero-length arrays.
 */
using System.Drawing;

internal static class Defaults
{
    public static Color DefaultColor()
    {
        // Equal to Color.Empty: alpha and all three channels are zero.
        return default;
    }

    public static double DefaultScale()
    {
        return 10;
    }

    public static int[] EmptyIntArray()
    {
        return new int[] { };
    }

    public static ushort[] EmptyUShortArray()
    {
        return new ushort[] { };
    }

    public static Segment[] EmptySegmentArray()
    {
        return new Segment[] { };
    }
}
