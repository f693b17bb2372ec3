using System;

namespace TalreRo.Controls
{
    public class IGridControl : WellaNia.XtraEditors.EMUserControl
    {
    }
}
