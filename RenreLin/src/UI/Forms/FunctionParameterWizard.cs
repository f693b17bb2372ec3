//FunctionParameterWizard.cs
using System;
using System.Collections;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalraNix.Helper;
using BrisaTia.Entity.FunctionLib;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RenreLin.functiontools;
using RenreLin.Utils;
using System.Collections.Generic;
using System.Data;
using LanraVel;
using RenreLin.Properties;
using Microsoft.Office.Interop.Excel;
using Button = System.Windows.Forms.Button;
using DataTable = System.Data.DataTable;
using Label = System.Windows.Forms.Label;

namespace RenreLin.UI.Forms
{
    /// <summary>
    ///     Excel函数公式窗体
    /// </summary>
    public class FunctionParameterWizard : XtraForm
    {
        #region 静态变量

        /// <summary>
        /// Left margin, in pixels inside panelControl1, shared by every generated parameter row.
        /// </summary>
        private const int PARAMETER_COMPONENT_LOCATION_X = 10;
        /// <summary>
        /// Top offset of the first parameter row. Row n sits at this value plus n times
        /// PARAMETER_COMPONENT_SPACING, so row 3 is at 10 + 3*25 = 85.
        /// </summary>
        private const int PARAMETER_COMPONENT_LOCATION_Y = 10;
        private const int PARAMETER_COMPONENT_SPACING = 25;
        /// <summary>
        /// Character budget for a multi-cell preview built by OutputObjects, counted from the
        /// opening brace onward.
        /// </summary>
        private const int MAX_OUTPUT_STRING_LENGTH = 26;

        #endregion

        #region 控件定义

        private IContainer components;
        private Label labFunctionInstructions;
        private Label labEqualSign00;
        private Button btnConfirm;
        private Button btnCancel;
        private HyperLinkEdit hyperLinkEdit1;
        private GroupControl groupControl1;
        private Label labEqualSign0;
        private Label labParaValue0;
        private Label labParaValue00;
        private Panel panelControl1;
        private System.Windows.Forms.TextBox labParaRemark;
        private Label label1;

        #endregion

        #region 控件初始化

        /// <summary>
        ///     清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        ///     设计器支持所需的方法 - 不要
        ///     使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            labFunctionInstructions = new Label();
            labEqualSign00 = new Label();
            btnConfirm = new Button();
            btnCancel = new Button();
            hyperLinkEdit1 = new HyperLinkEdit();
            groupControl1 = new GroupControl();
            panelControl1 = new Panel();
            labEqualSign0 = new Label();
            labParaValue0 = new Label();
            labParaValue00 = new Label();
            labParaRemark = new System.Windows.Forms.TextBox();
            label1 = new Label();
            ((ISupportInitialize) (hyperLinkEdit1.Properties)).BeginInit();
            ((ISupportInitialize) (groupControl1)).BeginInit();
            groupControl1.SuspendLayout();
            SuspendLayout();
            // 
            // labFunctionInstructions
            // 
            labFunctionInstructions.AutoEllipsis = true;
            labFunctionInstructions.Location = new System.Drawing.Point(14, 238);
            labFunctionInstructions.Name = "labFunctionInstructions";
            labFunctionInstructions.Size = new System.Drawing.Size(540, 62);
            labFunctionInstructions.TabIndex = 95;
            labFunctionInstructions.Text =
                "计算单元格区域中所有数值的和\r\nNumber：number1,number2,... 1到255个待求和的数值。单元格中的逻辑值和文本将被忽略。但作为参数键入时，逻辑值和文本有效。";
            labFunctionInstructions.Visible = false;
            // 
            // labEqualSign00
            // 
            labEqualSign00.Location = new System.Drawing.Point(14, 300);
            labEqualSign00.Name = "labEqualSign00";
            labEqualSign00.Size = new System.Drawing.Size(61, 14);
            labEqualSign00.TabIndex = 94;
            labEqualSign00.Text = "计算结果 =";
            labEqualSign00.Visible = false;
            // 
            // btnConfirm
            // 
            btnConfirm.BackColor = System.Drawing.SystemColors.Control;
            btnConfirm.Location = new System.Drawing.Point(404, 319);
            btnConfirm.Name = "btnConfirm";
            btnConfirm.Size = new System.Drawing.Size(75, 23);
            btnConfirm.TabIndex = 92;
            btnConfirm.Text = "确定";
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += btnConfirm_Click;
            // 
            // btnCancel
            // 
            btnCancel.BackColor = System.Drawing.SystemColors.Control;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(485, 319);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 91;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += btnCancel_Click;
            // 
            // hyperLinkEdit1
            // 
            hyperLinkEdit1.EditValue = "有关该函数的帮助(H)";
            hyperLinkEdit1.Location = new System.Drawing.Point(12, 321);
            hyperLinkEdit1.Name = "hyperLinkEdit1";
            hyperLinkEdit1.Size = new System.Drawing.Size(143, 21);
            hyperLinkEdit1.TabIndex = 93;
            hyperLinkEdit1.Visible = false;
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(panelControl1);
            groupControl1.Location = new System.Drawing.Point(12, 12);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(547, 159);
            groupControl1.TabIndex = 7;
            groupControl1.Text = "SUM";
            // 
            // panelControl1
            // 
            panelControl1.AutoScroll = true;
            panelControl1.Location = new System.Drawing.Point(5, 26);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(537, 128);
            panelControl1.TabIndex = 99;
            // 
            // labEqualSign0
            // 
            labEqualSign0.Location = new System.Drawing.Point(321, 177);
            labEqualSign0.Name = "labEqualSign0";
            labEqualSign0.Size = new System.Drawing.Size(9, 14);
            labEqualSign0.TabIndex = 97;
            labEqualSign0.Text = "=";
            labEqualSign0.Visible = false;
            // 
            // labParaValue0
            // 
            labParaValue0.Location = new System.Drawing.Point(336, 177);
            labParaValue0.Name = "labParaValue0";
            labParaValue0.Size = new System.Drawing.Size(63, 14);
            labParaValue0.TabIndex = 96;
            labParaValue0.Text = " ";
            // 
            // labParaValue00
            // 
            labParaValue00.Location = new System.Drawing.Point(80, 300);
            labParaValue00.Name = "labParaValue00";
            labParaValue00.Size = new System.Drawing.Size(3, 14);
            labParaValue00.TabIndex = 93;
            labParaValue00.Text = " ";
            // 
            // labParaRemark
            // 
            labParaRemark.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (235)))), ((int) (((byte) (236)))), ((int) (((byte) (239)))));
            labParaRemark.BorderStyle = BorderStyle.None;
            labParaRemark.Location = new System.Drawing.Point(16, 194);
            labParaRemark.Multiline = true;
            labParaRemark.Name = "labParaRemark";
            labParaRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            labParaRemark.Size = new System.Drawing.Size(542, 106);
            labParaRemark.TabIndex = 99;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(16, 176);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(59, 14);
            label1.TabIndex = 100;
            label1.Text = "参数描述:";
            // 
            // FunctionParameterWizard
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(570, 351);
            Controls.Add(label1);
            Controls.Add(labParaRemark);
            Controls.Add(labParaValue00);
            Controls.Add(labParaValue0);
            Controls.Add(labEqualSign0);
            Controls.Add(groupControl1);
            Controls.Add(hyperLinkEdit1);
            Controls.Add(btnCancel);
            Controls.Add(btnConfirm);
            Controls.Add(labEqualSign00);
            Controls.Add(labFunctionInstructions);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FunctionParameterWizard";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "函数参数";
            FormClosing += FunctionParameterWizard_FormClosing;
            ((ISupportInitialize) (hyperLinkEdit1.Properties)).EndInit();
            ((ISupportInitialize) (groupControl1)).EndInit();
            groupControl1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #endregion

        #region 变量定义

        /// <summary>
        ///     公式定义
        /// </summary>
        private PAD_FinaFunction fun;

        /// <summary>
        ///     函数必须要输入的参数列表
        /// </summary>
        private List<FuncParameter> RequiredFuncParaList;

        /// <summary>
        ///     函数选择性输入的参数列表
        /// </summary>
        private List<FuncParameter> ElectiveFuncParaList;

        /// <summary>
        ///     所有参数的值
        /// </summary>
        private string[] ParaValues;

        /// <summary>
        /// Set by two of the SingleShow overloads. The DataTable overload compares it with each
        /// row's FUNCNAME.
        /// </summary>
        private string _FuncName;

        /// <summary>
        /// Raised by LoadFunctionPara before rows are built and lowered by CreatParaComponent after
        /// the first row, so only the first row gets TabIndex 0 and shows its remark at load time.
        /// </summary>
        private bool isFirstEditControl;

        #endregion

        #region 属性

        /// <summary>
        /// Lazily created by FunctionParameterWizardInstance. Because FormClosing cancels closing,
        /// this one form is reused for every function.
        /// </summary>
        private static FunctionParameterWizard _FunctionParameterWizardInstance;

        /// <summary>
        ///     单一的窗体 实例
        /// </summary>
        public static FunctionParameterWizard FunctionParameterWizardInstance
        {
            get
            {
                // Created on first read only. Later reads return the same form with whatever state
                // the last LoadFunctionPara left in it.
                if (_FunctionParameterWizardInstance == null)
                {
                    _FunctionParameterWizardInstance = new FunctionParameterWizard();
                }
                return _FunctionParameterWizardInstance;
            }
        }

        public void SingleShow(string FuncName)
        {
            // The field is stored before loading. The form is shown only if LoadFunctionPara finds
            // the function; on a false result nothing is shown and the form is left as it was.
            _FuncName = FuncName;
            if (LoadFunctionPara(FuncName, null))
            {
                Visible = false;
                // The owner is xlMain, which wraps Excel's main window handle, so the wizard opens
                // as a window owned by Excel.
                Show(xlMain);
            }
        }

        public void SingleShow(string FuncName, DataTable dtfunc)
        {
            _FuncName = FuncName;
            // A new empty definition is created even when no row matches. In that case its
            // FuncName differs from the requested name, so LoadFunctionPara falls back to
            // FinancialFunctions.GetFunctionByName.
            fun = new PAD_FinaFunction();
            // If several rows share the name, the last match wins. LoadFunctionPara keeps it and
            // looks the function up by name only for another name.
            for (int i = 0; i < dtfunc.Rows.Count; i++)
            {
                // Matching is exact and case-sensitive against the FUNCNAME column's string form.
                if (_FuncName == dtfunc.Rows[i]["FUNCNAME"].ToString())
                {
                    fun.FuncAbstract = dtfunc.Rows[i]["FUNCABSTRACT"].ToString();
                    fun.FuncChiName = dtfunc.Rows[i]["FUNCCHINAME"].ToString();
                    fun.FuncDesc = dtfunc.Rows[i]["FUNCDESC"].ToString();
                    fun.FuncEngName = dtfunc.Rows[i]["FUNCENGNAME"].ToString();
                    fun.FuncName = dtfunc.Rows[i]["FUNCNAME"].ToString();
                    fun.FuncPara = dtfunc.Rows[i]["FUNCPARA"].ToString();
                }
            }
            // The null argument means no preset values. Optional parameters therefore take their
            // declared defaults.
            if (LoadFunctionPara(FuncName, null))
            {
                Visible = false;
                Show(xlMain);
            }
        }

        /// <summary>
        /// This overload leaves _FuncName unchanged. FuncParams supplies values by position:
        /// required parameters first, then optional ones.
        /// </summary>
        public void SingleShow(string FuncName, string[] FuncParams)
        {
            if (LoadFunctionPara(FuncName, FuncParams))
            {
                Visible = false;
                Show(xlMain);
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// Wraps a foreign window handle so it can be passed as the owner to Show. It holds the
        /// handle without creating a window of its own.
        /// </summary>
        private NativeWindow xlMain = new NativeWindow();

        public FunctionParameterWizard()
        {
            InitializeComponent();
            // Takes Excel's Application.Hwnd once, when the shared instance is constructed.
            xlMain.AssignHandle(new System.IntPtr(
                ExcelGlobals.Application.Hwnd));
        }

        #endregion

        #region 初始化函数窗口

        /// <summary>
        ///     根据输入的函数名，函数参数，加载函数窗口
        /// </summary>
        /// <param name="FuncName">函数名</param>
        /// <param name="FuncParams">函数参数</param>
        /// <returns>加载成功，或者加载失败</returns>
        public bool LoadFunctionPara(string FuncName, string[] FuncParams)
        {
            // An already-loaded definition with the same name is reused, which keeps a definition
            // prefilled by the DataTable overload. Any other name triggers a fresh lookup.
            if (fun == null || fun.FuncName != FuncName)
                fun =
                    FinancialFunctions.GetFunctionByName(FuncName);

            if (fun == null)
            {
                return false;
            }

            isFirstEditControl = true;
            // Controls generated for the previous function are removed before the new rows are
            // added, so rows never pile up across calls.
            panelControl1.Controls.Clear();

            groupControl1.Text = fun.FuncChiName;
            labFunctionInstructions.Text = fun.FuncAbstract;

            // FuncPara is a JSON array read by position. Element 0 holds the required parameters
            // and element 1 the optional ones, so the array needs at least two entries.
            List<FuncParameterJson> funcParaJsonList =
                JSONHelper.DeserializeObject<List<FuncParameterJson>>(fun.FuncPara);

            RequiredFuncParaList = funcParaJsonList[0].ParameterValue;
            ElectiveFuncParaList = funcParaJsonList[1].ParameterValue;

            // ParaValues holds one slot per parameter, required first. For example, 2 required and
            // 3 optional parameters give 5 slots, indexed 0 to 4 in the order the rows are built.
            int paraTotal = RequiredFuncParaList.Count;
            if (ElectiveFuncParaList != null)
            {
                paraTotal += ElectiveFuncParaList.Count;
            }
            ParaValues = new string[paraTotal];
            // Every slot starts as an empty string, so parameters left untouched join as empty
            // arguments in btnConfirm_Click.
            for (int ipi = 0; ipi < paraTotal; ipi++)
            {
                ParaValues[ipi] = "";
            }

            int index = 0;
            foreach (FuncParameter para in RequiredFuncParaList)
            {
                string paraDefaultValue = null;
                // A required parameter is prefilled only when FuncParams has a non-null entry at
                // its position. Otherwise the row starts blank.
                if (FuncParams != null && FuncParams.Length > index && FuncParams[index] != null)
                {
                    paraDefaultValue = FuncParams[index];
                }
                // A trailing " *" marks required parameters in the row label, and the row's y
                // position comes from its overall index.
                CreatParaComponent(para.ParamEngName + " *", para.ParamRemark, para.ParamControlType,
                                   paraDefaultValue, index,
                                   PARAMETER_COMPONENT_LOCATION_X,
                                   PARAMETER_COMPONENT_LOCATION_Y + index*PARAMETER_COMPONENT_SPACING);
                // The index carries on into the optional loop, so optional rows continue below the
                // required ones and keep their ParaValues slots.
                index++;
            }

            if (ElectiveFuncParaList != null)
            {
                foreach (FuncParameter para in ElectiveFuncParaList)
                {
                    var paraDefaultValue = "";
                    // With no FuncParams at all, an optional parameter shows its declared default.
                    // When FuncParams is given but too short, or null at this position, the row
                    // stays empty instead.
                    if (FuncParams == null)
                    {
                        paraDefaultValue = para.ParamDefaultValue;
                    }
                    else if (FuncParams.Length > index && FuncParams[index] != null)
                    {
                        paraDefaultValue = FuncParams[index];
                    }
                    CreatParaComponent(para.ParamEngName + "  ", para.ParamRemark, para.ParamControlType,
                                       paraDefaultValue, index,
                                       PARAMETER_COMPONENT_LOCATION_X,
                                       PARAMETER_COMPONENT_LOCATION_Y + index*PARAMETER_COMPONENT_SPACING);
                    index++;
                }
            }

            return true;
        }

        /// <summary>
        ///     批量创建函数的参数控件
        /// </summary>
        /// <param name="paraName">参数名称</param>
        /// <param name="paraRemark">参数备注</param>
        /// <param name="paraControlType">参数类型</param>
        /// <param name="paramDefaultValue">参数的默认值</param>
        /// <param name="index">序号</param>
        /// <param name="locaX">控件的起点X</param>
        /// <param name="locaY">控件的起点Y</param>
        private void CreatParaComponent(string paraName, string paraRemark, int paraControlType,
                                        string paramDefaultValue, int index, int locaX, int locaY)
        {
            Label labParaName = new Label();
            // Each row is built left to right from offsets added to locaX: the name label at 0,
            // the editor at +88, the picker button at +269, the '=' label at +296 and the value
            // preview at +308.
            labParaName.Text = paraName;

            labParaName.Location = new System.Drawing.Point(locaX, locaY);
            labParaName.Size = new System.Drawing.Size(82, 14);
            panelControl1.Controls.Add(labParaName);

            // For drop-down types this call already writes the first item's value into
            // ParaValues[index].
            BaseControl paraControl = GetControlByTypeId(paraControlType, index);

            // The editor is raised 3 pixels so its text lines up with the label beside it.
            paraControl.Location = new System.Drawing.Point(locaX + 88, locaY - 3);
            paraControl.Size = new System.Drawing.Size(178, 21);
            // The handlers are attached before Text is set below, but the Tag is attached last. A
            // TextChanged raised during setup therefore finds no Hashtable and returns early.
            paraControl.TextChanged += paraEdit_TextChanged;
            paraControl.Enter += paraEdit_Enter;
            panelControl1.Controls.Add(paraControl);
            if (isFirstEditControl)
            {
                paraControl.TabIndex = 0;
                // The first row's remark fills the description box, so it is not blank before any
                // editor has received focus.
                labParaRemark.Text = paraRemark;
                isFirstEditControl = false;
            }

            SimpleButton btnSelect = new SimpleButton();
            // The picker button opens a cell selection through btnSelect_Click. It finds its row
            // through the Hashtable placed in its Tag.
            btnSelect.Image = Resources.danyuange;
            btnSelect.ImageLocation = ImageLocation.MiddleCenter;
            btnSelect.Location = new System.Drawing.Point(locaX + 269, locaY);
            btnSelect.Size = new System.Drawing.Size(21, 16);
            btnSelect.Click += btnSelect_Click;
            panelControl1.Controls.Add(btnSelect);

            Label labEqualSign = new Label();
            labEqualSign.Text = "";
            labEqualSign.Location = new System.Drawing.Point(locaX + 296, locaY);
            panelControl1.Controls.Add(labEqualSign);

            Label labParaValue = new Label();
            labParaValue.Text = "";
            labParaValue.Location = new System.Drawing.Point(locaX + 308, locaY);
            panelControl1.Controls.Add(labParaValue);

            if (paraControlType == 6)
            {
                // Type 6 is the drop-down whose first item has value "1". The preview is set to
                // match the value GetControlByTypeId stored.
                labParaValue.Text = "1";
            }

            if (!string.IsNullOrEmpty(paramDefaultValue))
            {
                // Because the Tag is not set yet, the TextChanged this raises does nothing. The
                // value is therefore stored directly on the next line.
                paraControl.Text = paramDefaultValue;
                ParaValues[index] = paramDefaultValue;

                // When a default is a cell address, the preview shows the cell contents rather
                // than the address text.
                if (IsRangeAddress(paramDefaultValue))
                {
                    Range rng = ExcelGlobals.CurrentWorksheet.Range[paramDefaultValue];
                    // For a multi-cell range, Value2 is a two-dimensional array, which
                    // OutputObjects turns into a braced, shortened preview.
                    if (rng.Count > 1)
                    {
                        labParaValue.Text = OutputObjects(rng.Value2 as object[,]);
                    }
                    else
                    {
                        if (rng.Value2 != null)
                        {
                            double serial = 0;
                            if (paraControlType == 2 && double.TryParse(rng.Value2.ToString(), out serial))
                            {
                                // Excel holds dates as OLE Automation serial numbers, so the
                                // cell's number is converted back to a date for the preview; a
                                // cell holding text is shown as it is.
                                var paraDate = DateTime.FromOADate(serial);
                                labParaValue.Text = string.Format("\"{0}\"", paraDate.ToShortDateString());
                            }
                            else
                            {
                                labParaValue.Text = Convert.ToString(rng.Value2);
                            }
                        }
                        else
                        {
                            // A single empty cell is previewed as "0".
                            labParaValue.Text = "0";
                        }
                    }
                }
                else
                {
                    // A default that is not an address is previewed verbatim. Unlike typed text,
                    // it is not quoted.
                    labParaValue.Text = paramDefaultValue;
                }
            }

            // The same Hashtable links the editor, the picker button and the preview label. The
            // handlers read the keys paraEdit, paraEditType, paraValue, index and paraRemark.
            Hashtable ht = new Hashtable();
            ht["paraEdit"] = paraControl;
            ht["paraEditType"] = paraControlType;
            ht["paraValue"] = labParaValue;
            ht["index"] = index;
            ht["paraRemark"] = paraRemark;
            btnSelect.Tag = ht;

            paraControl.Tag = ht;
        }

        /// <summary>
        ///     根据控件的类型ID获取控件
        /// </summary>
        /// <param name="ControlTypeId">控件类型ID</param>
        /// <param name="index">序号</param>
        /// <returns>控件</returns>
        private BaseControl GetControlByTypeId(int ControlTypeId, int index)
        {
            BaseControl reControl;
            // Type 2 gives a date editor and types 3 to 11 give drop-downs with fixed items. Every
            // other number falls through to a plain text editor.
            if (ControlTypeId == 2)
            {
                //日期的编辑控件
                DateEdit dateEdit = new DateEdit();
                ((ISupportInitialize) (dateEdit.Properties.VistaTimeProperties)).BeginInit();
                ((ISupportInitialize) (dateEdit.Properties)).BeginInit();
                dateEdit.Location = new System.Drawing.Point(71, 78);
                // Adds the single drop-down button that opens the date picker.
                dateEdit.Properties.Buttons.AddRange(new[] {
                    new EditorButton(ButtonPredefines.Combo, "", 10, true, true, false, ImageLocation.MiddleCenter, null,
                        new KeyShortcut(Keys.None), new SerializableAppearanceObject(), "", null, null, true)});
                dateEdit.Text = "";
                reControl = dateEdit;
                ((ISupportInitialize) (dateEdit.Properties.VistaTimeProperties)).EndInit();
                ((ISupportInitialize) (dateEdit.Properties)).EndInit();
            }
            else if (ControlTypeId >= 3 && ControlTypeId <= 11)
            {
                //下拉选择框
                ComboBoxEdit comboBoxEdit = new ComboBoxEdit();
                // Each item pairs the text shown in the list with the value written into the
                // formula. For example, choosing "30/360" passes "1".
                if (ControlTypeId == 3)
                {
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("actual/actual", "0"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("30/360", "1"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("actual/360", "2"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("actual/365", "3"));
                }
                else if (ControlTypeId == 4)
                {
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("Call", "0"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("Put", "1"));
                }
                else if (ControlTypeId == 5)
                {
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("long", "0"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("short", "1"));
                }
                else if (ControlTypeId == 6)
                {
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("1", "1"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("2", "2"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("4", "4"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("12", "12"));
                }
                else if (ControlTypeId == 7)
                {
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("alpha", "0"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("beta", "1"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("beta2", "2"));
                }
                else if (ControlTypeId == 8)
                {
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("alpha", "0"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("beta", "1"));
                }
                else if (ControlTypeId == 9)
                {
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("Excess Return", "0"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("CAPM", "1"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("MM", "2"));
                }
                else if (ControlTypeId == 10)
                {
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为0的输出参数", "0"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为1的输出参数", "1"));
                }
                else if (ControlTypeId == 11)
                {
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为0的输出参数", "0"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为1的输出参数", "1"));
                    comboBoxEdit.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为2的输出参数", "2"));
                }
                // The first item is preselected. This happens before CreatParaComponent attaches
                // TextChanged, so the handler does not run for it.
                comboBoxEdit.SelectedIndex = 0;
                // The value of the preselected item is stored at once, so a drop-down that is
                // never touched still supplies an argument.
                ParaValues[index] = (comboBoxEdit.Properties.Items[0] as FunctionComboBoxItem).Value;
                reControl = comboBoxEdit;
            }
            else
            {
                //默认的类型输入框
                reControl = new TextEdit {Text = ""};
            }
            return reControl;
        }

        /// <summary>
        ///     输入框值发生改变时，记录该值
        /// </summary>
        /// <param name="sender">文本框值</param>
        /// <param name="e">事件参数</param>
        private void paraEdit_TextChanged(object sender, EventArgs e)
        {
            // Each guard returns quietly, so events from controls that lack the row Hashtable are
            // ignored.
            if (sender == null || !(sender is BaseControl))
            {
                return;
            }
            BaseControl paraControl = sender as BaseControl;
            object senderTag = paraControl.Tag;
            if (senderTag == null || !(senderTag is Hashtable))
            {
                return;
            }
            Hashtable ht = senderTag as Hashtable;
            if (ht["paraEdit"] == null || !(ht["paraEdit"] is BaseControl))
            {
                return;
            }

            Label labParaValue = ht["paraValue"] as Label;
            // The index is the row's slot in ParaValues and was boxed into the Hashtable when the
            // row was built.
            var index = Convert.ToInt32(ht["index"]);
            if (sender is ComboBoxEdit)
            {
                ComboBoxEdit txtbuilder = sender as ComboBoxEdit;
                // Typed text that matches no item leaves SelectedIndex at -1. In that case neither
                // the stored value nor the preview changes.
                if (txtbuilder.SelectedIndex > -1)
                {
                    // The item's Value, not its display text, goes into the formula and the
                    // preview. For example, "Put" stores "1".
                    ParaValues[index] = (txtbuilder.Properties.Items[txtbuilder.SelectedIndex] as FunctionComboBoxItem).Value;
                    labParaValue.Text = (txtbuilder.Properties.Items[txtbuilder.SelectedIndex] as FunctionComboBoxItem).Value;
                }
            }
            else
            {
                // A trailing percent sign is ignored only for this test, so "5%" passes and is
                // stored as "5%". The pattern also matches an empty string, so clearing the box
                // stores "" and leaves an empty argument.
                if (IsNumeric(paraControl.Text.TrimEnd('%')))
                {
                    ParaValues[index] = paraControl.Text;
                    labParaValue.Text = paraControl.Text;
                }
                else if (IsRangeAddress(paraControl.Text))
                {
                    // An address is stored as typed and previewed from the current worksheet's
                    // cells.
                    ParaValues[index] = paraControl.Text;
                    Range rng = ExcelGlobals.CurrentWorksheet.Range[paraControl.Text];
                    if (rng.Count > 1)
                    {
                        labParaValue.Text = OutputObjects(rng.Value2 as object[,]);
                    }
                    else
                    {
                        if (rng.Value2 != null)
                        {
                            labParaValue.Text = Convert.ToString(rng.Value2);
                        }
                        else
                        {
                            labParaValue.Text = "0";
                        }
                    }
                }
                else
                {
                    // Any other text becomes a string literal. Surrounding quotes are removed
                    // first so they are not doubled: abc and "abc" both give "abc".
                    ParaValues[index] = "\"" + paraControl.Text.Trim('"') + "\"";
                    labParaValue.Text = "\"" + paraControl.Text.Trim('"') + "\"";
                }
            }
        }

        /// <summary>
        /// 获取函数备注信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void paraEdit_Enter(object sender, EventArgs e)
        {
            try
            {
                // Shows the remark of whichever parameter editor receives focus in the description
                // box.
                if (sender == null || !(sender is BaseControl))
                {
                    return;
                }
                BaseControl paraControl = sender as BaseControl;
                object senderTag = paraControl.Tag;
                if (senderTag == null || !(senderTag is Hashtable))
                {
                    return;
                }
                Hashtable ht = senderTag as Hashtable;
                // An empty or missing remark leaves the previous description in place.
                if (ht["paraRemark"] == null || ht["paraRemark"].ToString() == "")
                {
                    return;
                }
                labParaRemark.Text = ht["paraRemark"].ToString();
            }
            catch (Exception ex)
            {

                // Errors are logged instead of raised, so a failure here does not interrupt focus
                // handling.
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        ///     选择区域按钮的事件 当选择区域值为空时，赋给参数的值为“” 否则为选择区域地址赋给参数
        /// </summary>
        /// <param name="sender">选择按钮</param>
        /// <param name="e">事件参数</param>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (sender == null || !(sender is SimpleButton))
            {
                return;
            }
            object senderTag = (sender as SimpleButton).Tag;
            if (senderTag == null || !(senderTag is Hashtable))
            {
                return;
            }
            Hashtable ht = senderTag as Hashtable;
            if (ht["paraEdit"] == null || !(ht["paraEdit"] is BaseControl))
            {
                return;
            }
            BaseControl paraControl = ht["paraEdit"] as BaseControl;
            if (ht["paraValue"] == null)
            {
                return;
            }
            Label labParaValue = null;
            if (ht["paraValue"] is LabelControl)
            {
                labParaValue = ht["paraValue"] as Label;
            }
            else if (ht["paraValue"] is Label)
            {
                labParaValue = ht["paraValue"] as Label;
            }
            if (labParaValue == null)
            {
                return;
            }
            // The parameter's control type decides below whether the picked cell is previewed as a
            // date.
            var paraType = Convert.ToInt32(ht["paraEditType"]);

            // The wizard hides while a range is picked and reappears in the finally block, even if
            // picking throws.
            Visible = false;
            try
            {
            Range rng = ExcelHelper.GetSelectRange();
            if (rng != null && paraControl != null)
            {
                // The address is relative A1 style with any '$' removed, so it passes
                // IsRangeAddress. Setting Text raises paraEdit_TextChanged, and the lines below
                // then store the address again and set the preview themselves.
                paraControl.Text = rng.Address[false, false,
                    XlReferenceStyle.xlA1, false, false].Replace("$", "");
                var index = Convert.ToInt32(ht["index"]);
                ParaValues[index] = rng.Address[false, false,
                    XlReferenceStyle.xlA1, false, false].Replace("$", "");
                if (rng.Count > 1)
                {
                    var arrs = rng.Value2 as object[,];
                    if (paraType == 2)
                    {
                        // For a multi-cell range on a date parameter, only the top-left cell is
                        // previewed. Value2 arrays start at index 1, so [1, 1] is that cell.
                        var paraDate = DateTime.FromOADate(Convert.ToDouble(arrs[1, 1]));
                        labParaValue.Text = string.Format("\"{0}\"", paraDate.ToShortDateString());
                    }
                    else
                    {
                        labParaValue.Text = OutputObjects(rng.Value2 as object[,]);
                    }
                }
                else
                {
                    if (rng.Value2 != null)
                    {
                        if (paraType == 2)
                        {
                            // A single cell on a date parameter is read as an OLE Automation date
                            // serial and shown as a quoted short date.
                            var paraDate = DateTime.FromOADate(double.Parse(rng.Value2.ToString()));
                            labParaValue.Text = string.Format("\"{0}\"", paraDate.ToShortDateString());
                        }
                        else
                        {
                            labParaValue.Text = Convert.ToString(rng.Value2);
                        }
                    }
                    else
                    {
                        // A single empty cell is previewed as "0".
                        labParaValue.Text = "0";
                    }
                }
            }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                Visible = true;
            }
        }

        /// <summary>
        ///     对于多单元格的区域地址 彼此分开 列用逗号分开 行用分号分
        /// </summary>
        /// <param name="os">区域地址</param>
        /// <returns></returns>
        private string OutputObjects(object[,] os)
        {
            // Builds a preview such as {1,2;3,4} for a 2-by-2 range: commas separate columns and
            // semicolons separate rows. Empty cells appear as 0.
            const int maxLen = MAX_OUTPUT_STRING_LENGTH;
            var s = "{";
            // Loops start at 1 because Excel's Value2 arrays are 1-based.
            for (int i = 1; i <= os.GetLength(0); i++)
            {
                for (int j = 1; j <= os.GetLength(1); j++)
                {
                    string _os = string.Empty;
                    if (os[i, j] == null)
                    {
                        _os = "0";
                    }
                    else
                    {
                        _os = os[i, j].ToString();
                    }
                    var _len = _os.Length;
                    // This is the room left in the budget. A cell is appended whole only if it
                    // leaves s at 25 characters or fewer, and one separator follows, so s never
                    // exceeds 26 and the room never goes negative.
                    var _maxLen = maxLen - s.Length;
                    if (_len < _maxLen)
                    {
                        s += _os;
                    }
                    else
                    {
                        // The cell that does not fit is cut to the remaining room and "..." is
                        // appended. The preview then ends without a closing brace.
                        s += _os.Substring(0, _maxLen);
                        return s += "...";
                    }
                    if (j != os.GetLength(1))
                    {
                        s += ",";
                    }
                }
                if (i != os.GetLength(0))
                {
                    s += ";";
                }
            }
            s += "}";
            return s;
        }

        /// <summary>
        ///     当点击确定的时候，表示要输出该公式到相应的单元格中
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // No formula is written when there is no current range. The form then stays open.
                if (ExcelGlobals.CurrentRange == null)
                {
                    return;
                }
                // Parameter values are joined with commas. realLength remembers where the string
                // ended after the last required parameter or the last non-empty optional one.
                var strParams = string.Empty;
                var realLength = 0;
                for (int i = 0; i < ParaValues.Length; i++)
                {
                    strParams += ParaValues[i];
                    if (i < RequiredFuncParaList.Count || !string.IsNullOrEmpty(ParaValues[i]))
                    {
                        // Required parameters always count, even when empty. With 2 required and
                        // values A1, B1, "", "", the joined text A1,B1,, is cut back to A1,B1.
                        // With A1, B1, "", 4 it stays A1,B1,,4.
                        realLength = strParams.Length;
                    }
                    if (i < ParaValues.Length - 1)
                    {
                        strParams += ",";
                    }
                }
                if (realLength != 0)
                {
                    strParams = strParams.Substring(0, realLength);
                }

                var cellFormula = Convert.ToString(ExcelGlobals.CurrentSingleCell.Formula);
                // A selection of more than one cell receives the call as one array formula over
                // the whole selection. A single cell receives an ordinary formula.
                if (((Range) ExcelGlobals.Application.Selection).Count > 1)
                {
                    ((Range) ExcelGlobals.Application.Selection).FormulaArray =
                        string.Format("={0}({1})", fun.FuncName, strParams);
                }
                else
                {
                    ExcelGlobals.CurrentSingleCell.Formula = string.Format("={0}({1})", fun.FuncName, strParams);
                }

                ((Range) ExcelGlobals.Application.Selection).Address[false, false,
                    XlReferenceStyle.xlA1, false, false].Replace("$", "");
                string strFormula = Convert.ToString(ExcelGlobals.CurrentSingleCell.Formula);
                if (string.IsNullOrEmpty(strFormula))
                {
                    strFormula = "";
                }
                // Close is cancelled by FunctionParameterWizard_FormClosing, so the form only
                // hides. It is not disposed.
                Close();
            }
            catch (Exception ex)
            {
                // Errors from writing the formula are logged, and the form then stays open for
                // another attempt.
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        ///     取消函数输出 直接关闭此窗体
        /// </summary>
        /// <param name="sender">事件参数</param>
        /// <param name="e">事件参数</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Like every Close here, this ends in the FormClosing handler and only hides the form.
            Close();
        }

        /// <summary>
        ///     判断是否是数值
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>是数值 或者 不是数值</returns>
        private static bool IsNumeric(string value)
        {
            // Every part of the pattern is optional, so "", "+", "." and "12." all count as
            // numeric, along with ordinary numbers such as -3.5.
            return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
        }

        /// <summary>
        ///     判断是否是单元格的地址
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>是单元格的地址 或者 不是单元格的地址</returns>
        private static bool IsRangeAddress(string value)
        {
            // Accepts one cell such as b12 or AB3, or one range such as A1:C10, in either letter
            // case. Addresses with '$' or a sheet name do not match and are treated as text by
            // paraEdit_TextChanged.
            return Regex.IsMatch(value, @"(^[A-Za-z]{1,3}[0-9]+$)|((^[A-Za-z]{1,3}[0-9]+):([A-Za-z]{1,3}[0-9]+$))");
        }

        #endregion

        private void FunctionParameterWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is always cancelled and the form only hides, so the shared instance survives
            // for the next SingleShow. xlMain keeps Excel's window handle (taken once, in the
            // constructor), so every SingleShow opens the form owned by Excel's window.
            // Without this cancel the form would be disposed, and the cached static instance would
            // then throw when shown again.
            e.Cancel = true;
            Hide();
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // These are the Windows message ids for a key press and a system key press.
            const int WM_SYSKEYDOWN = 0x0104;
            const int WM_KEYDOWN = 0x100;
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        // Escape goes through Close, which the FormClosing handler turns into a
                        // hide.
                        this.Close();
                        break;
                }
            }
            // Returning false marks no key as handled, so every key, Escape included, still
            // continues through normal processing.
            return false;
        }

    }
}
