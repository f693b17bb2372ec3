/*
 * A dialog that asks for a template name. Submitting an empty name shows a notice and keeps the
 * dialog open. A name already used for the current module type asks whether to overwrite, and any
 * other name closes the form with DialogResult.OK. The form saves nothing itself and leaves the
 * entered name in ModuleName.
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
    /// 保存为模版窗口
    /// </summary>
    public partial class SaveModuleForm : EMBaseForm
    {
        #region 变量

        private AnalysisMainControl analysisMainControl = null;

        #endregion 变量

        #region 属性

        public string ModuleName
        {
            get { return txtModuleName.Text; }
            set { txtModuleName.Text = value; }
        }

        public AnalysisMainControl AnalysisMainControl
        {
            get { return analysisMainControl; }
            set { analysisMainControl = value; }
        }

        #endregion 属性

        #region 构造函数
        public SaveModuleForm()
        {
            InitializeComponent();
        }
        #endregion 构造函数

        #region 段落：方法
        private bool ModuleNameExists()
        {
            if (analysisMainControl != null)
            {
                // A name exists only if a list entry has the same name, compared exactly, and the
                // IndicatorType for the "modType" parameter of the control's main form. With no
                // control set, the answer is false.
                foreach (AnalysisModuleModel model in analysisMainControl.AnalysisModuleList)
                {
                    if (model.Name == ModuleName && model.IndicatorType == AnalysisStartService.GetIndexType(analysisMainControl.AnalysisMainForm.Parameters["modType"].ToString()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion 段落：方法

        #region 段落：事件处理

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            IApp app = ServiceHelper.GetService<IApp>();
            if (ModuleName == null || ModuleName.Length == 0)
            {
                app.ShowMessageBox("提示", "模板名称不能为空!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            else if (ModuleNameExists())
            {
                // The form closes with OK only when the message box returns OK; any other result
                // leaves it open so another name can be entered.
                if (DialogResult.OK == app.ShowMessageBox("提示", "该模板名称已经存在，是否覆盖!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo))
                {
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion 段落：事件处理
    }
}
