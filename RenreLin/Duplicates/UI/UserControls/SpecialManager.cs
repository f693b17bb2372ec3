/*
 * Hosts a panel where the user picks a special topic, sets its filters and sector tree, and then
 * inserts an Excel formula of the form =EM_ST("code",...) into a new worksheet.
 * ShowSpecialTopicForModSpecialtopic loads a topic through SetBaseFormState, which sets the global
 * report type from the category code, builds the layout control into panel1, and binds the block
 * tree in panel2. When btnadd is clicked, CombinationString reads the filters through
 * GetFilterMode and GetEffectiveFilters, adds the checked tree codes, and builds the formula text.
 * If that text is too long, setExpress moves long arguments into cells of a hidden parameter
 * sheet. GetSpecialSerialObject builds a SpecialParamObject from the same filters and from static
 * CreateSpecialControl data. The static StaticSpecialManager, the static CommonService flags and
 * the CreateSpecialControl fields are shared by all of these members, so the order of calls
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LanraVel;
using RenreLin.Utils;
using TalreRo.Entity;
using RenreLin.OfficeData;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialCommon;
using TalreRo.Util;
using PriroVel;
using System.Runtime.InteropServices;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;
using GalraNix.Globals;
using TalreRo.Data;
using RenreLin.ST;
using System.Text;

namespace RenreLin.UI.UserControls
{
    /// <summary>
    /// 专题统计页面菜单
    /// </summary>
    [ComVisible(true)]    
    public class SpecialManager : CyriTo.ControlBase
    {
        /// <summary>
        /// Sequential layout keeps the fields in declared order, so the struct can be marshalled to
        /// native code field by field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            /// <summary>
            /// LPStr marshals the string as a pointer to a null-terminated ANSI string.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string lpData;
        }

        /// <summary>
        /// 向专题Form传送表达式委托
        /// </summary>
        /// <param name="expression"></param>
        public delegate void SetExpression(string expression);
        /// <summary>
        /// 专题Form向插件发送表达式消息
        /// </summary>
        private const int WM_COPYDATA = 258;

        /// <summary>
        /// 静态专题页面控件
        /// </summary>
        public static SpecialManager StaticSpecialManager;

        /// <summary>
        /// 静态具体绑定类信息
        /// </summary>
        public static BindingType StaticBindingType;

        /// <summary>
        /// 专题对象
        /// </summary>
        private ModSpecialtopic _modSpecialtopic;

        /// <summary>
        /// 专题数据加载
        /// </summary>
        public LoadSpecialData LoadSpecialData;

        /// <summary>
        /// 具体绑定类信息
        /// </summary>
        public BindingType BindingType;

        /// <summary>
        /// 页面通用内容
        /// </summary>
        public CommonContant CommonContant;
        /// <summary>
        /// 排版帮助类
        /// </summary>
        public LayoutlHelper LayoutlHelper;
        /// <summary>
        ///  基础界面对象
        /// </summary>
        private TalreRo.SpecialLayoutDetails _specialLayoutDetails;

        /// <summary>
        /// 数据源路径
        /// </summary>
        private string _dataSourcePath;

        /// <summary>
        /// 是否显示板块
        /// </summary>
        private bool _isShowBlock;

        /// <summary>
        /// 标示是不是全部筛选
        /// </summary>
        public bool AllFilter = false;

        /// <summary>
        /// 上一个专题显示的分类代号
        /// </summary>
        private EBlockCategory _gategoryCode = EBlockCategory.All;

        /// <summary>
        /// 上一个专题显示的分类代号
        /// </summary>
        private EBlockCategory _oldEBlockCategory = EBlockCategory.All;

        /// <summary>
        /// 获取或设置是否显示板块
        /// </summary>
        public bool IsShowBlock
        {
            get { return _isShowBlock; }
            set { _isShowBlock = value; }
        }

        /// <summary>
        /// 特殊字符，用于解析
        /// </summary>
        private string StrOrderValue;

        /// <summary>
        /// 页面构造对象
        /// </summary>
        public SpeicalPageInfo SpeicalPageInfo;

        /// <summary>
        /// Code名称
        /// </summary>
        private string codename = String.Empty;
        /// <summary>
        /// Code名称
        /// </summary>
        public string Codename
        {
            get
            {
                return codename;
            }
            set
            {
                codename = value;
            }
        }

        /// <summary>
        /// 筛选项
        /// </summary>
        private List<FilterMode> listmode = null;

        /// <summary>
        ///  存放特殊参数数据
        /// </summary>
        private Dictionary<string, SpecialParamObject> dir = new Dictionary<string, SpecialParamObject>();

        /// <summary>
        /// 有效的数据列
        /// </summary>
        private List<GridColumn> list = null;

        /// <summary>
        /// 筛选项键值
        /// </summary>
        protected Dictionary<string, string> FilterKeys = new Dictionary<string, string>();

        /// <summary>
        /// panel1 holds the layout control, and GetFilterMode reads filter values from its first
        /// child. panel2 holds the block tree, and its Visible flag decides whether tree codes are
        /// added to the formula and to the parameter object.
        /// </summary>
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.Button btnadd;
        private SpecialTreeList specialblockTreeList;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造专题表达式字符串
        /// </summary>
        public string ConstructorString
        {
            // Each read rebuilds the expression, so it also refreshes listmode as a side effect of
            // GetFilterMode.
            get
            {
                return CombinationString();
            }
        }

        /// <summary>
        /// 特殊参数对象,在Excel界面用到
        /// </summary>
        public SpecialParamObject SpecialParam { get; set; }

        /// <summary>
        /// 返回表达式参数
        /// </summary>
        /// <returns></returns>
        public SpecialParamObject GetSpecialSerialObject()
        {
            // Returns null when CreateSpecialControl.gridcolumn is null, meaning no data columns
            // are configured. Otherwise it fills the object from the filter control, the static
            // column data and the dirparam settings.
            var specialParam = new SpecialParamObject();
            // Sets the field list, keeping only non-null columns. GetColumGroups and GetOrders
            // iterate over it, so this assignment must come before them.
            list = CreateSpecialControl.gridcolumn != null ? CreateSpecialControl.gridcolumn.FindAll(x => x != null) : null;
            if (list != null)
            {
                // GetFilterMode reads panel1.Controls[0] without checking the count, so a layout
                // control must already be loaded into panel1.
                GetFilterMode();
                if (listmode != null)
                {
                    // Copies the list without null entries, so later consumers can skip null
                    // checks.
                    specialParam.ListFilterMode = listmode.FindAll(x => x != null);
                }
                specialParam.Fields = new List<string>();
                foreach (var item in CreateSpecialControl.columnname)
                {
                    specialParam.Fields.Add(item.Key);
                }
                // Each dirparam key is optional, and a missing key leaves that property at its
                // default.
                if (CreateSpecialControl.dirparam.Count > 0)
                {
                    if (CreateSpecialControl.dirparam.ContainsKey("DataSourceName"))
                    {
                        specialParam.DataSourceName = CreateSpecialControl.dirparam["DataSourceName"];
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("StatisticsEngName"))
                    {
                        specialParam.StatisticsEngName = CreateSpecialControl.dirparam["StatisticsEngName"];
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("NeedToGroup"))
                    {
                        // Convert.ToBoolean on a string accepts "True" or "False" in any case and
                        // returns false for null. Any other text throws FormatException, which is
                        // not caught here.
                        specialParam.NeedToGroup = Convert.ToBoolean(CreateSpecialControl.dirparam["NeedToGroup"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("PageCount"))
                    {
                        // Convert.ToInt32 on a null string gives 0, and non-numeric text throws
                        // FormatException.
                        specialParam.Pagecount = Convert.ToInt32(CreateSpecialControl.dirparam["PageCount"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("Block"))
                    {
                        specialParam.Block = Convert.ToBoolean(CreateSpecialControl.dirparam["Block"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("BlockColumnName"))
                    {
                        specialParam.BlockColumnName = CreateSpecialControl.dirparam["BlockColumnName"];
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("BlnRemoteFilterBlock"))
                    {
                        specialParam.BlnRemoteFilterBlock = Convert.ToBoolean(CreateSpecialControl.dirparam["BlnRemoteFilterBlock"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("NativeRespond"))
                    {
                        specialParam.NativeRespond = Convert.ToBoolean(CreateSpecialControl.dirparam["NativeRespond"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("BlnCompoundGrowthRate"))
                    {
                        specialParam.BlnCompoundGrowthRate = Convert.ToBoolean(CreateSpecialControl.dirparam["BlnCompoundGrowthRate"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("BlnCompoundAverage"))
                    {
                        specialParam.BlnCompoundAverage = Convert.ToBoolean(CreateSpecialControl.dirparam["BlnCompoundAverage"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("TogetherInTopOrEnd"))
                    {
                        specialParam.TogetherInTopOrEnd = Convert.ToBoolean(CreateSpecialControl.dirparam["TogetherInTopOrEnd"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("ColumnsAsc"))
                    {
                        specialParam.ColumnsAsc = Convert.ToBoolean(CreateSpecialControl.dirparam["ColumnsAsc"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("BlnOverCaption"))
                    {
                        specialParam.BlnOverCaption = Convert.ToBoolean(CreateSpecialControl.dirparam["BlnOverCaption"]);
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("TogetherName"))
                    {
                        specialParam.TogetherName = CreateSpecialControl.dirparam["TogetherName"];
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("TogetherBandCaption"))
                    {
                        specialParam.TogetherBandCaption = CreateSpecialControl.dirparam["TogetherBandCaption"];
                    }
                    if (CreateSpecialControl.dirparam.ContainsKey("RptRequestConnString"))
                    {
                        specialParam.RptRequestConnString = CreateSpecialControl.dirparam["RptRequestConnString"];
                    }
                }
                // Both helpers return null rather than an empty dictionary when no column
                // qualifies.
                specialParam.ColumGroups = GetColumGroups();
                specialParam.Orders = GetOrders();
                // Marks the client as Excel before ReceiveFilter runs, because that method only
                // acts when ISCLIENT is EXCEL.
                CommonService.ISCLIENT = ClientType.EXCEL;
                // The tree is passed to CommonContant so that code receiving ScommonContant can
                // read the current checked state.
                CommonContant.SpecialBlockTreeList = specialblockTreeList;
                specialParam.ScommonContant = CommonContant;
                specialParam.IsHandle = SpecialStaticData.IsBand;

                // Tree keys are added only while the block panel is shown. When it is hidden, Keys
                // keeps its default.
                if (panel2.Visible)//显示板块
                {
                    specialParam.Keys = ((TorroVan.BlockTreeList.TreeListBase)specialblockTreeList).CheckedChildNodes.Keys;
                }
                specialParam.Columnname = CreateSpecialControl.columnname;
                // gridcolumn is known to be non-null here, because list was derived from it and
                // was checked above.
                specialParam.GridColumn = CreateSpecialControl.gridcolumn.ToArray();

                ReceiveFilter(specialParam);
                return specialParam;
            }
            return null;
        }

        /// <summary>
        /// 初始化静态对象
        /// </summary>
        public static void InitStaticSpecialManager()
        {
            // Idempotent: once an instance exists, later calls leave it and its helpers untouched.
            if (StaticSpecialManager != null)
            {
                return;
            }
            StaticSpecialManager = new SpecialManager();
            StaticSpecialManager.LayoutlHelper = new LayoutlHelper();
            StaticSpecialManager.LoadSpecialData = new LoadSpecialData();

            // LayoutlHelper and the manager share one LoadSpecialData instance, so both read the
            // same topic directory data.
            StaticSpecialManager.LayoutlHelper.LoadSpecialData = StaticSpecialManager.LoadSpecialData;//初始化静态变量，用于读取xml文件目录
            StaticSpecialManager.CommonContant = new CommonContant();
        }


        /// <summary>
        /// 释放静态资源
        /// </summary>
        public static void DisposeStaticSpecialManager()
        {
            // Requires StaticSpecialManager to be set, either by InitStaticSpecialManager or by a
            // btnadd click. Otherwise Dispose is called on null.
            StaticSpecialManager.Dispose();

        }

        public SpecialManager()
        {
            // btnadd is created inside InitializeComponent, so the Click handler can only be
            // attached after it runs.
            InitializeComponent();
            // Gives _specialLayoutDetails an instance before any topic is loaded. NewLayout later
            // replaces it with the detail built for the chosen topic.
            _specialLayoutDetails = new TalreRo.SpecialLayoutDetails();
            btnadd.Click += btnadd_Click;
        }

        /// <summary>
        /// The message id in WM_COPYDATA re-enables the insert button and restores its caption,
        /// undoing the processing state set in btnadd_Click. That message is not passed on to the
        /// base class.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_COPYDATA:
                    btnadd.Enabled = true;

                    btnadd.Text = SpecialConstData.addinformation;
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// 插入按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnadd_Click(object sender, EventArgs e)
        {
            // Without a selected topic code there is nothing to build, so the user is told to
            // choose a topic and no sheet is created.
            if (string.IsNullOrEmpty(((TalreRo.BaseControls.IForm)_specialLayoutDetails).ModSpecialtopic.SpecialTopicCode))
            {
                var service = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                service.ShowMessageBox("错误", "请选择专题!", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.SyncReport);
                return;
            }
            try
            {
                // The clicked instance becomes the static manager, replacing any instance created
                // by InitStaticSpecialManager.
                StaticSpecialManager = this;
                // The window handle is published as an int. The button stays disabled with the
                // processing caption until WndProc receives WM_COPYDATA or a topic is loaded
                // again.
                SpecialStaticData.SpecialHandle = this.Handle.ToInt32();
                btnadd.Enabled = false;
                btnadd.Text = SpecialConstData.processing;
                // The string starts with "=" unless no topic is set, so writing it to a cell makes
                // Excel treat it as a formula.
                string c = GetNewCombinationString();

                Microsoft.Office.Interop.Excel.Range _Range = null;
                // A new sheet named after the current node receives the formula in cell A1.
                Microsoft.Office.Interop.Excel.Worksheet oSheet = ExcelHelper.CreateNewWorkSheet(SpecialConstData.currentNodeText);
                _Range = oSheet.get_Range("A1");
                _Range.Value2 = c;
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the button stays disabled with the processing
                // caption.
                GalraNix.Helper.LogHelper.Error(ex);
            }
            finally
            {

            }
        }

        /// <summary>
        /// 返回一个插入的字符
        /// </summary>
        /// <returns></returns>
        private string GetNewCombinationString()
        {
            // At 255 characters or more, setExpress shortens the formula by moving long arguments
            // into cells. This matches Excel's limit on text constants inside a formula.
            string express;
            express = CombinationString();
            if (express.Length >= 255)
            {
                express = setExpress(express);
            }
            return express;
        }

        /// <summary>
        /// 复杂规则处理
        /// </summary>
        /// <param name="express"></param>
        private string setExpress(string express)
        {
            // This local dir maps each long argument value to the cell address where it was
            // written. It hides the field of the same name.
            Dictionary<string, string> dir = new Dictionary<string, string>();//键存搜索项，值存单元格位置
            Excel.Worksheet oSheet = null;
            Excel.Range oRange = null;

            // Reuses an existing sheet named "<node>参数" in the active workbook if there is one, so
            // repeated inserts for the same node write to the same parameter sheet.
            foreach (Excel.Worksheet sheet in ((Excel._Application)GalraNix.Globals.ExcelGlobal.Application).ActiveWorkbook.Worksheets)
            {
                if (sheet.Name == SpecialConstData.currentNodeText + "参数")
                {
                    oSheet = sheet;
                    break;
                }
            }
            if (oSheet == null)
            {
                oSheet = ExcelHelper.CreateNewWorkSheet(SpecialConstData.currentNodeText + "参数");
            }
            // VeryHidden keeps the parameter sheet out of the Unhide dialog, while formulas can
            // still reference it.
            oSheet.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;
            oSheet.ClearArrows();

            List<string> cstCellAddress = new List<string>();
            List<string> cstCellValue = new List<string>();
            // Top-level pieces of the whole formula, split on every comma. Pieces that hold a long
            // value are later replaced in place by a cell reference.
            string[] cstStatement = express.Split(',');

            // Column letters for the parameter cells. A long value's position among the long
            // values picks its column: first A, second B, third C.
            cstCellAddress.Add("A");
            cstCellAddress.Add("B");
            cstCellAddress.Add("C");

            // Takes the text after the first "(" and trims trailing ")" to get the bare argument
            // list. For example, =EM_ST("T","A#B#") gives "T","A#B#" before splitting.
            int position = express.IndexOf('(') + 1;
            string temp = express.Substring(position);
            string str = temp.TrimEnd(')');
            string[] filter = str.Split(',');
            for (int j = 0; j < filter.Length; j++)
            {
                // Only arguments longer than 100 characters are moved. Quotes are stripped so the
                // cell holds the raw value, while the formula piece still contains that value as a
                // substring.
                if (filter[j].Length > 100)//大于一定长度时替换
                {
                    filter[j] = filter[j].Replace("\"", "");
                    cstCellValue.Add(filter[j]);
                }
            }

            for (int t = 0; t < cstCellValue.Count; t++)
            {
                // Only "#" lists, which CombinationString builds from multi-value filters, are
                // written to cells. Longer plain values stay in the formula.
                if (cstCellValue[t].Contains("#"))
                {
                    string[,] dataArray = new string[1, 1];
                    dataArray[0, 0] = cstCellValue[t];
                    string cell = cstCellAddress[t] + "1";
                    oRange = oSheet.get_Range(cell);
                    oRange.Value = dataArray;
                    // A repeated long value keeps the first address it was given, so every
                    // argument containing it points to that cell.
                    if (!dir.ContainsKey(cstCellValue[t]))
                    {
                        dir.Add(cstCellValue[t], cell);
                    }
                }
            }

            foreach (var item in dir)
            {
                for (int j = 0; j < cstStatement.Length; j++)
                {
                    // Matches by substring. A piece like "A#B#...", with its quotes, contains the
                    // stripped key, so the whole piece, quotes included, becomes a sheet reference
                    // such as node参数!A1.
                    if (cstStatement[j].Contains(item.Key))
                    {
                        cstStatement[j] = SpecialConstData.currentNodeText + "参数!" + item.Value;
                    }
                }
            }
            StringBuilder CstStringBuilder = new StringBuilder();
            // Rejoins the pieces with commas, in their original order.
            for (int j = 0; j < cstStatement.Length; j++)
            {
                CstStringBuilder.Append(cstStatement[j]);
                if (j < cstStatement.Length - 1)
                {
                    CstStringBuilder.Append(",");
                }
            }

            // If the last argument was replaced, its closing ")" was replaced with it, so the
            // parenthesis is added back. For example, =EM_ST("T",node参数!A1 becomes
            // =EM_ST("T",node参数!A1).
            if (!CstStringBuilder.ToString().Contains(")"))
            {
                CstStringBuilder.Append(")");
            }

            return CstStringBuilder.ToString();
        }

        /// <summary>
        /// 获取选中节点的Code
        /// </summary>
        /// <returns></returns>		
        private string GetTreeListcode()
        {
            // A hidden block panel means no block selection, so the formula gets no tree argument.
            if (!panel2.Visible)
            {
                return "";
            }
            // Each checked node id is followed by "$". For example, ids 1 and 2 give "1$2$", and
            // no checked nodes give "".
            StringBuilder sb = new StringBuilder();
            List<string> checkBlockcode = specialblockTreeList.GetCheckedNodeIds();
            for (int i = 0; i < checkBlockcode.Count; i++)
            {
                sb.Append(checkBlockcode[i].ToString());
                sb.Append("$");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 接受表达式并且对他进行分解
        /// </summary>
        
        public void ReceiveFilter(SpecialParamObject spobj)
        {
            // Without configured data columns, only an error is logged and the object is left as
            // it is.
            if (CreateSpecialControl.gridcolumn == null)
            {
                CommonService.Log(new Exception("数据源没有配置,或者配置有错误,请重新配置"));
                return;
            }

            if (spobj.ListFilterMode != null)
            {
                if (CommonService.ISCLIENT == ClientType.EXCEL)
                {
                    //如果用户没有相应权限，则不允许进行操作
                    if (!CyriTo.Authentication.IsDebtMember && CommonContant.CurSpeicalPageInfo.CurModSpecialtopic.SpecialTopicCode == "100000000013421")
                    {
                        TalreRo.SpecialEntity.Delegate.RefreshForm showMessageBox = new TalreRo.SpecialEntity.Delegate.RefreshForm(this.ShowMessageBox);
                    }
                    else
                    {

                    }
                }
                else
                {
                    
                }
            }
        }

        /// <summary>
        /// Parameterless void, matching the RefreshForm delegate it is wrapped in. Shows a
        /// no-permission notice through the app service.
        /// </summary>
        public void ShowMessageBox()
        {
            CommonContant.App.ShowMessageBox("提醒", "您没有此功能权限！", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.FileExport);
        }

        /// <summary>
        /// 取得含有GROUPTYPE属性列
        /// </summary>
        /// <returns></returns>
        private Dictionary<GROUPTYPE, string> GetColumGroups()
        {
            // Maps each group type to the column that uses it. If two columns share a group type,
            // the later one in list wins.
            Dictionary<GROUPTYPE, string> dir = new Dictionary<GROUPTYPE, string>();
            foreach (GridColumn gridcolumn in list)
            {
                if (gridcolumn.IsGroup != GROUPTYPE.NONE)
                    dir[gridcolumn.IsGroup] = gridcolumn.Name;
            }
            if (dir.Count > 0)
                return dir;

            return null;
        }

        /// <summary>
        /// 取得含有OrderBy属性列
        /// </summary>
        /// <returns></returns>
        protected Dictionary<String, bool> GetOrders()
        {
            // Stays null until the first OrderBy column is found, so callers get null rather than
            // an empty dictionary when no column is sorted.
            Dictionary<String, bool> orders = null;
            foreach (GridColumn gridcolumn in list)
            {

                if (gridcolumn.OrderBy)
                {
                    if (orders == null)
                        orders = new Dictionary<String, bool>();
                    // Column name to IsAsc. A repeated name keeps the last value.
                    orders[gridcolumn.Name] = gridcolumn.IsAsc;

                    // StrOrderValue is a comma-joined list of name-plus-direction entries. It
                    // keeps growing across calls, because nothing in this class clears it.
                    if (StrOrderValue != null)
                    {
                        StrOrderValue += ",";
                    }
                    StrOrderValue = StrOrderValue + gridcolumn.Name + (gridcolumn.IsAsc ? " DESC" : " ASC");
                }
            }
            return orders;
        }

        private void GetFilterMode()
        {
            // The filter control is expected as the first child of panel1's first control. With no
            // such child, the filter list becomes empty rather than null.
            if (panel1.Controls[0].Controls.Count > 0)
            {
                var c = panel1.Controls[0].Controls[0] as SCCompanyLnszieE;
                List<FilterMode> fds = ((TalreRo.Controls.IUserControl)c).GetParameters();
                // Sorting by BindParam fixes the order of the filters, and that order becomes the
                // order of the formula arguments after the topic code.
                fds.Sort(
                  (FilterMode a, FilterMode b) =>
                  {
                      return a.BindParam.CompareTo(b.BindParam);
                  }
                );
                // Can return null when gridcolumn is null. Callers test listmode for null before
                // using it.
                listmode = GetEffectiveFilters(fds);
            }
            else
            {
                listmode = new List<FilterMode>();
            }
        }

        /// <summary>
        /// 合成切片字符串
        /// </summary>
        /// <returns></returns>
        public string CombinationString()
        {
            // Returns "" when no topic is selected. GetNewCombinationString then returns it
            // unchanged, because its length is below 255.
            if (string.IsNullOrEmpty(((TalreRo.BaseControls.IForm)_specialLayoutDetails).ModSpecialtopic.SpecialTopicCode))
            {
                return "";
            }
            // Example result: topic "T", an array filter {"A","","B"}, a plain value 5 and checked
            // tree ids 1 and 2 give =EM_ST("T","A#B#","5","1$2$").
            StringBuilder sb = new StringBuilder("=EM_ST(\"" + ((TalreRo.BaseControls.IForm)_specialLayoutDetails).ModSpecialtopic.SpecialTopicCode + "\"");

            if (panel1.Controls.Count >= 1)
            {
                GetFilterMode();
                if (listmode != null)
                {
                    foreach (FilterMode filterMode in listmode)
                    {
                        sb.Append(",");
                        // Array values are joined with "#" after each non-empty item, and empty
                        // items are skipped. setExpress looks for this "#" when deciding which
                        // long arguments to move.
                        if (((object)filterMode.Value).GetType() == typeof(string[]))
                        {
                            var value = filterMode.Value as string[];

                            sb.Append("\"");
                            for (int i = 0; i < value.Length; i++)
                            {
                                if (string.IsNullOrEmpty(value[i]))
                                {
                                    continue;
                                }
                                sb.Append(value[i]);
                                sb.Append("#");
                            }
                            sb.Append("\"");
                        }
                        else if (!string.IsNullOrEmpty(filterMode.Value.ToString())&&//获取的筛选项的值
                            filterMode.ControlType==FilterMode.ContnrolModeType.WebSearch)
                        {
                            // A non-empty WebSearch value gets a trailing "@" inside its quotes,
                            // marking it for parsing by the formula's consumer.
                            sb.Append("\"" + filterMode.Value);
                            //用于解析的字符
                            sb.Append("@");
                            sb.Append("\"");
                        }
                        else
                        {
                            sb.Append("\"" + filterMode.Value + "\"");

                        }
                    }
                }
            }
            else
            {
                // With no layout control in panel1, listmode is reset to empty and only the topic
                // code and tree codes are emitted.
                listmode = new List<FilterMode>();
            }

            string sr = GetTreeListcode();
            if (!string.IsNullOrEmpty(sr))
            {
                sb.Append(",\"" + sr + "\"");
            }
            // The closing parenthesis is always added, even when there are no filters. setExpress
            // relies on it when it trims ")".
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// //组合(默认|全部|单选自设)、范围(值1|至(文本框)|值2)，在构造表达式时获取具体值即可；（先实现如下标示，功能先不实现）
        /// 取有效的过滤器，
        /// 如果某一项设置了过滤项的，那么过滤项也需要加入
        /// </summary>
        /// <returns></returns>
        private List<FilterMode> GetEffectiveFilters(List<FilterMode> filterModes)
        {
            // Removals and additions are collected in these lists and applied after the loop,
            // because changing filterModes while iterating it would throw
            // InvalidOperationException.
            List<FilterMode> listdelete = new List<FilterMode>();
            List<FilterMode> listadd = new List<FilterMode>();
            // Null, not an empty list, signals that no columns are configured.
            if (CreateSpecialControl.gridcolumn == null)
                return null;

            foreach (FilterMode fd in filterModes)
            {
                FilterMode fdC = fd;
                List<GridColumn> listcolumn = new List<GridColumn>();

                foreach (GridColumn gridcolumn in CreateSpecialControl.gridcolumn)
                {
                    // A column responds to a filter when ResponseFilter is set and either its Name
                    // or its ResponseFilterName equals the filter's BindParam.
                    if ((gridcolumn.Name == fdC.BindParam || gridcolumn.ResponseFilterName == fdC.BindParam) &&
                        gridcolumn.ResponseFilter)
                        listcolumn.Add(gridcolumn);
                    else
                    {
                        // A combo filter whose selected item and value both name this column is
                        // stored as the hidden-control filter. The break then stops scanning the
                        // remaining columns for this filter.
                        if (fdC.Tag is ComboxItem)
                        {
                            ComboxItem item = (ComboxItem)fdC.Tag;
                            if (gridcolumn.Name == item.Value && (string)fdC.Value == gridcolumn.Name)
                            {
                                SpecialStaticData._filterModeHideControl = fdC;
                                break;
                            }
                        }
                    }
                }


                // The first matching column updates the original filter in place, and every
                // further match gets its own clone. For example, BindParam "D" matching column "D"
                // and column "E" (ResponseFilterName "D") keeps the original on D and adds a clone
                // bound to E.
                if (listcolumn.Count > 0)
                {
                    GridColumn gdc = null;
                    // Clones are built before the original is changed below, so each one copies
                    // the untouched Value and Filter. Reversing the order would feed already
                    // formatted strings, no longer DateTime, into the clones.
                    for (int i = 1; i < listcolumn.Count; i++)
                    {
                        FilterMode fdCC = (FilterMode)fdC.Clone();
                        gdc = listcolumn[i];
                        // A column's own ResponseColumnFilter overrides the filter kind unless it
                        // is NONE.
                        fdCC.Filter = gdc.ResponseColumnFilter != FILTER.NONE
                            ? gdc.ResponseColumnFilter
                            : fdC.Filter;
                        // The clone is rebound to the column's Name only when the column answers
                        // through ResponseFilterName and is not itself the bound column.
                        if (!string.IsNullOrEmpty(gdc.ResponseFilterName) &&
                            fdC.BindParam != gdc.Name)
                        {
                            fdCC.BindParam = listcolumn[i].Name;
                        }
                        else
                        {
                            fdCC.BindParam = fdC.BindParam;
                        }
                        fdCC.Value = fdC.Value;
                        // CustomDate shifts a DateTime value first. FilterDateValueFormat then
                        // turns the result into a string, so the format step sees the adjusted
                        // date.
                        if (listcolumn[i].CustomDate != null && fdC.Value is DateTime)
                            fdCC.Value = CommonService.GetCustomDate(listcolumn[i].CustomDate, (DateTime)fdC.Value);
                        if (!string.IsNullOrEmpty(listcolumn[i].FilterDateValueFormat) && fdCC.Value is DateTime)
                        {
                            fdCC.Value = ((DateTime)fdCC.Value).ToString(listcolumn[i].FilterDateValueFormat);
                        }
                        listadd.Add(fdCC);
                    }
                    //第一项得单独操作
                    gdc = listcolumn[0];
                    if (gdc.ResponseColumnFilter != FILTER.NONE)
                    {
                        fdC.Filter = gdc.ResponseColumnFilter;
                    }
                    if (!string.IsNullOrEmpty(gdc.ResponseFilterName) &&
                        fdC.BindParam != gdc.Name)
                    {
                        fdC.BindParam = listcolumn[0].Name;
                    }
                    if (gdc.CustomDate != null && fdC.Value is DateTime)
                        fdC.Value = CommonService.GetCustomDate(gdc.CustomDate, (DateTime)fdC.Value);
                    if (!string.IsNullOrEmpty(gdc.FilterDateValueFormat) && fdC.Value is DateTime)
                    {
                        fdC.Value = ((DateTime)fdC.Value).ToString(gdc.FilterDateValueFormat);
                    }
                }
                else
                {
                    // A filter with no responding column is dropped only when FilterKeys is
                    // non-empty and lacks its BindParam. With an empty FilterKeys every filter is
                    // kept.
                    if (fdC.BindParam != null && FilterKeys.Count > 0 && (FilterKeys != null && !FilterKeys.ContainsKey(fdC.BindParam)))
                        listdelete.Add(fdC);
                }
            }

            foreach (FilterMode fdt in listdelete)
            {
                FilterMode fdC = fdt;
                filterModes.Remove(fdC);
            }


            // Clones go to the end, after the sorted originals, so their formula arguments follow
            // all the sorted ones.
            filterModes.AddRange(listadd);

            return filterModes;

        }

        /// <summary>
        /// 加载专题
        /// </summary>
        /// <param name="bt"></param>
        public void ShowSpecialTopicForModSpecialtopic(BindingType bt)
        {
            // The static copy lets other code read the binding of the most recently loaded topic.
            StaticBindingType = bt;
            try
            {
                // Clears the previous topic's layout before SetBaseFormState builds the new one
                // into panel1.
                panel1.Controls.Clear();
                // Loading a topic also resets the button, which clears a processing state left
                // over from an earlier insert.
                btnadd.Enabled = true;
                btnadd.Text = SpecialConstData.addinformation;
                _dataSourcePath = System.IO.Path.Combine(CommonContant.App.SdataDir, "SpecialReports");
                _modSpecialtopic = bt.Entity as ModSpecialtopic;
                // Bindings whose Entity is not a ModSpecialtopic are ignored after the panel has
                // been cleared.
                if (_modSpecialtopic == null)
                    return;
                if (_modSpecialtopic != null)
                {
                    // When no layout detail was built, panel1 is hidden and the block panel fills
                    // the control.
                    var isSetBaseFormState = SetBaseFormState(_modSpecialtopic, null);
                    if (!isSetBaseFormState)
                    {
                        panel1.Visible = false;
                        panel2.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        panel2.Dock = DockStyle.Fill;
                        panel1.Visible = true;
                    }
                    ((TalreRo.BaseControls.IForm)_specialLayoutDetails).ModSpecialtopic = _modSpecialtopic;
                    ((TalreRo.BaseControls.IForm)_specialLayoutDetails).AllowFilter = AllFilter;
                    // CommonContant and LayoutlHelper are given to the detail only while it has no
                    // SpecialManager set.
                    if (((TalreRo.BaseControls.IForm)_specialLayoutDetails).SpecialManager == null)
                    {
                        ((TalreRo.BaseControls.IForm)_specialLayoutDetails).CommonContant = CommonContant;
                        ((TalreRo.BaseControls.IForm)_specialLayoutDetails).LayoutlHelper = LayoutlHelper;
                    }
                    // TypeName was set moments earlier by InitStatus inside SetBaseFormState.
                    // Mac-type topics take the Mac path.
                    if (CommonService.TypeName != TalreRo.SpecialCommon.CommonService.SpeicalType.MacType)
                    {
                        ShowNewForm(_modSpecialtopic);
                    }
                    else
                    {
                        ShowNewMacForm(_modSpecialtopic);
                    }

                    _specialLayoutDetails.BlnAddUi = false;
                    _specialLayoutDetails.Dock = DockStyle.Fill;
                    // The detail from NewLayout is placed in panel1, where GetFilterMode and
                    // CombinationString read it.
                    panel1.Controls.Add(_specialLayoutDetails);
                }
            }
            catch (Exception ex)
            {
                GalraNix.Helper.LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 当前为插入Mac界面
        /// </summary>
        /// <param name="oSpecialtopic"></param>
        private void ShowNewMacForm(ModSpecialtopic oSpecialtopic)
        {
            try
            {
                var modSpecialtopic = oSpecialtopic;
                ((TalreRo.BaseControls.IForm)_specialLayoutDetails).ModSpecialtopic = modSpecialtopic;
                _modSpecialtopic = modSpecialtopic;
                // Resets the data index so the newly shown topic starts from its first data entry.
                CommonContant.ObjDataIndex = 0;
            }
            catch (Exception ex)
            {
                GalraNix.Helper.LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 打开一个新窗体
        /// </summary>
        /// <param name="o"></param>
        public void ShowNewForm(object o)
        {
            try
            {
                var modSpecialtopic = o as ModSpecialtopic;
                ((TalreRo.BaseControls.IForm)_specialLayoutDetails).ModSpecialtopic = modSpecialtopic;
                _modSpecialtopic = modSpecialtopic;

                // Same reset as the Mac path. Failures here are also written to the CommonService
                // log.
                CommonContant.ObjDataIndex = 0;
            }
            catch (Exception ex)
            {
                GalraNix.Helper.LogHelper.Error(ex);
                CommonService.Log(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Cbb下酒下拉框值改变时，设置基础页面的状态
        /// </summary>
        private bool SetBaseFormState(ModSpecialtopic modSpecialtopic, string filepath)
        {
            // Order matters. InitStatus sets TypeName, which NewLayout and InitBlockStatus read.
            // The previous category is saved before InitBlockStatus changes it, so
            // SetBlockShowState can rebind the tree only when the category really changed.
            bool isHasLayout = true;
            // The first three characters of the category code pick the report type. A category
            // code shorter than three characters throws ArgumentOutOfRangeException.
            InitStatus(modSpecialtopic.CateGoryCode.Substring(0, 3));
            isHasLayout = BuildLayout(modSpecialtopic.SpecialTopicCode);
            _oldEBlockCategory = _gategoryCode;
            InitBlockStatus();//初始化当前界面选定的板块类型
            SetBlockShowState(modSpecialtopic);//设置板块显示
            return isHasLayout;
        }

        /// <summary>
        /// 设置板块显示状态
        /// </summary>
        /// <param name="modSpecialtopic"></param>
        private void SetBlockShowState(ModSpecialtopic modSpecialtopic)
        {
            try
            {
                // The page info is created on first use, so the permission check in ReceiveFilter
                // can read the current topic.
                if (CommonContant.CurSpeicalPageInfo == null)
                    CommonContant.CurSpeicalPageInfo = new TalreRo.SpecialEntity.Entity.SpeicalPageInfo();
                CommonContant.CurSpeicalPageInfo.CurModSpecialtopic = modSpecialtopic;
                // BeginUpdate batches the rebinding and check-state changes. EndUpdate at the end
                // repaints once.
                specialblockTreeList.treeList.BeginUpdate();

                CommonContant.BlnManageComp = false;
                if (modSpecialtopic.IsShowBlock == 1)
                {
                    if (TalreRo.SpecialCommon.CommonService.TypeName == TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeComStatisticsType)
                    {
                        // Topics listed in SpecialBlockForSpecialTopicCodes use their mapped
                        // category. BlnManageComp is turned on only for the Dictionary category.
                        if (CommonContant.SpecialBlockForSpecialTopicCodes.ContainsKey(modSpecialtopic.SpecialTopicCode))
                        {
                            EBlockCategory blockCategory = CommonContant.SpecialBlockForSpecialTopicCodes[modSpecialtopic.SpecialTopicCode];
                            _gategoryCode = blockCategory;

                            CommonContant.BlnManageComp = blockCategory == EBlockCategory.Dictionary;
                            if (_oldEBlockCategory != _gategoryCode)
                                this.specialblockTreeList.BindSysTreeList(blockCategory);
                            // Title1 checks a fixed node id. Other categories check the node whose
                            // id is the enum's integer value, written with invariant culture.
                            if (blockCategory == EBlockCategory.Title1)
                                specialblockTreeList.SetSpeicalNodeCheckState("302001");
                            else
                                specialblockTreeList.SetSpeicalNodeCheckState(((int)blockCategory).ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            // Unmapped statistics topics show the user-defined tree with user
                            // block roots and then check a fixed node.
                            if (_oldEBlockCategory != _gategoryCode)
                            {
                                specialblockTreeList.EmShowUserBlockRoot = true;
                                specialblockTreeList.EmOnlyShowSysBlock = false;
                                specialblockTreeList.BindSysTreeList(EBlockCategory.UserDefine);
                            }
                            specialblockTreeList.SetSpeicalNodeCheckState("507013");
                        }
                    }
                    else if (TalreRo.SpecialCommon.CommonService.TypeName == TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeFundType)
                    {
                        if (CommonContant.SpecialBlockForSpecialTopicCodes.ContainsKey(modSpecialtopic.SpecialTopicCode))
                        {
                            EBlockCategory blockCategory = CommonContant.SpecialBlockForSpecialTopicCodes[modSpecialtopic.SpecialTopicCode];
                            // For this type, the tree is rebound only when the mapped category
                            // differs from both the current and the previous category.
                            if (_gategoryCode != blockCategory)
                            {
                                _gategoryCode = blockCategory;

                                if (_oldEBlockCategory != _gategoryCode)
                                {
                                    specialblockTreeList.EmShowUserBlockRoot = true;
                                    specialblockTreeList.EmOnlyShowSysBlock = false;
                                    specialblockTreeList.BindSysTreeList(blockCategory);
                                }
                            }
                            specialblockTreeList.SetSpeicalNodeCheckState(((int)blockCategory).ToString());
                        }
                        else
                        {

                        }
                    }
                    else if (_gategoryCode == EBlockCategory.General)
                    {
                        if (_oldEBlockCategory != _gategoryCode)
                        {
                            specialblockTreeList.EmShowUserBlockRoot = true;
                            specialblockTreeList.EmOnlyShowSysBlock = false;
                            specialblockTreeList.BindSysTreeList(_gategoryCode);
                        }
                        specialblockTreeList.SetSpeicalNodeCheckState("001004");
                    }
                    else
                    {
                        if (_oldEBlockCategory != _gategoryCode)
                        {
                            specialblockTreeList.BindSysTreeList(_gategoryCode);
                        }
                    }
                    // Showing the block panel docks panel1 to the top, so the layout and the tree
                    // share the space.
                    panel2.Visible = true;
                    panel1.Dock = DockStyle.Top;
                    IsShowBlock = true;
                    TalreRo.SpecialCommon.CommonService.IsShowBlock = true;
                }
                else
                {
                    // The tree is still rebound on a category change while it is hidden, so it is
                    // current when a later topic shows it.
                    if (_oldEBlockCategory != _gategoryCode)
                    {
                        specialblockTreeList.EmShowUserBlockRoot = true;
                        specialblockTreeList.EmOnlyShowSysBlock = false;
                        specialblockTreeList.BindSysTreeList(_gategoryCode);
                    }
                    IsShowBlock = false;
                    panel2.Visible = false;
                    panel1.Dock = DockStyle.Fill;
                    TalreRo.SpecialCommon.CommonService.IsShowBlock = false;
                }
                // Expands the first root so the checked nodes are visible right away.
                if (IsShowBlock && specialblockTreeList.treeList.Nodes.Count > 0)
                {
                    specialblockTreeList.treeList.Nodes[0].Expanded = true;
                }
                specialblockTreeList.treeList.EndUpdate();
            }
            catch (Exception ex)
            {
                GalraNix.Helper.LogHelper.Error("板块加载异常", ex);
            }
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        /// <param name="type"></param>
        private void InitStatus(string type)
        {
            // Copies the previous topic's block flag into the global before the new type is set.
            // SetBlockShowState updates both afterwards.
            TalreRo.SpecialCommon.CommonService.IsShowBlock = this.IsShowBlock;
            // Trace: a category code starting "109" gives "109" and the ThemeFund type. Five
            // prefixes share the Mac type, and any prefix not listed falls back to ThemeShare.
            switch (type)
            {
                case "120":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacType;
                    break;
                case "122":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacType;
                    break;
                case "105":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacType;
                    break;
                case "117":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacType;
                    break;
                case "121":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.MacType;
                    break;
                case "107":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeComStatisticsType;
                    break;
                case "109":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeFundType;
                    break;
                case "102":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeShareType;
                    break;
                case "111":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeSubjectType;
                    break;
                case "113":
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeHSType;
                    break;
                default:
                    TalreRo.SpecialCommon.CommonService.TypeName = TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeShareType;
                    break;
            }
        }

        /// <summary>
        /// 构建布局
        /// </summary>
        private bool BuildLayout(string filepath)
        {
            // The topic code is passed as the layout key.
            return NewLayout(filepath);
        }

        /// <summary>
        /// 新布局对象
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        private bool NewLayout(string filepath)
        {
            // Two fixed topic codes get a bare detail instead of a layout built by
            // CreateSpecialControl.
            var nodes = LayoutlHelper.GetLayoutRoot(this, filepath, null);
            TalreRo.SpecialLayoutDetails detail = null;
            if (filepath.Contains("100000000014841") || filepath.Contains("100000000014842"))
                detail = new TalreRo.SpecialLayoutDetails();
            else
                CreateSpecialControl.BuildControl(panel1, nodes, this.CommonContant, this.LayoutlHelper, out detail);
            // False tells ShowSpecialTopicForModSpecialtopic to hide panel1. _specialLayoutDetails
            // then keeps its previous instance.
            if (detail == null)
            {
                return false;
            }

            ((TalreRo.BaseControls.IForm)detail).RequestComplete += this.LayoutRequestComplete;
            detail.Dock = DockStyle.Fill;
            detail.EMName = null;
            detail.Location = new System.Drawing.Point(0, 0);
            detail.Name = "layout";
            detail.Size = panel1.Size;
            detail.TabIndex = 0;
            // The detail records the report type that InitStatus has just set.
            detail.ReportTypeName = TalreRo.SpecialCommon.CommonService.TypeName;
            detail.BringToFront();
            detail.OwnContainer = panel1;
            // Later calls such as CombinationString and btnadd_Click read the topic code through
            // this field.
            _specialLayoutDetails = detail;
            return true;
        }

        /// <summary>
        /// 请求完成事件
        /// </summary>
        void LayoutRequestComplete()
        {
        }

        /// <summary>
        /// 默认情况下优先选择版面栏目的模板，若存在某个板块选中状态有特别指出的优先，该设置应超级管理员可控制
        /// </summary>
        private void InitBlockStatus()
        {
            // Only three report types set a category here. Mac, Subject and HS topics keep
            // whatever category was set before.
            switch (TalreRo.SpecialCommon.CommonService.TypeName)
            {
                case TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeFundType://行业群
                    _gategoryCode = EBlockCategory.Industry;
                    break;
                case TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeShareType://个股
                    _gategoryCode = EBlockCategory.General;
                    break;
                case TalreRo.SpecialCommon.CommonService.SpeicalType.ThemeComStatisticsType://C32
                    _gategoryCode = EBlockCategory.UserDefine;
                    break;
            }
        }

        /// <summary>
        /// 获取ModSpecialtopic
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public ModSpecialtopic GetModSpecialtopicFromDataRow(string code)
        {
            // Returns null for a null code or when no row matches, so callers must check the
            // result.
            if (code == null)
                return null;
            DataRow dr = LoadSpecialData.GetModSpecialtopicForSpecialtopicCode(code);
            if (dr == null)
                return null;
            var c = new ModSpecialtopic()
            {
                CateGoryCode = ConvertUtil.ParseString(dr["CATEGORYCODE"]),
                SpecialTopicName = ConvertUtil.ParseString(dr["SPECIALTOPICNAME"]),
                SpecialTopicCode = dr["SPECIALTOPICCODE"].ToString(),
                SortCode = ConvertUtil.ParseInt(dr["SORTCODE"]),
                ConfigFileName = ConvertUtil.ParseString(dr["CONFIGFILENAME"]),
                IsShowBlock = ConvertUtil.ParseInt(dr["ISSHOWBLOCK"]),
                IsImportant = ConvertUtil.ParseInt(dr["IMPORTANT"])
            };
            return c;
        }

        /// <summary>
        /// 取新的专题代码
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public string NewModSpecialpic(string code)
        {
            // Follows the SameSpecialCodes mapping until the code has no further entry. For
            // example, A→B and B→C turn A into C. An empty map or an unmapped code returns the
            // input unchanged.
            if (CommonContant.SameSpecialCodes.Count == 0)
            {
                return code;
            }
            try
            {
                if (CommonContant.SameSpecialCodes.ContainsKey(code))
                {
                    code = CommonContant.SameSpecialCodes[code];
                    // Recursion handles chains of any length, one mapping step per call.
                    if (CommonContant.SameSpecialCodes.ContainsKey(code))
                        return NewModSpecialpic(code);
                    return code;
                }
            }
            catch (Exception ex)
            {
                // If a lookup fails, the error is logged and the code reached so far is returned.
                GalraNix.Helper.LogHelper.Error(ex);
            }
            return code;
        }

        private void SpecialManager_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel2 starts hidden, so GetTreeListcode returns "" until SetBlockShowState shows it.
        /// The button caption set here is replaced by SpecialConstData captions whenever a topic
        /// loads or an insert starts.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnadd = new System.Windows.Forms.Button();
            this.specialblockTreeList = new SpecialTreeList();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(174, 148);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Location = new System.Drawing.Point(0, 148);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(174, 117);
            this.panel2.TabIndex = 1;
            this.panel2.Visible = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnadd);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.panel3.Location = new System.Drawing.Point(0, 234);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(174, 31);
            this.panel3.TabIndex = 2;
            // 
            // specialblockTreeList
            // 
            this.specialblockTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // btnadd
            // 
            this.btnadd.Location = new System.Drawing.Point(84, 3);
            this.btnadd.Name = "btnadd";
            this.btnadd.Size = new System.Drawing.Size(75, 23);
            this.btnadd.TabIndex = 0;
            this.btnadd.Text = "插入";
            this.btnadd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnadd.UseVisualStyleBackColor = true;
            // 
            // SpecialManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.specialblockTreeList);
            this.Name = "SpecialManager";
            this.Size = new System.Drawing.Size(174, 265);
            this.Load += new System.EventHandler(this.SpecialManager_Load);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
