/*
 * Replaces the grid navigator's record count and current position with values the caller supplies
 * instead of those of the bound grid. The base class reads RecordCount and CurrentRecordIndex,
 * which here just return the two EM properties, so the caller must keep them updated as the data
 * changes.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using LanraVel;

namespace WellaNia.XtraGrid
{
    public class EMEmbeddedNavigator : GridControlNavigator
    {
        /// <summary>
        /// Defaults to 0 until set, so the navigator is given a count of zero before the caller
        /// fills it in.
        /// </summary>
        private int _emRecordCount;
        /// <summary>
        /// Stored as given; defaults to 0.
        /// </summary>
        private int _emCurrentRecordIndex;

        /// <summary>
        /// Passes the grid to the base navigator.
        /// </summary>
        public EMEmbeddedNavigator(GridControl gb)
            : base(gb)
        {
        }

        /// <summary>
        /// Overrides the base count so the navigator reads EMRecordCount; setting EMRecordCount to
        /// 50 makes this return 50 whatever the grid holds.
        /// </summary>
        protected override int RecordCount
        {
            get
            {
                return EMRecordCount;
            }
        }

        public int EMRecordCount
        {
            get { return _emRecordCount; }
            set { _emRecordCount = value; }
        }

        protected override int CurrentRecordIndex
        {
            get
            {
                return EMCurrentRecordIndex;
            }
        }

        public int EMCurrentRecordIndex
        {
            get { return _emCurrentRecordIndex; }
            set { _emCurrentRecordIndex = value; }
        }
    }
}
