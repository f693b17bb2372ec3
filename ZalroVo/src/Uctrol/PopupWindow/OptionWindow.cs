/*
 * Shows a modal options dialog in which the user picks decimal places, an indicator ID and a name
 * for a new calculated indicator, and it exposes the result through Setting. The constructor fills
 * the fields from the first source it finds: the owner's current setting, the saved default, or
 * suggestions built from the selection in the owner's MacroIndustryView. Confirm builds a new
 * OptionSetting from the edits and can also save it as the default. Reset deletes the saved
 * default and clears the edits, and cancel simply closes the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using CyriTo;
using ZalroVo.Entity;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Properties;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 存储一个设置参数
    /// </summary>
    public class OptionWindow : EMBaseForm
    {
        private IContainer components;
        private LabelControl labelControl1;
        private SpinEdit spinResvert;
        private LabelControl labelControl2;
        private TextEdit txtNewID;
        private LabelControl labelControl4;
        private TextEdit txtNewName;
        private LabelControl labelControl3;
        private SimpleButton btnReset;
        private SimpleButton btnCancel;
        private SimpleButton btnConfirm;
        private CheckEdit chkSetDefault;
        private PanelControl panelControl3;
        /// <summary>
        /// Backing field for Setting. It holds the owner's setting, the saved default or the
        /// confirmed value, and no other method here writes to it.
        /// </summary>
        private OptionSetting setting;
        /// <summary>
        /// Backing field for MainView. The constructor reads the selected indicators and the grid
        /// rows from this view to suggest an ID and a name.
        /// </summary>
        private MacroIndustryView mainView;
        #region 构造函数，初始化，释放资源
        /// <summary>
        /// Releases each control that InitializeComponent created, skipping any that is still null,
        /// then the container, and then passes disposal on to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (labelControl1 != null)
            {
                labelControl1.Dispose();
            }
            if (spinResvert != null)
            {
                spinResvert.Dispose();
            }
            if (labelControl2 != null)
            {
                labelControl2.Dispose();
            }
            if (txtNewID != null)
            {
                txtNewID.Dispose();
            }
            if (labelControl4 != null)
            {
                labelControl4.Dispose();
            }
            if (txtNewName != null)
            {
                txtNewName.Dispose();
            }
            if (labelControl3 != null)
            {
                labelControl3.Dispose();
            }
            if (btnReset != null)
            {
                btnReset.Dispose();
            }
            if (btnCancel != null)
            {
                btnCancel.Dispose();
            }
            if (btnConfirm != null)
            {
                btnConfirm.Dispose();
            }
            if (chkSetDefault != null)
            {
                chkSetDefault.Dispose();
            }
            if (panelControl3 != null)
            {
                panelControl3.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the three button clicks to their handlers. The
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout pairs group the property changes so
        /// that layout runs once at the end. The spin edit is limited to a maximum of 6, shows
        /// whole numbers ("f0") and starts at 2.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(OptionWindow));
            this.labelControl1 = new LabelControl();
            this.spinResvert = new SpinEdit();
            this.labelControl2 = new LabelControl();
            this.txtNewID = new TextEdit();
            this.labelControl4 = new LabelControl();
            this.txtNewName = new TextEdit();
            this.labelControl3 = new LabelControl();
            this.btnReset = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.btnConfirm = new SimpleButton();
            this.chkSetDefault = new CheckEdit();
            this.panelControl3 = new PanelControl();
            this.spinResvert.Properties.BeginInit();
            this.txtNewID.Properties.BeginInit();
            this.txtNewName.Properties.BeginInit();
            this.chkSetDefault.Properties.BeginInit();
            this.panelControl3.BeginInit();
            this.panelControl3.SuspendLayout();
            this.SuspendLayout();

            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(10, 33);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(36, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "小数位";
            // 
            // spinResvert
            // 
            this.spinResvert.Location = new Point(60, 26);
            this.spinResvert.Properties.Buttons.AddRange(new[] {new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinResvert.Properties.MaxValue = 6;
            this.spinResvert.Properties.DisplayFormat.FormatString = "f0";
            this.spinResvert.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinResvert.Properties.EditFormat.FormatString = "f0";
            this.spinResvert.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinResvert.Properties.Mask.EditMask = "f0";
            this.spinResvert.Name = "spinResvert";
            this.spinResvert.Size = new Size(38, 21);
            this.spinResvert.TabIndex = 1;
            this.spinResvert.Value = 2;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(100, 33);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(41, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "( 0~6 )";
            // 
            // txtNewID
            // 
            this.txtNewID.EditValue = "";
            this.txtNewID.Location = new Point(60, 109);
            this.txtNewID.Name = "txtNewID";
            this.txtNewID.Size = new Size(200, 20);
            this.txtNewID.TabIndex = 3;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new Point(10, 115);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(36, 14);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "指标ID";
            // 
            // txtNewName
            // 
            this.txtNewName.EditValue = "";
            this.txtNewName.Location = new Point(60, 68);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new Size(200, 20);
            this.txtNewName.TabIndex = 1;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(10, 74);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(48, 14);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "指标名称";
            // 
            // btnReset
            // 
            this.btnReset.Location = new Point(299, 78);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(100, 25);
            this.btnReset.TabIndex = 8;
            this.btnReset.Text = "重置(R)";
            this.btnReset.Click += btnReset_Click;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(299, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += btnCancel_Click;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new Point(299, 12);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(100, 25);
            this.btnConfirm.TabIndex = 6;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += btnConfirm_Click;
            // 
            // chkSetDefault
            // 
            this.chkSetDefault.Location = new Point(12, 205);
            this.chkSetDefault.Name = "chkSetDefault";
            this.chkSetDefault.Properties.Caption = "设为默认配置";
            this.chkSetDefault.Size = new Size(100, 19);
            this.chkSetDefault.TabIndex = 10;
            // 
            // panelControl3
            // 
            this.panelControl3.Appearance.BackColor = StyleHelper.BackgroudColor;
            this.panelControl3.Appearance.Options.UseBackColor = true;
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.panelControl3.Controls.Add(this.txtNewID);
            this.panelControl3.Controls.Add(this.labelControl4);
            this.panelControl3.Controls.Add(this.labelControl1);
            this.panelControl3.Controls.Add(this.txtNewName);
            this.panelControl3.Controls.Add(this.labelControl2);
            this.panelControl3.Controls.Add(this.labelControl3);
            this.panelControl3.Controls.Add(this.spinResvert);
            this.panelControl3.Location = new Point(12, 12);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new Size(272, 157);
            this.panelControl3.TabIndex = 11;
            // 
            // OptionWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(417, 236);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.chkSetDefault);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionWindow";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新指标选项";
            this.spinResvert.Properties.EndInit();
            this.txtNewID.Properties.EndInit();
            this.txtNewName.Properties.EndInit();
            this.chkSetDefault.Properties.EndInit();
            this.panelControl3.EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Setting stays null unless it is pre-filled from the owner or the saved default, or
        /// confirmed. Cancel leaves it as the constructor set it.
        /// </summary>
        public OptionSetting Setting
        {
            get { return setting; }
            set { setting = value; }
        }

        /// <summary>
        /// 创建配置界面
        /// </summary>
        /// <param name="ownerControl"></param>
        public OptionWindow(ExtendXtraFrom ownerControl)
        {
            // Must run first, because the rest of the constructor writes into the spin and text
            // edits that it creates.
            InitializeComponent();
            this.ShowInTaskbar = false;
            // MainView is assigned before it is queried on the next line, so the owner's
            // OwnerControl must not be null.
            this.MainView = ownerControl.OwnerControl;
            // The Count of this list picks the suggestion branch below. With no selected
            // indicators, or with a null SuffixName, neither branch runs: the edits keep their
            // designer values and Setting stays null.
            var currSelectDataSource = this.MainView.GetCurrSelectedIndicators();

            // Defaults are taken in this order: the owner's current setting, then the saved
            // default file, then suggestions built from the current selection. The first two
            // return early.
            if(ownerControl.Setting != null)
            {
                // ReserveNo holds one prefix letter followed by the digit count, e.g. "N2" gives
                // 2, as built in btnConfirm_Click. A remainder that is empty or not numeric makes
                // decimal.Parse throw.
                this.spinResvert.Value = decimal.Parse(ownerControl.Setting.ReserveNo.Substring(1));
                this.txtNewID.Text = ownerControl.Setting.MacroID;
                this.txtNewName.Text = ownerControl.Setting.MacroName;

                // Setting is assigned only after the edits are filled. If Parse throws above,
                // Setting stays null.
                this.Setting = ownerControl.Setting;
                return;
            }

            OptionSetting userDefineItem;
            // A false result means no saved default was read, and userDefineItem is then ignored.
            if(CsmDefineFloder.TryFile2Option(out userDefineItem))
            {
                this.spinResvert.Value = decimal.Parse(userDefineItem.ReserveNo.Substring(1));
                this.txtNewID.Text = userDefineItem.MacroID;
                this.txtNewName.Text = userDefineItem.MacroName;

                // Like the owner branch, this pre-fills Setting, so Setting holds the saved
                // default even if the user never confirms.
                this.Setting = userDefineItem;
                return;
            }

            // With one selected indicator, the ID counts grid rows that have formulas. For
            // example, 3 such rows suggest "EM4".
            if(currSelectDataSource.Count == 1 && ownerControl.SuffixName != null)
            {
                int id = 0;
                foreach(var item in this.MainView.IndicatorGridDataSource)
                {
                    if(item.Formulas != null)
                    {
                        id++;
                    }
                }

                this.txtNewID.Text = "EM" + (id + 1);
                this.txtNewName.Text = currSelectDataSource[0].MacroName + ownerControl.SuffixName;
                // For this window, the name is wrapped in parentheses, so "X" becomes "(X)".
                if(ownerControl is CalculateWithIndicatorWindow)
                {
                    this.txtNewName.Text = "(" + this.txtNewName.Text + ")";
                }
            }
            else if(currSelectDataSource.Count > 1 && ownerControl.SuffixName !=null)
            {
                // "EM*" and a leading "*" are placeholders used when several indicators are
                // selected. On confirm they become empty strings.
                this.txtNewID.Text = "EM*";
                this.txtNewName.Text = "*" + ownerControl.SuffixName;
                // This window replaces the placeholders with a counted ID and uses the suffix
                // alone as the name.
                if(ownerControl is MutiIndicatorCalculateWindow)
                {
                    // This uses the same count as the single-selection branch, so both suggest the
                    // same next ID, for example "EM4" when three rows have formulas.
                    int id = 0;
                    foreach(var item in this.MainView.IndicatorGridDataSource)
                    {
                        if(item.Formulas != null)
                        {
                            id++;
                        }
                    }

                    this.txtNewID.Text = "EM" + (id + 1);
                    this.txtNewName.Text = ownerControl.SuffixName;
                }
                if(ownerControl is CalculateWithIndicatorWindow)
                {
                    // Keeps the star outside the parentheses so that confirm still treats the name
                    // as a placeholder, for example "*Sum" becomes "*(Sum)" and "Sum" becomes
                    // "(Sum)".
                    this.txtNewName.Text = this.txtNewName.Text.StartsWith("*")
                        ? "*(" + this.txtNewName.Text.Substring(1) + ")"
                        : "(" + this.txtNewName.Text + ")";
                }
            }
        }

        /// <summary>
        /// Set by the constructor from the owner. It is public, so the instance can also be
        /// replaced after construction.
        /// </summary>
        public MacroIndustryView MainView
        {
            get { return mainView; }
            set { mainView = value; }
        }
        #endregion

        #region 事件和方法
        /// <summary>
        /// 确定按钮的单击事件，保存设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // The spin value is limited to 0–6. Invariant culture gives "N2" for 2 in any locale,
            // the format the constructor parses back.
            string reserve = string.Format("N{0}", this.spinResvert.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The placeholder maps to an empty ID.
            string macroID = this.txtNewID.Text.Trim() == "EM*" ? string.Empty : this.txtNewID.Text.Trim();
            // Any name starting with "*" maps to an empty name.
            string macroName = this.txtNewName.Text.Trim().StartsWith("*") ? string.Empty : this.txtNewName.Text.Trim();

            // The arguments go in the order reserve, name, ID, which differs from the order of the
            // fields on screen. This always replaces any pre-filled Setting with a new object.
            this.Setting = new OptionSetting(reserve, macroName, macroID);
            // The setting is written as the saved default only when the box is checked; otherwise
            // it applies to this calculation alone.
            if(this.chkSetDefault.Checked)
            {
                // This runs only after Setting is built, so the file receives the same values that
                // this window returns.
                CsmDefineFloder.SaveOption2File(this.Setting);
            }

            this.Close();
        }

        /// <summary>
        /// 重置按钮的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // 重置
            CsmDefineFloder.DeleteSetting();
            // Resetting deletes the saved default and restores the designer's value of 2 decimal
            // places with empty ID and name.
            this.spinResvert.Value = 2;
            // Setting itself is left untouched, so a value filled in by the constructor survives a
            // reset until the user confirms.
            this.txtNewID.Text = string.Empty;
            this.txtNewName.Text = string.Empty;
            this.chkSetDefault.Checked = false;
            // The confirmation is shown only after the default is deleted and the edits are
            // cleared. The window stays open so the user can enter new values.
            CustomEMMessageBox.Show(Resources.OptionWindow_btnReset_Click_ResetOK, MessageBoxFormType.ConfirmOK);            
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without building a setting, so Setting keeps whatever the constructor
            // assigned.
            this.Close();
        }
        #endregion 
    }
}
