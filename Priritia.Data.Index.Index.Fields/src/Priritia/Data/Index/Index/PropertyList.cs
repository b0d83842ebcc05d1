/*
 * Holds named property values for one document, either in its own dictionary or by forwarding
 * every call to a wrapped IPropertyList, depending on which constructor built it. Add turns Lucene
 * fields read from an index into properties through each field's definition and encoder. AddInto
 * goes the other way, writing each property into a Lucene Document and also into the matching
 * search-all field when there is one. FieldDefinitions supplies the definition for each name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priritia.Data.Index.Index.Fields;
using Priritia.Data.Index.Utils;
using Interop.GalvoviaShared;
using Interop.Index;
using Lucene.Net.Documents;
using Lucene.Net.Index;

namespace Priritia.Data.Index.Index
{
	public class PropertyList : IPropertyList, IEnumerable
	{
		/// <summary>
		/// Null in wrapping mode; each constructor sets exactly one of this and _propertyList.
		/// </summary>
		private readonly IDictionary<string, object> _properties;
		
		private readonly IPropertyList _propertyList;

		private readonly FieldDefinitions _fieldDefinitions;

		private static readonly Logger Log = LoggingFactory.GetLogger();

		public PropertyList(FieldDefinitions fieldDefinitions)
		{
			_fieldDefinitions = fieldDefinitions;
			_properties = new Dictionary<string, object>();
		}

		/// <summary>
		/// Wrapping mode: every read and write goes to propertyList.
		/// </summary>
		public PropertyList(FieldDefinitions fieldDefinitions, IPropertyList propertyList)
		{
			_fieldDefinitions = fieldDefinitions;
			_propertyList = propertyList;
		}

		public PropertyList(FieldDefinitions fieldDefinitions, IEnumerable<IIndexableField> fieldables, IEnumerable<string> fieldNames = null)
		{
			_fieldDefinitions = fieldDefinitions;
			_properties = new Dictionary<string, object>();
			Add(fieldables, fieldNames);
		}

		/// <summary>
		/// Works in two passes. First it groups fieldables by name, keeping a lone field as itself
		/// and switching to a list on the second occurrence. Then it hands each group to its field
		/// definition in one call. Example: fields a, b, a become a → [a1, a2] and b → b1, so a
		/// goes through AddFieldablesIntoPropertyList and b through AddFieldableIntoPropertyList.
		/// The name filter is an exact, case-sensitive match.
		/// </summary>
		public void Add(IEnumerable<IIndexableField> fieldables, IEnumerable<string> fieldNamesArray = null)
		{
			// Results go into the wrapped list when there is one.
			var list = _propertyList ?? this;

			var fieldNames = fieldNamesArray != null ? fieldNamesArray.ToList() : null;
			var groupedFieldables = new Dictionary<string, object>();
			foreach(var fieldable in fieldables)
			{
				if(fieldNames == null || fieldNames.Contains(fieldable.Name))
				{
					object value;
					if(groupedFieldables.TryGetValue(fieldable.Name, out value))
					{
						var fieldableList = value as IList<IIndexableField>;
						if(fieldableList == null)
						{
							fieldableList = new List<IIndexableField>();
							groupedFieldables[fieldable.Name] = fieldableList;
							fieldableList.Add((IIndexableField)value);
						}
						fieldableList.Add(fieldable);
					}
					else
					{
						groupedFieldables.Add(fieldable.Name, fieldable);
					}
				}
			}
			foreach(var fieldKey in groupedFieldables.Keys)
			{
				var fieldDef = _fieldDefinitions.GetFieldDefinition(fieldKey);
				var value = groupedFieldables[fieldKey];
				var fieldable = value as IIndexableField;
				if(fieldable != null)
				{
					fieldDef.AddFieldableIntoPropertyList(fieldable, list);
				}
				else
				{
					var fieldableList = (IList<IIndexableField>)value;
					fieldDef.AddFieldablesIntoPropertyList(fieldableList, list);
				}
			}
		}

		public void AddInto(Document document)
		{
			var propertyList = _propertyList ?? this;

			var iMax = propertyList.GetCount();
			for(var i = 0; i < iMax; i++)
			{
				// Names are lower-cased only for the definition lookup.
				var fieldName = propertyList.GetName(i).ToLower();
				dynamic fieldValue = propertyList.GetValue(i);

				var fieldDefinition = _fieldDefinitions.GetFieldDefinition(fieldName);

				var searchAllFieldDefinition = _fieldDefinitions.GetSearchAllFieldDefinitionFor(fieldDefinition);

				try
				{
					fieldDefinition.AddFieldValueIntoDocument(fieldValue, document);
					if(searchAllFieldDefinition != null)
					{
						searchAllFieldDefinition.AddFieldValueIntoDocument(fieldValue, document);
					}
				}
				catch (Fields.Types.BadFieldEncodingException e)
				{
					// Only encoding failures are logged and skipped, so the remaining properties
					// still get added; other exceptions stop the loop and leave the document
					// partly filled.
					string warning = string.Format("Could not add property '{0}' into document '{1}': {2}",
						fieldName,
						GetSysUriForLogging(),
						e);
					Log.Warn(warning);
				}
			}
		}

		/// <summary>
		/// Used only for the log message. It unwraps a tokenizable value and returns "unknown" when
		/// the URI is missing or is not a string.
		/// </summary>
		private string GetSysUriForLogging()
		{
			IPropertyList propertyList = _propertyList ?? this;

			object value;
			if (propertyList.Find(FieldDefinitions.Field.SYS_FIELD_URI, out value) == NE.S_OK &&
			    value is ITokenizableFieldValue)
			{
				value = ((ITokenizableFieldValue)value).Value;
			}
			return value as string ?? "unknown";
		}

		/// <summary>
		/// In own mode, a duplicate name throws from Dictionary.Add.
		/// </summary>
		public void Add(string name, object value)
		{
			if(_propertyList != null)
				_propertyList.Add(name, value);
			else
				_properties.Add(name, value);
		}

		/// <summary>
		/// Returns NE status codes rather than a bool, as the interop interface expects.
		/// </summary>
		public int Find(string name, out object value)
		{
			if(_propertyList == null)
			{
				return _properties.TryGetValue(name, out value) ? NE.S_OK : NE.E_FAIL;
			}

			return _propertyList.Find(name, out value);
		}

		public int GetCount()
		{
			if(_propertyList == null)
				return _properties.Count;

			return _propertyList.GetCount();
		}

		/// <summary>
		/// Dictionary keys and values enumerate in matching order, so GetName(i) and GetValue(i)
		/// pair up; ElementAt walks from the start on every call.
		/// </summary>
		public string GetName(int index)
		{
			if(_propertyList == null)
				return _properties.Keys.ElementAt(index);

			return _propertyList.GetName(index);
		}

		public object GetValue(int index)
		{
			if(_propertyList == null)
				return _properties.Values.ElementAt(index);

			return _propertyList.GetValue(index);
		}

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new PropertyListEnumerator(this);
		}

		#endregion

		public PropertyListEnumerator GetEnumerator()
		{
			return new PropertyListEnumerator(this);
		}

		object IPropertyList.GetValue(int index)
		{
			return GetValue(index);
		}
	}

	/// <summary>
	/// Reads by index on each MoveNext and checks GetCount again each time, so properties added
	/// during enumeration are still visited. Current stays default until the first MoveNext.
	/// </summary>
	public class PropertyListEnumerator : IEnumerator
	{
		private readonly PropertyList _propertyList;

		private int _index;

		public KeyValuePair<string, object> Current { get; private set; }

		public PropertyListEnumerator(PropertyList propertyList)
		{
			_propertyList = propertyList;
			Reset();
		}

		#region IEnumerator Members

		public bool MoveNext()
		{
			if(_index < _propertyList.GetCount())
			{
				Current = new KeyValuePair<string, object>(_propertyList.GetName(_index), _propertyList.GetValue(_index));
				_index++;
				return true;
			}
			return false;
		}

		public void Reset()
		{
			_index = 0;
		}

		object IEnumerator.Current
		{
			get { return Current; }
		}

		#endregion
	}
}
