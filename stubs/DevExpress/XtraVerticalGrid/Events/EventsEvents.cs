// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events
{
    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(BaseRow row) { Row = row; }
        public BaseRow Row { get; private set; }
    }

    /// <summary>A cell (Row, RecordIndex) got a new Value.</summary>
    public class CellValueChangedEventArgs : RowEventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, int recordIndex, object value) : base(row) { RecordIndex = recordIndex; Value = value; }
        public int RecordIndex { get; private set; }
        public int CellIndex { get { return 0; } }
        public object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>A value cell is about to be drawn: change Appearance, or draw it and set Handled.</summary>
    public class CustomDrawRowValueCellEventArgs : RowEventArgs
    {
        public CustomDrawRowValueCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, BaseRow row, int recordIndex, object cellValue, string cellText)
            : base(row) { Cache = cache; Bounds = bounds; Appearance = appearance; RecordIndex = recordIndex; CellValue = cellValue; CellText = cellText; }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public int RecordIndex { get; private set; }
        public object CellValue { get; private set; }
        public string CellText { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawRowValueCellEventHandler(object sender, CustomDrawRowValueCellEventArgs e);

    /// <summary>Asks which editor a cell uses (RepositoryItem starts as the row's RowEdit).</summary>
    public class GetCustomRowCellEditEventArgs : RowEventArgs
    {
        public GetCustomRowCellEditEventArgs(BaseRow row, int recordIndex, RepositoryItem item) : base(row) { RecordIndex = recordIndex; RepositoryItem = item; }
        public int RecordIndex { get; private set; }
        public int CellIndex { get { return 0; } }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void GetCustomRowCellEditEventHandler(object sender, GetCustomRowCellEditEventArgs e);
}
