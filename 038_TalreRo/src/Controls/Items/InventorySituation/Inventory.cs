using System;

namespace TalreRo.Controls.Items.InventorySituation
{
    public class Inventory : WellaNia.XtraEditors.EMUserControl
    {
    }
}
