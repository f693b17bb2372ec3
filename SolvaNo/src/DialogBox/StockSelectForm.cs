/*
 * Stock picker dialog whose only content is an AnalysisTree bound to the "StockBrowser" tree and
 * docked to fill the form.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PelveNor.BaseControl;

namespace SolvaNo.DialogBox
{
    public partial class StockSelectForm : XtraForm
    {
        public StockSelectForm()
        {
            InitializeComponent();

            AnalysisTree treeList = new AnalysisTree();
            treeList.BindSysTreeList("StockBrowser");
            treeList.Dock = DockStyle.Fill;            
            this.Controls.Add(treeList);
        }
    }
}
