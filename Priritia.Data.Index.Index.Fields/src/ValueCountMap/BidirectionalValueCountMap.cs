/*
 * Counts how often each distinct value is added. The dictionary maps each value to its occurrence
 * count, and the Keys, Values and Items properties each hand out a new iterator over that same
 * live dictionary. Adding a value after an iterator is made invalidates that iterator, since
 * Dictionary enumerators throw InvalidOperationException on the next MoveNext once the dictionary
 * has changed.
 */
using System;
using System.Collections.Generic;
using Interop.GalvoviaShared;

namespace Priritia.Data.Index.Index.Fields.ValueCountMap
{
    internal class BidirectionalValueCountMap : IBidirectionalMap
    {
        /// <summary>
        /// The key is the value added and the int is how many times it was added; for example,
        /// Add("a"), Add("a"), Add("b") leaves {"a":2, "b":1}.
        /// </summary>
        private readonly Dictionary<object, int> m_dictionary = new Dictionary<object, int>();

        public BidirectionalValueCountMap()
        {
            this.IsInverted = false;
        }

        public void Invert()
        {
            this.IsInverted = !this.IsInverted;

            if (this.IsInverted)
            {
                throw new NotImplementedException();
            }
        }

        public bool IsInverted { get; private set; }

        /// <summary>
        /// Gives the number of distinct values, not the total number of additions, so it is 2 in
        /// the example above.
        /// </summary>
        public int Count
        {
            get
            {
                return m_dictionary.Count;
            }
        }

        /// <summary>
        /// The first sighting of a value stores 1 and later ones increment it; a null value throws
        /// ArgumentNullException from the dictionary.
        /// </summary>
        public void Add(object value)
        {
            if (m_dictionary.ContainsKey(value))
            {
                m_dictionary[value]++;
            }
            else
            {
                m_dictionary.Add(value, 1);
            }
        }

        public IVariantIterator Keys
        {
            get
            {
                return new BidirectionalValueCountMapKeyIterator(m_dictionary);
            }
        }

        public IVariantIterator Values
        {
            get
            {
                return new BidirectionalValueCountMapValueIterator(m_dictionary);
            }
        }

        public IVariantPairIterator Items
        {
            get
            {
                return new BidirectionalValueCountMapItemIterator(m_dictionary);
            }
        }

        /// <summary>
        /// Returns the count boxed as an object; a value never added throws KeyNotFoundException.
        /// </summary>
        public object this[object index]
        {
            get
            {
                return m_dictionary[index];
            }
        }

        object IBidirectionalMap.this[object index]
        {
            get
            {
                return this[index];
            }
        }
    }
}
