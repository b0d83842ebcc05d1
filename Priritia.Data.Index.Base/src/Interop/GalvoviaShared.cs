using System.Collections;

namespace Interop.GalvoviaShared
{
    /// <summary>
    /// HRESULT values returned by the interop lists.
    /// </summary>
    public static class NE
    {
        public const int S_OK = 0;
        public const int E_FAIL = unchecked((int)0x80004005);
    }

    /// <summary>
    /// Ordered name/value properties of one document.
    /// </summary>
    public interface IPropertyList
    {
        void Add(string name, object value);

        /// <summary>
        /// Returns NE.S_OK when the name is present, NE.E_FAIL otherwise.
        /// </summary>
        int Find(string name, out object value);

        int GetCount();

        string GetName(int index);

        object GetValue(int index);
    }

    /// <summary>
    /// A property value that carries its text (or texts) for tokenizing.
    /// </summary>
    public interface ITokenizableFieldValue
    {
        object Value { get; }
    }

    public interface IVariantPair
    {
        object First { get; }
        object Second { get; }
    }

    public interface IVariantIterator
    {
        void Reset();
        void Skip(uint count);
        bool Next(out object obj);
        IEnumerator GetEnumerator();
    }

    public interface IVariantPairIterator
    {
        void Reset();
        void Skip(uint count);
        bool Next(out IVariantPair obj);
        IEnumerator GetEnumerator();
    }

    public interface IBidirectionalMap
    {
        void Invert();
        bool IsInverted { get; }
        int Count { get; }
        void Add(object value);
        IVariantIterator Keys { get; }
        IVariantIterator Values { get; }
        IVariantPairIterator Items { get; }
        object this[object index] { get; }
    }
}
