/*
 * A page that keeps DocumentItems in insertion order and hands its document, id, owner, offset and
 * size straight to PageBase. GetItem throws for an index outside the list.
 */
using System.Collections.Generic;
using Aspose.Pub;

	internal sealed class ItemList : PageBase
	{
		private List<DocumentItem> items;

		internal ItemList(Document doc, uint id, DocumentOwner owner, uint offset, int size)
			: base(doc, id, owner, offset, size)
		{
			items = new List<DocumentItem>();
		}

		public DocumentItem GetItem(int index)
		{
			return items[index];
		}

		internal void AddItem(DocumentItem item)
		{
			items.Add(item);
		}
	}
