using System.Windows.Forms;

namespace RenreLin.UI.Forms
{
    public partial class HistoryStockWizardForm : Form
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public HistoryStockWizardForm()
        {
        }

    }
}
