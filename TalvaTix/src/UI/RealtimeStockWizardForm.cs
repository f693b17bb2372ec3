using System.Drawing;
using System.Windows.Forms;
using RenreLin.UI.UserControls;

namespace TalvaTix
{
    /// <summary>
    /// 实时行情向导窗体（Excel 2003 方式）：承载实时行情向导控件
    /// </summary>
    public class RealtimeStockWizardForm : Form
    {
        private static RealtimeStockWizardForm _instance;

        public static RealtimeStockWizardForm Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new RealtimeStockWizardForm();
                }
                return _instance;
            }
        }

        private RealtimeStockWizardForm()
        {
            Text = "实时行情";
            Size = new Size(320, 620);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new RealtimeQuoteStockWizard { Dock = DockStyle.Fill });
        }
    }
}
