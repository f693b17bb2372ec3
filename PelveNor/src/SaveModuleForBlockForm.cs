/*
 * Dialog that asks for a name when saving the result list's current setup as a template. On submit
 * it trims the typed name, rejects an empty one and compares it with every name in the attached
 * control's AnalysisModuleList. An existing name needs confirmation through a message box before
 * the form closes with DialogResult OK. The caller has to set ResultListControl before showing the
 * form, or the duplicate check is skipped.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CyriTo;
using QuateMex.Util;
using PelveNor.BaseControl;
using DraviNix;
using QuateMex.DataService;
using TorroVan;
using PelveNor.StartService;

namespace PelveNor
{
    /// <summary>
    /// 指标监视器 - 保存为模版窗口
    /// </summary>
    public partial class SaveModuleForBlockForm : EMBaseForm
    {
        #region 变量
        /// <summary>
        /// Stays null until the caller assigns ResultListControl; while null, ModuleNameExists
        /// returns false and any non-empty name is accepted as new.
        /// </summary>
        private ResultListControl analysisMainControl = null;
        #endregion 变量

        #region 属性

        public string ModuleName
        {
            // Trimmed, so a name made only of spaces is turned down as empty.
            get { return txtModuleName.Text.Trim(); }
            set { txtModuleName.Text = value; }
        }

        public ResultListControl ResultListControl
        {
            get { return analysisMainControl; }
            set { analysisMainControl = value; }
        }
        #endregion 属性

        #region 构造函数
        public SaveModuleForBlockForm()
        {
            InitializeComponent();
        }
        #endregion 构造函数

        #region 回调函数

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            IApp app = ServiceHelper.GetService<IApp>();
            // Since ModuleName is trimmed, input such as "   " has Length 0 and gets the
            // empty-name message while the form stays open.
            if (ModuleName == null || ModuleName.Length == 0)
            {
                app.ShowMessageBox("提示", "模板名称不能为空!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            else if (ModuleNameExists())
            {
                // Overwriting only goes ahead when the prompt returns OK; otherwise the form stays
                // open.
                if (DialogResult.OK == app.ShowMessageBox("提示", "该模板名称已经存在，是否覆盖!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo))
                {
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                // A name not found in the list closes the form with OK at once, with no prompt.
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes the form whatever name has been typed.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion 回调函数

        #region 方法
        /// <summary>
        /// Matching is exact, case-sensitive equality on the trimmed name, so "Abc" does not match
        /// an existing "abc".
        /// </summary>
        private bool ModuleNameExists()
        {
            if (analysisMainControl != null)
            {
                foreach (AnalysisModuleModel model in analysisMainControl.AnalysisModuleList)
                {
                    // Checked against every module name, whatever the indicator type, unlike
                    // SaveModuleForm.
                    if (model.Name == ModuleName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion 方法
        
    }
}
