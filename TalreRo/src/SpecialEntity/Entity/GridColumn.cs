using System;
using System.Xml;
using System.Xml.Serialization;

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// 表格列: one column of a report grid as the layout XML describes it (field name, caption, band, format).
    /// </summary>
    [Serializable]
    public class GridColumn : ICloneable, IComparable<GridColumn>
    {
        /// <summary>
        /// Position of the column in the grid (columns are sorted by it).
        /// </summary>
        [XmlAttribute] public int Index { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Caption { get; set; }
        [XmlAttribute] public string BandName { get; set; }
        [XmlAttribute] public string CaptionFormat { get; set; }
        [XmlAttribute] public string CaptionFilterName { get; set; }
        [XmlAttribute] public string StrCaptionExpress { get; set; }
        [XmlAttribute] public string CellFormat { get; set; }
        [XmlAttribute] public string CellType { get; set; }
        [XmlAttribute] public string CellAlign { get; set; }
        [XmlAttribute] public int Width { get; set; }
        [XmlAttribute] public bool Visible { get; set; } = true;
        [XmlAttribute] public bool BlnColumnRank { get; set; }
        [XmlAttribute] public DevExpress.XtraGrid.Columns.FixedStyle FixedStyle { get; set; }
        public CustomDate CustomDate { get; set; }
        /// <summary>
        /// Excel special statistics: sort (OrderBy, IsAsc), grouping, the filter a column answers to (ResponseFilter,
        /// ResponseFilterName, its operator ResponseColumnFilter, date text format), band caption from a filter, row keys.
        /// </summary>
        [XmlAttribute] public bool OrderBy { get; set; }
        [XmlAttribute] public bool IsAsc { get; set; }
        [XmlAttribute] public GROUPTYPE IsGroup { get; set; }
        [XmlAttribute] public bool ResponseFilter { get; set; }
        [XmlAttribute] public string ResponseFilterName { get; set; }
        [XmlAttribute] public FILTER ResponseColumnFilter { get; set; }
        [XmlAttribute] public string FilterDateValueFormat { get; set; }
        [XmlAttribute] public string BandCaptionFormat { get; set; }
        [XmlAttribute] public string BandCaptionFilterName { get; set; }
        [XmlAttribute] public bool BlnRowGroup { get; set; }
        [XmlAttribute] public bool BlnRowKey { get; set; }

        /// <summary>
        /// Copies every property except Name and BandName onto c, whose own name and band stay.
        /// </summary>
        public void CopyTo(ref GridColumn c)
        {
            if (c == null) c = new GridColumn();
            string name = c.Name, band = c.BandName;
            foreach (var p in typeof(GridColumn).GetProperties())
                if (p.CanWrite) p.SetValue(c, p.GetValue(this, null), null);
            if (name != null) c.Name = name;
            if (band != null) c.BandName = band;
        }

        public int CompareTo(GridColumn other)
        {
            return other == null ? 1 : Index.CompareTo(other.Index);
        }

        public object Clone()
        {
            return (GridColumn)MemberwiseClone();
        }

        public void Deserialize(XmlNode node)
        {
            EntityXml.Fill(this, node);
            XmlNode cd = node["CustomDate"];
            if (cd != null) { CustomDate = new CustomDate(); EntityXml.Fill(CustomDate, cd); }
        }
    }
}
