/*
 * Provides a borderless pop-up that filters a list of bound items as the user types and reports
 * the chosen item's Id through OnFilterItemSelected. Each text change in txtFilter runs
 * LoadFilter. LoadFilter matches every item's Key or Name against the upper-cased text, orders the
 * hits by a numeric-string sort key in LoadFilterData, turns them into draw rows and hands them to
 * the TreeListFilterPanel to paint. Arrow, Home, End and Enter keys and double-clicks then move or
 * confirm the selection held by the panel, and CallFunction raises the event. A user close only
 * hides the form so the same instance can be shown again, while Dispose unhooks the handlers and
 * drops the lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using TorroVan.Event;
using TorroVan.Data;

namespace TorroVan.BlockTreeList
{
	public class TreeListFilterForm : System.Windows.Forms.Form
	{
        private IContainer components;
        /// <summary>
        /// Current result rows in display order; LoadFilter replaces this list and CallFunction
        /// indexes into it.
        /// </summary>
        private List<TreeListFilterDrawData> _seclist = new List<TreeListFilterDrawData>();
        public TreeListFilterPanel treeListFilterControl;
        private TextBox txtFilter;
        private Control _txtBox;
        /// <summary>
        /// Index in _seclist of the row last confirmed through CallFunction, or -1 after a new
        /// filter; Enter on the hidden form steps on from it.
        /// </summary>
        private int _currentSelectIndex = -1;
        /// <summary>
        /// Width budget for the longest row; the FormWidth setter resets it to the form width, and
        /// LoadFilter may grow it.
        /// </summary>
        private int _maxStringWidth;

        Font FNormal = new Font("宋体", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));   //正常字
        
        /// <summary>
        /// 组件销毁资源接口
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Handlers are unhooked before the child controls are disposed, so no TextChanged or
            // selection event reaches a half-released form. Any error is logged and the base
            // disposal below still runs.
            try
            {
                ReleaseEvents();

                if (_lstBindingType != null)
                {
                    for (int i = 0; i < _lstBindingType.Count; i++)
                    {
                        _lstBindingType[i] = null;
                    }

                    _lstBindingType.Clear();
                    _lstBindingType = null;
                }

                if (_seclist != null)
                {
                    for (int i = 0; i < _seclist.Count; i++)
                    {
                        _seclist[i] = null;
                    }
                    _seclist.Clear();
                    _seclist = null;
                }

                if (treeListFilterControl != null) { treeListFilterControl.Dispose(); treeListFilterControl = null; }
                if (txtFilter != null) { txtFilter.Dispose(); txtFilter = null; }
                // The control assigned through TxtBox belongs to the caller, so only the reference is dropped here.
                if (_txtBox != null) { _txtBox = null; }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }

            // Designer components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

		/// <summary>
		/// 绘制界面控件
		/// </summary>
        private void InitializeComponent()
        {
            this.treeListFilterControl = new TorroVan.BlockTreeList.TreeListFilterPanel();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // treeListFilterControl
            // 
            this.treeListFilterControl.AutoScroll = true;
            this.treeListFilterControl.AutoSize = true;
            this.treeListFilterControl.ColorFrame = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.treeListFilterControl.ColorThumb = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.treeListFilterControl.ColorTrack = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.treeListFilterControl.ControlWidth = 276;
            this.treeListFilterControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListFilterControl.EndPos = -1;
            this.treeListFilterControl.IsChangeThumb = false;
            this.treeListFilterControl.Location = new System.Drawing.Point(0, 0);
            this.treeListFilterControl.Margin = new System.Windows.Forms.Padding(0);
            this.treeListFilterControl.Name = "treeListFilterControl";
            this.treeListFilterControl.Position = -1;
            this.treeListFilterControl.Seclist = null;
            this.treeListFilterControl.SelectedIndex = -1;
            this.treeListFilterControl.Size = new System.Drawing.Size(276, 223);
            this.treeListFilterControl.StartPos = -1;
            this.treeListFilterControl.Step = 1;
            this.treeListFilterControl.TabIndex = 0;
            this.treeListFilterControl.MouseClickSelect += new System.Windows.Forms.MouseEventHandler(this.treeListFilterControl1_MouseClickSelect);
            this.treeListFilterControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeListFilterControl1_KeyDown);
            this.treeListFilterControl.MouseDoubleClickSelect += new System.Windows.Forms.MouseEventHandler(this.treeListFilterControl1_MouseDoubleClickSelect);
            // 
            // txtFilter
            // 
            this.txtFilter.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this.txtFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtFilter.Location = new System.Drawing.Point(0, 202);
            this.txtFilter.Margin = new System.Windows.Forms.Padding(0);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(276, 21);
            this.txtFilter.TabIndex = 1;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // TreeListFilterForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(276, 223);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.treeListFilterControl);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TreeListFilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private int _formWidth;		//控件的宽度
        /// <summary>
        /// Setting the width makes _formWidth and _maxStringWidth equal, so LoadFilter's widening
        /// branch stays off until the two differ.
        /// </summary>
        public int FormWidth
        {
            get { return _formWidth; }
            set
            {
                _maxStringWidth = value;
				_formWidth = value;
            }
        }        

		/// <summary>
		/// 选择节点的处理事件
		/// </summary>
        public event TreeListCustomEvent.TreeListFilterSelectItemEventHandle OnFilterItemSelected;

        private List<LanraVel.TreeListBindData> _lstBindingType = new List<LanraVel.TreeListBindData>();
		/// <summary>
		/// 查询模糊查询用的数据
		/// </summary>
        public List<LanraVel.TreeListBindData> LstBindingType
        {
            get { return _lstBindingType; }
            set { _lstBindingType = value; }
        }

        /// <summary>
        /// Optional outside input control; when set, clicks in the list give focus back to it
        /// instead of to txtFilter.
        /// </summary>
        public Control TxtBox
        {
            get { return _txtBox; }
            set { _txtBox = value; }
        }

        public TreeListFilterForm()
        {
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            // This handler turns a user close into a hide; ReleaseEvents removes it again.
            this.FormClosing += new FormClosingEventHandler(SecurityAssistantControlNew_FormClosing);
        }

        /// <summary>
        /// 释放事件
        /// </summary>
        public void ReleaseEvents()
        {
            try
            {
                // Handlers are removed with new delegate instances, which works because delegates
                // compare equal by target and method. Removing a handler that is not attached does
                // nothing, and any exception is swallowed so Dispose can carry on.
                this.FormClosing -= new FormClosingEventHandler(SecurityAssistantControlNew_FormClosing);
                this.treeListFilterControl.MouseClickSelect -= new MouseEventHandler(treeListFilterControl1_MouseClickSelect);
                this.treeListFilterControl.KeyDown -= new KeyEventHandler(treeListFilterControl1_KeyDown);
                this.treeListFilterControl.MouseDoubleClickSelect -= new MouseEventHandler(treeListFilterControl1_MouseDoubleClickSelect);
                this.txtFilter.TextChanged -= new EventHandler(txtFilter_TextChanged);
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// 显示代码窗体
		/// </summary>
        public void ShowCodeTextBox()
		{
			// When the box held text, clearing it fires TextChanged, whose blank check sets
			// Visible to false.
			txtFilter.Text="";
        	this.txtFilter.Visible=true;
        	// 223 is the 202-pixel list area plus the 21-pixel text box docked at the bottom.
        	this.Height=223;
		}
		/// <summary>
		/// 隐藏代码窗体
		/// </summary>
		public void HideCodeTextBox()
		{
        	this.txtFilter.Visible=false;
        	// Without the text box the height drops to the 202-pixel list area.
        	this.Height=202;
		}
		/// <summary>
		/// 设置模糊查询框的查询字符串值
		/// </summary>
		/// <param name="filterString">模糊查询框的查询字符串</param>
        public void SetFilterString(string filterString)
        {
            // Setting the text runs txtFilter_TextChanged, so this is how a caller filters from
            // its own input.
            this.txtFilter.Text = filterString;
        }

		/// <summary>
		/// 加载过滤器
		/// </summary>
		/// <param name="filterString">过滤条件字符串</param>
        private void LoadFilter(string filterString)
        {
            // Old results and the remembered choice are cleared before the new match, so an
            // exception in LoadFilterData leaves an empty list rather than stale rows.
            ClearFilerSearchData();
            treeListFilterControl.ClearForm();
            // A null source, possible through the LstBindingType setter, leaves the panel empty
            // without painting.
            if (_lstBindingType == null)
                return;

            _seclist= LoadFilterData(_lstBindingType, filterString);

            if (_seclist != null && _seclist.Count > 0)
            {
                // The best match, first in sort order, is preselected so that Enter confirms it at
                // once.
                _seclist[0].IsSelect = true;
                treeListFilterControl.SelectedIndex = 0;
                //根据最大匹配字符串的长度动态调整显示窗体的宽度
                if (_formWidth != _maxStringWidth)
                {
                    // Widens by the panel's horizontal text start, and also by the scroll arrow
                    // length when the rows exceed one page.
                    _maxStringWidth = _maxStringWidth + (int)treeListFilterControl.HorizontalStartPosition;

                    if (_seclist.Count > treeListFilterControl.PageSize)
                    {
                        _formWidth = _maxStringWidth + treeListFilterControl.ArrowLength;
                    }
                }
            }

            // The panel gets the current width and the list even when nothing matched, so old rows
            // are replaced by an empty view.
            treeListFilterControl.ControlWidth = _formWidth;
            treeListFilterControl.PaintStock(_seclist);
        }

		/// <summary>
		/// 执行选择后的回调函数
		/// </summary>
		/// <param name="index">从列表中选择的索引</param>
		private void CallFunction(int index)
		{
			// A negative index or an empty list means nothing is chosen, and no event is raised.
			if (index < 0 || _seclist == null || _seclist.Count == 0)
				return;

			string id = _seclist[index].Id;
			// Remembered so that Enter on the hidden form can move to the next result.
			_currentSelectIndex = index;
			FilterItemSelected(id);
		}
		
        /// <summary>
        /// 没有匹配数据
        /// </summary>
        public void CallEmptyFunction()
        {
            // Used when Enter is pressed with no matches: the panel loses its selection and rows,
            // and the pop-up hides.
            ClearFiler();
            this.Visible = false;
        }

        public void ClearFiler()
        {
            treeListFilterControl.SelectRow(-1);
            treeListFilterControl.ClearForm();
        }

        public void ClearFilerSearchData()
        {
            // The reset keeps Enter from stepping through a list that is being replaced.
            _currentSelectIndex = -1;
            _seclist.Clear();
        }

        public void ClearEvent()
        {
            // Drops every subscriber at once, so a later selection raises nothing.
            this.OnFilterItemSelected = null;
		}

        
        public void FilterItemSelected(string id)
        {
            if (OnFilterItemSelected != null)
            {
                OnFilterItemSelected(this, id);
            }
        }
		/// <summary>
		/// 向上选择节点
		/// </summary>
        public void SelectFrontRow()
        {
            if (treeListFilterControl.Seclist == null)
                return;

            int count = treeListFilterControl.Seclist.Count;
            int selectIndex = treeListFilterControl.SelectedIndex;

            if (count > 0)
            {
                if (treeListFilterControl.IsChangeThumb)
                {
                    //如果是在中间向上滚动
                    int nextSelectIndex = selectIndex - 1;
                    // Inside the visible window StartPos..EndPos the selection moves up by one;
                    // otherwise it jumps to the row just above the window, or to row 0 at the top.
                    if (nextSelectIndex >= treeListFilterControl.StartPos && nextSelectIndex < treeListFilterControl.EndPos)
                    {
                        treeListFilterControl.SelectRow(nextSelectIndex);
                    }
                    else
                    {
                        if (treeListFilterControl.StartPos > 0)
                        {
                            treeListFilterControl.SelectRow(treeListFilterControl.StartPos - 1);
                        }
                        else
                        {
                            treeListFilterControl.SelectRow(0);
                        }
                    }
                }
                else
                {
                    // Without scrolling, the step stops at the first row instead of wrapping.
                    if (selectIndex > 0)
                    {
                        treeListFilterControl.SelectRow(selectIndex - 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// 向下选择
        /// </summary>
        public void SelectNextRow()
        {
            if (treeListFilterControl.Seclist == null)
                return;

            int count = treeListFilterControl.Seclist.Count;
            int selectIndex = treeListFilterControl.SelectedIndex;

            if (count > 0)
            {
                if (treeListFilterControl.IsChangeThumb)
                {
                    //如果是在中间向下滚动
                    int nextSelectIndex = selectIndex + 1;
                    // A target outside the window StartPos..EndPos (exclusive end) jumps to the row
                    // just below the window, or to the last row at the bottom.
                    if (nextSelectIndex >= treeListFilterControl.StartPos && nextSelectIndex < treeListFilterControl.EndPos)
                    {
                        treeListFilterControl.SelectRow(nextSelectIndex);
                    }
                    else
                    {
                        if (treeListFilterControl.EndPos >= 0 && treeListFilterControl.EndPos < count)
                        {
                            treeListFilterControl.SelectRow(treeListFilterControl.EndPos);
                        }
                        else
                        {
                            treeListFilterControl.SelectRow(count - 1);
                        }
                    }
                }
                else
                {
                    // Likewise, the step down stops at the last row.
                    if (selectIndex < count - 1)
                    {
                        treeListFilterControl.SelectRow(selectIndex + 1);
                    }
                }
            }
        }

		/// <summary>
		/// 加载过滤器数据
		/// </summary>
		/// <param name="lstBindingType">数据绑定的数据源</param>
		/// <param name="filterString">字符过滤器</param>
		/// <returns>过滤后的结果集</returns>
        private List<TreeListFilterDrawData> LoadFilterData(List<LanraVel.TreeListBindData> lstBindingType, string filterString)
        {
            // Keyed by CompareCode, so the dictionary's sorted order is the final display order.
            SortedDictionary<string, MatchResultData> lstMatchResultData = new SortedDictionary<string, MatchResultData>();
            StringBuilder sb = new StringBuilder();
            MatchResultData mrd = null;
            // Adding 101 turns the exact-match start of -1 into 100 and keeps any real start or
            // length at three digits while it is under 899. Both parts then have the same width
            // and compare digit by digit.
            int offsetStart = 101;//排序储存优化
            // Suffix counter shared by all items, used only when two matches produce the same
            // code.
            int index = 1;
            // txtFilter_TextChanged has already trimmed the filter text.
            filterString = filterString.ToUpper();

            foreach (LanraVel.TreeListBindData bt in lstBindingType)
            {
                string tag = string.Empty;
                bool IsOk = false;
                // Key is tried first and Name second; once one of them matches, IsOk skips the
                // other, so each item appears at most once.
                for (int i = 0; i < 2; i++)
                {
                    if (IsOk)
                        break;

                    sb = new StringBuilder();
                    if (i == 0)
                        tag = bt.Key.ToUpper();
                    else
                        tag = bt.Name.ToUpper();

                    // An empty field is skipped rather than matched.
                    if ("" == tag)
                        continue;
                    mrd = new MatchResultData();
                    mrd.Id = bt.Id;
                    // Both the field and filterString are upper-cased, so letters match in any case.
                    if (tag == filterString)
                    {
                        // An exact match gets -1, which sorts ahead of any substring match.
                        mrd.MatchStartPostion = -1;
                    }
                    else
                    {
                        if (!tag.Contains(filterString))
                            continue;

                        // Start of the first occurrence; an earlier hit sorts first.
                        mrd.MatchStartPostion = tag.IndexOf(filterString);
                        string tmp = tag.Substring(mrd.MatchStartPostion);
                    }
                    mrd.MatchFiledValueLength = tag.Length;
                    // Example with filter AB: Key AB gives 100 and 102, code 100102; Key XAB gives
                    // 102 and 104, code 102104. The exact match therefore lists first, then
                    // earlier starts, then shorter fields.
                    sb.Append(mrd.MatchStartPostion + offsetStart);
                    sb.Append(mrd.MatchFiledValueLength + offsetStart);
                    mrd.CompareCode = sb.ToString();
                    // The row always shows Name, even when Key was the field that matched.
                    mrd.Value = bt.Name;
                    // A repeated code gets the counter appended, for example 102104 becoming
                    // 1021041. This keeps the key unique for Add and still places the entry after
                    // the first 102104.
                    if (lstMatchResultData.ContainsKey(mrd.CompareCode))
                    {
                        mrd.CompareCode = mrd.CompareCode + index.ToString();
                        index++;
                    }
                    lstMatchResultData.Add(mrd.CompareCode, mrd);
                    IsOk = true;
                    sb = null;
                }

            }
            return ForamtFilterDataDrawData(lstMatchResultData, filterString);
        }

		/// <summary>
		/// 格式化过滤器绘制的数据，使结果集符合绘制表现层要求，将匹配的单独提取出来，从字符串中去除已经提取匹配好的单独数据
		/// </summary>
		/// <param name="lstMatchResultData">匹配的过滤结果集</param>
		/// <param name="filterString">过滤字符串</param>
		/// <returns>格式化后用于绘制的结果集</returns>
        private List<TreeListFilterDrawData> ForamtFilterDataDrawData(SortedDictionary<string, MatchResultData> lstMatchResultData, string filterString)
        {
            List<TreeListFilterDrawData> lstFilterData = new List<TreeListFilterDrawData>();
            List<string> lstMatchFirst = new List<string>();

            TreeListFilterDrawData data = null;
            TreeListFilterSingleData filterData = null;
            //循环已经匹配好的值
            foreach (MatchResultData obj in lstMatchResultData.Values)
            {
                // Rows keep the dictionary's sorted order; each carries the full Name as unmarked
                // PreData, with no middle or post part.
                data = new TreeListFilterDrawData();
                data.Id = obj.Id;
                data.Name = obj.Value;
                data.MiddleData = null;

                filterData = new TreeListFilterSingleData();
                filterData.IsMatchWord = false;
                filterData.StrValue = obj.Value;
                data.PreData = filterData;
                data.PostData = null;
                lstFilterData.Add(data);
            }

            lstMatchFirst.Clear();
            // The caller's dictionary is emptied here, so it holds nothing after this call.
            lstMatchResultData.Clear();

            return lstFilterData;
        }

		/// <summary>
		/// 过滤器的内容改变时的处理函数
		/// </summary>
		/// <param name="sender">事件的源</param>
		/// <param name="e">事件参数</param>
        void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // Blank or whitespace-only text hides the pop-up instead of filtering.
            if (string.IsNullOrEmpty(this.txtFilter.Text.Trim()))
            {
                this.Visible = false;
                return;
            }

            try
            {
                // Errors while filtering are written to the console, and the form is left as it
                // was.
                LoadFilter(this.txtFilter.Text.Trim());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

		/// <summary>
		/// 窗体正关闭前的处理函数
		/// </summary>
		/// <param name="sender">事件源</param>
		/// <param name="e">事件参数</param>
        void SecurityAssistantControlNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close is cancelled and the form is only hidden, so the same instance is reused.
            // Clearing the text fires TextChanged, which hides the form again.
            if (e.CloseReason != CloseReason.UserClosing && e.CloseReason != CloseReason.None)
                return;
            e.Cancel = true;
            this.Visible = false;
            txtFilter.Text = "";
        }

        /// <summary> 
        /// 回车监控
        /// </summary>        
        public void treeListFilterControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (treeListFilterControl.Seclist == null)
                return;
            int count = treeListFilterControl.Seclist.Count;
            int selectIndex = treeListFilterControl.SelectedIndex;

            switch (e.KeyCode)
            {
                // Enter on the shown form confirms the highlighted row, or hides the form when
                // there are no rows.
                case Keys.Return:
                    {
                        if (this.Visible)
                        {
                            if (count > 0)
                                CallFunction(selectIndex);
                            else
                                CallEmptyFunction();
                        }
                        else
                        {
                            // On the hidden form, Enter moves on to the result after the last
                            // confirmed one and wraps at the end. With 3 results and index 2 last
                            // chosen, 3 equals the count, so index 0 is picked.
                            if (_currentSelectIndex >= 0 && _seclist.Count > 0)
                            {
                                int index = _currentSelectIndex + 1;
                                if (_seclist.Count == index)
                                    index = 0;
                                CallFunction(index);
                            }
                        }
                    }
                    break;
                case Keys.Home:
                    {
                        if (count > 0)
                        {
                            // Home and End jump to the first and last row.
                            treeListFilterControl.SelectRow(0);
                        }
                    }
                    break;
                case Keys.End:
                    {
                        if (count > 0)
                        {
                            treeListFilterControl.SelectRow(count - 1);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// 窗体点击时的处理函数
		/// </summary>
		/// <param name="sender">事件源</param>
		/// <param name="e">事件参数</param>
        void treeListFilterControl1_MouseClickSelect(object sender, MouseEventArgs e)
        {
            // Focus goes back to the typing control so the user can keep editing the filter after
            // clicking a row.
            if (_txtBox != null)
                _txtBox.Focus();
            else
                txtFilter.Focus();
        }

		/// <summary>
		/// 窗体双击时的处理函数
		/// </summary>
		/// <param name="sender">事件源</param>
		/// <param name="e">事件参数</param>
        void treeListFilterControl1_MouseDoubleClickSelect(object sender, MouseEventArgs e)
        {
            int count = treeListFilterControl.Seclist.Count;
            int selectIndex = treeListFilterControl.SelectedIndex;

            // A double-click confirms the row the panel has selected, the same path as Enter on
            // the shown form.
            if (count > 0)
                CallFunction(selectIndex);
        }
    }
}
