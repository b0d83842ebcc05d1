/*
 * Walks the count map as key/count pairs through a Dictionary enumerator held in a field. The
 * constructor and Reset both take a fresh enumerator, Skip and Next advance it, and Next wraps
 * each entry in a new VariantPair.
 */
using System.Collections;
using System.Collections.Generic;
using Interop.GalvoviaShared;

namespace Priritia.Data.Index.Index.Fields.ValueCountMap
{
    internal class BidirectionalValueCountMapItemIterator : IVariantPairIterator
    {
        private readonly Dictionary<object, int> m_mapRef;

        /// <summary>
        /// Not readonly because the enumerator is a mutable struct; calling MoveNext on a readonly
        /// field would advance a copy and never make progress.
        /// </summary>
        private Dictionary<object, int>.Enumerator m_itemsEnumerator;

        public BidirectionalValueCountMapItemIterator(Dictionary<object, int> dictionary)
        {
            m_mapRef = dictionary;

            Reset();
        }

        public void Reset()
        {
            m_itemsEnumerator = m_mapRef.GetEnumerator();
        }

        /// <summary>
        /// Advances at most count entries and stops quietly at the end; Skip(0) does nothing, and
        /// Skip(2) on three entries leaves the third for Next.
        /// </summary>
        public void Skip(uint count)
        {
            for (int i = 1; i <= count; ++i)
            {
                if (!m_itemsEnumerator.MoveNext())
                {
                    break;
                }
            }
        }

        /// <summary>
        /// At the end it yields null and false; otherwise the pair is a value and its count.
        /// </summary>
        public bool Next(out IVariantPair obj)
        {
            if (!m_itemsEnumerator.MoveNext())
            {
                obj = null;
                return false;
            }

            obj = new VariantPair(m_itemsEnumerator.Current.Key, m_itemsEnumerator.Current.Value);
            return true;
        }

        /// <summary>
        /// Returns a boxed copy of the struct, so moving it does not move this iterator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_itemsEnumerator;
        }
    }
}
