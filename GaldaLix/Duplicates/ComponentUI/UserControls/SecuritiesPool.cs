/*
 * Keeps a pool of chosen securities, shown in the list box and mirrored in four synchronized
 * hashtables. Entries arrive from two bulk-import dialogs, which read DataTable rows, and from
 * SecurityCallBack, which takes one Security object; the text box passes keystrokes and text
 * changes to SecuAsstAPI along with this control as the ISecurityCallBack. Two tables are keyed by
 * the bare code and two by the market-suffixed code, and DeleteOne and ClearSecuPool remove from
 * all four. Each list-box addition, each deletion and each confirmed ClearAll invokes
 * ListBoxItemChangedHandler with the list box as sender. The open-panel and insert buttons only
 * forward their clicks to OpenEvent and InsertEvent subscribers.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CyriTo;
using LanraVel;
using BrisaTia.PublicDataBase;
using MelnoVanInterface.EntitySet;
using GalraNix.Entity;
using PriroVel;
using GaldaLix.ComponentUI.Assist;
using PriroVel.Data;

namespace GaldaLix.ComponentUI.UserControls
{
    public partial class SecuritiesPool : UserControl , ISecurityCallBack
    {
        /// <summary>
        /// With IsMaxNumber false the pool has no size limit. When it is true, adding stops once
        /// lbcSecuPool.Items.Count reaches MaxNumber; with the default 30, the 30th item is
        /// accepted and the 31st gets a message.
        /// </summary>
        public bool IsMaxNumber = false;
        public int MaxNumber = 30;
        /// <summary>
        /// Read by btnOpenPanel_Click and ExchangeText to choose the arrow text; no method here
        /// changes it apart from the OpenFlag setter.
        /// </summary>
        private bool _openFlag;

        /// <summary>
        /// Passed to BKImportForm only when it is non-null and has at least one entry.
        /// </summary>
        private List<EBlockCategory> blockCategory;

        private SecurityAssistantControlNew securityForm;

        private SectorCategorys moduleSectorCategorys;

        /// <summary>
        /// Holds the EmCode of each pooled security whose Type is "基金". SecurityCallBack adds to
        /// it, DeleteOne and ClearAll remove from it, and ClearSecuPool leaves it as is.
        /// </summary>
        private List<string> fundCodeList;

        /// <summary>
        ///  增加选项卡
        /// </summary>
        private static BKImportForm importForm;
        /// <summary>
        /// Backing delegate for ListBoxItemChangedHandler; each raise site checks it for null
        /// before invoking.
        /// </summary>
        private EventHandler ag;
        /// <summary>
        /// Bare code (market suffix removed, e.g. "600130") mapped to the security name. SecuInfo
        /// and SecuCodeCollection read it, and it is the duplicate check for list-box entries.
        /// </summary>
        private readonly Hashtable _htSecucode = Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Always written and removed together with _htSecucode, with the same key and value, so
        /// the two hold identical contents.
        /// </summary>
        private readonly Hashtable _htSecuEmCode = Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Full code with market suffix (e.g. "600130.SH") mapped to the name. It is checked
        /// separately from _htSecucode, so two suffixes of one bare code can both be stored here.
        /// </summary>
        private readonly Hashtable _htSecucode_market = Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Same keys as _htSecucode_market, with values "Stock" or "Bond" from GetTypeFromSecuType.
        /// Entries are added only when the market table lacks the key.
        /// </summary>
        private readonly Hashtable _htSecucode_market_SecuType = Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// 是否需要加载的类型
        /// </summary>
        private SecuAsstLoadType loadSecuType;
        EventHandler _openHandler;

        EventHandler _insertHandler;

        /// <summary>
        /// Must match the designer's initial teSecurities.Text exactly, or teSecurities_Enter will
        /// not clear the placeholder.
        /// </summary>
        private string tips = "在此输入证券简称或编码 @ 键盘精灵";

        /// <summary>
        /// This is user control cons
        /// </summary>
        public SecuritiesPool()
        {
            InitializeComponent();

            // Created here so that ClearAll and DeleteOne can call Clear, Contains and Remove on
            // it without a null check.
            FundCodeList  = new List<string>();
        }

        /// <summary>
        /// 设置选择框是否打开
        /// </summary>
        public bool OpenFlag
        {
            get
            {
                return _openFlag;
            }
            set
            {

                _openFlag = value;
            }
        }

        public void SecuritiesPoolLoad()
        {
            //初始化investoradded 所使用的辅助窗体
            InitializeSecuAssistantControl();
        }
        /// <summary>
        /// 改变当前界面的文字
        /// </summary>
        /// <param name="boolFlag"></param>
        public void ExChangeOpeningText(bool boolFlag)
        {
            // Forwards to ExchangeText, so the result depends on OpenFlag and not on boolFlag.
            ExchangeText(boolFlag);
        }
        #region 公开属性
        public List<EBlockCategory> BlockCategoryList
        {
            get { return blockCategory; }
            set { blockCategory = value; }
        }

        /// <summary>
        /// 外部方法获取证券代码选择池
        /// </summary>
        public Hashtable SecuInfo
        {
            get { return _htSecucode; }
        }

        /// <summary>
        /// 方便外部扩展，存储了不带对应市场的
        /// </summary>
        public Hashtable SecuInfoContainMarket
        {
            get { return _htSecucode_market; }
        }

        /// <summary>
        /// 存储带了对应市场级证券类型的信息
        /// </summary>
        public Hashtable SecuInfoContainMarketAndSecuType
        {
            get { return _htSecucode_market_SecuType; }
        }

        /// <summary>
        /// 获取群成形个算法编码
        /// </summary>
        public Hashtable SecuGaCodeInfo
        {
            get { return _htSecuEmCode; }
        }

        /// <summary>
        /// 外部方法获取证券编码集合
        /// </summary>
        public List<string> SecuCodeCollection
        {
            get
            {
                // Returns a new list on each call, so changing it does not change the pool.
                return GetAllKeyStringInHashTable(_htSecucode);
            }

        }
        /// <summary>
        /// 获取带证券市场的信息,并且以市场排序
        /// </summary>
        public IList<string> SecuCodeContainMarketCollection
        {
            get
            {
                // Returns full codes with suffixes, in the same unsorted Hashtable order as every
                // other key list here.
                return  GetAllKeyStringInHashTable(_htSecucode_market);

            }
        }
        /// <summary>
        /// 从hashtable中获取key集合
        /// </summary>
        /// <param name="hsTable"></param>
        /// <returns></returns>
        private List<string> GetAllKeyStringInHashTable(Hashtable hsTable)
        {
            // Takes a snapshot of the keys as strings. The order is the Hashtable's own
            // enumeration order, and no sorting is done. An empty table gives an empty list, never
            // null.
            List<string> codes = new List<string>();
            foreach (DictionaryEntry de in hsTable)
            {
                codes.Add(de.Key.ToString());
            }

            return codes;

        }




        /// <summary>
        /// 证券助手窗体
        /// </summary>
        public SecurityAssistantControlNew SecurityForm
        {
            get { return securityForm; }
            set { securityForm = value; }
        }

        /// <summary>
        /// 获取或设置增加选项卡
        /// </summary>
        public SectorCategorys ModuleSectorCategorys
        {
            get { return moduleSectorCategorys; }
            set { moduleSectorCategorys = value; }
        }

        /// <summary>
        /// 基金代码集合
        /// </summary>
        public List<string> FundCodeList
        {
            get
            {
                return fundCodeList;

            }
            // The private setter only lets SecurityCallBack recreate the list; callers can still
            // change the list contents.
            private set { fundCodeList = value; }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// This and the next two DevExpress menu handlers run the same shared routines as the plain
        /// buttons, so menu and button actions behave the same way.
        /// </summary>
        private void btnMenuSelectMore_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowMoreSelect();

        }

        private void btnMenuDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteOne();
        }

        private void btnMenuClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ClearAll();
        }

        /// <summary>
        /// Bulk import through BKImportForm. Each returned row passes the same duplicate and limit
        /// checks as ShowMoreSelect.
        /// </summary>
        private void btnSelectMore_Click(object sender, EventArgs e)
        {
            importForm = new BKImportForm();

            // The null test reads the property and Count reads the field, but both refer to the
            // same blockCategory value.
            if (BlockCategoryList != null && blockCategory.Count > 0)
            {
                importForm.BlockCategoryList = BlockCategoryList;
            }


            // Modal, so the rows below are read only after the dialog closes, and only when it
            // closes with OK.
            importForm.ShowDialog();

            if (importForm.DialogResult == DialogResult.OK)
            {
                // Column 0 holds the suffixed code, column 1 the name and column 3 the
                // security-type code passed to GetTypeFromSecuType.
                DataTable dt = importForm.importControl.CurrentSectorView.Table;

                foreach (DataRow dr in dt.Rows)
                {//格式为 "600130.SH"
                    // Strips the text after the last '.', so "600130.SH" gives key "600130". A
                    // code with no '.' is used as is. _htSecucode and _htSecuEmCode always hold
                    // this bare form.
                    string key = dr[0].ToString().Contains(".") ? dr[0].ToString().Substring(0, dr[0].ToString().LastIndexOf('.')) : dr[0].ToString(); ;
                    // A bare code already in the pool adds no second list item, but execution
                    // still reaches the market-table step below.
                    if ((!_htSecucode.ContainsKey(key)))
                    {
                        if (!IsMaxNumber)
                        {
                            // The list item carries the full code and shows it as "code[name]",
                            // e.g. "600130.SH[xxx]". DeleteOne later splits the text at '[' to get
                            // the code back.
                            lbcSecuPool.Items.Add(new ExcelKeyValueType<string, string>(dr[0].ToString(), dr[0].ToString()
                         + "[" + dr[1].ToString() + "]"));
                            _htSecucode.Add(key, dr[1].ToString());
                            _htSecuEmCode.Add(key, dr[1].ToString());
                            if (ag != null)
                            {
                                ag.Invoke(lbcSecuPool, new EventArgs());
                            }
                        }
                        else
                        {
                            // Worked limit check: with MaxNumber 30 and 29 items the row is added;
                            // with 30 items the message appears and break ends the whole import.
                            // The market tables therefore also skip that row and every row after
                            // it.
                            if (lbcSecuPool.Items.Count < MaxNumber)
                            {
                                lbcSecuPool.Items.Add(new ExcelKeyValueType<string, string>(dr[0].ToString(), dr[0].ToString()
                                    + "[" + dr[1].ToString() + "]"));
                                _htSecucode.Add(key, dr[1].ToString());
                                _htSecuEmCode.Add(key, dr[1].ToString());
                                if (ag != null)
                                {
                                    ag.Invoke(lbcSecuPool, new EventArgs());
                                }
                            }
                            else
                            {
                                MessageBox.Show("最多添加[" + MaxNumber + "]只证券");
                                break;
                            }
                        }
                    }
                    // Runs even when the bare code was already pooled. For example, after
                    // "600130.SH", a row "600130.SZ" adds no list item but does add a "600130.SZ"
                    // market entry.
                    if (!_htSecucode_market.ContainsKey(dr[0].ToString()))
                    {
                        _htSecucode_market.Add(dr[0].ToString(), dr[1].ToString());
                        _htSecucode_market_SecuType.Add(dr[0].ToString(), GetTypeFromSecuType(dr[3].ToString()));
                    }
                    //dr[0]:证券代码，dr[1]:证券简称，dr[2]:对应SHMarket字段，dr[3]:证券类型

                }
            }
        }
        /// <summary>
        /// 简单实现
        /// </summary>
        /// <param name="marketType"></param>
        /// <returns></returns>
        private object GetTypeFromSecuType(string marketType)
        {
            // "1" to "4" give "Stock" and "8", "9" and "10" give "Bond". Any other code, including
            // an empty string, falls through to the initial "Stock".
            string result = "Stock";
            switch (marketType)
            {

                case "1":
                case "2":
                case "3":
                case "4":
                    result = "Stock";

                    break;
                case "8": //1.8:上海指数;2.8:深圳指数
                    result = "Bond";
                    break;
                case "9": // 债券
                    result = "Bond";
                    break;
                case "10":
                    result = "Bond";
                    break;

                default:
                    break;
            }
            return result;


        }


        /// <summary>
        /// 实例化一个正在上传数据的交互窗口
        /// </summary>
        /// <param name="threadDialogWithProcess"></param>
        /// <returns></returns>
        static ThreadInfoClass InstaceThreadInfoClass(out ThreadDialogWithProcess threadDialogWithProcess)
        {
            // Builds the argument shape that InitializeThreadForm expects: ShowForm is the
            // progress dialog and Params is text that must parse as an int.
            threadDialogWithProcess = new ThreadDialogWithProcess();
            threadDialogWithProcess.Text = "正在查询数据……";
            return new ThreadInfoClass()
            {
                ShowForm = threadDialogWithProcess,
                Params = "123"
            };

        }

        #endregion

        #region 公有方法

        private void InitializeSecuAssistantControl()
        {
        }

        private string GetSecurityDesc(string secuAbbr, string secuCode)
        {
            // Produces "name[ code ]", with spaces inside the brackets, unlike the "code[name]"
            // text of the list items.
            return string.Format("{0}[ {1} ]", secuAbbr, secuCode);
        }
        /// <summary>
        /// 批量选择
        /// </summary>
        private void ShowMoreSelect()
        {
            // The using block disposes the dialog after its rows have been read.
            using (TorroVan.BlockDetails.ImportByManual f = new TorroVan.BlockDetails.ImportByManual())
            {
                f.StartPosition = FormStartPosition.CenterScreen;
                f.ShowDialog();
                if (f.DialogResult == DialogResult.OK)
                {
                    // Returns with no change and no event when the dialog gives no view, no table
                    // or zero rows.
                    if (f.OImportByManualControl.CurrentSectorView == null || f.OImportByManualControl.CurrentSectorView.Table == null ||
                                f.OImportByManualControl.CurrentSectorView.Table.Rows.Count < 1)
                        return;
                    string key;
                    foreach (DataRow dr in f.OImportByManualControl.CurrentSectorView.Table.Rows)
                    {
                        // Same key rule as bulk import: the text before the last '.', or the whole
                        // code if there is no '.'.
                        key = dr[0].ToString().Contains(".") ? dr[0].ToString().Substring(0, dr[0].ToString().LastIndexOf('.')) : dr[0].ToString();
                        if ((!_htSecucode.ContainsKey(key)))
                        {
                            if (!IsMaxNumber)
                            {
                                lbcSecuPool.Items.Add(new ExcelKeyValueType<string, string>(dr[0].ToString(), dr[0].ToString()
                             + "[" + dr[1].ToString() + "]"));
                                _htSecucode.Add(key, dr[1].ToString());
                                _htSecuEmCode.Add(key, dr[1].ToString());
                                if (ag != null)
                                {
                                    ag.Invoke(lbcSecuPool, new EventArgs());
                                }
                            }
                            else
                            {
                                // Same limit rule: when the pool is full, break stops the
                                // remaining rows and their market-table entries.
                                if (lbcSecuPool.Items.Count < MaxNumber)
                                {
                                    lbcSecuPool.Items.Add(new ExcelKeyValueType<string, string>(dr[0].ToString(), dr[0].ToString()
                                        + "[" + dr[1].ToString() + "]"));
                                    _htSecucode.Add(key, dr[1].ToString());
                                    _htSecuEmCode.Add(key, dr[1].ToString());
                                    if (ag != null)
                                    {
                                        ag.Invoke(lbcSecuPool, new EventArgs());
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("最多添加[" + MaxNumber + "]只证券");
                                    break;
                                }
                            }
                        }
                        // As in btnSelectMore_Click, market entries are added on their own check,
                        // keyed by the suffixed code.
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
            // Cancel leaves everything as it was and raises no event.
            DialogResult dr = MessageBox.Show("确认清空证券代码吗?", "确定", MessageBoxButtons.OKCancel);
            if (dr == DialogResult.OK)
            {
                // ClearSecuPool empties the four tables and the list. The fund list is cleared
                // here because ClearSecuPool does not clear it, and the event is raised once after
                // both steps.
                ClearSecuPool();
                FundCodeList.Clear();
                if (ag != null)
                {

                    ag.Invoke(lbcSecuPool, new EventArgs());
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void DeleteOne()
        {
            // With nothing selected the method does nothing, including raising no event.
            if (lbcSecuPool.SelectedItem != null)
            {
                // key:格式示例 "600130.SH"
                string key = ((ExcelKeyValueType<string, string>)lbcSecuPool.SelectedItem).Value.ToString();
                //跳转证券代码123456.SH
                string kk = (key.Contains(".")) ? key.Substring(0, key.LastIndexOf('.')) : key; //123456

                // For bulk-imported items the text is "suffixedCode[name]". For SecurityCallBack
                // items it is "EmCode[name]", so the part before '[' is the market-table key in
                // both cases.
                string lbValue = ((ExcelKeyValueType<string, string>)lbcSecuPool.SelectedItem).Text.ToString();
                //lbValue 里面的格式为： 123456.SH[xxx],所以要想得到代码必须利用中括号的索引
                string lbcSelectKey = kk;
                // Worked example: text "600130.SH[xxx]" gives lbcSelectKey "600130.SH". Text
                // without '[' keeps the bare kk.
                if (lbValue.IndexOf('[') > -1)
                {
                    lbcSelectKey = lbValue.Substring(0, lbValue.IndexOf('['));
                }


                // _htSecucode and _htSecuEmCode share the same bare-code keys, so they are
                // removed together.
                if (_htSecucode.ContainsKey(kk))
                {
                    _htSecucode.Remove(kk);
                    _htSecuEmCode.Remove(kk);
                }
                //_htSecucode_market存储的是带 SH的信息
                if (_htSecucode_market.ContainsKey(key))
                {
                    _htSecucode_market.Remove(key);
                }
                //_htSecucode_market存储的是带 SH的信息
                if (_htSecucode_market.ContainsKey(lbcSelectKey))
                {
                    _htSecucode_market.Remove(lbcSelectKey);
                }
                if (_htSecucode_market_SecuType.ContainsKey(key))
                {
                    _htSecucode_market_SecuType.Remove(key);
                }
                if (_htSecucode_market_SecuType.ContainsKey(lbcSelectKey))
                {
                    _htSecucode_market_SecuType.Remove(lbcSelectKey);
                }

                // FundCodeList stores EmCodes, which match lbcSelectKey for items added by
                // SecurityCallBack.
                if (FundCodeList.Contains(lbcSelectKey))
                {
                    FundCodeList.Remove(lbcSelectKey);
                }

                // The item is removed after the tables, while SelectedItem still refers to it.
                lbcSecuPool.Items.Remove(lbcSecuPool.SelectedItem);
                if (ag != null)
                {
                    ag.Invoke(lbcSecuPool, new EventArgs());
                }
            }
        }

        private void btnOpenPanel_Click(object sender, EventArgs e)
        {
            // Without subscribers nothing happens, and the arrow text does not change either.
            if (_openHandler != null)
            {
                // Subscribers receive the current _openFlag, boxed, as the sender. The flag is not
                // toggled here, so the arrow text changes only if a handler sets OpenFlag during
                // this call.
                _openHandler(_openFlag, e);

                ExchangeText(_openFlag);

            }
        }

        private void dropDownButton1_Click(object sender, EventArgs e)
        {
            DeleteOne();
        }

        #endregion
        #region 待实现方法
        private void ExchangeText(bool flag)
        {
            // Shows "<<" when open and ">>" when closed, based on the field rather than the flag
            // argument.
            if (_openFlag)
            {
                btnOpenPanel.Text = "<<";
            }
            else
            {
                btnOpenPanel.Text = ">>";
            }
        }

        /// <summary>
        /// 清空证券池
        /// </summary>
        public void ClearSecuPool()
        {
            // Raises no ListBoxItemChangedHandler and leaves FundCodeList alone. ClearAll does
            // both of these after calling this method.
            _htSecucode.Clear();
            _htSecuEmCode.Clear();
            _htSecucode_market.Clear();
            _htSecucode_market_SecuType.Clear();
            lbcSecuPool.Items.Clear();
        }

        /// <summary>
        /// 隐藏插入按钮，主要针对订单执行
        /// </summary>
        public void HideInsertButton()
        {
            this.btnInsert.Visible = false;
        }
        /// <summary>
        /// 隐藏控制面板
        /// </summary>
        public void HideOpenPanelBtn()
        {
            this.btnOpenPanel.Hide();
        }
        /// <summary>
        /// 扩展或隐藏按钮
        /// </summary>
        /// <param name="BlockHide">“批量选择”</param>
        /// <param name="DeleteHide">“删除”未实现</param>
        /// <param name="InsertHide"> 显示"插入"按钮</param>
        /// <param name="OpenPanelHide"> “往右的”按钮</param>
        public void HideButton(bool BlockHide, bool DeleteHide, bool InsertHide, bool OpenPanelHide)
        {
            // Each argument sets visibility directly, so true shows the button and false hides it.
            // The two delete buttons are not affected.
            this.btnSelectMore.Visible = BlockHide;
            this.btnInsert.Visible = InsertHide;//只有基金开为True
            this.btnOpenPanel.Visible = OpenPanelHide;
        }
        /// <summary>
        /// 全部隐藏
        /// </summary>
        public void HideButton()
        {
            // Hides select-more, insert and open-panel; "删 除" and "清 空" stay visible.
            HideButton(false, false, false, false);

        }

        #endregion

        #region  自定义事件
        public event EventHandler ListBoxItemChangedHandler//主要选择好证券后触发
        {
            // The Synchronized attribute makes add and remove take a lock on this instance, so
            // concurrent subscription does not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                ag += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                ag -= value;
            }
        }

        /// <summary>
        /// 想要获取的证券范围，通过比较简单的枚举列表获取对应的信息
        /// </summary>
        public SecuAsstLoadType LoadSecuType
        {
            get { return loadSecuType; }
            set { loadSecuType = value; }
        }


        public event EventHandler OpenEvent
        {
            add
            {
                _openHandler += value;
            }
            remove
            {
                _openHandler -= value;
            }
        }

        public event EventHandler InsertEvent
        {
            add
            {
                _insertHandler += value;
            }
            remove
            {
                _insertHandler -= value;
            }
        }

        #endregion

        #region 界面处理
        private void SecuritiesPool_Load(object sender, EventArgs e)
        {

        }

        private void teSecurities_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, including the clear done by teSecurities_Enter. The
            // control passes itself as the ISecurityCallBack, together with the block filter
            // chosen from LoadSecuType.
            SecuAsstAPI.Show(teSecurities, teSecurities, this, GetSecuAsstBlockType());
        }

        private PriroVel.Data.SecuAsstBlockType GetSecuAsstBlockType()
        {
            // The combined cases OR the flags together, e.g. 股票基金 gives Stock | Cross | Fund. Any
            // value not listed here maps to Global, the same as 全部证券.
            switch (LoadSecuType)
            {
                case (SecuAsstLoadType.全部证券):
                    return SecuAsstBlockType.Global;

                case (SecuAsstLoadType.沪深三板):
                    return SecuAsstBlockType.HSSBReport;
                case (SecuAsstLoadType.沪深股票):
                    return SecuAsstBlockType.Stock;
                case (SecuAsstLoadType.基金):
                    return SecuAsstBlockType.Fund;
                case (SecuAsstLoadType.债券):
                    return SecuAsstBlockType.Bond;
                case (SecuAsstLoadType.指数):
                    return SecuAsstBlockType.Index;
                case (SecuAsstLoadType.股票基金):
                    return SecuAsstBlockType.Stock | SecuAsstBlockType.Cross | SecuAsstBlockType.Fund;
                case (SecuAsstLoadType.股票基金指数):
                    return SecuAsstBlockType.Stock | SecuAsstBlockType.Cross | (SecuAsstBlockType.Index) | SecuAsstBlockType.Fund;
                case (SecuAsstLoadType.沪深股票债券):
                    return SecuAsstBlockType.Stock | SecuAsstBlockType.Bond;

                default:
                    return SecuAsstBlockType.Global;

            }
        }

        private void teSecurities_KeyDown(object sender, KeyEventArgs e)
        {
            SecuAsstAPI.KeyDownEvent(teSecurities, e);
        }

        /// <summary>
        /// 证券选择的时候的 ，回调函数
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(LanraVel.Security security)
        {

            // A security without EmCode is ignored entirely: no list item, no table entry, no
            // event.
            if (security.EmCode == null) return;
            // Here the pool key is SecurityCode as given, with no suffix removal, unlike the two
            // bulk-import paths.
            if ((!_htSecucode.ContainsKey(security.SecurityCode)))
            {
                if (!IsMaxNumber)
                {
                    // The item shows EmCode rather than SecurityCode in its text, and DeleteOne
                    // relies on this to find the market-table key.
                    lbcSecuPool.Items.Add(new ExcelKeyValueType<string, string>(security.SecurityCode, security.EmCode
                 + "[" + security.Chinese + "]"));
                    _htSecucode.Add(security.SecurityCode, security.Chinese);
                    _htSecuEmCode.Add(security.SecurityCode, security.Chinese);
                    if (ag != null)
                    {
                        ag.Invoke(lbcSecuPool, new EventArgs());
                    }
                }
                else
                {
                    // Same limit rule as bulk import, but there is no loop to stop here; a refused
                    // item leaves the market tables and fund list untouched.
                    if (lbcSecuPool.Items.Count < MaxNumber)
                    {
                        lbcSecuPool.Items.Add(new ExcelKeyValueType<string, string>(security.SecurityCode, security.EmCode
                            + "[" + security.Chinese + "]"));
                        _htSecucode.Add(security.SecurityCode, security.Chinese);
                        _htSecuEmCode.Add(security.SecurityCode, security.Chinese);
                        if (ag != null)
                        {
                            ag.Invoke(lbcSecuPool, new EventArgs());
                        }
                    }
                    else
                    {
                        MessageBox.Show("最多添加[" + MaxNumber + "]只证券");
                        return;
                    }
                }
            }
            // The market tables are keyed by EmCode and checked on their own. This step runs
            // even when the bare code was already pooled.
            if (!_htSecucode_market.ContainsKey(security.EmCode))
            {
                _htSecucode_market.Add(security.EmCode, security.Chinese);
                _htSecucode_market_SecuType.Add(security.EmCode, GetTypeFromSecuType(security.StrTypeCode)); //添加证券类型信息
            }

            // Only a Type of exactly "基金" goes into FundCodeList, keyed by EmCode and kept free
            // of duplicates.
            if (security.Type == "基金")
            {
                // The constructor already creates the list; this recreates it with capacity 20
                // only if it is null.
                if (FundCodeList == null)
                {
                    FundCodeList = new List<string>(20);
                }
                if (!FundCodeList.Contains(security.EmCode))
                {
                    FundCodeList.Add(security.EmCode);
                }
            }

        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            // The sender is the insert button itself. Without subscribers the click does nothing.
            if (_insertHandler != null)
            {
                _insertHandler(sender, e);
            }
        }

        private void btnDelSelected_Click(object sender, EventArgs e)
        {
            DeleteOne();
        }

        private void btnDelAll_Click(object sender, EventArgs e)
        {
            ClearAll();
        }

        private void teSecurities_Enter(object sender, EventArgs e)
        {
            // Clears the box only while it still shows the exact placeholder, so text the user
            // typed is kept.
            if (teSecurities.Text.Equals(tips))
            {
                teSecurities.Text = string.Empty;
            }
        }
        #endregion

        #region 批量选择窗体
        public void OpenSelectMoreForm(object parms)
        {
            // This call is outside the try block, so a malformed parms argument throws out of this
            // method instead of being swallowed.
            ThreadDialogWithProcess pro = InitializeThreadForm(parms);
            try
            {
                pro.SetDisplayText("正在查询数据……");
                // Moves to step 1 of the 0..3 range that InitializeThreadForm set up.
                pro.StepTo(1);
                importForm = new BKImportForm();
            }
            catch (Exception) { }
            finally
            {
                // Runs on success and on a swallowed exception, so the progress dialog is always
                // ended once it has been obtained.
                if (pro != null)
                    pro.End();
            }

        }

        /// <summary>
        /// 初始化交互界面
        /// </summary>
        /// <param name="parms"></param>
        /// <returns></returns>
        private static ThreadDialogWithProcess InitializeThreadForm(object parms)
        {
            // parms must be a ThreadInfoClass whose ShowForm is a ThreadDialogWithProcess and
            // whose Params text parses as an int, such as the "123" from InstaceThreadInfoClass.
            // Otherwise the member access, the cast or int.Parse throws.
            ThreadInfoClass info = parms as ThreadInfoClass;
            ThreadDialogWithProcess pro = (ThreadDialogWithProcess)info.ShowForm;
            object obj = info.Params;
            int ddlMarketIndex = int.Parse(obj.ToString());

            pro.SetupThread(0, 3);
            return pro;

        }
        #endregion
    }
}
