/*
 * Edits one Formula record in a dialog. The caller hands in a Scintilla editor with SetScintilla,
 * sets the layout with SetFormulaType, and then may load a stored record with SetFormula, in that
 * order. Loading copies the record's managed fields, its unmanaged ANSI strings and its parameter
 * block into the controls, and decrypts the source when a password is stored. The test button and
 * the OK button both run CheckSourceCode, which sends the trimmed source and the valid parameter
 * names to DllImportHelper.TestFormula. Only after a passing test does btnOk_Click write the
 * controls back into _formula as newly allocated unmanaged memory and pass it to
 * DllImportHelper.SaveFormulaToDB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using LorreNor;
using DalsaVexInd;
using DalsaVexDataCore;
using ScintillaNET;
using CyriTo;
using GalraNix.Helper;

namespace SolveZa.FormulaUI
{
    public partial class FrmFormulaEditor : EMBaseForm
    {
        /// <summary>
        /// Obtained from DataCenterCore.CreateInstance in the constructor. Here it is read only for
        /// FormulaDict.DrawTypes, which fills the draw-method combo.
        /// </summary>
        private DataCenterCore _dc = null;
        /// <summary>
        /// The record being edited. name and des are managed strings. src, password, help,
        /// paramtip, flag and para are unmanaged pointers: they are read with
        /// Marshal.PtrToStringAnsi and replaced with new HGlobal allocations on OK.
        /// </summary>
        private Formula _formula;
        /// <summary>
        /// Null until SetScintilla runs. Every read of the source text goes through this field.
        /// </summary>
        private Scintilla _txtSourceCode;
        /// <summary>
        /// Its Id chooses the layout in SetFormulaType. It is also passed to TestFormula and
        /// GetDbFormulaByName, and it is written into _formula.type on save.
        /// </summary>
        private DalsaVexDataIO.FormulaDict.FormulaType _formulaType;
        /// <summary>
        /// Backing field for IsSystemFormula. It stays false for a new formula because SetData
        /// never runs.
        /// </summary>
        private bool _isSystemFormula;

        #region Windows 窗体设计器自动生成的代码
        /// <summary>
        /// Disposes each designer control by hand before the components container and the base
        /// form. The shared source editor is taken out of panel1 first, so disposing the panel does
        /// not dispose it too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (cbbDrawMethed != null)
                {
                    cbbDrawMethed.Dispose();
                }
                if (lblDrawMethed != null)
                {
                    lblDrawMethed.Dispose();
                }
                if (cbbCategory != null)
                {
                    cbbCategory.Dispose();
                }
                if (lblCategory != null)
                {
                    lblCategory.Dispose();
                }
                if (colParaDefault != null)
                {
                    colParaDefault.Dispose();
                }
                if (colParaMax != null)
                {
                    colParaMax.Dispose();
                }
                if (txtDescription != null)
                {
                    txtDescription.Dispose();
                }
                if (lblDescription != null)
                {
                    lblDescription.Dispose();
                }
                if (txtFormulaName != null)
                {
                    txtFormulaName.Dispose();
                }
                if (lblFormulaName != null)
                {
                    lblFormulaName.Dispose();
                }
                if (colParaMin != null)
                {
                    colParaMin.Dispose();
                }
                if (txtPassword != null)
                {
                    txtPassword.Dispose();
                }
                if (cbSecrect != null)
                {
                    cbSecrect.Dispose();
                }
                if (colParaName != null)
                {
                    colParaName.Dispose();
                }
                if (btnTest != null)
                {
                    btnTest.Dispose();
                }
                if (btnInsertFunction != null)
                {
                    btnInsertFunction.Dispose();
                }
                if (btnRef != null)
                {
                    btnRef.Dispose();
                }
                if (btnCancel != null)
                {
                    btnCancel.Dispose();
                }
                if (btnOk != null)
                {
                    btnOk.Dispose();
                }
                if (panel2 != null)
                {
                    panel2.Dispose();
                }
                if (gvParameters != null)
                {
                    gvParameters.Dispose();
                }
                if (panel1 != null)
                {
                    // The source editor is the formula list's shared one: it is handed back, not disposed.
                    panel1.Controls.Remove(_txtSourceCode);
                    panel1.Dispose();
                }
                if (groupBox2 != null)
                {
                    groupBox2.Dispose();
                }
                if (groupBox1 != null)
                {
                    groupBox1.Dispose();
                }
                if (tabControl1 != null)
                {
                    tabControl1.Dispose();
                }
                if (tpageTestResult != null)
                {
                    tpageTestResult.Dispose();
                }
                if (txtTestResult != null)
                {
                    txtTestResult.Dispose();
                }
                if (tpageParamTip != null)
                {
                    tpageParamTip.Dispose();
                }
                if (txtParamTip != null)
                {
                    txtParamTip.Dispose();
                }
                if (tpageHelp != null)
                {
                    tpageHelp.Dispose();
                }
                if (txtHelp != null)
                {
                    txtHelp.Dispose();
                }
                if (txtY2 != null)
                {
                    txtY2.Dispose();
                }
                if (lblY2 != null)
                {
                    lblY2.Dispose();
                }
                if (txtY != null)
                {
                    txtY.Dispose();
                }
                if (lblY != null)
                {
                    lblY.Dispose();
                }
            }
            // Any components registered with the designer container are disposed only on an
            // explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout and wires the Click handlers of the five buttons and the
        /// CheckedChanged handler of cbSecrect. The grid columns are added in the order name, min,
        /// max, default, and the rest of the form relies on that order as Cells[0] to Cells[3].
        /// Layout is suspended while the controls are placed and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbbDrawMethed = new System.Windows.Forms.ComboBox();
            this.lblDrawMethed = new System.Windows.Forms.Label();
            this.cbbCategory = new System.Windows.Forms.ComboBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.colParaDefault = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParaMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtFormulaName = new System.Windows.Forms.TextBox();
            this.lblFormulaName = new System.Windows.Forms.Label();
            this.colParaMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.cbSecrect = new System.Windows.Forms.CheckBox();
            this.colParaName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnInsertFunction = new System.Windows.Forms.Button();
            this.btnRef = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpageTestResult = new System.Windows.Forms.TabPage();
            this.txtTestResult = new System.Windows.Forms.TextBox();
            this.tpageParamTip = new System.Windows.Forms.TabPage();
            this.txtParamTip = new System.Windows.Forms.TextBox();
            this.tpageHelp = new System.Windows.Forms.TabPage();
            this.txtHelp = new System.Windows.Forms.TextBox();
            this.gvParameters = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtY2 = new System.Windows.Forms.TextBox();
            this.lblY2 = new System.Windows.Forms.Label();
            this.txtY = new System.Windows.Forms.TextBox();
            this.lblY = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpageTestResult.SuspendLayout();
            this.tpageParamTip.SuspendLayout();
            this.tpageHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvParameters)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbbDrawMethed
            // 
            this.cbbDrawMethed.FormattingEnabled = true;
            this.cbbDrawMethed.Location = new System.Drawing.Point(308, 85);
            this.cbbDrawMethed.Name = "cbbDrawMethed";
            this.cbbDrawMethed.Size = new System.Drawing.Size(79, 23);
            this.cbbDrawMethed.TabIndex = 10;
            // 
            // lblDrawMethed
            // 
            this.lblDrawMethed.AutoSize = true;
            this.lblDrawMethed.Location = new System.Drawing.Point(237, 91);
            this.lblDrawMethed.Name = "lblDrawMethed";
            this.lblDrawMethed.Size = new System.Drawing.Size(55, 15);
            this.lblDrawMethed.TabIndex = 8;
            this.lblDrawMethed.Text = "画线方法";
            // 
            // cbbCategory
            // 
            this.cbbCategory.FormattingEnabled = true;
            this.cbbCategory.Location = new System.Drawing.Point(76, 87);
            this.cbbCategory.Name = "cbbCategory";
            this.cbbCategory.Size = new System.Drawing.Size(153, 23);
            this.cbbCategory.TabIndex = 9;
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(7, 91);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(55, 15);
            this.lblCategory.TabIndex = 6;
            this.lblCategory.Text = "公式类型";
            // 
            // colParaDefault
            // 
            this.colParaDefault.HeaderText = "缺省";
            this.colParaDefault.Name = "colParaDefault";
            this.colParaDefault.Width = 60;
            // 
            // colParaMax
            // 
            this.colParaMax.HeaderText = "最大";
            this.colParaMax.Name = "colParaMax";
            this.colParaMax.Width = 60;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(76, 51);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(311, 21);
            this.txtDescription.TabIndex = 5;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(7, 58);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(55, 15);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "公式描述";
            // 
            // txtFormulaName
            // 
            this.txtFormulaName.Location = new System.Drawing.Point(62, 17);
            this.txtFormulaName.Name = "txtFormulaName";
            this.txtFormulaName.Size = new System.Drawing.Size(116, 21);
            this.txtFormulaName.TabIndex = 1;
            // 
            // lblFormulaName
            // 
            this.lblFormulaName.AutoSize = true;
            this.lblFormulaName.Location = new System.Drawing.Point(7, 21);
            this.lblFormulaName.Name = "lblFormulaName";
            this.lblFormulaName.Size = new System.Drawing.Size(43, 15);
            this.lblFormulaName.TabIndex = 0;
            this.lblFormulaName.Text = "公式名";
            // 
            // colParaMin
            // 
            this.colParaMin.HeaderText = "最小";
            this.colParaMin.Name = "colParaMin";
            this.colParaMin.Width = 60;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(272, 17);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.ReadOnly = true;
            this.txtPassword.Size = new System.Drawing.Size(116, 21);
            this.txtPassword.TabIndex = 3;
            // 
            // cbSecrect
            // 
            this.cbSecrect.AutoSize = true;
            this.cbSecrect.Location = new System.Drawing.Point(187, 21);
            this.cbSecrect.Name = "cbSecrect";
            this.cbSecrect.Size = new System.Drawing.Size(74, 19);
            this.cbSecrect.TabIndex = 2;
            this.cbSecrect.Text = "密码保护";
            this.cbSecrect.UseVisualStyleBackColor = true;
            this.cbSecrect.CheckedChanged += new System.EventHandler(this.cbSecrect_CheckedChanged);
            // 
            // colParaName
            // 
            this.colParaName.HeaderText = "参数";
            this.colParaName.Name = "colParaName";
            this.colParaName.Width = 60;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(720, 181);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(87, 29);
            this.btnTest.TabIndex = 28;
            this.btnTest.Text = "公式测试";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnInsertFunction
            // 
            this.btnInsertFunction.Location = new System.Drawing.Point(721, 136);
            this.btnInsertFunction.Name = "btnInsertFunction";
            this.btnInsertFunction.Size = new System.Drawing.Size(87, 29);
            this.btnInsertFunction.TabIndex = 27;
            this.btnInsertFunction.Text = "插入函数";
            this.btnInsertFunction.UseVisualStyleBackColor = true;
            this.btnInsertFunction.Click += new System.EventHandler(this.btnInsertFunction_Click);
            // 
            // btnRef
            // 
            this.btnRef.Location = new System.Drawing.Point(720, 92);
            this.btnRef.Name = "btnRef";
            this.btnRef.Size = new System.Drawing.Size(87, 29);
            this.btnRef.TabIndex = 26;
            this.btnRef.Text = "引入公式";
            this.btnRef.UseVisualStyleBackColor = true;
            this.btnRef.Click += new System.EventHandler(this.btnRef_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(721, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 29);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(721, 1);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 29);
            this.btnOk.TabIndex = 24;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Location = new System.Drawing.Point(15, 453);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.panel2.Size = new System.Drawing.Size(784, 140);
            this.panel2.TabIndex = 23;
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Controls.Add(this.tpageTestResult);
            this.tabControl1.Controls.Add(this.tpageParamTip);
            this.tabControl1.Controls.Add(this.tpageHelp);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(784, 137);
            this.tabControl1.TabIndex = 1;
            // 
            // tpageTestResult
            // 
            this.tpageTestResult.Controls.Add(this.txtTestResult);
            this.tpageTestResult.Location = new System.Drawing.Point(4, 4);
            this.tpageTestResult.Name = "tpageTestResult";
            this.tpageTestResult.Padding = new System.Windows.Forms.Padding(3);
            this.tpageTestResult.Size = new System.Drawing.Size(776, 109);
            this.tpageTestResult.TabIndex = 0;
            this.tpageTestResult.Text = "测试结果";
            this.tpageTestResult.UseVisualStyleBackColor = true;
            // 
            // txtTestResult
            // 
            this.txtTestResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTestResult.Location = new System.Drawing.Point(3, 3);
            this.txtTestResult.Multiline = true;
            this.txtTestResult.Name = "txtTestResult";
            this.txtTestResult.Size = new System.Drawing.Size(770, 103);
            this.txtTestResult.TabIndex = 0;
            // 
            // tpageParamTip
            // 
            this.tpageParamTip.Controls.Add(this.txtParamTip);
            this.tpageParamTip.Location = new System.Drawing.Point(4, 4);
            this.tpageParamTip.Name = "tpageParamTip";
            this.tpageParamTip.Padding = new System.Windows.Forms.Padding(3);
            this.tpageParamTip.Size = new System.Drawing.Size(776, 102);
            this.tpageParamTip.TabIndex = 1;
            this.tpageParamTip.Text = "参数提示";
            this.tpageParamTip.UseVisualStyleBackColor = true;
            // 
            // txtParamTip
            // 
            this.txtParamTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtParamTip.Location = new System.Drawing.Point(3, 3);
            this.txtParamTip.Multiline = true;
            this.txtParamTip.Name = "txtParamTip";
            this.txtParamTip.Size = new System.Drawing.Size(770, 96);
            this.txtParamTip.TabIndex = 0;
            // 
            // tpageHelp
            // 
            this.tpageHelp.Controls.Add(this.txtHelp);
            this.tpageHelp.Location = new System.Drawing.Point(4, 4);
            this.tpageHelp.Name = "tpageHelp";
            this.tpageHelp.Size = new System.Drawing.Size(776, 102);
            this.tpageHelp.TabIndex = 2;
            this.tpageHelp.Text = "公式用法";
            this.tpageHelp.UseVisualStyleBackColor = true;
            // 
            // txtHelp
            // 
            this.txtHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtHelp.Location = new System.Drawing.Point(0, 0);
            this.txtHelp.Multiline = true;
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.Size = new System.Drawing.Size(776, 102);
            this.txtHelp.TabIndex = 0;
            // 
            // gvParameters
            // 
            this.gvParameters.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gvParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParaName,
            this.colParaMin,
            this.colParaMax,
            this.colParaDefault});
            this.gvParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvParameters.Location = new System.Drawing.Point(3, 17);
            this.gvParameters.MultiSelect = false;
            this.gvParameters.Name = "gvParameters";
            this.gvParameters.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.gvParameters.RowHeadersVisible = false;
            this.gvParameters.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gvParameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gvParameters.ShowCellErrors = false;
            this.gvParameters.ShowCellToolTips = false;
            this.gvParameters.ShowEditingIcon = false;
            this.gvParameters.ShowRowErrors = false;
            this.gvParameters.Size = new System.Drawing.Size(290, 198);
            this.gvParameters.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(15, 226);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 221);
            this.panel1.TabIndex = 22;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gvParameters);
            this.groupBox2.Location = new System.Drawing.Point(416, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(296, 218);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "参数设置";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtY2);
            this.groupBox1.Controls.Add(this.lblY2);
            this.groupBox1.Controls.Add(this.txtY);
            this.groupBox1.Controls.Add(this.lblY);
            this.groupBox1.Controls.Add(this.cbbDrawMethed);
            this.groupBox1.Controls.Add(this.cbbCategory);
            this.groupBox1.Controls.Add(this.lblDrawMethed);
            this.groupBox1.Controls.Add(this.lblCategory);
            this.groupBox1.Controls.Add(this.txtDescription);
            this.groupBox1.Controls.Add(this.lblDescription);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.cbSecrect);
            this.groupBox1.Controls.Add(this.txtFormulaName);
            this.groupBox1.Controls.Add(this.lblFormulaName);
            this.groupBox1.Location = new System.Drawing.Point(14, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 218);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "公式信息";
            // 
            // txtY2
            // 
            this.txtY2.Location = new System.Drawing.Point(6, 186);
            this.txtY2.Name = "txtY2";
            this.txtY2.Size = new System.Drawing.Size(381, 21);
            this.txtY2.TabIndex = 14;
            // 
            // lblY2
            // 
            this.lblY2.AutoSize = true;
            this.lblY2.Location = new System.Drawing.Point(7, 167);
            this.lblY2.Name = "lblY2";
            this.lblY2.Size = new System.Drawing.Size(213, 15);
            this.lblY2.TabIndex = 13;
            this.lblY2.Text = "特殊Y轴坐标，用逗号隔开（最多4个）";
            // 
            // txtY
            // 
            this.txtY.Location = new System.Drawing.Point(6, 141);
            this.txtY.Name = "txtY";
            this.txtY.Size = new System.Drawing.Size(381, 21);
            this.txtY.TabIndex = 12;
            // 
            // lblY
            // 
            this.lblY.AutoSize = true;
            this.lblY.Location = new System.Drawing.Point(7, 115);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(225, 15);
            this.lblY.TabIndex = 11;
            this.lblY.Text = "预定显示坐标，用逗号分隔（最多10个）";
            // 
            // FrmFormulaEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(815, 605);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnInsertFunction);
            this.Controls.Add(this.btnRef);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFormulaEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "公式编辑器";
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpageTestResult.ResumeLayout(false);
            this.tpageTestResult.PerformLayout();
            this.tpageParamTip.ResumeLayout(false);
            this.tpageParamTip.PerformLayout();
            this.tpageHelp.ResumeLayout(false);
            this.tpageHelp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvParameters)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Disposed in Dispose when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ComboBox cbbDrawMethed;
        private Label lblDrawMethed;
        private ComboBox cbbCategory;
        private Label lblCategory;
        private DataGridViewTextBoxColumn colParaDefault;
        private DataGridViewTextBoxColumn colParaMax;
        private TextBox txtDescription;
        private Label lblDescription;
        private TextBox txtFormulaName;
        private Label lblFormulaName;
        private DataGridViewTextBoxColumn colParaMin;
        /// <summary>
        /// Created read-only and masked with '*'. Only cbSecrect_CheckedChanged makes it editable.
        /// </summary>
        private TextBox txtPassword;
        private CheckBox cbSecrect;
        /// <summary>
        /// First grid column, so it is Cells[0]. A row counts as a parameter only when this cell is
        /// non-empty.
        /// </summary>
        private DataGridViewTextBoxColumn colParaName;
        private Button btnTest;
        private Button btnInsertFunction;
        private Button btnRef;
        private Button btnCancel;
        private Button btnOk;
        private Panel panel2;
        /// <summary>
        /// Filled by SetData and ImportFormula, and read back row by row in CheckSourceCode and
        /// btnOk_Click.
        /// </summary>
        private DataGridView gvParameters;
        /// <summary>
        /// Empty at design time. It hosts only the editor added by SetScintilla.
        /// </summary>
        private Panel panel1;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private TabControl tabControl1;
        private TabPage tpageTestResult;
        private TextBox txtTestResult;
        private TabPage tpageParamTip;
        private TextBox txtParamTip;
        private TabPage tpageHelp;
        private TextBox txtHelp;
        private TextBox txtY2;
        private Label lblY2;
        private TextBox txtY;
        private Label lblY;
        #endregion

        /// <summary>
        /// Starts with an empty new formula: Y arrays allocated at their fixed capacities and fid
        /// marked as not stored.
        /// </summary>
        public FrmFormulaEditor()
        {
            InitializeComponent();
            // The instance is kept for the lifetime of the form. SetFormulaType needs it to list
            // draw types.
            _dc = DataCenterCore.CreateInstance();
            _formula = new Formula();
            // Holds up to 4 special Y-axis values. btnOk_Click caps parsing of txtY2 at 4 entries
            // to match this array length.
            _formula.y2 = new double[4];
            // Holds up to 10 preset display coordinates. btnOk_Click caps parsing of txtY at 10
            // entries to match this array length.
            _formula.y = new double[10];
            // A negative fid marks a formula that is not yet in the store. btnOk_Click rejects a
            // duplicate name only while fid is below zero, so editing an existing formula may keep
            // its own name.
            _formula.fid = -1;
        }

        /// <summary>
        /// The Scintilla editor is supplied from outside and hosted in panel1. It must be set
        /// before SetFormula, InsertFunction or any button that reads _txtSourceCode is used.
        /// </summary>
        public void SetScintilla(Scintilla sc)
        {
            _txtSourceCode = sc;
            panel1.Controls.Add(_txtSourceCode);
        }

        /// <summary>
        /// Fills the combos with ComboItem entries, whose Text is the name and Value is the id.
        /// SetData matches those ids against the stored record, and btnOk_Click converts them back
        /// with Convert.ToInt32.
        /// </summary>
        public void SetFormulaType(DalsaVexDataIO.FormulaDict.FormulaType formulaType)
        {
            _formulaType = formulaType;
            // Type ids 0 to 3 decide which fields are shown. Type 0 shows category, draw method
            // and Y axes. Type 1 shows only the category. Types 2 and 3 hide all of them.
            // SetFormulaType must run before SetFormula, because SetData relies on the combos
            // being filled.
            switch(formulaType.Id)
            { 
                case 0://表达式
                    foreach(var ft in _formulaType.SubTypes)
                    {
                        var item = new ComboItem();
                        item.Text = ft.Name;
                        item.Value = ft.Id;
                        cbbCategory.Items.Add(item);
                    }
                    // If SubTypes is empty, the combo stays without a selection. btnOk_Click then
                    // stops with a prompt instead of saving, because SelectedItem is null.
                    if(cbbCategory.Items.Count > 0)
                    {
                        cbbCategory.SelectedIndex = 0;
                    }
                    // SetData tests Enabled, not Visible, to decide whether to re-select the
                    // stored subtype.
                    cbbCategory.Enabled = true;

                    // Draw types come from the shared dictionary, not from the formula type, so
                    // the same list appears for every type-0 formula.
                    foreach(var ft in _dc.FormulaDict.DrawTypes)
                    {
                        var item = new ComboItem();
                        item.Text = ft.Name;
                        item.Value = ft.Id;
                        cbbDrawMethed.Items.Add(item);
                    }
                    if (cbbDrawMethed.Items.Count > 0)
                    {
                        cbbDrawMethed.SelectedIndex = 0;
                    }
                    cbbDrawMethed.Enabled = true;
                    break;
                // cbbCategory is not disabled here, so it keeps its designer Enabled state.
                // SetData therefore re-selects the subtype for type 1 too.
                case 1://关联
                    foreach(var ft in _formulaType.SubTypes)
                    {
                        var item = new ComboItem();
                        item.Text = ft.Name;
                        item.Value = ft.Id;
                        cbbCategory.Items.Add(item);
                    }
                    if (cbbCategory.Items.Count > 0)
                    {
                        cbbCategory.SelectedIndex = 0;
                    }
                    // The draw combo is both hidden and disabled. Hidden keeps btnOk_Click from
                    // writing drawtype. Disabled keeps SetData from re-selecting it.
                    lblDrawMethed.Visible = false;
                    cbbDrawMethed.Visible = false;
                    cbbDrawMethed.Enabled = false;
                    lblY.Visible = false;
                    lblY2.Visible = false;
                    txtY.Visible = false;
                    txtY2.Visible = false;
                    break;
                // Types 2 and 3 take the same branch, so nothing in btnOk_Click writes subtype,
                // drawtype, y or y2 for them.
                case 2://条件选股
                    lblCategory.Visible = false;
                    lblDrawMethed.Visible = false;
                    lblY.Visible = false;
                    lblY2.Visible = false;
                    txtY.Visible = false;
                    txtY2.Visible = false;
                    cbbCategory.Visible = false;
                    cbbCategory.Enabled = false;
                    cbbDrawMethed.Visible = false;
                    cbbDrawMethed.Enabled = false;
                    break;
                case 3://条件预警
                    lblCategory.Visible = false;
                    lblDrawMethed.Visible = false;
                    lblY.Visible = false;
                    lblY2.Visible = false;
                    txtY.Visible = false;
                    txtY2.Visible = false;
                    cbbCategory.Visible = false;
                    cbbCategory.Enabled = false;
                    cbbDrawMethed.Visible = false;
                    cbbDrawMethed.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Replaces the blank record built by the constructor, so its fid, y and y2 come from fm.
        /// This means the duplicate-name check in btnOk_Click treats the record as already stored
        /// whenever fm.fid is zero or more.
        /// </summary>
        public void SetFormula(Formula fm)
        {
            _formula = fm;
            SetData();
        }

        /// <summary>
        /// Set only by SetData, when the loaded formula's flag carries "[S]".
        /// </summary>
        private bool IsSystemFormula
        {
            get { return _isSystemFormula; }
        }

        private void SetData()
        {
            // These two are managed strings and are copied directly. The remaining text fields are
            // read from unmanaged pointers below.
            txtFormulaName.Text = _formula.name;
            txtDescription.Text = _formula.des;
            // A non-empty password means both src and password were stored AES-encrypted by
            // btnOk_Click. The raw src is loaded first so that something is still shown if
            // decryption throws.
            string password = Marshal.PtrToStringAnsi(_formula.password);
            _txtSourceCode.Text = Marshal.PtrToStringAnsi(_formula.src);
            if(!String.IsNullOrEmpty(password))
            {
                cbSecrect.Checked = true;
                try
                {
                    // If decryption fails, the editor keeps the encrypted text and the password
                    // box stays empty. The error is only logged.
                    _txtSourceCode.Text = AESHelper.Decrypt(_txtSourceCode.Text);
                    txtPassword.Text = AESHelper.Decrypt(password);
                }
                catch(Exception)
                {
                    LogUtilities.LogMessage("公式源码解密错误");
                }
            }

            // Reads paracount FormulaPara records from the unmanaged block at para. Rows are
            // filled in the same order as the store keeps them.
            IEnumerable<FormulaPara> paraList = DllImportHelper.ConvertToEnumerable<FormulaPara>(_formula.para, _formula.paracount);
            // i indexes the row just appended, which assumes the grid starts with no rows.
            // Rows.Add creates a blank row, and SetValues fills its cells in column order.
            int i = 0;
            foreach(FormulaPara para in paraList)
            {
                gvParameters.Rows.Add();
                gvParameters.Rows[i].SetValues(new object[] { para.name, para.minvalue, para.maxvalue, para.defvalue });
                i++;
            }

            txtHelp.Text = Marshal.PtrToStringAnsi(_formula.help);
            // help and paramtip are plain ANSI strings. Unlike src, they are never encrypted.
            txtParamTip.Text = Marshal.PtrToStringAnsi(_formula.paramtip);
            // After loading, the help tab is brought to the front so the formula's usage text is
            // visible first.
            tabControl1.SelectedTab = tpageHelp;

            // A "[S]" marker in flag identifies a system formula. Import and OK are disabled for
            // it, and Cancel closes without asking.
            var flag = Marshal.PtrToStringAnsi(_formula.flag);
            // Example: a flag containing "[S]" disables import and OK. A saved copy always gets
            // "[U]" from btnOk_Click, so the lock does not carry over to it.
            if(flag.Contains("[S]"))
            {
                _isSystemFormula = true;
                btnRef.Enabled = false;
                btnOk.Enabled = false;
            }

            // Only formula types whose combo was filled in SetFormulaType re-select the stored
            // value. Matching is done on the string form of each item's Value.
            if(cbbCategory.Enabled)
            {
                foreach(var item in cbbCategory.Items)
                {
                    // Both sides are compared as strings, so an integer id matches however the
                    // item's Value is boxed.
                    if(((ComboItem)item).Value.ToString() == _formula.subtype.ToString())
                    {
                        cbbCategory.SelectedItem = item;
                    }
                }
            }

            // Only type 0 enables this combo, so drawtype is re-selected for that type alone.
            if(cbbDrawMethed.Enabled)
            {
                foreach(var item in cbbDrawMethed.Items)
                {
                    if(((ComboItem)item).Value.ToString() == _formula.drawtype.ToString())
                    {
                        cbbDrawMethed.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Test-compiles the current source. Only parameters whose four cells are all filled,
        /// numeric, and satisfy min &lt;= default &lt;= max are passed to the compiler. Any other
        /// row is silently left out, so its name is unknown when the source is compiled.
        /// </summary>
        private bool CheckSourceCode()
        {
            // An empty source is rejected before any call into the library. This also stops
            // btnOk_Click, which requires this method to return true.
            if(String.IsNullOrEmpty(_txtSourceCode.Text))
            {
                txtTestResult.Text = "公式源码不能为空";
                tabControl1.SelectedTab = tpageTestResult;
                return false;
            }

            // Filled by TestFormula through the ref argument. Its result flag and message decide
            // what the test-result tab shows.
            TestFormulaResult tfr = new TestFormulaResult();
            List<String> paras = new List<string>(); 
            foreach(DataGridViewRow item in gvParameters.Rows)
            {
                // The grid's empty new-row has null cells, so it is always skipped here.
                if(item.Cells[0].Value != null && !String.IsNullOrEmpty(item.Cells[0].Value.ToString())
                    && item.Cells[1].Value != null && !String.IsNullOrEmpty(item.Cells[1].Value.ToString())
                    && item.Cells[2].Value != null && !String.IsNullOrEmpty(item.Cells[2].Value.ToString())
                    && item.Cells[3].Value != null && !String.IsNullOrEmpty(item.Cells[3].Value.ToString()))
                {
                    try
                    {
                        // Conversion uses the current culture. A non-numeric cell throws
                        // FormatException, which the empty catch below swallows, so that row is
                        // dropped.
                        double min = Convert.ToDouble(item.Cells[1].Value);
                        double max = Convert.ToDouble(item.Cells[2].Value);
                        double def = Convert.ToDouble(item.Cells[3].Value);
                        // Example: min 1, max 100, default 12 is accepted. Default 0 with min 1
                        // drops the parameter.
                        if (min <= def && def <= max)
                        {
                            paras.Add(item.Cells[0].Value.ToString());
                        }
                    }
                    catch { }
                }
            }

            // The trimmed source is passed together with its own length.
            DllImportHelper.TestFormula(_formulaType.Id, _txtSourceCode.Text.Trim(),
                _txtSourceCode.Text.Trim().Length, paras.ToArray(), paras.Count, ref tfr);

            if(tfr.result)
            {
                txtTestResult.Text = "测试通过";
                tabControl1.SelectedTab = tpageTestResult;
            }
            else
            {
                txtTestResult.Text = tfr.message;
                tabControl1.SelectedTab = tpageTestResult;
            }
            // The outcome is always shown on the test-result tab, whether the test passed or
            // failed.
            return tfr.result;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // The return value is not used here. The outcome is only displayed on the test-result
            // tab.
            CheckSourceCode();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A system formula cannot be saved because OK is disabled, so no unsaved-change check
            // is made.
            if(IsSystemFormula)
            {
                Close();
            }
            else 
            {
                // The prompt appears only when a stored source exists and differs from the trimmed
                // editor text. A new formula, with no stored source, always closes without asking.
                String sourceCode = Marshal.PtrToStringAnsi(_formula.src);
                // The stored src is compared as read from the record, without decryption.
                if(!String.IsNullOrEmpty(sourceCode) && !sourceCode.Equals(_txtSourceCode.Text.Trim()))
                {
                    if(MessageBox.Show("源代码已经改变，确定退出", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Close();
                    }
                }
                else 
                {
                    Close();
                }
            }
        }
        
        /// <summary>
        /// Runs the same test as btnTest first, then validates and copies each control into
        /// _formula in a fixed order: flag and type, name, description, help texts, password and
        /// source, combos, parameters, Y values, and finally the save call.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Nothing is written to _formula until the source compiles. After that, each early
            // return below leaves _formula partly updated, but nothing has been saved.
            if(CheckSourceCode())
            {
                // Any formula saved from this dialog is marked "[U]".
                _formula.flag = Marshal.StringToHGlobalAnsi("[U]");
                _formula.type = _formulaType.Id;
                // A blank or whitespace-only name stops the save after flag and type have already
                // been set.
                if(String.IsNullOrEmpty(txtFormulaName.Text.Trim()))
                {
                    MessageBox.Show("请输入公式的名称");
                    return;
                }
                Formula tempFm = new Formula();
                // Looks up an existing stored formula of the same type with the entered name. A
                // positive fid in the result means the name is taken.
                DllImportHelper.GetDbFormulaByName(_formulaType.Id, txtFormulaName.Text, ref tempFm);
                // A returned fid of 0 is not treated as a taken name. Only a positive fid blocks a
                // new formula.
                if(_formula.fid < 0 && tempFm.fid > 0)
                {
                    MessageBox.Show("存在相同名称的公式");
                    return;
                }
                // Name and description are stored trimmed.
                _formula.name = txtFormulaName.Text.Trim();
                _formula.des = txtDescription.Text.Trim();
                _formula.paramtip = Marshal.StringToHGlobalAnsi(txtParamTip.Text.Trim());
                _formula.help = Marshal.StringToHGlobalAnsi(txtHelp.Text.Trim());

                // With protection on, both the password and the source are AES-encrypted before
                // storage. SetData reverses this on load. With protection off, an empty password
                // string marks the source as plain text.
                if(cbSecrect.Checked)
                {
                    if(String.IsNullOrEmpty(txtPassword.Text.Trim()))
                    {
                        MessageBox.Show("密码不能为空");
                        return;
                    }
                    _formula.password = Marshal.StringToHGlobalAnsi(AESHelper.Encrypt(txtPassword.Text.Trim()));
                    _formula.src = Marshal.StringToHGlobalAnsi(AESHelper.Encrypt(_txtSourceCode.Text.Trim()));
                }
                else 
                {
                    _formula.password = Marshal.StringToHGlobalAnsi(String.Empty);
                    _formula.src = Marshal.StringToHGlobalAnsi(_txtSourceCode.Text.Trim());
                }

                // Visibility, set by SetFormulaType, decides whether subtype and drawtype are
                // written. For types that hide the combos, the existing values are kept.
                if(cbbCategory.Visible)
                {
                    if(cbbCategory.SelectedItem == null)
                    {
                        MessageBox.Show("请选择公式分类");
                        return;
                    }
                    _formula.subtype = Convert.ToInt32(((ComboItem)cbbCategory.SelectedItem).Value);
                }
                if(cbbDrawMethed.Visible)
                {
                    if(cbbDrawMethed.SelectedItem == null)
                    {
                        MessageBox.Show("请选择画线方法");
                        return;
                    }
                    _formula.drawtype = Convert.ToInt32(((ComboItem)cbbDrawMethed.SelectedItem).Value);
                }

                // Rows are collected in grid order, so the saved parameter block keeps the order
                // shown to the user.
                List<FormulaPara> paraList = new List<FormulaPara>();
                foreach(DataGridViewRow item in gvParameters.Rows)
                {
                    // Unlike CheckSourceCode, any row with a name is saved. Empty min, max or
                    // default cells convert to 0.
                    if(item.Cells[0].Value != null && !String.IsNullOrEmpty(item.Cells[0].Value.ToString()))
                    {
                        FormulaPara para = new FormulaPara();
                        para.name = item.Cells[0].Value.ToString();
                        para.minvalue = Convert.ToDouble(item.Cells[1].Value);
                        para.maxvalue = Convert.ToDouble(item.Cells[2].Value);
                        para.defvalue = Convert.ToDouble(item.Cells[3].Value);
                        // Each parameter carries 20 user values, all seeded with the default.
                        para.uservalue = new double[20];
                        for(int i = 0; i < para.uservalue.Length; i++)
                        {
                            para.uservalue[i] = para.defvalue;
                        }
                        paraList.Add(para);
                    }
                }
                // Parameters are laid out back to back in one unmanaged block. Example: 3
                // parameters take 3 × SizeOf(FormulaPara) bytes, and the second record starts at
                // ptr + SizeOf(FormulaPara).
                int size = Marshal.SizeOf(typeof(FormulaPara)) * paraList.Count;
                // With no named rows, size is 0 and paracount becomes 0.
                IntPtr ptr = Marshal.AllocHGlobal(size);
                IntPtr p = ptr;
                for(int i = 0; i < paraList.Count; i++)
                {
                    Marshal.StructureToPtr(paraList[i], p, true);
                    // The pointer is advanced through ToInt64 so the address arithmetic is done in
                    // 64 bits.
                    p = new IntPtr(p.ToInt64() + Marshal.SizeOf(typeof(FormulaPara)));
                }
                _formula.para = ptr;
                _formula.paracount = paraList.Count;

                // Comma-separated values are parsed into the y array. Example: "20,50,80" gives
                // ynum 3 and y[0..2] = 20, 50, 80. Entries after the 10th are ignored. An empty
                // box gives ynum 0.
                if(txtY.Visible)
                {
                    if(String.IsNullOrEmpty(txtY.Text.Trim()))
                    {
                        _formula.ynum = 0;
                    }
                    else 
                    {
                        var ys = txtY.Text.Trim().Split(',');
                        _formula.ynum = Math.Min(ys.Length, 10);
                        for(int i = 0;i < ys.Length && i < 10; i++)
                        {
                            _formula.y[i] = Convert.ToDouble(ys[i]);
                        }
                    }
                }
                if(txtY2.Visible)
                {
                    if(String.IsNullOrEmpty(txtY2.Text.Trim()))
                    {
                        _formula.y2num = 0;
                    }
                    else 
                    {
                        // Same rule as txtY, but with at most 4 entries. Example: "0,1,2,3,4"
                        // gives y2num 4, and the 4 is dropped.
                        var ys = txtY2.Text.Trim().Split(',');
                        _formula.y2num = Math.Min(ys.Length, 4);
                        for(int i = 0;i < ys.Length && i < 4; i++)
                        {
                            _formula.y2[i] = Convert.ToDouble(ys[i]);
                        }
                    }
                }
                // The dialog returns OK and closes only when the store accepts the formula. On
                // failure it stays open so the user can retry.
                bool result = DllImportHelper.SaveFormulaToDB(ref _formula);
                if(result)
                {
                    // Setting DialogResult before Close lets a caller using ShowDialog see OK.
                    // Every other exit from the form leaves the result at its default.
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else 
                {
                    MessageBox.Show("发生错误，稍候再试");
                }
            }
        }

        /// <summary>
        /// The function picker is shown modally. Nothing changes unless it returns OK.
        /// </summary>
        private void btnInsertFunction_Click(object sender, EventArgs e)
        {
            FrmImportFunctions imf = new FrmImportFunctions();
            if(imf.ShowDialog() == DialogResult.OK)
            {
                // The returned function text is appended at the end of the source, not at the
                // caret.
                InsertFunction(imf.FunctionResult);
            }
        }

        public void InsertFunction(string code)
        {
            // Appending keeps the existing text, and no separator is added between it and the
            // inserted code.
            _txtSourceCode.Text += code;
        }

        /// <summary>
        /// Opens the formula picker modally. The chosen formula goes through ImportFormula, which
        /// replaces the source and adds parameter rows.
        /// </summary>
        private void btnRef_Click(object sender, EventArgs e)
        {
            FrmImportFormulas imf = new FrmImportFormulas();
            if(imf.ShowDialog() == DialogResult.OK)
            {
                // Confirmation is asked only when the editor already holds source that the import
                // would replace.
                if(!String.IsNullOrEmpty(_txtSourceCode.Text))
                {
                    if(MessageBox.Show("将覆盖现有数据，是否继续？", "提示", MessageBoxButtons.YesNo) ==DialogResult.Yes)
                    {
                        ImportFormula(imf.ImportResult);
                    }
                }
                else 
                {
                    ImportFormula(imf.ImportResult);
                }
            }
            // The picker is disposed whether the user confirmed, declined or cancelled.
            imf.Dispose();
        }

        /// <summary>
        /// Copies the source and parameter rows from the chosen formula. Name, description,
        /// category and the other fields are left as they are.
        /// </summary>
        private void ImportFormula(Formula fm)
        {
            // The source is taken exactly as stored in fm.src, without the decryption step that
            // SetData applies.
            _txtSourceCode.Text = Marshal.PtrToStringAnsi(fm.src);
            IEnumerable<FormulaPara> paraList = DllImportHelper.ConvertToEnumerable<FormulaPara>(fm.para, fm.paracount);
            int i = 0;
            foreach (FormulaPara para in paraList)
            {
                gvParameters.Rows.Add();
                gvParameters.Rows[i].SetValues(new object[] { para.name, para.minvalue, para.maxvalue, para.defvalue });
                i++;
            }
        }

        /// <summary>
        /// The password can be typed only while protection is checked. Unchecking it keeps the
        /// text, but btnOk_Click then ignores it.
        /// </summary>
        private void cbSecrect_CheckedChanged(object sender, EventArgs e)
        {
            // The password text is never cleared, so rechecking the box restores what was typed
            // before.
            if(cbSecrect.Checked)
            {
                txtPassword.ReadOnly = false;
            }
            else 
            {
                txtPassword.ReadOnly = true;
            }
        }
    }
}
