using DevExpress.XtraGrid;

namespace WellaNia.XtraGrid
{
    /// <summary>
    /// Grid data helper with no members beyond an empty constructor.
    /// </summary>
    public class GridControlDataHelper
    {
        public GridControlDataHelper()
        { 
        
        }
    }
}
