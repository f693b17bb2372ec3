using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 框架对话框的基类：模块的弹出窗口都从它派生或把控件放进它
    /// </summary>
    public class EMBaseForm : Form
    {
        public EMBaseForm()
            : this(true)
        {
        }

        /// <param name="sizable">false时窗口大小固定</param>
        public EMBaseForm(bool sizable)
        {
            this.StartPosition = FormStartPosition.CenterParent;
            this.BackColor = Color.White;
            this.BackgroundImageLayout = ImageLayout.None;
            if (!sizable)
            {
                this.FormBorderStyle = FormBorderStyle.FixedSingle;
            }
        }

        /// <summary>外层窗口(其FormClosing/FormClosed即对话框的关闭事件)</summary>
        public Form Shell
        {
            get { return this; }
        }
    }
}
