using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyriTo;

namespace PelveNor
{
    /// <summary>
    /// 重命名模板窗口
    /// </summary>
    public partial class RenameModuleForm : EMBaseForm
    {
        /// <summary>
        /// 不能使用的名称(同类别其他模板的名称)
        /// </summary>
        private List<string> canNotNames = new List<string>();

        public string NameText
        {
            get { return txtModuleName.Text; }
            set { txtModuleName.Text = value; }
        }

        public RenameModuleForm()
        {
            InitializeComponent();
        }

        public void AddCanNotName(string name)
        {
            canNotNames.Add(name);
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            IApp app = ServiceHelper.GetService<IApp>();
            if (NameText == null || NameText.Trim().Length == 0)
            {
                app.ShowMessageBox("提示", "模板名称不能为空!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            if (canNotNames.Contains(NameText))
            {
                app.ShowMessageBox("提示", "该模板名称已经存在!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
