using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Aspose.Pub
{
	/// <summary>
	/// This is the main class of the API that represents a PUB document.
	/// </summary>
	public class Document : INodeContainer
	{
		/// <summary>
		/// Zero in depth, width or height means the document has no dimensions yet (see
		/// HasDimensions).
		/// </summary>
		private uint depth;
		private uint width;
		private uint height;
		private byte colorDepth;
		private SummaryInfo summaryInfo;
		private DocSummaryInfo docSummaryInfo;

		private List<TextStyle> defaultTextStyles = new List<TextStyle>();

		private List<ParagraphStyle> defaultParagraphStyles = new List<ParagraphStyle>();

		private SortedDictionary<uint, PageBase> fieldsById = new SortedDictionary<uint, PageBase>();

		private SortedDictionary<uint, ItemList> pagesById = new SortedDictionary<uint, ItemList>();

		private SortedDictionary<uint, PageBase> extraById = new SortedDictionary<uint, PageBase>();

		private List<hz> resources = new List<hz>();

		private List<string> fontNames = new List<string>();

		private List<Color> colors = new List<Color>();

		private List<Color> customColors = new List<Color>();

		private SortedDictionary<uint, fo> outlines = new SortedDictionary<uint, fo>();

		private er layout;

		private TreeNode node;

		private List<kg> annotations = new List<kg>();

		private SortedDictionary<uint, hn> formsById = new SortedDictionary<uint, hn>();

		/// <summary>
		/// Starts at -1 so the first NextId call returns 0.
		/// </summary>
		private int lastId = -1;

		private List<jq> links = new List<jq>();

		internal Document()
		{
		}

		/// <summary>
		/// This property contains document summary information.
		/// </summary>
		public SummaryInfo SummaryInfo => summaryInfo;

		/// <summary>
		/// This property contains additional document summary information.
		/// </summary>
		public DocSummaryInfo DocumentSummaryInfo => docSummaryInfo;

		/// <summary>
		/// Width of the page.
		/// </summary>
		public uint Width => width;

		/// <summary>
		/// Height of the page.
		/// </summary>
		public uint Height => height;

		/// <summary>
		/// List of default text styles. This collection is never null.
		/// </summary>
		public TextStyle[] DefaultTextStyles => defaultTextStyles.ToArray();

		/// <summary>
		/// Add a new default text style.
		/// </summary>
		public void AddDefaultTextStyle(TextStyle value)
		{
			// Null and duplicate values are accepted as given. The DefaultTextStyles property
			// hands out a copy, so this is the only way to add.
			defaultTextStyles.Add(value);
		}

		/// <summary>
		/// Remove a default text style.
		/// </summary>
		internal void RemoveDefaultTextStyleAt(int index)
		{
			// An out-of-range index is ignored rather than thrown, so callers need not check the
			// count first.
			if (index <= -1 || index >= defaultTextStyles.Count)
			{
				return;
			}
			defaultTextStyles.RemoveAt(index);
		}

		/// <summary>
		/// List of default paragraph styles. This collection is never null.
		/// </summary>
		public ParagraphStyle[] DefaultParagraphStyles => defaultParagraphStyles.ToArray();

		/// <summary>
		/// Add a new default paragraph style.
		/// </summary>
		public void AddDefaultParagraphStyle(ParagraphStyle value)
		{
			defaultParagraphStyles.Add(value);
		}

		/// <summary>
		/// Remove a default paragraph style.
		/// </summary>
		internal void RemoveDefaultParagraphStyleAt(int index)
		{
			// An out-of-range index is ignored rather than thrown, the same as for text styles.
			if (index <= -1 || index >= defaultParagraphStyles.Count)
			{
				return;
			}
			defaultParagraphStyles.RemoveAt(index);
		}

		/// <summary>
		/// Returns the live dictionary, so changes made by the caller change the document.
		/// </summary>
		internal SortedDictionary<uint, PageBase> GetFieldsById()
		{
			return fieldsById;
		}

		internal SortedDictionary<uint, ItemList> GetPagesById()
		{
			return pagesById;
		}

		internal SortedDictionary<uint, PageBase> GetExtraById()
		{
			return extraById;
		}

		internal SortedDictionary<uint, hn> GetFormsById()
		{
			return formsById;
		}

		internal void AddForm(hn form)
		{
			// Keyed by the form's own id. A second form with the same id replaces the first
			// instead of throwing.
			formsById[form.daj()] = form;
		}

		/// <summary>
		/// Each call returns a new value: 0, 1, 2 and so on. The counter is never reset, and
		/// nothing here prevents clashes with ids added directly.
		/// </summary>
		internal int NextId()
		{
			lastId++;
			return lastId;
		}

		/// <summary>
		/// Gets the total field count
		/// </summary>
		public int FieldCount => fieldsById.Count;

		internal void AddField(uint id, PageBase field)
		{
			// Dictionary.Add throws ArgumentException on a duplicate id. Use SetField to
			// overwrite.
			fieldsById.Add(id, field);
		}

		internal bool HasField(uint id)
		{
			return fieldsById.ContainsKey(id);
		}

		internal PageBase GetField(uint id)
		{
			// Throws KeyNotFoundException for an unknown id, so check HasField first.
			return fieldsById[id];
		}

		internal void SetField(uint id, PageBase field)
		{
			fieldsById[id] = field;
		}

		internal ICollection<uint> GetFieldKeys()
		{
			return fieldsById.Keys;
		}

		internal bool HasPage(uint id)
		{
			return pagesById.ContainsKey(id);
		}

		internal void AddPage(uint id, ItemList page)
		{
			// Throws on a duplicate page id.
			pagesById.Add(id, page);
		}

		internal ItemList GetPage(uint id)
		{
			return pagesById[id];
		}

		internal bool HasExtra(uint id)
		{
			return extraById.ContainsKey(id);
		}

		internal void AddExtra(uint id, PageBase extra)
		{
			// Throws on a duplicate id. SetExtra overwrites instead.
			extraById.Add(id, extra);
		}

		internal void SetExtra(uint id, PageBase extra)
		{
			extraById[id] = extra;
		}

		internal PageBase GetExtra(uint id)
		{
			// Throws KeyNotFoundException for an unknown id, so check HasExtra first.
			return extraById[id];
		}

		internal ICollection<uint> GetExtraKeys()
		{
			return extraById.Keys;
		}

		internal hz[] GetResources()
		{
			return resources.ToArray();
		}

		internal void AddResources(ICollection<hz> items)
		{
			resources.AddRange(items);
		}

		/// <summary>
		/// Gets the names of the fonts added to the current document.
		/// </summary>
		public string[] FontNames => fontNames.ToArray();

		internal void AddFontNames(ICollection<string> names)
		{
			fontNames.AddRange(names);
		}

		/// <summary>
		/// Gets the array of <see cref="T:System.Drawing.Color" />s in the document's color table.
		/// </summary>
		public Color[] Colors => colors.ToArray();

		internal void AddColor(Color color)
		{
			colors.Add(color);
		}

		internal Color[] GetCustomColors()
		{
			return customColors.ToArray();
		}

		internal void AddCustomColor(Color color)
		{
			customColors.Add(color);
		}

		internal SortedDictionary<uint, fo> GetOutlines()
		{
			return outlines;
		}

		internal void AddOutline(fo outline)
		{
			// Keyed by the outline's own id. A later outline with the same id replaces the earlier
			// one.
			outlines[outline.bxy()] = outline;
		}

		internal er GetLayout()
		{
			return layout;
		}

		internal void SetLayout(er value)
		{
			layout = value;
		}

		internal bool HasDimensions()
		{
			// All three values must be non-zero. For example, a width of 612 and a height of 792
			// with depth still 0 returns false.
			if (depth == 0 || width == 0 || height == 0)
			{
				return false;
			}
			return true;
		}

		internal void SetDepth(uint value)
		{
			depth = value;
		}

		internal void AddAnnotation(kg annotation)
		{
			annotations.Add(annotation);
		}

		/// <summary>
		/// Returns the live list rather than a copy.
		/// </summary>
		internal List<kg> GetAnnotations()
		{
			return annotations;
		}

		internal void AddLink(jq link)
		{
			links.Add(link);
		}

		/// <summary>
		/// Returns the live list rather than a copy.
		/// </summary>
		internal List<jq> GetLinks()
		{
			return links;
		}

		internal uint GetDepth()
		{
			return depth;
		}

		internal byte GetColorDepth()
		{
			return colorDepth;
		}

		internal void SetColorDepth(byte value)
		{
			colorDepth = value;
		}

		/// <summary>
		/// This method sets SummaryInfo.
		/// </summary>
		public void SetSummaryInfo(SummaryInfo value)
		{
			summaryInfo = value;
		}

		/// <summary>
		/// This method sets DocSummaryInfo.
		/// </summary>
		public void SetDocSummaryInfo(DocSummaryInfo value)
		{
			docSummaryInfo = value;
		}

		internal void SetWidth(uint value)
		{
			width = value;
		}

		internal void SetHeight(uint value)
		{
			height = value;
		}

		void INodeContainer.SetNode(TreeNode value)
		{
			LicenseLoader.GetSharedContext().wb(LicenseLoader.GetKeyStream(), "/1iKX-n3Uq", new object[] { this, value });
		}

		TreeNode INodeContainer.GetNode()
		{
			return (TreeNode)LicenseLoader.GetSharedContext().yi(LicenseLoader.GetKeyStream(), "/1iKo-n3Uq", new object[] { this });
		}

		internal bool IsLicensed => (bool)LicenseLoader.GetSharedContext().yi(LicenseLoader.GetKeyStream(), "/1iJ%-n3Uq", new object[] { this });
	}
}
