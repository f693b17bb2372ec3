/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;

namespace WellaNia.XtraGrid
{
    public class EMGridControlFactory
    {
        public EMGridControlFactory()
        {

        }
    }
}
