/*
 * A base popup form for formula dialogs. A derived form assigns the cancel, option and confirm
 * buttons, then calls BaseInit to hook up their click handlers and register the form with
 * AppRender. The result is passed back through ReturnFormula. When an owning view is set, the
 * setter attaches option settings to the formula and copies the view's tree type. Cancel clears
 * the result before closing, while confirm only closes, so any result must already be assigned
 * when confirm is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroVo.Model.Entity.Formula;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraLayout;
using CyriTo;
using ZalroVo.Model.Entity;
using ZalroVo.Model;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;

namespace ZalroVo.Uctrol.PopupWindow
{
    [Serializable]
    public partial class ExtendXtraFrom : EMBaseForm
    {

        /// <summary>
        /// 取消
        /// </summary>
        public virtual SimpleButton BtnCancel { get; set; }
        /// <summary>
        /// 选项
        /// </summary>
        public virtual SimpleButton BtnOption { get; set; }
        /// <summary>
        /// 确定
        /// </summary>
        public virtual SimpleButton BtnConfirm { get; set; }
        /// <summary>
        /// 记住上次选项设置
        /// </summary>
        public virtual OptionSetting Setting { get; set; }
        /// <summary>
        /// 窗体列前缀名
        /// </summary>
        public virtual string SuffixName { get; set; }

        private BaseFormula _returnFormula;
        /// <summary>
        /// 公式定义窗返回值
        /// </summary>
        public virtual BaseFormula ReturnFormula
        {
            get { return _returnFormula; }
            set
            {
                _returnFormula = value;
                // Both checks are needed because the TreeType copy below reads from OwnerControl.
                // Assigning null, as cancel does, skips all of this.
                if (_returnFormula != null && this.OwnerControl != null)
                {
                    OptionSetting s;
                    // The setting loaded from the file is applied first. A non-null Setting from
                    // the option dialog then overwrites it, so the dialog choice wins over the
                    // file.
                    if (CsmDefineFloder.TryFile2Option(out s))
                    {
                        _returnFormula.Setting = s;
                    }
                    //公式对话框中“暂不运算”选项的赋值
                    if (this.Setting != null)
                    {
                        _returnFormula.Setting = Setting;
                    }
                    _returnFormula.TreeType = this.OwnerControl.TreeType;
                }
            }
        }


        /// <summary>
        /// 宏观窗体
        /// </summary>
        public virtual MacroIndustryView OwnerControl { get; set; }

        /// <summary>
        /// 新的宏指标编号
        /// </summary>
        public virtual string NewMacroID { get; set; }
        public virtual string NewID
        {
            get { return _newID; }
            set { _newID = value; }
        }
        /// <summary>
        /// Starts as an empty string, so NewID is not null until a caller assigns null.
        /// </summary>
        private string _newID = string.Empty;
        /// <summary>
        /// 新的宏指标名称
        /// </summary>
        public virtual string NewMacroName { get; set; }
        /// <summary>
        /// 数据频率
        /// </summary>
        public virtual DataFrequency CurrFrequency { get; set; }
        /// <summary>
        /// 新的宏指标单位
        /// </summary>
        public virtual string NewUnit { get; set; }


        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void btnCancel_Click(object sender, EventArgs e)
        {
            // Goes through the property setter, which does no setting or tree-type work for null.
            ReturnFormula = null;
            this.Close();
        }

        /// <summary>
        /// 选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void btnOption_Click(object sender, EventArgs e)
        {
            RenameIndicator();
            // The using block disposes the option window once it closes, after its Setting has
            // been read.
            using (OptionWindow frmOption = new OptionWindow(this))
            {
                frmOption.ShowDialog(this);
                // The value is taken however the dialog was closed. It only reaches a formula
                // assigned to ReturnFormula after this point, since the setter is the only place
                // Setting is copied.
                this.Setting = frmOption.Setting;
            }
        }

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void btnConfirm_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Call this after the button properties are assigned, because buttons still null are
        /// skipped. Calling it twice would attach each handler twice.
        /// </summary>
        public void BaseInit()
        {
            if (BtnCancel != null)
            {
                this.BtnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            }
            if (BtnOption != null)
            {
                this.BtnOption.Click += new System.EventHandler(this.btnOption_Click);
            }
            if (BtnConfirm != null)
            {
                this.BtnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            }
            CyriTo.AppRender.AddToRender(this, true);
               
            #region 设置任务栏中不显示当前弹出窗口图标。
              this.ShowInTaskbar = false;
            #endregion
        }

        #region 窗体组件位置初始化
        /// <summary>
        /// Sets up a fixed-size 284x262 tool window without minimize or maximize boxes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtendXtraFrom));
            this.SuspendLayout();
            // 
            // ExtendXtraFrom
            // 
   
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;         
            #region 设置任务栏中不显示当前弹出窗口图标。
            this.ShowInTaskbar = false;
            #endregion
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExtendXtraFrom";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 窗体快捷键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void ExtendXtraFrom_KeyDown(object sender, KeyEventArgs e)
        {
            // For example, plain O confirms and Ctrl+O opens options. C cancels whatever modifier
            // keys are held.
            switch (e.KeyCode)
            {
                case Keys.O:
                    if (e.Control)
                    {
                        // Passing null sender and args works because the handlers never read them.
                        this.btnOption_Click(null, null);
                        return;
                    }
                    else
                    {
                        this.btnConfirm_Click(null, null);
                        return;
                    }
                case Keys.C:
                    this.btnCancel_Click(null, null);
                    return;
            }
        }



    }
}
