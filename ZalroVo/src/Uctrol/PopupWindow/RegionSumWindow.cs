/*
 * A dialog for picking the period frequency of an interval sum, which produces a RegionSumFormula.
 * The constructor builds the controls and runs BaseInit, then SetDefaultEndNo fills EndNo, which
 * is the state shared across the window. When the window has an OwnerControl, changing the combo
 * sets whether the type button and confirm button are enabled and recomputes EndNo. The type
 * button passes EndNo to FrequencyTypeWindow and reads it back. Confirm packs the combo's index
 * and text, together with EndNo, into ReturnFormula and closes the window.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;

using ZalroVo.Model.Enum;
using ZalroVo.Model.Entity;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Entity;
using System.Text;
using ZalroVo.Uctrol;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.PopupWindow
{
	/// <summary>
	/// 区间求和选项界面
	/// </summary>
	public class RegionSumWindow : ExtendXtraFrom
	{

        #region 常量定义
        /// <summary>
        /// 区间求和模型标识
        /// </summary>
        private const string SettingName = "RegionSum";
        #endregion

        #region 控件引用

        public override SimpleButton BtnCancel
        {
            get { return btnCancel; }
        }

        public override SimpleButton BtnOption
        {
            get { return btnOption; }
        }

        public override SimpleButton BtnConfirm
        {
            get { return btnConfirm; }
        }

        /// <summary>
        /// Disposes the child controls one by one before the designer container and the base form,
        /// so the controls are released even when disposing is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (panelControl1 != null) { panelControl1.Dispose(); }
            if (btnConfirm != null) { btnConfirm.Dispose(); }
            if (btnCancel != null) { btnCancel.Dispose(); }
            if (btnOption != null) { btnOption.Dispose(); }
            if (labelControl1 != null) { labelControl1.Dispose(); }
            if (ddlNewFrequency != null) { ddlNewFrequency.Dispose(); }
            if (btnType != null) { btnType.Dispose(); }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegionSumWindow));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnType = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.ddlNewFrequency = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOption = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlNewFrequency.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnType);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.ddlNewFrequency);
            this.panelControl1.Location = new System.Drawing.Point(33, 29);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(351, 112);
            this.panelControl1.TabIndex = 0;
            // 
            // btnType
            // 
            this.btnType.Location = new System.Drawing.Point(258, 46);
            this.btnType.Name = "btnType";
            this.btnType.Size = new System.Drawing.Size(70, 20);
            this.btnType.TabIndex = 2;
            this.btnType.Text = "类型";
            this.btnType.Click += new System.EventHandler(this.btnType_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(28, 49);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "区间频率";
            // 
            // ddlNewFrequency
            // 
            this.ddlNewFrequency.EditValue = "年度";
            this.ddlNewFrequency.Location = new System.Drawing.Point(82, 46);
            this.ddlNewFrequency.Name = "ddlNewFrequency";
            this.ddlNewFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlNewFrequency.Properties.Items.AddRange(new object[] {
            "年度",
            "年",
            "半年",
            "季",
            "月",
            "周",
            "日（工作日）",
            "日"});
            this.ddlNewFrequency.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ddlNewFrequency.Size = new System.Drawing.Size(158, 20);
            this.ddlNewFrequency.TabIndex = 0;
            this.ddlNewFrequency.SelectedIndexChanged += new System.EventHandler(this.ddlNewFrequency_SelectedIndexChanged);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnConfirm.Location = new System.Drawing.Point(56, 186);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(75, 3, 3, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(91, 20);
            this.btnConfirm.TabIndex = 21;
            this.btnConfirm.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.Location = new System.Drawing.Point(163, 186);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 20);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "取消";
            // 
            // btnOption
            // 
            this.btnOption.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOption.Location = new System.Drawing.Point(270, 186);
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new System.Drawing.Size(91, 20);
            this.btnOption.TabIndex = 23;
            this.btnOption.Text = "选项";
            // 
            // RegionSumWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 236);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOption);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegionSumWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "区间求和";
            this.Text = "区间求和";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlNewFrequency.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private PanelControl panelControl1;
        private SimpleButton btnConfirm;
        private SimpleButton btnCancel;
        private SimpleButton btnOption;
        private int endNo;

        public int EndNo
        {
            get { return endNo; }
            set { endNo = value; }
        }

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit ddlNewFrequency;
        private DevExpress.XtraEditors.SimpleButton btnType;
        #endregion

        #region 构造函数

        public RegionSumWindow()
		{
			InitializeComponent();
            // Only Year, HalfYear and Season can use the type button, so it starts disabled. The
            // handlers enable it as needed.
            btnType.Enabled = false;
            BaseInit();
            this.SetDefaultEndNo();
		}

        private void SetDefaultEndNo()
        {
            // The combo's SelectedIndex is cast straight to OptionFrequency. The order of the
            // items in InitializeComponent must therefore match the order of the enum.
            OptionFrequency newCategory = (OptionFrequency)ddlNewFrequency.SelectedIndex;
            if (!TypeButtonEnableStatus(newCategory) )
            {
                // Other frequencies leave EndNo as it was.
                return;
            }
            this.EndNo = 0;
            string file_path = null;
            // The per-frequency files sit in LocalStorageRootDir/RegionSum, the same folder
            // btnType_Click passes to FrequencyTypeWindow.
            string model_dir_path = Path.Combine(CsmDefineFloder.LocalStorageRootDir, RegionSumWindow.SettingName);
            switch (newCategory)
            {
                case OptionFrequency.Season:
                    file_path = Path.Combine(model_dir_path, "SeasonUpdataFrequency");
                    break;
                case OptionFrequency.HalfYear:
                    file_path = Path.Combine(model_dir_path, "HalfYearUpdataFrequency");
                    break;
                case OptionFrequency.Year:
                    file_path = Path.Combine(model_dir_path, "YearUpdataFrequency");
                    break;
                default:
                    break;
            }
            if (Directory.Exists(model_dir_path) && File.Exists(file_path) && file_path != null)
            {
                // A stored "3" gives an EndNo of 4. Text that is not an integer makes int.Parse
                // throw out of this method.
                this.EndNo = int.Parse(File.ReadAllText(file_path)) + 1;
            }
            // Zero here means no file was read or the file held -1. EndNo then falls back to the
            // frequency's default finish value plus one.
            if (this.EndNo==0)
            {
                this.EndNo = ConstValues.FrequencyDefaultFinishValues[newCategory] + 1;
            }
        }

        public override void RenameIndicator()
        {
            // Produces a suffix such as "[按:(季)递增求和]" from the combo's item text, in the same
            // format btnConfirm_Click uses for FormulaExpress.
            this.SuffixName = new StringBuilder().AppendFormat("[按:({0})递增求和]", this.ddlNewFrequency.SelectedItem).ToString();
        }

        public RegionSumWindow(MacroIndustryView ownerControl)
            : this()
        {
            // The combo handler does nothing unless OwnerControl is set. Only windows built
            // through this constructor react to frequency changes.
            this.OwnerControl = ownerControl;
            btnType.Enabled = false;
        }

        /// <summary>
        /// 二次加工弹出
        /// </summary>
        /// <param name="formula"></param>
        public RegionSumWindow(RegionSumFormula formula)
            : this()
        {
            //数据初始化
            this.ddlNewFrequency.SelectedIndex = (int)formula.Frequency;
            // Setting SelectedIndex above fires the combo handler. OwnerControl is null here, so
            // that handler changes nothing.
            OptionFrequency newCategory = (OptionFrequency)ddlNewFrequency.SelectedIndex;
            btnType.Enabled = this.TypeButtonEnableStatus(newCategory);
            // Replaces the default EndNo that this() computed with the value saved in the formula
            // being edited.
            this.EndNo = formula.FirstDurationEndNo;
        }

        private bool TypeButtonEnableStatus(OptionFrequency newFrequencyCategory)
        {
            // True for exactly three frequencies, which are the only ones with a stored end-number
            // file.
            return newFrequencyCategory == OptionFrequency.Year || newFrequencyCategory == OptionFrequency.HalfYear || newFrequencyCategory == OptionFrequency.Season;
        }
        #endregion


        #region 按钮事件
        private void ddlNewFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            OptionFrequency newCategory = (OptionFrequency)ddlNewFrequency.SelectedIndex;
            //评估
            if (this.OwnerControl!=null)
            {
                // The frequency of the first selected indicator is the reference. An empty
                // selection yields Unknow.
                DataFrequency dataFrequency = this.OwnerControl.GetCurrSelectedIndicators().Count > 0 ? this.OwnerControl.GetCurrSelectedIndicators()[0].CurrFrequency : DataFrequency.Unknow;
                btnType.Enabled = TypeButtonEnableStatus(newCategory);
                if (dataFrequency != DataFrequency.Unknow)
                {
                    // Confirm is allowed only when the chosen summing period is at least as long
                    // as the data's own period. With no indicator selected, or with
                    // DataFrequency.Unknow, the button keeps its last state.
                    this.btnConfirm.Enabled = ConstValues.NewFrequencyCategoryDuration[newCategory] >= ConstValues.DataFrequencyDuration[dataFrequency];
                }
                //设置二级设置项的EndNo的默认值
                this.SetDefaultEndNo();
            }

        }

        private void btnType_Click(object sender, EventArgs e)
        {
            // The root folder is created here so the type dialog has a place for its files. The
            // RegionSum subfolder is left to FrequencyTypeWindow.
            if (!Directory.Exists(CsmDefineFloder.LocalStorageRootDir))
            {
                Directory.CreateDirectory(CsmDefineFloder.LocalStorageRootDir);
            }
            string model_dir_path = Path.Combine(CsmDefineFloder.LocalStorageRootDir, RegionSumWindow.SettingName);
            using (FrequencyTypeWindow frequencyForm = new FrequencyTypeWindow((OptionFrequency)this.ddlNewFrequency.SelectedIndex,model_dir_path))
            {
                frequencyForm.FirstDurationEndNo = this.EndNo;
                frequencyForm.ShowDialog(this);
                // Copied back after the modal dialog closes, whichever way it was closed.
                this.EndNo = frequencyForm.FirstDurationEndNo;
            }
            
        }

        public override void btnConfirm_Click(object sender, EventArgs e)
        {
            OptionFrequency newFrequencyCategory = (OptionFrequency)this.ddlNewFrequency.SelectedIndex;

            //构造公式
            RegionSumFormula newFormula = new RegionSumFormula();
            newFormula.FirstDurationEndNo = this.EndNo;
            newFormula.FormulaExpress = string.Format("[按:({0})递增求和]", this.ddlNewFrequency.SelectedItem);
            newFormula.Frequency = newFrequencyCategory;
            // The caller reads ReturnFormula after the window closes. Cancelling never reaches
            // this method and leaves ReturnFormula unset.
            this.ReturnFormula = newFormula;
            this.Close();
        }
        #endregion

    }
}
