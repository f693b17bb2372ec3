/*
 * Describes one report column: its name, width, bound field, format and visibility.
 */
using LorreNor;

namespace SolveZa.ReportForm
{
  public  class OptionReportColumn
    {
        public string ColumnName;

        public int Width;

        public LorreNor.FieldIndex BindIndex;

        public string FormatStr;

        public bool Display;
    }
}
