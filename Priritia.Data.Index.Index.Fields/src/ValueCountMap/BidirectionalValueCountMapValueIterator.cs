/*
 * Enumerates the occurrence counts of the count map, each boxed as an int object, using a
 * ValueCollection enumerator field that Reset replaces and that Skip and Next advance. Counts come
 * in the same order as the dictionary's keys.
 */
using System.Collections;
using System.Collections.Generic;
using Interop.GalvoviaShared;

namespace Priritia.Data.Index.Index.Fields.ValueCountMap
{
    internal class BidirectionalValueCountMapValueIterator : IVariantIterator
    {
        private readonly Dictionary<object, int> m_mapRef;

        /// <summary>
        /// Kept non-readonly because the enumerator is a mutable struct that MoveNext must change
        /// in place.
        /// </summary>
        private Dictionary<object, int>.ValueCollection.Enumerator m_valuesEnumerator;

        public BidirectionalValueCountMapValueIterator(Dictionary<object, int> dictionary)
        {
            m_mapRef = dictionary;

            Reset();
        }

        public void Reset()
        {
            m_valuesEnumerator = m_mapRef.Values.GetEnumerator();
        }

        /// <summary>
        /// Skips up to count values; a count past the end just leaves the iterator exhausted.
        /// </summary>
        public void Skip(uint count)
        {
            for (int i = 1; i <= count; ++i)
            {
                if (!m_valuesEnumerator.MoveNext())
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Yields the count as an object, or false with null at the end.
        /// </summary>
        public bool Next(out object obj)
        {
            if (!m_valuesEnumerator.MoveNext())
            {
                obj = null;
                return false;
            }

            obj = m_valuesEnumerator.Current;
            return true;
        }

        /// <summary>
        /// Boxing copies the struct, so the returned enumerator moves independently of this
        /// iterator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_valuesEnumerator;
        }
    }
}
