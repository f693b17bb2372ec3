/*
 * Shows, in a read-only grid, the blocks related to the security whose code is set through
 * CurrentCode, and opens a block's detail view on double-click. Setting CurrentCode calls GetData,
 * which rebuilds _items from per-block field reads and then calls InitBlockData to recreate the
 * seven columns and bind a copy of that list to gvItems. The grid binds by DataPropertyName, so
 * each column's property string must match a BlockOwnerItem property name. The double-click
 * handler reads the first cell of the row, so the hidden BlockId column has to stay the first
 * column added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using DalsaVexDataCore;
using CyriTo;
using System.Reflection;

namespace SolveZa.Controls
{
    public partial class CtrlBlockOwner : CtrlCommon
    {
        /// <summary>
        /// DataCenter
        /// </summary>
        DataCenterCore _dc;
        /// <summary>
        /// 存储数据对象
        /// </summary>
        List<BlockOwnerItem> _items;


        /// <summary>
        /// Resolved lazily on the first double-click through ServiceHelper and reused for later
        /// clicks.
        /// </summary>
        private IApp _appBase;
        /// <summary>
        /// CurrentCode 客户端当前显示代码
        /// </summary>
        private int _currentCode;

        public CtrlBlockOwner()
        {
            InitializeComponent();
            _dc = DataCenterCore.CreateInstance();
            // _items starts empty, so the InitBlockData call below returns at once; the columns
            // are first built by the first GetData that yields items.
            _items = new List<BlockOwnerItem>();
            //初始打开该数据的时候就开始初始化界面
            InitBlockData();
        }
        #region DirectProperty

        /// <summary>
        /// CurrentCode 客户端当前显示代码
        /// </summary>
        public int CurrentCode
        {
            get { return _currentCode; }
            // Zero and the value already held are ignored, so assigning the same code again does
            // not reload; call GetData directly to refresh.
            set
            {
                //如果不相等 就执行刷新数据
                if (value != 0 && value != _currentCode)
                {
                    _currentCode = value;//设定当前变量
                    GetData();//重新请求数据
                }
            }
        }

        #endregion

        public void GetData()
        {
            // Fetches the related codes of _currentCode as a list of ints; each int is then the
            // key for the per-block field reads below.
            List<int> data = DllImportHelper.GetFieldDataListInt(_currentCode, FieldIndex.RelateIndexCode);
            // When the lookup returns null, _items is not cleared and InitBlockData rebinds the
            // items from the previous call.
            if (data != null)
            {
                //每次调用的时候清空相关列表
                _items.Clear();
                foreach (var id in data)
                {
                    BlockOwnerItem item = new BlockOwnerItem();
                    // BlockId is taken from _dc rather than the raw int, and it is this value that
                    // the double-click handler puts into the navigation link.
                    item.BlockId = _dc.GetEmIndexPublishCode(id);
                    item.Name = Dc.GetFieldDataString(id, FieldIndex.CnName);
                    // Category has no source here and is always shown as a placeholder.
                    item.Category = "--";
                    item.Count = Dc.GetFieldDataInt32(id, FieldIndex.TotalStockNumber);
                    // The two percent values are read by field name as strings through
                    // ReadFieldInfo, while name, count and leading stock use FieldIndex reads.
                    item.UpDownPer = DalsaVexDataCore.ReadFieldInfo.GetFieldValue(id, "DifferRange");
                    item.TopName = Dc.GetFieldDataString(id, FieldIndex.LeadStockCode);
                    item.TopUpDownPer = DalsaVexDataCore.ReadFieldInfo.GetFieldValue(id, "DifferRangeLead1");
                    _items.Add(item);
                }
            }
            InitBlockData();//时时刻刷新数据
        }

        /// <summary>
        /// 初始化 数据
        /// </summary>
        private void InitBlockData()
        {
            // Covers both the constructor call and a GetData that produced no items; in that case
            // the existing columns and data source stay as they were.
            if (_items.Count == 0) //若是没有数据的 直接返回 不用初始化表格
            {
                return;
            }
            // One centered style object is shared as DefaultCellStyle by every column.
            DataGridViewCellStyle dataGridStyle = new DataGridViewCellStyle();//定义显示方式
            dataGridStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            //关闭自动生成函数 
            gvItems.AutoGenerateColumns = false;
            //清空表格列
            gvItems.Columns.Clear();
            // Columns are cleared before this, so repeated refreshes rebuild the set instead of
            // adding duplicates.
            DataGridViewColumn column1 = new DataGridViewColumn();
            column1.HeaderText = "Id";
            column1.Visible = false;
            column1.Width = column1.MinimumWidth; // 隐藏列；宽度不能小于 MinimumWidth（0 会抛 ArgumentOutOfRangeException）
            //此处需要对应对象的属性方法名称
            column1.DataPropertyName = "BlockId";
            //设定单元格内容存储类型
            column1.CellTemplate = new DataGridViewTextBoxCell();
            // AutoSizeMode None on each column overrides the grid's Fill mode, so the fixed widths
            // set on the columns are what the grid uses.
            column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            //设定显示样式
            column1.DefaultCellStyle = dataGridStyle;

            //加入grid中
            gvItems.Columns.Add(column1);

            DataGridViewColumn column2 = new DataGridViewColumn();
            //设置标题名称
            column2.HeaderText = "板块名称";
            // The visible widths add up to 477 pixels (80+80+60+90+80+87) against the control's
            // designed width of 500.
            column2.Width = 80;
            //设定数据属性名称
            column2.DataPropertyName = "Name";
            column2.CellTemplate = new DataGridViewTextBoxCell();
            column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            //设定显示样式
            column2.DefaultCellStyle = dataGridStyle;
            //添加数据
            gvItems.Columns.Add(column2);

            DataGridViewColumn column3 = new DataGridViewColumn();
            column3.HeaderText = "板块类别";
            column3.Width = 80;
            column3.DataPropertyName = "Category";
            column3.CellTemplate = new DataGridViewTextBoxCell();
            column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            //设定显示样式
            column3.DefaultCellStyle = dataGridStyle;
            gvItems.Columns.Add(column3);

            DataGridViewColumn column4 = new DataGridViewColumn();
            column4.HeaderText = "股票数";
            column4.DataPropertyName = "Count";
            column4.Width = 60;
            column4.CellTemplate = new DataGridViewTextBoxCell();
            column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            //设定显示样式
            column4.DefaultCellStyle = dataGridStyle;
            gvItems.Columns.Add(column4);

            DataGridViewColumn column5 = new DataGridViewColumn();
            column5.HeaderText = "板块涨跌幅";
            column5.DataPropertyName = "UpDownPer";
            column5.Width = 90;
            column5.CellTemplate = new DataGridViewTextBoxCell();
            column5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            //设定显示样式
            column5.DefaultCellStyle = dataGridStyle;
            gvItems.Columns.Add(column5);

            DataGridViewColumn column6 = new DataGridViewColumn();
            column6.HeaderText = "领涨股";
            column6.DataPropertyName = "TopName"; 
            column6.Width = 80;
            column6.CellTemplate = new DataGridViewTextBoxCell();
            column6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            //设定显示样式
            column6.DefaultCellStyle = dataGridStyle;
            gvItems.Columns.Add(column6);

            DataGridViewColumn column7 = new DataGridViewColumn();
            column7.HeaderText = "领涨股涨跌幅";
            column7.DataPropertyName = "TopUpDownPer";
            column7.Width = 87;
            column7.CellTemplate = new DataGridViewTextBoxCell();
            column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            //设定显示样式
            column7.DefaultCellStyle = dataGridStyle;
            // Last column; right after it the grid is bound to a new copy of _items, so clearing
            // _items in the next GetData leaves the displayed rows alone until that call rebinds.
            gvItems.Columns.Add(column7);

            //id列隐藏
            gvItems.Columns[0].Visible = false;
            //设定数据表数据源
            gvItems.DataSource = new List<BlockOwnerItem>(_items);
        }
//双击打开概念板块详细
        private void gvItems_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // CurrentRow is null when the grid has no rows, and the handler then does nothing.
            if (gvItems.CurrentRow != null)
            {
                // Cells[0] is the hidden BlockId column; its value fills the blockid parameter of
                // the link.
                string url = string.Format("EM://quoteloader?view=quotemainview&container=qm_shsz&blockBar=AStock&blockid={0}&reporttype=marketQuotation", gvItems.CurrentRow.Cells[0].Value);
                if (_appBase == null)
                {
                    _appBase = ServiceHelper.GetService<IApp>();
                }
                // GotoPage is looked up by reflection on the runtime type of the selected module,
                // matching a (string, bool) signature; when the module has no such method the
                // double-click has no effect.
                MethodInfo mi = _appBase.SelectedModule.GetType().GetMethod("GotoPage", new Type[] { typeof(string), typeof(bool) });
                if (mi != null)
                {
                    mi.Invoke(_appBase.SelectedModule, new object[] { url, true });
                }
            }
        }

        private void gvItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            
        }
    }

    /// <summary>
    /// 所属板块数据对象
    /// </summary>
    internal class BlockOwnerItem
    {
        /// <summary>
        /// Backing fields for the bound properties; the grid's DataPropertyName values refer to the
        /// property names, not to these fields.
        /// </summary>
        private string _blockId;
        private string _name;
        private string _category;
        private int _count;
        private string _upDownPer;
        private string _topName;
        private string _topUpDownPer;

        /// <summary>
        /// 板块代码
        /// </summary>
        public string BlockId
        {
            get { return _blockId; }
            set { _blockId = value; }
        }

        /// <summary>
        /// 板块名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 板块类别
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// 股票数
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// 板块涨跌幅
        /// </summary>
        public string UpDownPer
        {
            get { return _upDownPer; }
            set { _upDownPer = value; }
        }

        /// <summary>
        /// 领涨股
        /// </summary>
        public string TopName
        {
            get { return _topName; }
            set { _topName = value; }
        }

        /// <summary>
        /// 领涨股涨跌幅
        /// </summary>
        public string TopUpDownPer
        {
            get { return _topUpDownPer; }
            set { _topUpDownPer = value; }
        }
    }
}
