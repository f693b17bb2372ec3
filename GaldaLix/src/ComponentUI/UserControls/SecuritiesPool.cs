/*
 * Implements a WinForms control that keeps a user-chosen pool of securities: a list box shows the
 * picks, and four synchronized Hashtables index them by bare code, by full code, and by full code
 * to a Stock/Bond category. Entries arrive by three paths: batch import through BKImportForm, the
 * manual ImportByManual dialog, and SecurityCallBack, the ISecurityCallBack entry point; the text
 * box hands its input to SecuAsstAPI with this control as an argument. Each add path dedupes on
 * the bare-code table, enforces MaxNumber when IsMaxNumber is set, and raises
 * ListBoxItemChangedHandler after every item it adds. DeleteOne and ClearAll undo the same tables
 * and the fund list, then raise the same event, while OpenEvent and InsertEvent forward button
 * clicks to subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using TorroVan.BlockDetails;

using LanraVel;

using GaldaLix.ComponentUI.Assist;

using GalraNix.Entity;


using PriroVel;

using PriroVel.Data;


namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// 证券池控件
    /// </summary>
    public class SecuritiesPool : UserControl, ISecurityCallBack
    {


        /// <summary>
        /// Read by btnOpenPanel_Click and ExchangeText; nothing in this class assigns it, so only
        /// the OpenFlag setter changes it.
        /// </summary>
        private bool _openFlag = false;// 初始状态的按钮标记
        private SecuAsstLoadType loadSecuType;
        /// <summary>
        /// When false the limit is ignored; when true an add is allowed only while the list box
        /// holds fewer than MaxNumber items, so with the default 30 the 31st pick is refused with a
        /// message.
        /// </summary>
        public bool IsMaxNumber = false;//证券池组控件是否进行限制
        public int MaxNumber = 30;//数量

        #region global list
        /// <summary>
        /// Key is the bare code (the import paths cut the text after the last '.', the callback
        /// uses SecurityCode as given), value is the name; every add path checks this table for
        /// duplicates.
        /// </summary>
        private readonly Hashtable _htSecucode = System.Collections.Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Holds the same keys and values as _htSecucode; the two are added, removed and cleared
        /// together, so the ContainsKey check on _htSecucode also keeps this table's Add from
        /// meeting a duplicate key.
        /// </summary>
        private readonly Hashtable _htSecuEmCode = System.Collections.Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Key is the full code (column 0 with its suffix, or EmCode from the callback), value is
        /// the name; it is filled even for rows whose bare code is already pooled.
        /// </summary>
        private readonly Hashtable _htSecucode_market = System.Collections.Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Same keys as _htSecucode_market, value is the category string from GetTypeFromSecuType;
        /// entries are added and removed in step with that table, so its ContainsKey check guards
        /// this Add too.
        /// </summary>
        private readonly Hashtable _htSecucode_market_SecuType = System.Collections.Hashtable.Synchronized(new Hashtable());
        #endregion
        /// <summary>
        /// Must equal the initial text the designer gives teSecurities, because teSecurities_Enter
        /// clears the box only on an exact match.
        /// </summary>
        private string tips = "在此输入证券简称或编码 @ 键盘精灵";
        List<EBlockCategory> blockCategory;
        PriroVel.SecurityAssistantControlNew securityForm;
        SectorCategorys moduleSectorCategorys;
        private List<string> fundCodeList;
        /// <summary>
        /// Static, so all SecuritiesPool instances share one reference; btnSelectMore_Click and
        /// OpenSelectMoreForm each replace it with a new form.
        /// </summary>
        private static BKImportForm importForm = null;
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TextBox teSecurities;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnOpenPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnSelectMore;
        private System.Windows.Forms.Button btnDelSelected;
        private System.Windows.Forms.Button btnDelAll;
        private System.Windows.Forms.ListBox lbcSecuPool;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel_top;
        private System.Windows.Forms.Panel panel_middle;
        private System.Windows.Forms.Panel panel_bottom;

        public SecuritiesPool()
        {
            InitializeComponent();
            fundCodeList = new List<string>();
        }

        public bool OpenFlag
        {
            get { return _openFlag; }

            set { _openFlag = value; }
        }


        /// <summary>
        /// 载入证券池数据源 
        /// </summary>
        public void SecuritiesPoolLoad()
        {
            InitializeSecuAssistantControl();
        }

        /// <summary>
        /// 公开证券池文字指引方法
        /// </summary>
        public void ExChangeOpeningText(bool boolFlag)
        {
            ExchangeText(boolFlag);
        }

        /// <summary>
        /// 板块类别
        /// </summary>
        public List<EBlockCategory> BlockCategoryList
        {
            get { return blockCategory; }
            set { blockCategory = value; }
        }

        /// <summary>
        /// 以代码作为Key的HastTable
        /// </summary>
        public Hashtable SecuInfo
        {
            get { return this._htSecucode; }
        }

        public Hashtable SecuInfoContainMarket
        {
            get
            {
                return this._htSecucode_market;
            }
        }
        /// <summary>
        /// 包含证券类型
        /// </summary>
        public Hashtable SecuInfoContainMarketAndSecuType
        {
            get
            {
                return this._htSecucode_market_SecuType;
            }
        }

        /// <summary>
        /// 以代码作为Key的HastTable
        /// </summary>
        public Hashtable SecuGaCodeInfo
        {
            get { return this._htSecuEmCode; }
        }

        /// <summary>
        /// Builds a new list of keys on every read, so edits to the returned list do not reach the
        /// pool, and its order is Hashtable order, not insertion order.
        /// </summary>
        public List<string> SecuCodeCollection
        {
            get
            {
                return GetAllKeyStringInHashTable(this._htSecucode);
            }
        }

        public IList<string> SecuCodeContainMarketCollection
        {
            get
            {
                return GetAllKeyStringInHashTable(this._htSecucode_market);
            }
        }

        /// <summary>
        /// Calls ToString on each key; an empty table gives an empty list.
        /// </summary>
        private List<string> GetAllKeyStringInHashTable(Hashtable hsTable)
        {
            List<string> myList = new List<String>();
            foreach (DictionaryEntry de in hsTable)
            {
                myList.Add(de.Key.ToString());
            }
            return myList;
        }

        /// <summary>
        /// 自定义证券代码
        /// </summary>
        public PriroVel.SecurityAssistantControlNew SecurityForm
        {
            get { return securityForm; }
            set { securityForm = value; }
        }

        /// <summary>
        /// 行业分类
        /// </summary>
        public SectorCategorys ModuleSectorCategorys
        {
            get { return moduleSectorCategorys; }
            set { moduleSectorCategorys = value; }
        }
        /// <summary>
        /// 返回基金代码集和
        /// </summary>
        public List<string> FundCodeList
        {
            get { return fundCodeList; }
            // Private, so only SecurityCallBack's null check can replace the list from inside;
            // outside code can still clear or add to the list it gets.
            private set { fundCodeList = value; }
        }


        /// <summary>
        /// 批量选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuSelectMore_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowMoreSelect();
        }
        /// <summary>
        /// 删除选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteOne();
        }
        /// <summary>
        /// 清空列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ClearAll();
        }
        /// <summary>
        /// 批量导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectMore_Click(object sender, EventArgs e)
        {
            // A new dialog is made on every click; block categories are handed over only when a
            // non-empty list was set.
            importForm = new BKImportForm();
            if (BlockCategoryList != null && blockCategory.Count > 0)//加载板块类别
                importForm.BlockCategoryList = BlockCategoryList;
            importForm.ShowDialog();
            //添加属性
            if (importForm.DialogResult == DialogResult.OK)
            {
                // Columns are read by position: 0 is the full code, 1 the name, 3 the type code
                // passed to GetTypeFromSecuType.
                DataTable dt = importForm.importControl.CurrentSectorView.Table;
                string tempCode;
                foreach (DataRow dr in dt.Rows)
                {
                    // Cuts at the last '.', so "100.A" gives "100" and a code with no dot is kept
                    // whole; this bare code keys _htSecucode and _htSecuEmCode.
                    tempCode = dr[0].ToString().Contains(".") ? dr[0].ToString().Substring(0, dr[0].ToString().LastIndexOf('.')) : dr[0].ToString();
                    if (!_htSecucode.ContainsKey(tempCode))
                    {
                        //是否超过最大数值
                        if (!IsMaxNumber || lbcSecuPool.Items.Count < MaxNumber)
                        {

                            // The list item stores the full code and a "code[name]" text, which
                            // DeleteOne later reads back to find the table keys.
                            lbcSecuPool.Items.Add(new ExcelKeyValueType<string, string>(dr[0].ToString(), dr[0].ToString() + "[" + dr[1].ToString() + "]"));
                            _htSecucode.Add(tempCode, dr[1].ToString());
                            _htSecuEmCode.Add(tempCode, dr[1].ToString());
                            // Raised once per added row, so importing ten new codes notifies
                            // subscribers ten times.
                            if (ListBoxItemChangedHandler != null)//加载事件
                                ListBoxItemChangedHandler(lbcSecuPool, new EventArgs());
                        }
                        else
                        {
                            MessageBox.Show("最多添加[" + MaxNumber + "]只证券");
                            // Leaves the loop at the first refused row; that row and every later
                            // one are also kept out of the market tables.
                            break;
                        }
                    }
                    // Runs even when the bare code was already pooled, so "100.B" after "100.A"
                    // stays out of the list but still gets its own market-table entry.
                    if (!_htSecucode_market.ContainsKey(dr[0].ToString()))
                    {
                        _htSecucode_market.Add(dr[0].ToString(), dr[1].ToString());
                        _htSecucode_market_SecuType.Add(dr[0].ToString(), GetTypeFromSecuType(dr[3].ToString()));
                    }
                }
            }
        }
        /// <summary>
        /// 根据证券类型获取类别
        /// </summary>
        /// <param name="marketType">证券类型</param>
        /// <returns></returns>
        private object GetTypeFromSecuType(string marketType)
        {
            // Codes "1" to "4" and any unmatched value, including an empty string, give "Stock";
            // "8" to "10" give "Bond".
            string category = "Stock";
            switch (marketType)
            {
                case "1":
                case "2":
                case "3":
                case "4":
                    category = "Stock";
                    break;
                case "8":
                case "9":
                case "10":
                    category = "Bond";
                    break;
                default:
                    break;
            }
            return category;
        }

        /// <summary>
        /// 创建线程信息
        /// </summary>
        /// <param name="threadDialogWithProcess"></param>
        /// <returns></returns>
        private static ThreadInfoClass InstaceThreadInfoClass(out ThreadDialogWithProcess threadDialogWithProcess)
        {
            // Params must stay integer text, because InitializeThreadForm runs int.Parse on it.
            threadDialogWithProcess = new ThreadDialogWithProcess();
            threadDialogWithProcess.Text = "正在查询数据……";
            return new ThreadInfoClass { ShowForm = threadDialogWithProcess, Params = "123" };
        }
        /// <summary>
        /// 初始化证券助手
        /// </summary>
        private void InitializeSecuAssistantControl()
        {
            if (SecurityForm != null)
            {
            }
        }

        /// <summary>
        /// 证券的描述
        /// </summary>
        /// <param name="secuAbbr"></param>
        /// <param name="secuCode"></param>
        /// <returns></returns>
        private string GetSecurityDesc(string secuAbbr, string secuCode)
        {
            // For example ("abc", "100") gives "abc[ 100 ]", with spaces inside the brackets,
            // unlike the "code[name]" texts the add paths build.
            return string.Format("{0}[ {1} ]", secuAbbr, secuCode);
        }

        #region 批量输入
        /// <summary>
        /// 打开手动导入
        /// </summary>
        private void ShowMoreSelect()
        {
            // The using block disposes the dialog once its rows have been copied.
            using (ImportByManual manualForm = new ImportByManual())
            {
                manualForm.StartPosition = FormStartPosition.CenterScreen;
                manualForm.ShowDialog();
                if (manualForm.DialogResult == DialogResult.OK)
                {
                    // Nothing is added when the dialog returns no view, no table or zero rows.
                    if (manualForm.OImportByManualControl.CurrentSectorView == null
                        || manualForm.OImportByManualControl.CurrentSectorView.Table == null
                        || manualForm.OImportByManualControl.CurrentSectorView.Table.Rows.Count < 1) return;
                    string tempCode;
                    foreach (DataRow dr in manualForm.OImportByManualControl.CurrentSectorView.Table.Rows)
                    {
                        // Same row handling as btnSelectMore_Click: column 0 full code, 1 name, 3
                        // type, and hitting the limit breaks the loop and skips the remaining
                        // rows.
                        tempCode = dr[0].ToString().Contains(".") ? dr[0].ToString().Substring(0, dr[0].ToString().LastIndexOf('.')) : dr[0].ToString();
                        if (!_htSecucode.ContainsKey(tempCode))
                        {
                            //是否超过最大数值
                            if (!IsMaxNumber || lbcSecuPool.Items.Count < MaxNumber)
                            {
                                lbcSecuPool.Items.Add(new ExcelKeyValueType<string, string>(dr[0].ToString(), dr[0].ToString() + "[" + dr[1].ToString() + "]"));
                                _htSecucode.Add(tempCode, dr[1].ToString());
                                _htSecuEmCode.Add(tempCode, dr[1].ToString());
                                if (ListBoxItemChangedHandler != null)//加载事件
                                    ListBoxItemChangedHandler(lbcSecuPool, new EventArgs());
                            }
                            else
                            {
                                MessageBox.Show("最多添加[" + MaxNumber + "]只证券");
                                break;
                            }
                        }
                        if (!_htSecucode_market.ContainsKey(dr[0].ToString()))
                        {
                            _htSecucode_market.Add(dr[0].ToString(), dr[1].ToString());
                            _htSecucode_market_SecuType.Add(dr[0].ToString(), GetTypeFromSecuType(dr[3].ToString()));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 清空
        /// </summary>
        private void ClearAll()
        {
            // Everything is kept if the user picks Cancel.
            DialogResult result = MessageBox.Show("确认清空证券代码吗?", "确定", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                this.ClearSecuPool();
                // ClearSecuPool leaves FundCodeList alone, so it is emptied here separately.
                this.FundCodeList.Clear();
                if (ListBoxItemChangedHandler != null)//加载事件
                    ListBoxItemChangedHandler(lbcSecuPool, new EventArgs());
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        private void DeleteOne()
        {
            if (lbcSecuPool.SelectedItem != null)
            {
                // Value holds the full code; cutting it at the last '.' recovers the bare key of
                // _htSecucode, so "100.A" gives "100".
                string tempCode = ((ExcelKeyValueType<string, string>)lbcSecuPool.SelectedItem).Value.ToString();
                string GACode = tempCode.Contains(".") ? tempCode.Substring(0, tempCode.LastIndexOf('.')) : tempCode;
                string text = ((ExcelKeyValueType<string, string>)lbcSecuPool.SelectedItem).Text.ToString();
                // For a Text of "100.A[ABC]" textCode becomes "100.A"; a Text without '[' leaves
                // textCode equal to GACode.
                string textCode = GACode;
                if (text.IndexOf('[') > -1)
                {
                    textCode = text.Substring(0, text.IndexOf('['));
                }

                if (_htSecucode.ContainsKey(GACode))
                {
                    _htSecucode.Remove(GACode);
                    _htSecuEmCode.Remove(GACode);
                }
                // Both candidate keys are removed from each market table, because an item may have
                // been stored there under either its Value or the code part of its Text.
                if (_htSecucode_market.ContainsKey(tempCode)) _htSecucode_market.Remove(tempCode);
                if (_htSecucode_market.ContainsKey(textCode)) _htSecucode_market.Remove(textCode);
                if (_htSecucode_market_SecuType.ContainsKey(tempCode)) _htSecucode_market_SecuType.Remove(tempCode);
                if (_htSecucode_market_SecuType.ContainsKey(textCode)) _htSecucode_market_SecuType.Remove(textCode);
                // The fund list holds EmCode strings, so it is matched against the code part of
                // the Text.
                if (FundCodeList.Contains(textCode))
                    FundCodeList.Remove(textCode);

                // The item leaves the list box after the tables are updated, so subscribers
                // notified next see a consistent state.
                lbcSecuPool.Items.Remove(lbcSecuPool.SelectedItem);

                if (ListBoxItemChangedHandler != null)//加载事件
                    ListBoxItemChangedHandler(lbcSecuPool, new EventArgs());
            }
        }

        private void btnOpenPanel_Click(object sender, EventArgs e)
        {
            // With no OpenEvent subscriber the click does nothing, not even the arrow change; the
            // current flag is passed as the sender argument.
            if (_openHandler != null)
            {
                _openHandler(_openFlag, e);
                ExchangeText(_openFlag);
            }

        }

        private void dropDownButton1_Click(object sender, EventArgs e)
        {
            DeleteOne();
        }

        private void ExchangeText(bool flag)
        {
            // The arrow follows _openFlag: true shows "<<", false shows ">>".
            if (_openFlag)
                btnOpenPanel.Text = "<<";
            else
                btnOpenPanel.Text = ">>";
        }
        #endregion




        #region 公共方法
        /// <summary>
        /// 清空证券池
        /// </summary>
        public void ClearSecuPool()
        {
            // Neither empties FundCodeList nor raises ListBoxItemChangedHandler; callers that need
            // either do it themselves, as ClearAll does.
            _htSecucode.Clear();
            _htSecuEmCode.Clear();
            _htSecucode_market.Clear();
            _htSecucode_market_SecuType.Clear();
            lbcSecuPool.Items.Clear();
        }

        /// <summary>
        /// 隐藏插入按钮
        /// </summary>
        public void HideInsertButton()
        {
            btnInsert.Visible = false;
        }

        /// <summary>
        /// 隐藏展开按钮
        /// </summary>
        public void HideOpenPanelBtn()
        {
            this.btnOpenPanel.Hide();
        }

        /// <summary>
        /// 隐藏插入及展开按钮
        /// </summary>
        /// <param name="BlockHide">匹配</param>
        /// <param name="DeleteHide">删除</param>
        /// <param name="InsertHide">插入</param>
        /// <param name="OpenPanelHide">展开</param>
        public void HideButton(bool BlockHide, bool DeleteHide, bool InsertHide, bool OpenPanelHide)
        {
            // Each Visible takes its argument as given, so true shows the button and false hides
            // it; btnSelectMore follows BlockHide.
            this.btnSelectMore.Visible = BlockHide;
            this.btnInsert.Visible = InsertHide;
            this.btnOpenPanel.Visible = OpenPanelHide;
        }

        /// <summary>
        /// 隐藏插入及展开按钮
        /// </summary>
        public void HideButton()
        {
            // Passes false for all, which hides the batch-select, insert and open buttons.
            this.HideButton(false, false, false, false);
        }

        #endregion
        #region 相关事件

        /// <summary>
        /// The sender is lbcSecuPool; it is raised after each single add, each delete and each
        /// confirmed clear, but not by ClearSecuPool.
        /// </summary>
        public event EventHandler ListBoxItemChangedHandler;

        public SecuAsstLoadType LoadSecuType
        {
            get { return loadSecuType; }
            set { loadSecuType = value; }
        }

        /// <summary>
        /// Backing delegate for OpenEvent, kept in a field so btnOpenPanel_Click can call it
        /// directly.
        /// </summary>
        private EventHandler _openHandler;
        /// <summary>
        /// 触发展开函数
        /// </summary>
        public event EventHandler OpenEvent
        {
            add { _openHandler += value; }
            remove { _openHandler -= value; }
        }
        /// <summary>
        /// Backing delegate for InsertEvent, called by btnInsert_Click.
        /// </summary>
        private EventHandler _insertHandler;
        /// <summary>
        /// 插入事件
        /// </summary>
        public event EventHandler InsertEvent
        {
            add { _insertHandler += value; }
            remove { _insertHandler -= value; }
        }
        #endregion

        #region 界面事件
        private void SecuritiesPool_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 证券代码输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void teSecurities_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, including when teSecurities_Enter clears the placeholder;
            // the designer attaches this handler after setting the initial text, so that text does
            // not trigger it.
            SecuAsstAPI.Show(teSecurities, teSecurities, this, GetSecuAsstBlockType());
        }

        private SecuAsstBlockType GetSecuAsstBlockType()
        {
            // Choices that cover several kinds combine flags with |; 全部证券 and any unlisted value
            // both give ok.
            switch (LoadSecuType)
            {
                case SecuAsstLoadType.全部证券: return SecuAsstBlockType.ok;
                case SecuAsstLoadType.沪深三板: return SecuAsstBlockType.gu | SecuAsstBlockType.sanban;
                case SecuAsstLoadType.沪深股票: return SecuAsstBlockType.gu;
                case SecuAsstLoadType.基金: return SecuAsstBlockType.fund;
                case SecuAsstLoadType.债券: return SecuAsstBlockType.zhai;
                case SecuAsstLoadType.指数: return SecuAsstBlockType.zhi;
                case SecuAsstLoadType.股票基金: return SecuAsstBlockType.gu | SecuAsstBlockType.fund | SecuAsstBlockType.fundOther;
                case SecuAsstLoadType.股票基金指数: return SecuAsstBlockType.gu | SecuAsstBlockType.fund | SecuAsstBlockType.zhi | SecuAsstBlockType.fundOther;
                case SecuAsstLoadType.沪深股票债券: return SecuAsstBlockType.gu | SecuAsstBlockType.zhai;
                default: return SecuAsstBlockType.ok;
            }
        }
        /// <summary>
        /// 证券代码输入控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void teSecurities_KeyDown(object sender, KeyEventArgs e)
        {
            SecuAsstAPI.KeyDownEvent(teSecurities, e);
        }
        /// <summary>
        /// 证券助手的选中后的处理事件
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(LanraVel.Security security)
        {
            // A security without EmCode is ignored entirely.
            if (security.EmCode == null) return;
            // The duplicate check uses SecurityCode as given, with no suffix cutting, unlike the
            // import paths.
            if (!_htSecucode.ContainsKey(security.SecurityCode))
            {
                //是否超过最大数值
                if (!IsMaxNumber || lbcSecuPool.Items.Count < MaxNumber)
                {
                    lbcSecuPool.Items.Add(new ExcelKeyValueType<string, string>(security.SecurityCode, security.EmCode + "[" + security.Chinese + "]"));
                    _htSecucode.Add(security.SecurityCode, security.Chinese);
                    _htSecuEmCode.Add(security.SecurityCode, security.Chinese);
                    if (ListBoxItemChangedHandler != null)//加载事件
                        ListBoxItemChangedHandler(lbcSecuPool, new EventArgs());
                }
                else
                {
                    // Unlike the import loops there is no loop to stop; a refused item leaves the
                    // market tables and fund list untouched.
                    MessageBox.Show("最多添加[" + MaxNumber + "]只证券");
                    return;
                }
            }
            // Also runs for an already-pooled SecurityCode, so a new EmCode for that code still
            // reaches the market tables.
            if (!_htSecucode_market.ContainsKey(security.EmCode))
            {
                _htSecucode_market.Add(security.EmCode, security.Chinese);
                _htSecucode_market_SecuType.Add(security.EmCode, GetTypeFromSecuType(security.StrTypeCode));
            }
            // Only an exact Type of "基金" counts; the list is created with capacity 20 if null, and
            // an EmCode already in it is not added again.
            if (security.Type == "基金")
            {
                if (FundCodeList == null) FundCodeList = new List<string>(20);
                if (!FundCodeList.Contains(security.EmCode))
                {
                    FundCodeList.Add(security.EmCode);
                }
            }
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            if (_insertHandler != null)
            {
                // The insert button itself is passed as sender.
                _insertHandler(sender, e);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 自动实现代码

        /// <summary>
        /// Designer layout: the list box sits in panel_top, the text box in panel_middle, and the
        /// buttons in panel_bottom through tableLayoutPanel1 (a flow panel with batch select and
        /// insert, then delete, clear and open); the delete and clear buttons route to DeleteOne
        /// and ClearAll.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnInsert = new System.Windows.Forms.Button();
            this.teSecurities = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSelectMore = new System.Windows.Forms.Button();
            this.btnDelSelected = new System.Windows.Forms.Button();
            this.btnDelAll = new System.Windows.Forms.Button();
            this.btnOpenPanel = new System.Windows.Forms.Button();
            this.lbcSecuPool = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel_middle = new System.Windows.Forms.Panel();
            this.panel_bottom = new System.Windows.Forms.Panel();
            this.panel_top = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_middle.SuspendLayout();
            this.panel_bottom.SuspendLayout();
            this.panel_top.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInsert
            // 
            this.btnInsert.Location = new System.Drawing.Point(2, 29);
            this.btnInsert.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(65, 25);
            this.btnInsert.TabIndex = 10;
            this.btnInsert.Text = "插入数据";
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // teSecurities
            // 
            this.teSecurities.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.teSecurities.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.teSecurities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.teSecurities.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.teSecurities.ForeColor = System.Drawing.Color.DimGray;
            this.teSecurities.Location = new System.Drawing.Point(0, 0);
            this.teSecurities.Margin = new System.Windows.Forms.Padding(0);
            this.teSecurities.Name = "teSecurities";
            this.teSecurities.Size = new System.Drawing.Size(246, 21);
            this.teSecurities.TabIndex = 0;
            this.teSecurities.Text = "在此输入证券简称或编码 @ 键盘精灵";
            this.teSecurities.TextChanged += new System.EventHandler(this.teSecurities_TextChanged);
            this.teSecurities.Enter += new System.EventHandler(this.teSecurities_Enter);
            this.teSecurities.KeyDown += new System.Windows.Forms.KeyEventHandler(this.teSecurities_KeyDown);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.02062F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.47423F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.48837F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDelSelected, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDelAll, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOpenPanel, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 3);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(246, 28);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnSelectMore);
            this.flowLayoutPanel1.Controls.Add(this.btnInsert);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(65, 28);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // btnSelectMore
            // 
            this.btnSelectMore.Location = new System.Drawing.Point(0, 2);
            this.btnSelectMore.Margin = new System.Windows.Forms.Padding(0, 2, 2, 0);
            this.btnSelectMore.Name = "btnSelectMore";
            this.btnSelectMore.Size = new System.Drawing.Size(65, 25);
            this.btnSelectMore.TabIndex = 6;
            this.btnSelectMore.Text = "批量选择";
            this.btnSelectMore.Click += new System.EventHandler(this.btnSelectMore_Click);
            // 
            // btnDelSelected
            // 
            this.btnDelSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelSelected.Location = new System.Drawing.Point(67, 2);
            this.btnDelSelected.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnDelSelected.Name = "btnDelSelected";
            this.btnDelSelected.Size = new System.Drawing.Size(60, 25);
            this.btnDelSelected.TabIndex = 89;
            this.btnDelSelected.Text = "删 除";
            this.btnDelSelected.Click += new System.EventHandler(this.btnDelSelected_Click);
            // 
            // btnDelAll
            // 
            this.btnDelAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelAll.Location = new System.Drawing.Point(129, 2);
            this.btnDelAll.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.Size = new System.Drawing.Size(62, 25);
            this.btnDelAll.TabIndex = 90;
            this.btnDelAll.Text = "清 空";
            this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
            // 
            // btnOpenPanel
            // 
            this.btnOpenPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenPanel.Location = new System.Drawing.Point(210, 2);
            this.btnOpenPanel.Margin = new System.Windows.Forms.Padding(1);
            this.btnOpenPanel.Name = "btnOpenPanel";
            this.btnOpenPanel.Size = new System.Drawing.Size(35, 25);
            this.btnOpenPanel.TabIndex = 88;
            this.btnOpenPanel.Text = ">>";
            this.btnOpenPanel.Click += new System.EventHandler(this.btnOpenPanel_Click);
            // 
            // lbcSecuPool
            // 
            this.lbcSecuPool.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbcSecuPool.FormattingEnabled = true;
            this.lbcSecuPool.ItemHeight = 12;
            this.lbcSecuPool.Location = new System.Drawing.Point(0, 0);
            this.lbcSecuPool.Margin = new System.Windows.Forms.Padding(0);
            this.lbcSecuPool.Name = "lbcSecuPool";
            this.lbcSecuPool.Size = new System.Drawing.Size(246, 76);
            this.lbcSecuPool.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel_middle);
            this.panel1.Controls.Add(this.panel_bottom);
            this.panel1.Controls.Add(this.panel_top);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(249, 155);
            this.panel1.TabIndex = 4;
            // 
            // panel_middle
            // 
            this.panel_middle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_middle.Controls.Add(this.teSecurities);
            this.panel_middle.Location = new System.Drawing.Point(1, 93);
            this.panel_middle.Name = "panel_middle";
            this.panel_middle.Size = new System.Drawing.Size(246, 26);
            this.panel_middle.TabIndex = 9;
            // 
            // panel_bottom
            // 
            this.panel_bottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_bottom.Controls.Add(this.tableLayoutPanel1);
            this.panel_bottom.Location = new System.Drawing.Point(0, 119);
            this.panel_bottom.Name = "panel_bottom";
            this.panel_bottom.Size = new System.Drawing.Size(246, 31);
            this.panel_bottom.TabIndex = 6;
            // 
            // panel_top
            // 
            this.panel_top.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_top.Controls.Add(this.lbcSecuPool);
            this.panel_top.Location = new System.Drawing.Point(0, 0);
            this.panel_top.Margin = new System.Windows.Forms.Padding(0);
            this.panel_top.Name = "panel_top";
            this.panel_top.Size = new System.Drawing.Size(246, 93);
            this.panel_top.TabIndex = 4;
            // 
            // SecuritiesPool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SecuritiesPool";
            this.Size = new System.Drawing.Size(249, 155);
            this.Load += new System.EventHandler(this.SecuritiesPool_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel_middle.ResumeLayout(false);
            this.panel_middle.PerformLayout();
            this.panel_bottom.ResumeLayout(false);
            this.panel_top.ResumeLayout(false);
            this.ResumeLayout(false);

        }     
        #endregion

        private void teSecurities_Enter(object sender, EventArgs e)
        {
            // Only the exact placeholder is cleared, so text the user typed stays when the box
            // regains focus.
            if (teSecurities.Text.Equals(tips))
                teSecurities.Text = string.Empty;
        }


        #region 批量选择导入
        public void OpenSelectMoreForm(object parms)
        {
            // parms must be a ThreadInfoClass whose ShowForm is a ThreadDialogWithProcess;
            // InitializeThreadForm runs before the try, so a bad argument throws out of this
            // method.
            ThreadDialogWithProcess threadDialogWithProcess = InitializeThreadForm(parms);
            try
            {
                threadDialogWithProcess.SetDisplayText("正在查询数据……");
                threadDialogWithProcess.StepTo(1);
                importForm = new BKImportForm();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (threadDialogWithProcess != null)
                {
                    // End runs whether or not creating the form throws.
                    threadDialogWithProcess.End();
                }
            }
        }
        /// <summary>
        /// 初始化进度条
        /// </summary>
        /// <param name="parms">ThreadInfoClass</param>
        /// <returns></returns>
        private static ThreadDialogWithProcess InitializeThreadForm(object parms)
        {
            // The as cast yields null for any other type, and the next line then throws
            // NullReferenceException.
            ThreadInfoClass tips = parms as ThreadInfoClass;
            ThreadDialogWithProcess threadDialogWithProcess = (ThreadDialogWithProcess)tips.ShowForm;
            string j = tips.Params.ToString();
            // Throws FormatException unless Params is integer text, as the "123" set by
            // InstaceThreadInfoClass is.
            int actionType = int.Parse(j.ToString());
            int processCount = 3;
            threadDialogWithProcess.SetupThread(0, processCount);
            return threadDialogWithProcess;
        }
        #endregion

        private void btnDelSelected_Click(object sender, EventArgs e)
        {
            DeleteOne();
        }

        private void btnDelAll_Click(object sender, EventArgs e)
        {
            ClearAll();
        }
    }
}
