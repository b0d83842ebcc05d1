/*
 * Counts, for each requested field, how often each value occurs across the property lists passed
 * to Add. Fields keep the order given to the constructor, so the index-based members address them
 * by that position. Each field gets its own value-to-count dictionary, and iterators over it can
 * run forward or in reverse.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Interop.GalvoviaShared;
using Interop.Index;

namespace Priritia.Data.Index.Index.Fields.ValueCountMap
{
    public class FieldValueCountMaps :
        IFieldValueCountMap
    {
        /// <summary>
        /// Field name mapped to a Dictionary of value to count; a duplicate name in the constructor
        /// makes Add throw ArgumentException.
        /// </summary>
        private readonly OrderedDictionary _fieldsThatNeedValue;

        public FieldValueCountMaps(IEnumerable<string> fieldsThatNeedValue)
        {
            _fieldsThatNeedValue = new OrderedDictionary();

            foreach (var fieldName in fieldsThatNeedValue)
            {
                _fieldsThatNeedValue.Add(fieldName, new Dictionary<object, uint>());
            }
        }

        #region IFieldValueCountMap Members

        public void Add(PropertyList properties)
        {
            foreach (string fieldName in _fieldsThatNeedValue.Keys)
            {
                object value;
                // Any result but S_OK means the field was not found; such documents are counted under
                // the empty string instead of being skipped.
                if (properties.Find(fieldName, out value) != NE.S_OK)
                    value = string.Empty;

                var valueToCountMap = (Dictionary<object, uint>) _fieldsThatNeedValue[fieldName];

                // Values are matched by their Equals and hash code; for example "a", "a", "b"
                // gives a: 2 and b: 1.
                if (valueToCountMap.ContainsKey(value))
                {
                    valueToCountMap[value]++;
                }
                else
                {
                    valueToCountMap.Add(value, 1);
                }
            }
        }

        public IFieldValueCountMapIterator EnumValues(uint index)
        {
            // The position refers to the constructor order; the OrderedDictionary indexer throws
            // for an out-of-range position.
            return new FieldValueCountMapIterator((Dictionary<object, uint>) _fieldsThatNeedValue[(int) index], false);
        }

        public IFieldValueCountMapIterator EnumValuesReverse(uint index)
        {
            return new FieldValueCountMapIterator((Dictionary<object, uint>) _fieldsThatNeedValue[(int) index], true);
        }

        public string get_FieldName(uint index)
        {
            try
            {
                int iter = (int) index;
                var enumerator = _fieldsThatNeedValue.Keys.GetEnumerator();
                // Makes index + 1 moves, so index 0 stops on the first key.
                while (iter-- >= 0 && enumerator.MoveNext())
                {
                }

                return (string) enumerator.Current;
            }
            catch (InvalidOperationException)
            {
                // Past the last field MoveNext returns false and reading Current throws
                // InvalidOperationException, reported as out of range.
                throw new ArgumentOutOfRangeException();
            }
        }

        public uint FieldCount
        {
            get { return (uint) _fieldsThatNeedValue.Count; }
        }

        #endregion
    }
}
