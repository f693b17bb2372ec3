/*
 * Builds and runs a non-modal dialog that lets the user fill in the arguments of one function and
 * writes the resulting formula into the Excel selection. SingleShow looks up the function record
 * and calls LoadFunctionPara, which reads the required and optional parameter lists from the
 * record's JSON and calls CreatParaComponent once per parameter. Each call adds a row to the
 * panel: a name label, an editor from GetControlByTypeId, a range-pick button, an empty equals
 * label and a preview label. The editor and button share one Hashtable in their Tag, and the event
 * handlers use it to update the shared ParaValues slot for that row and its preview.
 * btnConfirm_Click joins ParaValues into the formula. Closing only hides the form, so the single
 * static instance is reused for the next function.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RenreLin.functiontools;
using GalraNix.Helper;
using BrisaTia.Entity.FunctionLib;
using RenreLin.Utils;
using LanraVel;
using Range = Microsoft.Office.Interop.Excel.Range;
using XlReferenceStyle = Microsoft.Office.Interop.Excel.XlReferenceStyle;
using DevExpress.XtraEditors;
using RenreLin.Properties;
namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 财务函数向导
    /// </summary>
    public partial class FunctionParameterWizard : DevExpress.XtraEditors.XtraForm
    {
        #region 常量定义
        //组件位置X坐标
        private const int PARAMETER_COMPONENT_LOCATION_X = 10;
        //组件位置Y坐标
        private const int PARAMETER_COMPONENT_LOCATION_Y = 10;
        //组件间隔距离
        private const int PARAMETER_COMPONENT_SPACING = 25;
        //值显示的最大长度
        private const int MAX_OUTPUT_STRING_LENGTH = 26;
        #endregion

        #region 字段
        //记录每个参数的值
        private string[] ParaValues;

        //是否是第一个控件
        private bool isFirstEditControl;

        //单例实例
        private static FunctionParameterWizard _FunctionParameterWizardInstance;

        /// <summary>
        /// Set by two of the SingleShow overloads; the DataTable overload compares each row's
        /// FUNCNAME against it.
        /// </summary>
        private string _FuncName;

        /// <summary>
        /// 函数类型对象
        /// </summary>
        private PAD_FinaFunction fun = null;


        /// <summary>
        /// Filled from entry 0 of the JSON parameter list; btnConfirm_Click uses its Count to
        /// decide which leading ParaValues slots are always kept in the formula.
        /// </summary>
        private List<FuncParameter> RequiredFuncParaList = null;
        /// <summary>
        /// Filled from entry 1 of the JSON list and may be null, which LoadFunctionPara treats as a
        /// function with no optional parameters.
        /// </summary>
        private List<FuncParameter> ElectiveFuncParaList = null;

        /// <summary>
        /// 运行excel进程
        /// </summary>
        System.Windows.Forms.NativeWindow xlMain = new System.Windows.Forms.NativeWindow();

        #endregion

        #region 属性
        /// <summary>
        /// 函数向导单例实例
        /// </summary>
        public static FunctionParameterWizard FunctionParameterWizardInstance
        {
            // Created on first access and then reused; FunctionParameterWizard_FormClosing cancels
            // every close, so the instance is not disposed by closing the window.
            get
            {
                if (_FunctionParameterWizardInstance == null)
                {
                    _FunctionParameterWizardInstance = new FunctionParameterWizard();
                }
                return _FunctionParameterWizardInstance;
            }
        }

        #endregion

        /// <summary>
        /// 构造函数，将Excel主窗口作为所有者
        /// </summary>
        public FunctionParameterWizard()
        {
            InitializeComponent();
            // Attaching the Excel main window handle to xlMain lets the SingleShow overloads pass
            // it to Show as the owner window; the handle is released on cancel and on closing, and
            // LoadFunctionPara attaches it again.
            xlMain.AssignHandle(new IntPtr(ExcelGlobals.Application.Hwnd));
        }

        #region 方法
        /// <summary>
        /// 显示窗口以及初始化控件
        /// </summary>
        /// <param name="FuncName"></param>
        public void SingleShow(string FuncName)
        {
            // Loads the record by name, since fun is either null or kept from an earlier call and
            // is only reused when its FuncName matches.
            _FuncName = FuncName;
            
            // When no function record is found, LoadFunctionPara returns false and the window
            // stays hidden. Hiding first lets the reused instance be shown again with an owner
            // even when it is already on screen.
            if (LoadFunctionPara(FuncName, null))
            {
                this.Visible = false;
                this.Show(xlMain);
            }
        }

        /// <summary>
        /// 显示窗口以及初始化控件
        /// </summary>
        /// <param name="FuncName"></param>
        /// <param name="dtfunc">函数库中参数的对象数组集</param>
        public void SingleShow(string FuncName,DataTable dtfunc)
        {
            _FuncName = FuncName;
            // A fresh record is built from the table, and the last row whose FUNCNAME matches
            // wins. When no row matches, the record's FuncName will not equal FuncName, so
            // LoadFunctionPara replaces it with a lookup through FinancialFunctions.
            fun = new PAD_FinaFunction();
            for (int i = 0; i < dtfunc.Rows.Count; i ++)
            {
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
            if (LoadFunctionPara(FuncName, null))
            {
                this.Visible = false;
                this.Show(xlMain);
            }
        }

        /// <summary>
        /// 根据参数个数动态创建编辑窗口组件
        /// 该方法在函数参数定位中调用
        /// </summary>
        /// <param name="FuncName"></param>
        /// <param name="FuncParams"></param>
        public void SingleShow(string FuncName, string[] FuncParams)
        {
            // The supplied FuncParams prefill the editors by position, slot 0 going to the first
            // required parameter. This overload leaves _FuncName as it was.
            if (LoadFunctionPara(FuncName, FuncParams))
            {
                this.Visible = false;
                this.Show(xlMain);
            }
        }

        /// <summary>
        /// 根据参数个数动态创建编辑窗口组件
        /// </summary>
        /// <param name="FuncName">函数名</param>
        public bool LoadFunctionPara(string FuncName, string[] FuncParams)
        {
            //获取函数对象
            if (fun == null || fun.FuncName != FuncName)
                fun = FinancialFunctions.GetFunctionByName(FuncName);

            // Unknown function: nothing is rebuilt, and the caller skips showing the form.
            if (fun == null) return false;
            // btnCancel_Click and FunctionParameterWizard_FormClosing release the owner handle, so
            // it is attached again before the form can be shown with xlMain.
            if (xlMain.Handle == IntPtr.Zero)
                xlMain.AssignHandle(new IntPtr(ExcelGlobals.Application.Hwnd));

            // Reset so that the first editor created for this function gets TabIndex 0 and puts
            // its remark in labParaRemark.
            isFirstEditControl = true;
            //把控件都清除
            panelControl1.Controls.Clear();

            //给GroupControl赋值
            groupControl1.Text = fun.FuncChiName;
            //给标签赋值
            labFunctionInstructions.Text = fun.FuncAbstract;

            // FuncPara is expected to deserialize to at least two entries: entry 0 holds the
            // required parameters and entry 1 holds the optional ones.
            List<FuncParameterJson> FuncParaJsonList = JSONHelper.DeserializeObject<List<FuncParameterJson>>(fun.FuncPara);
            RequiredFuncParaList = FuncParaJsonList[0].ParameterValue;
            ElectiveFuncParaList = FuncParaJsonList[1].ParameterValue;

            //记录值数组长度
            int ParaValueLength = RequiredFuncParaList.Count;
            if (ElectiveFuncParaList != null)
                ParaValueLength += ElectiveFuncParaList.Count;

            // One slot per parameter, required first and then optional. Every slot starts as an
            // empty string so btnConfirm_Click can join them without null checks.
            ParaValues = new string[ParaValueLength];

            //初始化组值
            for (int indx = 0; indx < ParaValueLength; indx ++)
            {
                ParaValues[indx] = "";
            }

            // Serves as the row number, the ParaValues index and the FuncParams index all at once.
            // With 2 required and 1 optional parameter, the indexes are 0, 1, 2 and the rows sit
            // at Y = 10, 35, 60.
            int _locationy = 0;

            //判断符号赋值
            string strSymbol = "";
            //开始创建组件
            if (RequiredFuncParaList != null)
            {
                foreach (FuncParameter funcParameter in RequiredFuncParaList)
                {
                    // A required parameter gets no default of its own; only a value supplied in
                    // FuncParams at the same position is prefilled. Its label is suffixed with "
                    // *".
                    strSymbol = null;
                    if (FuncParams != null && FuncParams.Length > _locationy && FuncParams[_locationy] != null)
                        strSymbol = FuncParams[_locationy];

                    //创建必须参数组件
                    CreatParaComponent(funcParameter.ParamEngName + " *", funcParameter.ParamRemark, funcParameter.ParamControlType, strSymbol, _locationy, PARAMETER_COMPONENT_LOCATION_X, PARAMETER_COMPONENT_LOCATION_Y + _locationy * PARAMETER_COMPONENT_SPACING);
                    _locationy++;
                }
            }
            //如果有可选参数则显示
            if (ElectiveFuncParaList != null)
            {
                foreach (FuncParameter funcParameter in ElectiveFuncParaList)
                {
                    // An optional parameter takes its ParamDefaultValue only when no FuncParams
                    // were given at all. When FuncParams is given, only the value at its own
                    // position is used, otherwise the field stays empty.
                    strSymbol = "";
                    if (FuncParams == null)
                        strSymbol = funcParameter.ParamDefaultValue;
                    else if (FuncParams.Length > _locationy && FuncParams[_locationy] != null)
                        strSymbol = FuncParams[_locationy];

                    //创建可选参数组件
                    CreatParaComponent(funcParameter.ParamEngName + "  ", funcParameter.ParamRemark, funcParameter.ParamControlType, strSymbol, _locationy, PARAMETER_COMPONENT_LOCATION_X, PARAMETER_COMPONENT_LOCATION_Y + _locationy * PARAMETER_COMPONENT_SPACING);
                    _locationy ++;
                }
            }
            return true;
        }

        /// <summary>
        /// 创建一个参数编辑组件
        /// </summary>
        /// <param name="paraName">参数名</param>
        /// <param name="paraRemark">参数备注</param>
        /// <param name="paraControlType">控件类型</param>
        /// <param name="paramDefaultValue">默认控件值</param>
        /// <param name="index">组件索引</param>
        /// <param name="locaX">位置X</param>
        /// <param name="locaY">位置Y</param>
        private void CreatParaComponent(string paraName, string paraRemark, int paraControlType, string paramDefaultValue, int index, int locaX, int locaY)
        {
            //创建参数名称
            Label lablName = new Label();
            // The row layout is fixed relative to locaX: the editor sits at +88 (3px higher), the
            // pick button at +269, the equals label at +296 and the preview at +308. With locaX
            // 10, these are x = 98, 279, 306 and 318.
            lablName.Text = paraName;
            lablName.Location = new Point(locaX, locaY);
            lablName.Size = new Size(82, 14);
            panelControl1.Controls.Add(lablName);


            //创建参数编辑框控件,参数编辑框控件类型有不同的获的控件类型的方法返回
            BaseControl paraEdit = GetControlByTypeId(paraControlType, index);
            paraEdit.Location = new Point(locaX + 88, locaY - 3);
            paraEdit.Size = new Size(178, 21);
            // The handlers are attached before Tag is set at the end of this method. Any
            // TextChanged raised while the default is assigned below finds no Hashtable and
            // returns, which is why the default is copied into ParaValues by hand.
            paraEdit.TextChanged += new EventHandler(paraEdit_TextChanged);
            paraEdit.Enter += new EventHandler(paraEdit_Enter);
            panelControl1.Controls.Add(paraEdit);

            if (isFirstEditControl)
            {
                paraEdit.TabIndex = 0;
                // Only the first row's remark is shown initially; later rows replace it when their
                // editor gets focus, through paraEdit_Enter.
                labParaRemark.Text = paraRemark;
                isFirstEditControl = false;
            }



            //创建参数接收按钮
            SimpleButton btnSelect = new SimpleButton();
            btnSelect.Image = Resources.danyuange; 
            btnSelect.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            btnSelect.Location = new Point(locaX + 269, locaY);
            btnSelect.Size = new Size(21, 16);
            // All rows share one click handler, which finds its row through the Hashtable stored
            // in Tag.
            btnSelect.Click += new EventHandler(btnSelect_Click);
            panelControl1.Controls.Add(btnSelect);

            //创建等于号
            Label labEqual = new Label();
            labEqual.Text = "";
            labEqual.Location = new Point(locaX+296, locaY);
            panelControl1.Controls.Add(labEqual);

            //输出参数值Label
            Label labValue = new Label();
            labValue.Text = "";
            labValue.Location = new Point(locaX + 308, locaY);
            panelControl1.Controls.Add(labValue);

            // Type 6 is the combo whose first item is "1"; its preview is set to match the value
            // GetControlByTypeId already stored. Other combo types start with an empty preview,
            // although their slot already holds the first item's value.
            if (paraControlType == 6)
            {
                labValue.Text = "1";
            }

            //判断默认值是否为空，不为空则设置默认值
            if (!string.IsNullOrEmpty(paramDefaultValue))
            {
                // The editor text and the stored value are the raw default; only the preview is
                // resolved below.
                paraEdit.Text = paramDefaultValue;
                ParaValues[index] = paramDefaultValue;
                //如果是地址就获得具体的值
                if (IsRangeAddress(paramDefaultValue))
                {
                    Microsoft.Office.Interop.Excel.Range _range = ExcelGlobals.CurrentWorksheet.get_Range(paramDefaultValue, System.Type.Missing);
                    // A multi-cell range is previewed as a brace list through OutputObjects; a
                    // single cell is shown directly.
                    if (_range.Count > 1)
                        labValue.Text = OutputObjects(_range.Value2 as object[,]);
                    else
                    {
                        if(_range.Value2 != null)
                        {
                            double serial;
                            if (paraControlType == 2 && double.TryParse(_range.Value2.ToString(), out serial))
                            {
                                // For a date parameter (type 2), the cell holds an OLE Automation
                                // date serial. It is shown as a quoted short date, and a
                                // non-numeric cell value is shown as it is.
                                DateTime dt = DateTime.FromOADate(serial);
                                labValue.Text = string.Format("\"{0}\"", dt.ToShortDateString());
                            }
                            else
                                labValue.Text = Convert.ToString(_range.Value2);
                        }
                        else
                        {
                            // An empty single cell is previewed as "0".
                            labValue.Text = "0";
                        }
                    }
                        
                }
                else
                {
                    // A non-address default is previewed verbatim, without the quoting that
                    // paraEdit_TextChanged adds to typed text.
                    labValue.Text = paramDefaultValue;
                }
            }

            //创建当前编辑组件Hashtable对象
            Hashtable htPara = new Hashtable();
            // The keys "paraEdit", "paraEditType", "paraValue", "index" and "paraRemark" are what
            // paraEdit_TextChanged, paraEdit_Enter and btnSelect_Click read back, so renaming one
            // breaks those handlers.
            htPara["paraEdit"] = paraEdit;
            htPara["paraEditType"] = paraControlType;
            htPara["paraValue"] = labValue;
            htPara["index"] = index;
            htPara["paraRemark"] = paraRemark;
            //将Hashtable对象关联到对应的组件的Tag属性
            btnSelect.Tag = htPara;
            paraEdit.Tag = htPara;
           
        }

        /// <summary>
        /// 根据参数类型获得控件   默认使用文本框
        /// </summary>
        /// <param name="ControlTypeId"></param>
        /// <returns></returns>
        private BaseControl GetControlByTypeId(int ControlTypeId, int index)
        {
            BaseControl resControl;
            //1、日期框
            if (ControlTypeId == 2)
            {
                // Type 2 gets a date editor. Its Location here is overwritten by
                // CreatParaComponent, and its initial text is empty.
                DevExpress.XtraEditors.DateEdit devDate = new DateEdit();
                ((System.ComponentModel.ISupportInitialize)(devDate.Properties.VistaTimeProperties)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(devDate.Properties)).BeginInit();
                devDate.Location = new System.Drawing.Point(71, 78);
                devDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", 10, true, true, false, DevExpress.XtraEditors.ImageLocation.TopLeft, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new DevExpress.Utils.SerializableAppearanceObject(), "", null, null, true)});
                devDate.Text = "";
                ((System.ComponentModel.ISupportInitialize)(devDate.Properties.VistaTimeProperties)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(devDate.Properties)).EndInit();
                resControl = devDate;
            }
            //2、下拉列表
            else if (ControlTypeId >= 3 && ControlTypeId <= 11)
            {
                DevExpress.XtraEditors.ComboBoxEdit cb = new DevExpress.XtraEditors.ComboBoxEdit();

                if(ControlTypeId == 3)
                {
                    cb.Properties.Items.Add(new FunctionComboBoxItem("actual/actual", "0"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("30/360", "1"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("actual/360", "2"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("actual/365", "3"));
                }
                else if (ControlTypeId == 4)
                {
                    cb.Properties.Items.Add(new FunctionComboBoxItem("Call", "0"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("Put", "1"));
                }
                else if (ControlTypeId == 5)
                {
                    cb.Properties.Items.Add(new FunctionComboBoxItem("long", "0"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("short", "1"));
                }
                else if (ControlTypeId == 6)
                {
                    cb.Properties.Items.Add(new FunctionComboBoxItem("1", "1"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("2", "2"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("4", "4"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("12", "12"));
                }
                else if (ControlTypeId == 7)
                {
                    cb.Properties.Items.Add(new FunctionComboBoxItem("alpha", "0"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("beta", "1"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("beta2", "2"));
                }
                else if (ControlTypeId == 8)
                {
                    cb.Properties.Items.Add(new FunctionComboBoxItem("alpha", "0"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("beta", "1"));
                }
                else if (ControlTypeId == 9)
                {
                    cb.Properties.Items.Add(new FunctionComboBoxItem("Excess Return", "0"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("CAPM", "1"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("MM", "2"));
                }
                else if (ControlTypeId == 10)
                {
                    cb.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为0的输出参数", "0"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为1的输出参数", "1"));
                }
                else if (ControlTypeId == 11)
                {
                    cb.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为0的输出参数", "0"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为1的输出参数", "1"));
                    cb.Properties.Items.Add(new FunctionComboBoxItem("参数判断值为2的输出参数", "2"));
                }

                // Selecting item 0 happens before CreatParaComponent attaches the TextChanged
                // handler, so the first item's code is stored here directly. For example, type 3
                // starts with "0".
                cb.SelectedIndex = 0;
                ParaValues[index] = (cb.Properties.Items[0] as FunctionComboBoxItem).Value;
                resControl = cb;
            }
            else
            {
                resControl = new TextEdit();
                resControl.Text = "";
            }

            return resControl;
        }
        
        /// <summary>
        /// 每个编辑框文本改变时该事件被调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void paraEdit_TextChanged(object sender, EventArgs e)
        {
            // The guards drop events from controls without a row Hashtable, including those raised
            // while CreatParaComponent is still building the row.
            if (sender == null || !(sender is BaseControl))
                return;

            BaseControl baseEdit = sender as BaseControl;
            object tag = baseEdit.Tag;
            if (tag == null || !(tag is Hashtable))
                return;


            Hashtable ht = tag as Hashtable;

            if (ht["paraEdit"] == null || !(ht["paraEdit"] is BaseControl))
                return;

            Label paraValue = ht["paraValue"] as Label;
            int index = Convert.ToInt32(ht["index"]);
            // For a combo, both the stored value and the preview are the item's code, not its
            // display text. Picking "Put" stores "1". A cleared selection (-1) leaves both
            // unchanged.
            if(sender is ComboBoxEdit)
            {
                ComboBoxEdit cb = sender as ComboBoxEdit;
                if (cb.SelectedIndex > -1)
                {
                    ParaValues[index] = (cb.Properties.Items[cb.SelectedIndex] as FunctionComboBoxItem).Value;
                    paraValue.Text = (cb.Properties.Items[cb.SelectedIndex] as FunctionComboBoxItem).Value;
                }
            }
            else
            {
                string text = baseEdit.Text;
                // A trailing percent sign is ignored only for the check, so "5%" counts as numeric
                // and is stored as "5%". An empty editor also passes, which stores "" and lets
                // btnConfirm_Click drop a trailing optional parameter.
                if (IsNumeric(text.TrimEnd(new char[] { '%' })))
                {
                    ParaValues[index] = baseEdit.Text;
                    paraValue.Text = baseEdit.Text;
                }
                else if (IsRangeAddress(baseEdit.Text) && TryGetRange(baseEdit.Text) != null)
                {
                    ParaValues[index] = baseEdit.Text;
                    Microsoft.Office.Interop.Excel.Range _range = ExcelGlobals.CurrentWorksheet.get_Range(baseEdit.Text, System.Type.Missing);
                    if (_range.Count > 1)
                        paraValue.Text = OutputObjects(_range.Value2 as object[,]);
                    else 
                    {
                        // As in CreatParaComponent, an empty single cell previews as "0".
                        if(_range.Value2 != null) 
                            paraValue.Text = Convert.ToString(_range.Value2);
                        else 
                            paraValue.Text = "0";
                    }
                        
                }
                else
                {
                    //加入引号
                    ParaValues[index] = "\"" + baseEdit.Text.Trim(new char[] { '"' }) + "\"";
                    // Any other text is treated as a string literal: surrounding quotes are
                    // stripped and one pair is added back, so both abc and "abc" become "abc" in
                    // ParaValues and in the preview.
                    paraValue.Text = "\"" + baseEdit.Text.Trim(new char[] { '"' }) + "\"";
                }

            }
            
        }

        /// <summary>
        /// 编辑文本框获得焦点时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void paraEdit_Enter(object sender, EventArgs e)
        {
            // Errors while updating the remark are logged and swallowed so that focus changes
            // never raise.
            try
            {
                if (sender == null || !(sender is BaseControl))
                    return;

                BaseControl baseEdit = sender as BaseControl;
                object tag = baseEdit.Tag;
                if (tag == null || !(tag is Hashtable))
                    return;

                Hashtable ht = tag as Hashtable;

                // An empty remark leaves whatever remark was shown before.
                if (ht["paraRemark"] == null || ht["paraRemark"].ToString() == "")
                    return;

                labParaRemark.Text = ht["paraRemark"].ToString();
            }
            catch (Exception exp)
            {
                LogHelper.Error(exp);
            }
        }

        /// <summary>
        /// 选择范围按钮被单击时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (sender == null || !(sender is SimpleButton))
                return;

            // The Hashtable in the button's Tag links the button to the editor, preview label,
            // type and ParaValues index of its row.
            object tag = (sender as SimpleButton).Tag;
            if (tag == null || !(tag is Hashtable))	
                return;

            Hashtable ht =  tag as  Hashtable;
            if (ht["paraEdit"] == null || !(ht["paraEdit"] is BaseControl))
                return;

            BaseControl paraEdit = ht["paraEdit"] as BaseControl;
            if (ht["paraValue"] == null || !(ht["paraValue"] is DevExpress.XtraEditors.LabelControl) && !(ht["paraValue"] is System.Windows.Forms.Label))
                return;

            // The editor type decides below whether cell values are shown as dates.
            Label labValue = ht["paraValue"] as Label;
            int editType = Convert.ToInt32(ht["paraEditType"]);
            //隐藏窗口
            this.Visible = false;
            //在工作区选择范围
            Microsoft.Office.Interop.Excel.Range range = ExcelHelper.GetSelectRange();

            // The form is hidden while the user picks cells on the sheet. If no range comes back,
            // the row is left untouched and the form reappears.
            if (range != null && paraEdit != null)
            {
                // Setting Text fires paraEdit_TextChanged, which now finds the Tag and stores the
                // address. The lines after it then set the same value again and redo the preview
                // so that date types are handled.
                paraEdit.Text = range.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$", "");

                int index = Convert.ToInt32(ht["index"]);
                ParaValues[index] = range.get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$", "");

                // For a multi-cell date parameter, only the top-left cell is shown. Value2 arrays
                // from Excel are 1-based, so that cell is o[1,1].
                if (range.Count > 1)
                {
                    object[,] o = range.Value2 as object[,];
                    if(editType == 2)
                    {
                        DateTime dt = DateTime.FromOADate(Convert.ToDouble(o[1,1]));
                        labValue.Text = string.Format("\"{0}\"", dt.ToShortDateString());
                    }
                    else
                    {
                        labValue.Text = OutputObjects(range.Value2 as object[,]);
                    }
                    
                }
                else
                {
                    // A single empty cell previews as "0". For a date parameter, a numeric cell is
                    // converted from its OLE Automation serial and shown quoted.
                    if(range.Value2 != null) 
                    {
                        double serial;
                        if(editType == 2 && double.TryParse(range.Value2.ToString(), out serial))
                        {
                            DateTime dt = DateTime.FromOADate(serial);
                            labValue.Text = string.Format("\"{0}\"", dt.ToShortDateString());
                        }
                        else
                            labValue.Text = Convert.ToString(range.Value2);
                    }
                    else
                        labValue.Text="0";
                    
                }
            }

            //显示窗口
            this.Visible = true;
        }

        /// <summary>
        /// 对象数组的输出处理（针对Excel中单元格区域）
        /// </summary>
        /// <param name="os">数组对象</param>
        /// <returns>对象数组字符串</returns>
        private string OutputObjects(object[,] os) 
        {
            //默认为{
            string sValue = "{";
            //定义行列
            int iRow, iColum;

            // Builds a brace list in row-major order, with commas between columns and semicolons
            // between rows, so a 2x2 range of 1,2,3,4 gives "{1,2;3,4}". Indexes start at 1 to
            // match Excel's Value2 arrays, and empty cells appear as "0".
            string curString = string.Empty;
            for (int i = 1; i <= os.GetLength(0); i++)
            {
                for (int j = 1; j <= os.GetLength(1); j++)
                {
                    if (os[i, j] == null)
                        curString = "0";
                    else
                        curString = os[i, j].ToString();
                    // iRow and iColum are not coordinates. iRow is the cell text length and iColum
                    // is the room left under MAX_OUTPUT_STRING_LENGTH.
                    iRow = curString.Length;
                    iColum = MAX_OUTPUT_STRING_LENGTH - sValue.Length;
                    // When the next cell text does not fit, the part that fits is kept and "..."
                    // ends the output, with no closing brace. After "{", a 30-character value
                    // keeps 25 characters and gives 29 in total. The length never passes 26 before
                    // this check, so the Substring length is never negative.
                    if (iRow < iColum)
                        sValue += curString;
                    else
                    {
                        sValue += curString.Substring(0, iColum);
                        return sValue = sValue + "...";
                    }
                    if (j != os.GetLength(1))
                        sValue += ",";
                }
                if (i != os.GetLength(0))
                    sValue += ";";
            }
            sValue += "}";

            return sValue;
        }

        /// <summary>
        /// 确定按钮被单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a current range, nothing is written and the form stays open.
                if (ExcelGlobals.CurrentRange == null)
                    return;

                string strResult = string.Empty;

                // strResultLength marks the end of the last parameter worth keeping: every
                // required slot, plus optional slots only when non-empty. Required ["A1","B1"]
                // with optional ["",""] builds "A1,B1,," and is cut back to "A1,B1". An empty
                // optional slot followed by a filled one keeps both commas, as in "A1,B1,,3".
                int strResultLength = 0;
                //先进行合法性验证, 选择的必要参数要存在
                for (int i = 0; i < ParaValues.Length; i++)
                {
                    strResult += ParaValues[i];

                    if(i < RequiredFuncParaList.Count || !string.IsNullOrEmpty(ParaValues[i]))
                        strResultLength = strResult.Length;

                    if (i < ParaValues.Length - 1)
                        strResult += ",";
                }
                //去除多余的“,”
                if (strResultLength != 0)
                    strResult = strResult.Substring(0, strResultLength);

                string oldFormula = Convert.ToString(ExcelGlobals.CurrentSingleCell.Formula);
                //Excel中填入函数
                //工作区为域数组
                if (((Range)ExcelGlobals.Application.Selection).Count > 1)
                    ((Range)ExcelGlobals.Application.Selection).FormulaArray = string.Format("={0}({1})", fun.FuncName, strResult);
                else
                    ExcelGlobals.CurrentSingleCell.Formula = string.Format("={0}({1})", fun.FuncName, strResult);
                
                string strAddress = ((Range)ExcelGlobals.Application.Selection).get_Address(false, false, XlReferenceStyle.xlA1, false, false).Replace("$", "");
                string afterFormula = Convert.ToString(ExcelGlobals.CurrentSingleCell.Formula);
                if (String.IsNullOrEmpty(afterFormula))
                {
                    afterFormula = "";

                }
                // Close goes through FunctionParameterWizard_FormClosing, which cancels it and
                // only hides the form.
                this.Close();
            }
            catch (Exception ex)
            {
                // On any failure, such as Excel rejecting the formula, the error is logged and the
                // form stays open with its values.
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 取消按钮被单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close then reaches FunctionParameterWizard_FormClosing, so the form is hidden and
            // not disposed.
            xlMain.ReleaseHandle();
            this.Close();
        }

        /// <summary>
        /// 验证是否是有效数字
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool IsNumeric(string value)
        {
            // Accepts an optional sign, digits, at most one dot and digits. "-1.5", "12" and also
            // "", "+" and "." match, while "1e5" and "1,000" do not.
            return System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
        }

        /// <summary>
        /// 验证是否是有效的范围地址
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool IsRangeAddress(string value)
        {
            // Checks only the shape: letters followed by digits, or two such references joined by
            // a colon. "B2" and "A1:C3" match, while "$A$1", "Sheet1!A1" and "A:A" do not. Whether
            // the address resolves is left to TryGetRange.
            return System.Text.RegularExpressions.Regex.IsMatch(value,@"(^[A-Za-z]+[0-9]+$)|((^[A-Za-z]+[0-9]+):([A-Za-z]+[0-9]+$))");
        }

        /// <summary>
        /// Returns null instead of throwing when the worksheet rejects the address with a COM
        /// error.
        /// </summary>
        private static Range TryGetRange(string address)
        {
            try
            {
                return ExcelGlobals.CurrentWorksheet.get_Range(address, System.Type.Missing);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Every close, whether from the buttons, Esc or the window frame, is cancelled and becomes
        /// a hide. This keeps the singleton usable, and releasing the owner handle makes
        /// LoadFunctionPara attach it again next time.
        /// </summary>
        private void FunctionParameterWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            xlMain.ReleaseHandle();
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// 按键处理
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Esc on a key-down or system key-down closes (hides) the form. The method always
            // returns false without calling the base implementation, so it reports every key as
            // unhandled here.
            int WM_KEYDOWN = 0x100;
            int WM_SYSKEYDOWN = 0x104;

            if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        this.Close();
                        break;
                }
            }
            return false;
        }
    }
}
