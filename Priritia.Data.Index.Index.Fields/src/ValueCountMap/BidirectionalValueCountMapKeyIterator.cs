/*
 * Enumerates the distinct values of the count map one at a time, keeping a KeyCollection
 * enumerator in a field that Reset replaces and that Skip and Next advance.
 */
using System.Collections;
using System.Collections.Generic;
using Interop.GalvoviaShared;

namespace Priritia.Data.Index.Index.Fields.ValueCountMap
{
    internal class BidirectionalValueCountMapKeyIterator : IVariantIterator
    {
        private readonly Dictionary<object, int> m_mapRef;

        /// <summary>
        /// The enumerator is a mutable struct, so the field stays non-readonly and MoveNext
        /// advances the stored instance rather than a copy.
        /// </summary>
        private Dictionary<object, int>.KeyCollection.Enumerator m_keyEnumerator;

        public BidirectionalValueCountMapKeyIterator(Dictionary<object, int> dictionary)
        {
            m_mapRef = dictionary;

            Reset();
        }

        /// <summary>
        /// Starts over from the first key; this is the only way back once the end has been reached.
        /// </summary>
        public void Reset()
        {
            m_keyEnumerator = m_mapRef.Keys.GetEnumerator();
        }

        /// <summary>
        /// Moves past up to count keys and stops at the end without error.
        /// </summary>
        public void Skip(uint count)
        {
            for (int i = 1; i <= count; ++i)
            {
                if (!m_keyEnumerator.MoveNext())
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false with null once the keys run out.
        /// </summary>
        public bool Next(out object obj)
        {
            if (!m_keyEnumerator.MoveNext())
            {
                obj = null;
                return false;
            }

            obj = m_keyEnumerator.Current;
            return true;
        }

        /// <summary>
        /// Boxing makes a copy of the struct here, so its position is separate from the one Next
        /// uses.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_keyEnumerator;
        }
    }
}
