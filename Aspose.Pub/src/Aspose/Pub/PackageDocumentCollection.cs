/*
 * Holds an ordered list of package items. Callers fill it with AddItem and read the items back by
 * index or as an array. The indexer checks the request before reading. Items returns a new array
 * copy, so changing that array does not change the list.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Pub
{
    public class PackageDocumentCollection
    {
        private List<PackageDocumentItem> listItems = new List<PackageDocumentItem>();

        public PackageDocumentCollection()
        {
        }

        public void AddItem(PackageDocumentItem item)
        {
            listItems.Add(item);
        }

        public void Clear()
        {
            listItems.Clear();
        }

        public int ItemsCount
        {
            get { return listItems.Count; }
        }

        public PackageDocumentItem this[int index]
        {
            get
            {
                // An empty list fails here, before the range check, with its own error kind
                // instead of reporting a range of 0 to -1.
                if (listItems.Count == 0)
                    throw ExceptionFactory.Create(FieldKind.Code23, Array.Empty<object>());

                if ((index < 0) || (index > listItems.Count - 1))
                    throw ExceptionFactory.Create(FieldKind.Code22, new object[] { 0, listItems.Count - 1 });

                return listItems[index];
            }
        }

        public PackageDocumentItem[] Items
        {
            get { return listItems.ToArray(); }
        }
    }
}
