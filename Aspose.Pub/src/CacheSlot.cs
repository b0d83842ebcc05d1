/// <summary>
/// Holds a fixed pairing of a CacheStore and a 16-bit index, set once by the constructor and read
/// back unchanged through two getters.
/// </summary>
internal sealed class CacheSlot
{
    private readonly CacheStore source;
    private readonly ushort index;

    public CacheSlot(CacheStore source, ushort index)
    {
        this.source = source;
        this.index = index;
    }

    public CacheStore GetSource()
    {
        CacheStore Result = this.source;

        return Result;
    }

    public ushort GetIndex()
    {
        ushort Result = this.index;

        return Result;
    }
}
