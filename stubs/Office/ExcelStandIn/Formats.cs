// Stand-in for Excel, written from the first commit's callers: the Font, Interior and Borders of a range (read back
// as one value when all cells agree, null otherwise, as Excel does) and conditional formats.
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    public sealed class RangeFont : Font
    {
        readonly CellRange range;
        internal RangeFont(CellRange r) { range = r; }
        public dynamic Bold { get { return range.GetFormat("Font.Bold"); } set { range.SetFormat("Font.Bold", (bool)value); } }
        public dynamic Italic { get { return range.GetFormat("Font.Italic"); } set { range.SetFormat("Font.Italic", (bool)value); } }
        public dynamic Underline { get { return range.GetFormat("Font.Underline"); } set { range.SetFormat("Font.Underline", value is bool ? ((bool)value ? 2 : -4142) : value); } }
        public dynamic Name { get { return range.GetFormat("Font.Name"); } set { range.SetFormat("Font.Name", (string)value); } }
        public dynamic Size { get { return range.GetFormat("Font.Size"); } set { range.SetFormat("Font.Size", value); } }
        public dynamic Color { get { return range.GetFormat("Font.Color"); } set { range.SetFormat("Font.Color", value); } }
        public dynamic ColorIndex { get { return range.GetFormat("Font.ColorIndex"); } set { range.SetFormat("Font.ColorIndex", value); } }
    }

    public sealed class RangeInterior : Interior
    {
        readonly CellRange range;
        internal RangeInterior(CellRange r) { range = r; }
        public dynamic Color { get { return range.GetFormat("Interior.Color"); } set { range.SetFormat("Interior.Color", value); } }
        public dynamic ColorIndex { get { return range.GetFormat("Interior.ColorIndex"); } set { range.SetFormat("Interior.ColorIndex", value); } }
    }

    /// <summary>All borders of every cell of a range.</summary>
    public sealed class RangeBorders : Borders
    {
        readonly CellRange range;
        internal RangeBorders(CellRange r) { range = r; }
        public dynamic LineStyle { get { return range.GetFormat("Borders.LineStyle"); } set { range.SetFormat("Borders.LineStyle", value); } }
        public dynamic Weight { get { return range.GetFormat("Borders.Weight"); } set { range.SetFormat("Borders.Weight", value); } }
        public dynamic Color { get { return range.GetFormat("Borders.Color"); } set { range.SetFormat("Borders.Color", value); } }
        public dynamic ColorIndex { get { return range.GetFormat("Borders.ColorIndex"); } set { range.SetFormat("Borders.ColorIndex", value); } }
    }

    /// <summary>Range.FormatConditions: Add records a condition on the range's first area.</summary>
    public sealed class ConditionalFormats : FormatConditions
    {
        readonly CellRange range;
        internal ConditionalFormats(CellRange r) { range = r; }

        public FormatCondition Add(XlFormatConditionType Type, object Operator, object Formula1)
        {
            var f = new ConditionalFormat
            {
                Area = range.First, Type = Type,
                Operator = Values.IsMissing(Operator) ? null : (XlFormatConditionOperator)System.Convert.ToInt32(Operator),
                Formula1 = Values.IsMissing(Formula1) ? null : Formula1.ToString(),
            };
            lock (range.Sheet.Sync) range.Sheet.Conditions.Add(f);
            return f;
        }
    }

    /// <summary>A conditional format: when its condition holds for a cell, its Font applies.</summary>
    public sealed class ConditionalFormat : FormatCondition
    {
        internal Rect Area;
        internal XlFormatConditionType Type;
        internal XlFormatConditionOperator? Operator;
        internal string Formula1;
        internal readonly Dictionary<string, object> FontProps = new Dictionary<string, object>();
        public Font Font { get { return new ConditionFont(this); } }
    }

    public sealed class ConditionFont : Font
    {
        readonly ConditionalFormat f;
        internal ConditionFont(ConditionalFormat c) { f = c; }
        object Get(string p) { object v; return f.FontProps.TryGetValue(p, out v) ? v : null; }
        public dynamic Bold { get { return Get("Bold"); } set { f.FontProps["Bold"] = value; } }
        public dynamic Italic { get { return Get("Italic"); } set { f.FontProps["Italic"] = value; } }
        public dynamic Underline { get { return Get("Underline"); } set { f.FontProps["Underline"] = value; } }
        public dynamic Name { get { return Get("Name"); } set { f.FontProps["Name"] = value; } }
        public dynamic Size { get { return Get("Size"); } set { f.FontProps["Size"] = value; } }
        public dynamic Color { get { return Get("Color"); } set { f.FontProps["Color"] = value; } }
        public dynamic ColorIndex { get { return Get("ColorIndex"); } set { f.FontProps["ColorIndex"] = value; } }
    }
}
