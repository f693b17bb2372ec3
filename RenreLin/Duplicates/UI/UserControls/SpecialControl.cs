/*
 * Hosts a docked SpecialStatisticWizard and, on Load, hands it the constructor's code, then builds
 * its tree.
 */
using System;
using System.Windows.Forms;

namespace RenreLin.UI.UserControls
{
    public partial class SpecialControl : UserControl
    {
        string code = string.Empty;
        public SpecialControl(string code)
        {
            this.code = code;
            InitializeComponent();
            this.Load += new EventHandler(SpecialControl_Load);
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public  void  SpecialControl_Load(object sender, EventArgs e)
        {
            // Code must be set before InitTreeData; it overrides the empty Code set by
            // InitializeComponent.
            specialStatisticWizard1.Code = code;
            specialStatisticWizard1.InitTreeData();
        }
    }
}
