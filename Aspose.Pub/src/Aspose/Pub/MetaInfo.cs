using System;
using System.Collections.Generic;

namespace Aspose.Pub
{
    /// <summary>
    /// Contains information about the <see cref="Aspose.Pub.Document" />.
    /// </summary>
    public class MetaInfo
    {
        internal byte firstByte;
        internal byte secondByte;
        internal bool littleEndian;
        internal ushort version;
        internal uint sysId;
        internal Guid clsid;
        internal Guid fmtid;
        internal Int16 unsetMarker = -1;
        internal SortedDictionary<uint, object> properties = new SortedDictionary<uint, object>();

        /// <summary>
        /// Returns Propery Store's Byte Order
        /// </summary>
        public UInt16 RawByteOrder
        {
            // The first byte forms the low half and the second the high half, so bytes FF FE read
            // as 0xFEFF.
            get { return (UInt16)(firstByte | (secondByte << 8)); }
        }

        /// <summary>
        /// Byte Ordering Property. This "tipe" of ordering is used in the property store. 
        /// If <c>true</c>, unicode string is encoded as utf-16 little-endian; otherwise utf-16 big-endian.
        /// </summary>
        public bool IsLittleEndian
        {
            get { return this.littleEndian; }
        }

        /// <summary>
        /// Bytes FF FE select little-endian and FE FF big-endian; any other pair also falls back to
        /// little-endian, while RawByteOrder still reports the raw bytes.
        /// </summary>
        internal void SetByteOrder(byte first, byte second)
        {
            firstByte = first; secondByte = second;
            if ((first == 0xFF) && (second == 0xFE))
            {
                littleEndian = true;
            }
            else if ((first == 0xFE) && (second == 0xFF))
            {
                littleEndian = false;
            }
            else
            {
                littleEndian = true;
            }
        }

        /// <summary>
        /// Returns Propery Store's Version
        /// </summary>
        public UInt16 Version
        {
            get { return this.version; }
        }

        internal void SetVersion(ushort ver)
        {
            version = ver;
        }

        /// <summary>
        /// Returns Operating System Identifier
        /// </summary>
        public UInt32 SysID
        {
            get { return sysId; }
        }

        internal void SetSysID(uint id)
        {
            sysId = id;
        }

        /// <summary>
        /// Returns Property Store's Class Identifier
        /// </summary>
        public Guid Clsid
        {
            get { return clsid; }
        }

        internal void SetClsid(Guid clid)
        {
            clsid = clid;
        }

        /// <summary>
        /// Returns Property Store's Format Identifier
        /// </summary>
        public Guid FMTID
        {
            get { return fmtid; }
        }

        internal void SetFmtid(Guid fid)
        {
            fmtid = fid;
        }

        /// <summary>
        /// Returns propery count
        /// </summary>
        public int PropsCount
        {
            get { return properties.Count; }
        }

        /// <summary>
        /// Returns a collection that contains the keys in the <see cref="Aspose.Pub.MetaInfo" />.
        /// </summary>
        public SortedDictionary<uint, object>.KeyCollection PropsIdentifiers
        {
            get { return properties.Keys; }
        }

        /// <summary>
        /// Gets a set of elements in the Aspose.Pub.MetaInfo.
        /// </summary>
        /// <param name="id">id of property</param>
        /// <returns>The System.Object in the System.Collection.Generic.SortedDictionary`2.ValueCollection
        /// that has the specified key.</returns>
        public object GetProperty(uint id)
        {
            // Throws KeyNotFoundException for an id that was never added; check PropsIdentifiers
            // first.
            return properties[id];
        }

        /// <summary>
        /// Gets the character code set of the property. For values of this property see on 
        /// <a href="http://msdn.microsoft.com/en-us/library/windows/desktop/dd317756.aspx">CodePage Identifiers</a>
        /// </summary>
        public Int16 CodePage
        {
            // Property id 1 holds the code page; a missing entry yields 0 rather than throwing.
            get { return properties.ContainsKey(1u) ? Convert.ToInt16(properties[1u]) : (Int16)0; }
        }

        /// <summary>
        /// Gets the Locale of the property set. The locale that represents the country and language designation 
        /// specified by bits 0 through 7 is meant for the App Shell, which can indicate the language used for 
        /// interpretation and input. See <a href="http://msdn.microsoft.com/en-us/library/system.globalization.culturetypes.aspx">CultureTypes</a>
        /// for values of Locale.
        /// </summary>
        public UInt32 Locale
        {
            // Property id 0x80000000 holds the locale; a missing entry yields 0.
            get { return properties.ContainsKey(0x80000000u) ? Convert.ToUInt32(properties[0x80000000u]) : 0; }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate id, so each property id may be stored only once.
        /// </summary>
        internal void AddProperty(uint id, object val)
        {
            properties.Add(id, val);
        }

        #region Protected methods

        /// <summary>
        /// Missing ids give an empty string, so callers cannot tell an absent property from an
        /// empty one.
        /// </summary>
        protected string GetStringByID(uint id)
        {
            return properties.ContainsKey(id) ? Convert.ToString(properties[id]) : string.Empty;
        }

        /// <summary>
        /// Missing ids give 0; Convert.ToInt32 throws if the stored value cannot be converted or
        /// overflows.
        /// </summary>
        protected int GetIntByID(uint id)
        {
            return properties.ContainsKey(id) ? Convert.ToInt32(properties[id]) : 0;
        }

        #endregion
    }
}
