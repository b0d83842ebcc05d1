/*
 * Holds two objects set once by the constructor and exposes them both publicly and through the
 * explicit IVariantPair implementation, which returns the same values.
 */
using Interop.GalvoviaShared;

namespace Priritia.Data.Index.Index.Fields.ValueCountMap
{
    class VariantPair : IVariantPair
    {
        public object First { get; private set; }
        public object Second { get; private set; }

        public VariantPair(object first, object second)
        {
            this.First = first;
            this.Second = second;
        }

        object IVariantPair.First
        {
            get { return this.First; }
        }

        object IVariantPair.Second
        {
            get { return this.Second; }
        }
    }
}
