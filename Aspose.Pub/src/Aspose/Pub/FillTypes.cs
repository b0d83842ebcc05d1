namespace Aspose.Pub
{
    /// <summary>
    /// Lists fill kinds as single-byte values, numbered in declared order from zero.
    /// </summary>
    internal enum FillTypes : byte
    {
        Solid,
        Pattern,
        Texture,
        Bitmap,
        Shade,
        ShadeCenter,
        ShadeFigure,
        ShadeScale,
        ShadeTitle,
        Background,
        Empty
    }
}
