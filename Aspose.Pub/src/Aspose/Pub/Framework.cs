/*
 * Declares the public conversion contracts (export formats, converter and parser interfaces,
 * text-formatting enums) and the internal plumbing beneath them: Windows CNG calls, storage and
 * entry readers, enumerators and byte stores. Nearly everything here is a signature; the only
 * executable code is handle validity, handle release and status checking in the native-crypto
 * class. By their signatures, the native calls chain in this order: opening a storage provider
 * yields a provider handle, importing a key blob through it yields a key handle, and encryption
 * uses that key.
 */
#pragma warning disable
using System;
using System.IO;
using System.Security;
using System.Runtime.InteropServices;
namespace Aspose.Pub {
/// <summary>
/// Values are implicit, starting at 0 for Pdf, so inserting or reordering a member shifts every
/// later number.
/// </summary>
public enum PubExportFormats {
Pdf,
Jpg,
Png,
Tiff,
Gif,
Bmp,
Doc,
Docx,
Xls,
Xlsx,
Csv,
Pptx,
Xps,
Epub,
Tex,
Mhtml,
Html,
Svg,
}
public interface IPubConverter {
/// <summary>
/// The two overloads differ only in destination: a file path or a caller-supplied stream.
/// </summary>
void ConvertToFormat(Document doc, string fileName, PubExportFormats outFormat);
void ConvertToFormat(Document doc, Stream outputStream, PubExportFormats outFormat);
}
public interface IPdfConverter {
void ConvertToPdf(Document doc, string fileName);
void ConvertToPdf(Document doc, Stream outputStream);
}
public interface IPubParser {
Document Parse();
}
public enum SuperscriptType : byte {
NoSuperSubScript = 0,
Superscript = 1,
Subscript = 2,
}
/// <summary>
/// Values are explicit with gaps (5, 8, 12 to 15 unused), so members must not be renumbered or made
/// implicit.
/// </summary>
public enum UnderlineType : byte {
Unknown = 0,
Single = 1,
WordsOnly = 2,
Double = 3,
Dotted = 4,
Thick = 6,
Dash = 7,
DotDash = 9,
DotDotDash = 10,
Wave = 11,
ThickWave = 16,
ThickDot = 17,
ThickDash = 18,
ThickDotDash = 19,
ThickDotDotDash = 20,
LongDash = 21,
ThickLongDash = 22,
DoubleWave = 23,
}
public enum LineSpacingType : byte {
Points = 0,
Lines = 1,
}
public enum AlignmentType : byte {
Left = 0,
Right = 1,
Center = 2,
/// <summary>
/// Justify is 6, skipping 3 to 5; keep the explicit value.
/// </summary>
Justify = 6,
}
public sealed class BuildVersionInfo {
/// <summary>
/// Const strings are copied into referencing assemblies at compile time, so changing them needs
/// dependents rebuilt.
/// </summary>
public const string AssemblyVersion = "26.8";
public const string Product = "Aspose.PUB for .NET";
public const string FileVersion = "26.8";
}
public enum PubDocumentType {
File,
Stream,
}
public interface IPubPackageConverter {
PackageDocumentCollection ConvertToFormat(PackageDocumentCollection inputDocumentCollection, bool mergeFiles, PubExportFormats outputFormat, PubDocumentType outputType);
}
}
#pragma warning restore
/// <summary>
/// Each native call returns a status code where 0 means success; callers pass it to ThrowIfFailed.
/// </summary>
internal static class NCryptNative {
[DllImport("ncrypt.dll")]
public static extern uint NCryptFreeObject(IntPtr hObject);
[DllImport("ncrypt.dll")]
public static extern uint NCryptEncrypt(SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputSize, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputSize, out int resultSize, int flags);
[DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
public static extern uint NCryptImportKey(SafeProviderHandle provider, IntPtr importKey, string blobType, IntPtr parameterList, out SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataSize, uint flags);
[DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
public static extern uint NCryptOpenStorageProvider(out SafeProviderHandle provider, string providerName, uint flags);
[SecurityCritical]
public sealed class SafeProviderHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid {
/// <summary>
/// Passing true makes the handle owned, so ReleaseHandle runs when it is disposed or finalized.
/// </summary>
public SafeProviderHandle() : base(true) { }
public override bool IsInvalid {
// Overrides the base rule so only zero counts as invalid; a handle of -1 is treated as valid and
// freed.
get { return handle == IntPtr.Zero; }
}
protected override bool ReleaseHandle() {
// Reports success only when NCryptFreeObject returns status 0.
return NCryptNative.NCryptFreeObject(handle) == 0;
}
}
[SecurityCritical]
public sealed class SafeKeyHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid {
public SafeKeyHandle() : base(true) { }
public override bool IsInvalid {
get { return handle == IntPtr.Zero; }
}
protected override bool ReleaseHandle() {
return NCryptNative.NCryptFreeObject(handle) == 0;
}
}
/// <summary>
/// Struct fields keep sequential layout by default, so their order matters if this is marshalled or
/// overlaid on raw bytes.
/// </summary>
public struct KeyBlobHeader {
public uint Magic;
public int BitLength;
public int ExponentLength;
public int ModulusLength;
public int PrimeLength;
public int SubPrimeLength;
}
public static void ThrowIfFailed(uint status) {
// Any nonzero status becomes an exception whose message is the status in decimal text.
if (status != 0) throw new InvalidOperationException(status.ToString());
}
}
internal interface IRecordSource {
byte[] Payload();
int Length();
long TotalSize();
}
enum DirectoryEntryType : byte {
Empty,
Storage,
Stream,
LockBytes,
Property,
Root,
}
internal interface IBlockTransform {
/// <summary>
/// Returns an int count and receives a random generator from the caller.
/// </summary>
int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, System.Security.Cryptography.RandomNumberGenerator random);
int InputBlockSize();
int OutputBlockSize();
}
enum Level : byte {
Zero,
One,
Two,
Three,
Four,
Five,
Six,
Seven,
Eight,
Nine,
Ten,
}
internal interface IFileSystem {
string[] GetEntryNames();
/// <summary>
/// Entries can be opened either by numeric id or by name.
/// </summary>
INamedEntry OpenEntry(uint id);
uint GetVersion();
INamedEntry OpenEntry(string name);
}
internal sealed class PayloadHolder {
public byte[] Payload;
}
internal sealed class TimestampedBuffer {
public System.DateTime Timestamp;
public int Length;
public int Offset;
public byte[] Data;
}
internal struct IndexRange {
public int Start;
public int End;
}
#pragma warning restore
/// <summary>
/// Explicit, gapped values; unlisted numbers have no member.
/// </summary>
internal enum ChunkType {
Zero,
One,
Sixteen = 16,
ThirtyTwo = 32,
FortyEight = 48,
FortyNine = 49,
SixtySeven = 67,
SixtyEight = 68,
Seventy = 70,
NinetyTwo = 92,
NinetyNine = 99,
OneHundredEight = 108,
OneHundredNine = 109,
OneHundredTen = 110,
}
enum LineDashStyle {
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
internal abstract class ByteSource {
public abstract byte ReadByte();
}
internal interface ILegacyEnumerator {
object CurrentValue();
bool MoveNext();
void Reset();
}
internal interface IFlushable {
void Flush();
}
internal interface IItemEnumerator<T> : ILegacyEnumerator, IFlushable {
/// <summary>
/// Hides the object-typed CurrentValue inherited from ILegacyEnumerator, so an implementer must
/// supply both, one usually as an explicit interface implementation.
/// </summary>
T CurrentValue();
}
internal interface IIterable {
ILegacyEnumerator CreateEnumerator();
}
internal interface IEntryCollection<T> : IIterable {
/// <summary>
/// Typed counterpart to CreateEnumerator from IIterable.
/// </summary>
IItemEnumerator<T> GetEnumerator();
}
internal sealed class TreeNode {
/// <summary>
/// Left and Right are typed object, so callers must cast them.
/// </summary>
public object Right;
public object Left;
public int Size;
}
internal interface INodeContainer {
TreeNode GetNode();
void SetNode(TreeNode node);
}
internal interface INamedEntry {
string GetName();
EntryNode GetEntryNode();
}
internal interface IStringTable {
void SetString(uint id, string value);
void Clear();
string GetString(uint id);
}
internal interface IStreamEntry : INamedEntry {
System.IO.Stream OpenStream();
}
internal interface IStorageReader {
string[] GetStreamNames();
uint Version();
string GetRootName();
System.IO.Stream OpenStream(string name);
System.IO.Stream OpenRootStream();
void Close();
}
internal interface IStorageFactory {
IStorageReader CreateReader();
}
internal interface IByteStore : IDisposable {
/// <summary>
/// ReadAt returns through an out byte and WriteAt takes a ref byte, one byte at a given index.
/// </summary>
void ReadAt(int index, out byte value);
void WriteAt(int index, ref byte value);
int Length();
void Flush();
IByteStore Duplicate();
}
