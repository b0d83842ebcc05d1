/*
 * Turns numeric ids into strings stored in an embedded manifest resource, and supplies a few
 * consumers of those strings. LookupString checks a concurrent cache and otherwise calls
 * DecodeString. On first use, DecodeString opens the resource through ResourceReader, reads key
 * material and the assembly's public key token, and derives a hash. Each later lookup seeks to an
 * offset computed from the id and hash, reads a length-prefixed record, unmasks it, and
 * decompresses it if flagged. Static fields set by that first call are shared by later calls under
 * a lock on the cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Aspose.Pub;
using Aspose.Pub.Utils;

internal static partial class ResourceStrings
{
    /// <summary>
    /// Reads little-endian integers and byte runs from the resource stream, using a four-byte
    /// scratch buffer for the integer reads.
    /// </summary>
    private sealed class ResourceReader
    {
        private Stream stream;

        private byte[] buffer;

        public ResourceReader(Stream stream)
        {
            this.stream = stream;
            buffer = new byte[4];
        }

        public Stream GetStream()
        {
            return stream;
        }

        /// <summary>
        /// Assembles two bytes low byte first, so bytes 0x34 0x12 give 0x1234.
        /// </summary>
        public short ReadInt16()
        {
            Fill(2);
            return (short)(buffer[0] | (buffer[1] << 8));
        }

        /// <summary>
        /// Same little-endian order over four bytes; byte 3 supplies the sign bit of the result.
        /// </summary>
        public int ReadInt32()
        {
            Fill(4);
            return buffer[0] | (buffer[1] << 8) | (buffer[2] << 16) | (buffer[3] << 24);
        }

        private static void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Loops until exactly count bytes are in buffer, because Stream.Read may return fewer than
        /// asked; a zero return throws EndOfStreamException. count must not exceed the four-byte
        /// buffer.
        /// </summary>
        private void Fill(int count)
        {
            int num = 0;
            int num2 = 0;
            if (count == 1)
            {
                num2 = stream.ReadByte();
                if (num2 == -1)
                {
                    ThrowEndOfStream();
                }
                buffer[0] = (byte)num2;
                return;
            }
            do
            {
                num2 = stream.Read(buffer, num, count - num);
                if (num2 == 0)
                {
                    ThrowEndOfStream();
                }
                num += num2;
            }
            while (num < count);
        }

        /// <summary>
        /// The field is cleared before closing, so a second Close does nothing; afterwards the
        /// reader is unusable because buffer is null.
        /// </summary>
        public void Close()
        {
            Stream current = stream;
            stream = null;
            if (current != null)
            {
                current.Close();
            }
            buffer = null;
        }

        /// <summary>
        /// Unlike Fill, a short stream is not an error: reading stops at the first zero return and
        /// the array is trimmed, so asking for 10 bytes with 6 left returns 6 bytes.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            byte[] array = new byte[count];
            int num = 0;
            do
            {
                int num2 = stream.Read(array, num, count);
                if (num2 == 0)
                {
                    break;
                }
                num += num2;
                count -= num2;
            }
            while (count > 0);
            if (num != array.Length)
            {
                byte[] array2 = new byte[num];
                Buffer.BlockCopy(array, 0, array2, 0, num);
                array = array2;
            }
            return array;
        }
    }

    /// <summary>
    /// Mixed into the checks in DecodeString; one particular value makes lookups return a fixed
    /// three-character string instead of decoding.
    /// </summary>
    private static int status;

    /// <summary>
    /// Decoded strings keyed by id; the dictionary is also the lock object that guards the reader
    /// and the key fields.
    /// </summary>
    private static ConcurrentDictionary<int, string> cache;

    /// <summary>
    /// Per-record key length read during setup when there is no shared key; -1 means each record
    /// carries its own length prefix.
    /// </summary>
    private static short keyLength;

    /// <summary>
    /// Null until the first uncached lookup; it is set back to null when the cache reaches a set
    /// size.
    /// </summary>
    private static ResourceReader reader;

    private static ResourceFlags flags;

    /// <summary>
    /// Hash from setup that feeds record offsets, length unmasking and the XOR applied to
    /// per-record key bytes.
    /// </summary>
    private static int keySeed;

    /// <summary>
    /// Set by the static constructor, then consumed and zeroed by setup in DecodeString.
    /// </summary>
    private static int seed;

    /// <summary>
    /// One key used for every record when the resource header gives a non-zero length.
    /// </summary>
    private static byte[] sharedKey;

    private static byte[] publicKeyToken;

    /// <summary>
    /// Creates the cache, sets the Initialized flag that setup later tests, and seeds the setup
    /// hash.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ResourceStrings()
    {
        int mask = -1589337292;
        int offset = -1832710325 ^ mask;
        cache = new ConcurrentDictionary<int, string>();
        flags |= ResourceFlags.Initialized;
        seed += -~-~-~~-(-~~(mask + -1776563671 + offset));
    }

    /// <summary>
    /// Lock-free fast path; a miss decodes the record and caches it unless the record opts out.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string LookupString(int id)
    {
        string value;
        if (cache.TryGetValue(id, out value))
        {
            return value;
        }
        return DecodeString(id, true);
    }

    /// <summary>
    /// Reads and unmasks one record under the lock, then decodes it on local copies outside the
    /// lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string DecodeString(int id, bool cacheResult)
    {
        int key = -1088811603;
        int mix = 2012294730 + key;
        string result = null;
        int statusSnapshot = 0;
        int marker = 0;
        int header = 0;
        int check = 0;
        int length = 0;
        byte[] data = null;
        byte[] entryKey = null;
        byte[] tokenKey = null;
        bool retry = false;
        // The loop repeats only when a record redirects to another id; the cache is checked first
        // because the target may already be decoded.
        while (true)
        {
            if (retry && cache.TryGetValue(id, out result))
            {
                return result;
            }
            // Stream reads stay under this lock because every caller shares the reader's position.
            lock (cache)
            {
                int hash;
                if (reader != null)
                {
                    hash = keySeed;
                }
                else
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    status = status | -2010684360 - key + mix;
                    // The resource name is built from computed characters rather than a literal.
                    StringBuilder name = new StringBuilder();
                    int part = 1474760260 + key ^ mix;
                    name.Append((char)(part >> 16)).Append((char)part);
                    part = 371681706 - key - mix;
                    name.Append((char)part).Append((char)(part >> 16));
                    part = 702404199 + key + mix;
                    name.Append((char)part).Append((char)(part >> 16));
                    part = key ^ -1474619809 ^ mix;
                    name.Append((char)(part >> 16)).Append((char)part);
                    part = 2012302933 + key - mix;
                    name.Append((char)part);
                    reader = new ResourceReader(assembly.GetManifestResourceStream(name.ToString()));
                    // A non-zero leading value selects one key for all records; zero means the
                    // next value gives a fixed per-record key length, or -1 for lengths stored in
                    // each record.
                    short sharedLength = (short)(reader.ReadInt16() ^ (short)~-(-~~-(-~~-~(-165340486 - key ^ mix))));
                    if (sharedLength != 0)
                    {
                        sharedKey = reader.ReadBytes(sharedLength);
                    }
                    else
                    {
                        keyLength = (short)(reader.ReadInt16() ^ (short)~-(-~~-~-~((2012154311 ^ key) + mix)));
                    }
                    publicKeyToken = GetPublicKeyToken(GetAssemblyName(assembly));
                    // The constructor's seed is used once here and cleared.
                    hash = seed;
                    seed = 0;
                    hash ^= 1779411 - key ^ mix;
                    hash ^= -749899130 + key - mix;
                    hash ^= -290798092 - key ^ mix;
                    int product = ((key ^ 2012140827) + mix) * hash % (-171539513 - key ^ mix);
                    int mixed = (key ^ -37389582) - mix ^ product;
                    int carry = 0;
                    // Runs an integer sequence through a xor-and-carry mix whose result is added
                    // to the hash.
                    Iterators.IntSequenceIterator sequence = new Iterators.IntSequenceIterator(-2012294732 - key + mix);
                    sequence.start = mixed;
                    IItemEnumerator<int> enumerator = ((IEntryCollection<int>)sequence).GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            int step = enumerator.CurrentValue();
                            mixed ^= step - carry;
                            carry += mixed >> 1;
                        }
                    }
                    finally
                    {
                        // Flush runs even if MoveNext throws.
                        if (enumerator != null)
                        {
                            enumerator.Flush();
                        }
                    }
                    hash ^= ~-~-(-~~-(-~~(1584046412 + key ^ mix)));
                    hash += mixed;
                    status = status & 103106838 - key - mix ^ (2012140320 ^ key) + mix;
                    keySeed = hash;
                    if (((int)flags & -~~-~-~-~(-165328495 - key - mix)) == 0)
                    {
                        status = key + 165372438 + mix;
                    }
                }
                // With this status no record is read, and the fixed string returned is not cached.
                if (status == (key ^ -2012111392 ^ mix))
                {
                    char[] value = new char[3]
                    {
                        (char)(-2012294642 - key + mix),
                        '0',
                        (char)(key ^ -2012137982 ^ mix)
                    };
                    result = new string(value);
                    return result;
                }
                // The stream position comes from the id mixed with constants and the hash, so ids
                // are not raw offsets.
                int offset = id ^ -1992151378 - key + mix ^ hash;
                offset ^= (key ^ 477787020) - mix;
                reader.GetStream().Position = offset;
                if (sharedKey != null)
                {
                    entryKey = sharedKey;
                }
                else
                {
                    short entryKeyLength = (keyLength == -1) ? (short)(reader.ReadInt16() ^ -2012280741 - key + mix ^ offset) : keyLength;
                    if (entryKeyLength == 0)
                    {
                        entryKey = null;
                    }
                    else
                    {
                        entryKey = reader.ReadBytes(entryKeyLength);
                        for (int i = 0; i != entryKey.Length; i++)
                        {
                            // Key bytes are XORed with keySeed's bytes in turn, lowest first:
                            // index 0 uses bits 0–7, index 1 uses bits 8–15, and index 4 wraps
                            // back to bits 0–7.
                            entryKey[i] ^= (byte)(keySeed >> ((i & 3) << 3));
                        }
                    }
                }
                // Unmasks the header word with the offset and hash; its masked bits give the
                // length and other bits act as flags that are tested after the loop.
                length = reader.ReadInt32() ^ offset ^ ~-(-~~-~-~(key + -1768496843 ^ mix)) ^ hash;
                // A special length marks a redirect: the next four bytes, in mixed order, give
                // another id, and the loop restarts for that id.
                if (length == (key ^ 2012137898) + mix)
                {
                    byte[] target = reader.ReadBytes(4);
                    id = -1821805428 - key - mix ^ hash;
                    id = (target[2] | (target[3] << 16) | (target[0] << 8) | (target[1] << 24)) ^ -id;
                    retry = true;
                    continue;
                }
                // Snapshots are taken under the lock so the checks after it see consistent values.
                statusSnapshot = status;
                marker = (1981235490 ^ key) + mix;
                header = length;
                check = statusSnapshot - 12;
                length &= key + -2014237111 - mix;
                data = reader.ReadBytes(length);
                tokenKey = publicKeyToken;
            }
            break;
        }
        bool isAnsi = (header & (908413348 - key ^ mix)) != 0;
        bool isCompressed = (header & (key ^ -135345756) + mix) != 0;
        bool skipCache = (header & (-702199388 - key ^ mix)) != 0;
        // Key byte 1 seeds the XOR, and bytes 0 and 2 seed the generator, so the key needs at
        // least three bytes.
        byte seedByte = entryKey[1];
        int dataLength = data.Length;
        byte previous = (byte)(dataLength + 11 ^ 7 + seedByte);
        uint generator = (entryKey[0] | (uint)entryKey[2] << 8) + ((uint)previous << 3);
        ushort pad = 0;
        // Each pair of bytes uses one 16-bit value from a multiply-add step: the even index takes
        // the low byte and the odd index the high byte. The previous ciphertext byte is also mixed
        // in.
        for (int i = 0; i < dataLength; i++)
        {
            if ((1 & i) == 0)
            {
                generator = generator * (uint)((-2011925927 ^ key) - mix) + (uint)(-163073311 - key ^ mix);
                pad = (ushort)(generator >> 16);
            }
            byte padByte = (byte)pad;
            pad >>= 8;
            byte current = data[i];
            data[i] = (byte)(current ^ seedByte ^ previous + 3 ^ padByte);
            previous = current;
        }
        // Applies a second XOR with the public key token, depending on whether a token exists and
        // how the marker compares with the status snapshot.
        if ((tokenKey != null) != (marker != statusSnapshot))
        {
            for (int j = 0; j < length; j++)
            {
                // Uses token byte j mod 8 rotated left three bits, so 0x81 becomes 0x0C.
                byte rotated = tokenKey[7 & j];
                rotated = (byte)((rotated << 3) | (rotated >> 5));
                data[j] = (byte)(data[j] ^ rotated);
            }
        }
        byte[] decoded;
        int decodedLength;
        if (!isCompressed)
        {
            decoded = data;
            decodedLength = length;
        }
        else
        {
            // A compressed payload begins with its decoded size, with bytes 1, 0, 3, 2 running
            // from most to least significant; the compressed data starts at index 4.
            decodedLength = data[2] | (data[0] << 16) | (data[3] << 8) | (data[1] << 24);
            decoded = new byte[decodedLength];
            Decompress(data, 4, decoded);
        }
        // Single-byte text maps each byte directly to a char; otherwise the bytes are read as
        // UTF-16 little-endian.
        if (isAnsi && check == marker - 12)
        {
            char[] chars = new char[decodedLength];
            for (int k = 0; k < decodedLength; k++)
            {
                chars[k] = (char)decoded[k];
            }
            result = new string(chars);
        }
        else
        {
            result = Encoding.Unicode.GetString(decoded, 0, decoded.Length);
        }
        // When the adjusted check no longer matches the value derived from marker, the result is
        // replaced by a number formatted with a one-character format string.
        check += (key ^ 2012137765) + mix + (check & 3) << 5;
        if (check != marker - 12 + ((-165328587 - key ^ mix) + (marker - 12 & 3) << 5))
        {
            int number = id + length ^ key + 2013231298 - mix ^ check & (key ^ 2012136635) + mix;
            StringBuilder format = new StringBuilder();
            int formatChar = 2012294818 + key - mix;
            format.Append((char)(byte)formatChar);
            result = number.ToString(format.ToString());
        }
        // Interning makes equal results share one instance; once the cache reaches a set count,
        // the reader and key material are released.
        if (!skipCache & cacheResult)
        {
            result = string.Intern(result);
            cache[id] = result;
            if (cache.Count == (-2012138378 ^ key ^ mix))
            {
                lock (cache)
                {
                    if (reader != null)
                    {
                        reader.Close();
                        reader = null;
                        sharedKey = null;
                        publicKeyToken = null;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Falls back to parsing FullName if GetName throws.
    /// </summary>
    private static AssemblyName GetAssemblyName(Assembly assembly)
    {
        AssemblyName result;
        try
        {
            result = assembly.GetName();
        }
        catch
        {
            result = new AssemblyName(assembly.FullName);
        }
        return result;
    }

    /// <summary>
    /// Treats an empty token the same as a missing one.
    /// </summary>
    private static byte[] GetPublicKeyToken(AssemblyName an)
    {
        byte[] publicKeyToken = an.GetPublicKeyToken();
        if (publicKeyToken != null && publicKeyToken.Length == 0)
        {
            publicKeyToken = null;
        }
        return publicKeyToken;
    }

    /// <summary>
    /// Fills dict from src starting at inIndex. Before each group of eight items comes a flag byte,
    /// tested from bit 0 up: a clear bit copies one literal, and a set bit reads two bytes whose
    /// top six bits give length minus 3 and whose low ten bits give the back distance. For example,
    /// 0x08 0x05 copies 5 bytes from 5 back, and byte-by-byte copying allows overlap. A distance
    /// before the start ends decoding early.
    /// </summary>
    private static void Decompress(byte[] src, int inIndex, byte[] dict)
    {
        int num = 0;
        int num3;
        int num4 = 0;
        num3 = 128;
        int num2 = dict.Length;
        while (num < num2)
        {
            if ((num3 <<= 1) == 256)
            {
                num3 = 1;
                num4 = src[inIndex++];
            }
            if ((num4 & num3) != 0)
            {
                int num5 = (src[inIndex] >> 2) + 3;
                int num6 = ((src[inIndex] << 8) | src[inIndex + 1]) & 0x3FF;
                inIndex += 2;
                int num7 = num - num6;
                if (num7 < 0)
                {
                    return;
                }
                while (--num5 >= 0 && num < num2)
                {
                    dict[num++] = dict[num7++];
                }
            }
            else
            {
                dict[num++] = src[inIndex++];
            }
        }
    }
}
/// <summary>
/// Parses three GUIDs from looked-up strings on first use of the class; a string not in GUID form
/// makes the type initializer throw.
/// </summary>
internal static class Guids
{
    public static Guid ConfigGuidPrimary = new Guid(ResourceStrings.LookupString(1770630125));

    public static Guid ConfigGuidSecondary = new Guid(ResourceStrings.LookupString(1770629688));

    public static Guid ConfigGuidTertiary = new Guid(ResourceStrings.LookupString(1770629715));
}
internal static class ResourceNames
{
    private static readonly Assembly ownAssembly;

    static ResourceNames()
    {
        ownAssembly = typeof(ResourceNames).Assembly;
    }

    /// <summary>
    /// Appends pipe-separated names from a looked-up string to the real manifest names, but only
    /// for this class's own assembly; other assemblies get their list unchanged.
    /// </summary>
    private static string[] CombineResourceNames(Assembly assembly)
    {
        string[] manifestResourceNames = assembly.GetManifestResourceNames();
        if ((object)assembly != ownAssembly)
        {
            return manifestResourceNames;
        }
        string[] array = ResourceStrings.LookupString(1770633773).Split('|');
        int count = manifestResourceNames.Length;
        int num = array.Length;
        Array.Resize(ref manifestResourceNames, count + num);
        for (int i = 0; i != num; i++)
        {
            manifestResourceNames[count + i] = array[i];
        }
        return manifestResourceNames;
    }

    internal static string[] ListResourceNames(Assembly assembly)
    {
        return CombineResourceNames(assembly);
    }
}
internal static class LicenseLoader
{
    private static readonly byte[] StreamKey = new byte[128];

    private static SharedState sharedState;

    /// <summary>
    /// Thread-static, so each thread builds and keeps its own decoded stream.
    /// </summary>
    [ThreadStatic]
    private static Stream keyStream;

    /// <summary>
    /// Synchronized makes the lazy creation of sharedState single across threads; every call still
    /// returns a new MeteringClient over that same state.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static MeteringClient GetSharedContext()
    {
        if (sharedState == null)
        {
            sharedState = new SharedState();
        }
        return new MeteringClient(sharedState);
    }

    public static string GetKeyString()
    {
        return ResourceStrings.LookupString(1770619440);
    }

    public static Stream GetKeyStream()
    {
        if ((object)keyStream == null)
        {
            // Created on the thread's first call and reused afterwards, so its position carries
            // over between callers on the same thread.
            keyStream = StreamDecryptor.amq(typeof(LicenseLoader).Assembly.GetManifestResourceStream("1ac0068ab9fa49ea8b0b4e1776782bad"), StreamKey, GetKeyString());
        }
        return keyStream;
    }
}
/// <summary>
/// Base state for a document element: identity fixed at construction, plus geometry, angle and a
/// flag pair that callers may change. IsActive delegates to ElementChecks.
/// </summary>
internal abstract class DocumentItem
{
    private Document document;

    private DocumentOwner owner;

    private uint id;

    private uint order;

    private Coord startPoint;

    private Coord endPoint;

    private double angle;

    /// <summary>
    /// Starts as false, false; SetFlags replaces the pair as a whole.
    /// </summary>
    private KeyValuePair<bool, bool> flags = new KeyValuePair<bool, bool>(false, false);

    internal DocumentItem(Document document, uint id, DocumentOwner owner, uint order)
    {
        this.document = document;
        this.id = id;
        this.owner = owner;
        this.order = order;
    }

    public Document GetDocument()
    {
        return document;
    }

    public uint GetOrder()
    {
        return order;
    }

    public Coord GetStartPoint()
    {
        return startPoint;
    }

    public void SetStartPoint(Coord coord)
    {
        startPoint = coord;
    }

    public Coord GetEndPoint()
    {
        return endPoint;
    }

    public void SetEndPoint(Coord coord)
    {
        endPoint = coord;
    }

    internal DocumentOwner GetOwner()
    {
        return owner;
    }

    public double GetAngle()
    {
        return angle;
    }

    public void SetAngle(double value)
    {
        angle = value;
    }

    internal uint GetId()
    {
        return id;
    }

    public bool IsActive()
    {
        return ElementChecks.cwk(this);
    }

    public KeyValuePair<bool, bool> GetFlags()
    {
        return flags;
    }

    public void SetFlags(bool value, bool value2)
    {
        flags = new KeyValuePair<bool, bool>(value, value2);
    }
}
/// <summary>
/// Keeps the DataContext passed at construction for subclasses and callers.
/// </summary>
internal class ContextBase
{
    protected DataContext context;

    public ContextBase(DataContext b)
    {
        context = b;
    }

    public DataContext GetContext()
    {
        return context;
    }
}
