using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Controls;

namespace SolveZa.Service
{
    /// <summary>
    /// 所属板块窗口：承载 CtrlBlockOwner，列出一只证券所属的各板块
    /// </summary>
    public class frmBlockOwner : Form
    {
        private readonly CtrlBlockOwner _ctrlBlockOwner;

        public frmBlockOwner()
        {
            Text = "所属板块";
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Size = new Size(QuoteFontManager.Caculate_Dpi_PX(560), QuoteFontManager.Caculate_Dpi_PX(320));
            _ctrlBlockOwner = new CtrlBlockOwner { Dock = DockStyle.Fill };
            Controls.Add(_ctrlBlockOwner);
        }

        /// <summary>显示某证券的所属板块</summary>
        public void SetCode(int code)
        {
            _ctrlBlockOwner.CurrentCode = code;
        }
    }
}
