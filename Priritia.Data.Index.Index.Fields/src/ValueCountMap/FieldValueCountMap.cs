/*
 * Counts how often each value of a single field occurs. It is fed either Lucene fields, decoded
 * through the field's definition, or ready-made values. The counts are read through an iterator in
 * dictionary order or its reverse. Null and missing values are counted under the empty string, and
 * the iterator reports that key as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Index;
using Interop.Index;
using IFieldDefinition = Priritia.Data.Index.Index.Fields.IFieldDefinition;

namespace Priritia.Data.Index.Index.Fields.ValueCountMap
{
	public class FieldValueCountMap : IFieldValueCountMap
	{
		private readonly IFieldDefinition _fieldThatNeedValue;

		/// <summary>
		/// Keys compare with object equality, so boxed numbers with the same value share one count.
		/// </summary>
		private readonly Dictionary<object, uint> _fieldValueCount = new Dictionary<object, uint>();

		public FieldValueCountMap(IFieldDefinition fieldThatNeedValue)
		{
			_fieldThatNeedValue = fieldThatNeedValue;
		}

		public void Add(IIndexableField fieldable)
		{
			// A null fieldable counts as an empty value.
			var fieldValue = fieldable != null ? _fieldThatNeedValue.GetFieldableProperty(fieldable) : string.Empty;
			if (_fieldValueCount.ContainsKey(fieldValue))
			{
				_fieldValueCount[fieldValue] += 1;
			}
			else
			{
				_fieldValueCount.Add(fieldValue, 1);
			}
		}

		public void Add(object fieldValue)
		{
			fieldValue = fieldValue ?? string.Empty;
			if (_fieldValueCount.ContainsKey(fieldValue))
			{
				_fieldValueCount[fieldValue] += 1;
			}
			else
			{
				_fieldValueCount.Add(fieldValue, 1);
			}
		}

		/// <summary>
		/// Only field index 0 exists, matching a FieldCount of 1.
		/// </summary>
		public IFieldValueCountMapIterator EnumValues(uint index)
		{
			if (index != 0)
				throw new ArgumentOutOfRangeException();

			// The forward iterator walks the live dictionary, so adding a new value after creating
			// it makes the next Next throw; finish adding first.
			return new FieldValueCountMapIterator(_fieldValueCount, false);
		}

		public IFieldValueCountMapIterator EnumValuesReverse(uint index)
		{
			if (index != 0)
				throw new ArgumentOutOfRangeException();

			// Reverse buffers the entries when Reset starts the enumeration, so this iterator
			// works on a snapshot.
			return new FieldValueCountMapIterator(_fieldValueCount, true);
		}

		public string get_FieldName(uint index)
		{
			if (index != 0)
				throw new ArgumentOutOfRangeException();

			return _fieldThatNeedValue.FieldName;
		}

		public uint FieldCount
		{
			get
			{
				return 1;
			}
		}
	}
	
	public class FieldValueCountMapIterator : IFieldValueCountMapIterator
	{
		private readonly IEnumerable<KeyValuePair<object, uint>> _fieldValueCountMap;

		private IEnumerator<KeyValuePair<object, uint>> _fieldValueCountMapEnum;

		public FieldValueCountMapIterator(Dictionary<object, uint> fieldValueCountMap, bool isReversed)
		{
			// The order is the dictionary's enumeration order, not sorted by value or count.
			_fieldValueCountMap = isReversed ? fieldValueCountMap.Reverse() : fieldValueCountMap;
			Reset();
		}

		/// <summary>
		/// Valid only while AtEnd is false; the empty-string key comes back as null.
		/// </summary>
		public void Current(out Object fieldValue, out uint matchingDocs)
		{
			fieldValue = _fieldValueCountMapEnum.Current.Key;
			if (fieldValue is string && string.IsNullOrEmpty((string)fieldValue))
				fieldValue = null;
			matchingDocs = _fieldValueCountMapEnum.Current.Value;
		}

		public void Next()
		{
			AtEnd = !_fieldValueCountMapEnum.MoveNext();
		}

		/// <summary>
		/// Positions on the first entry right away, so AtEnd is already true for an empty map.
		/// </summary>
		public void Reset()
		{
			_fieldValueCountMapEnum = _fieldValueCountMap.GetEnumerator();
			Next();
		}

		public bool AtEnd { get; private set; }
	}
}
