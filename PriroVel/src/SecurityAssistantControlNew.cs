using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using DraviNix;
using LanraVel;
using PriroVel.Common;
using PriroVel.Data;

namespace PriroVel
{
    /// <summary>
    /// 键盘精灵弹出窗：显示在输入框下方，按输入的代码或拼音向数据进程检索(FILTERSECUASST)，
    /// 页签为用户配置里可见的证券分类(“全部”在前)，选中的证券回调给ISecurityCallBack
    /// </summary>
    public class SecurityAssistantControlNew : Form, ISecuAction
    {
        /// <summary>
        /// 检索范围的每一位对应的分类页签键(与SecuAsstBlockType的位一致)
        /// </summary>
        private static readonly KeyValuePair<int, string>[] CategoryKeys = new KeyValuePair<int, string>[] {
            new KeyValuePair<int, string>(1, "tabHS"), new KeyValuePair<int, string>(2, "tabSB"),
            new KeyValuePair<int, string>(4, "tabGG"), new KeyValuePair<int, string>(8, "tabJJ"),
            new KeyValuePair<int, string>(16, "tabZS"), new KeyValuePair<int, string>(32, "tabZQ"),
            new KeyValuePair<int, string>(64, "tabQH"), new KeyValuePair<int, string>(256, "tabLC"),
            new KeyValuePair<int, string>(512, "tabLL"), new KeyValuePair<int, string>(1024, "tabGN"),
            new KeyValuePair<int, string>(2048, "tabMGGP"), new KeyValuePair<int, string>(4096, "tabWH"),
            new KeyValuePair<int, string>(8192, "tabWPQH"), new KeyValuePair<int, string>(16384, "tabXH"),
            new KeyValuePair<int, string>(32768, "tabQQ"), new KeyValuePair<int, string>(65536, "tabBK") };

        private TabControlRe tabControl;
        /// <summary>
        /// 各页签的结果列表
        /// </summary>
        private List<SecuAsstControl> lstSecuAsstControl = new List<SecuAsstControl>();
        /// <summary>
        /// 各页签的检索范围和分类键(";"分隔)
        /// </summary>
        private List<KeyValuePair<SecuAsstBlockType, string>> lstTabSearch = new List<KeyValuePair<SecuAsstBlockType, string>>();

        private Control _editor;
        private ISecurityCallBack _callBack;
        private SecuAsstBlockType _blockType;
        private bool _hasTabs;
        private string _filterCode = string.Empty;

        public SecurityAssistantControlNew()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(214, 214, 214);
            this.ClientSize = new Size(286, 292);
            this.Text = "键盘精灵";
            ClientCallBack.GetInstance().SecuAsstService.FilterSecuAsstReceive += new FilterSecuAsstReceiveEventHandle(SecuAsstService_FilterSecuAsstReceive);
        }

        /// <summary>
        /// 弹出时不抢输入框的焦点
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// 是否为这个输入框弹出的
        /// </summary>
        public bool IsFor(Control editor)
        {
            return editor == _editor;
        }

        /// <summary>
        /// 当前页签的结果(按显示顺序，最多10条)
        /// </summary>
        public List<SecuAsstDrawData> Seclist
        {
            get { return CurrentList == null ? new List<SecuAsstDrawData>() : CurrentList.Seclist; }
        }

        /// <summary>
        /// 页签的标题(“全部”在前)
        /// </summary>
        public List<string> TabTexts
        {
            get
            {
                List<string> texts = new List<string>();
                foreach (SecuTabPage page in tabControl.ListTabPages)
                {
                    texts.Add(page.Text);
                }
                return texts;
            }
        }

        private SecuAsstControl CurrentList
        {
            get { return lstSecuAsstControl.Count == 0 ? null : lstSecuAsstControl[tabControl.SelectedIndex]; }
        }

        /// <summary>
        /// 设置输入框、回调和检索范围；输入框或范围变了就按用户配置重建页签
        /// </summary>
        public void SetSearch(Control editor, Control parent, ISecurityCallBack callBack, SecuAsstBlockType blockType)
        {
            _callBack = callBack;
            if (_hasTabs && editor == _editor && blockType == _blockType)
            {
                return;
            }
            if (_editor != null && _editor != editor)
            {
                _editor.LostFocus -= new EventHandler(Editor_LostFocus);
            }
            if (_editor != editor)
            {
                editor.LostFocus += new EventHandler(Editor_LostFocus);
            }
            _editor = editor;
            _blockType = blockType;
            Form owner = parent == null ? editor.FindForm() : parent.FindForm();
            if (owner != null && owner != this.Owner)
            {
                this.Owner = owner;
            }
            BuildTabs(Utility.GetUserConfigData(Authentication.UserInfoDir + "SecuAsst"));
        }

        /// <summary>
        /// 页签：“全部”(整个检索范围)，范围内有多个可见分类时再每个分类一页
        /// </summary>
        private void BuildTabs(List<SecuAsstUserConfig> lstConfig)
        {
            List<string> keys = GetCategoryKeys(_blockType);
            List<SecuAsstUserConfig> lstVisible = new List<SecuAsstUserConfig>();
            foreach (SecuAsstUserConfig config in lstConfig)
            {
                if (config.IsVisiable && ((_blockType & SecuAsstBlockType.ByCategory) != 0 || keys.Contains(config.SecuCategoryKey)))
                {
                    lstVisible.Add(config);
                }
            }
            lstVisible.Sort(delegate(SecuAsstUserConfig x, SecuAsstUserConfig y) { return x.SecuCategorySortNo.CompareTo(y.SecuCategorySortNo); });

            this.SuspendLayout();
            if (tabControl != null)
            {
                this.Controls.Remove(tabControl);
                tabControl.Dispose();
            }
            lstSecuAsstControl.Clear();
            lstTabSearch.Clear();
            tabControl = new TabControlRe();
            tabControl.Dock = DockStyle.Fill;
            tabControl.tabHeight = 22;
            tabControl.TabWidth = 56;
            tabControl.tabBackColor = Color.FromArgb(228, 228, 228);
            tabControl.tabPageColor = Color.FromArgb(214, 214, 214);
            tabControl.TabBorderColor = Color.FromArgb(112, 112, 112);
            tabControl.LeftImg = tabControl.LeftImgOn = tabControl.LeftImgClick = Const.ImageTabLeft;
            tabControl.RightImg = tabControl.RightImgOn = tabControl.RightImgClick = Const.ImageTabRight;
            tabControl.ISecu = this;
            this.Controls.Add(tabControl);

            string allKeys = string.Join(";", keys.ToArray());
            AddTab("全部", _blockType, allKeys);
            if (lstVisible.Count > 1)
            {
                foreach (SecuAsstUserConfig config in lstVisible)
                {
                    int bit = GetCategoryBit(config.SecuCategoryKey);
                    AddTab(config.SecuCategoryName, bit == 0 ? _blockType : (SecuAsstBlockType)bit, config.SecuCategoryKey);
                }
            }
            tabControl.SelectTab(0);
            _hasTabs = true;
            this.ResumeLayout(false);
        }

        private void AddTab(string text, SecuAsstBlockType blockType, string keys)
        {
            SecuAsstControl list = new SecuAsstControl();
            list.MouseClickSelect += new MouseEventHandler(List_MouseClickSelect);
            list.MouseDoubleClickSelect += new MouseEventHandler(List_MouseDoubleClickSelect);
            SecuTabPage page = new SecuTabPage(text, list);
            tabControl.Add(page);
            // TabControlRe选中页签后再按新页签检索
            page.Click += new EventHandler(Page_Click);
            lstSecuAsstControl.Add(list);
            lstTabSearch.Add(new KeyValuePair<SecuAsstBlockType, string>(blockType, keys));
        }

        /// <summary>
        /// 检索范围包含的分类键
        /// </summary>
        public static List<string> GetCategoryKeys(SecuAsstBlockType blockType)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<int, string> pair in CategoryKeys)
            {
                if (((int)blockType & pair.Key) != 0)
                {
                    keys.Add(pair.Value);
                }
            }
            return keys;
        }

        private static int GetCategoryBit(string key)
        {
            foreach (KeyValuePair<int, string> pair in CategoryKeys)
            {
                if (pair.Value == key)
                {
                    return pair.Key;
                }
            }
            return 0;
        }

        /// <summary>
        /// 按关键字检索当前页签(空白关键字隐藏窗口)
        /// </summary>
        public void Filter(string text)
        {
            _filterCode = text.Trim().ToUpper();
            if (_filterCode.Length == 0)
            {
                HideAssistant();
                return;
            }
            if (_editor != null)
            {
                // 输入框下方放不下时显示在输入框上方；右边放不下时左移到屏幕内
                Point below = _editor.PointToScreen(new Point(0, _editor.Height));
                below.X = Math.Min(below.X, Screen.FromControl(_editor).WorkingArea.Right - this.Width);
                bool above = below.Y + this.Height > Screen.FromControl(_editor).WorkingArea.Bottom;
                this.Location = above ? new Point(below.X, below.Y - _editor.Height - this.Height) : below;
            }
            if (!this.Visible)
            {
                this.Show();
                // mono激活新显示的窗口(不理会ShowWithoutActivation)：把焦点还给输入框
                if (_editor != null && !_editor.ContainsFocus)
                {
                    TextBoxBase box = FindTextBox(_editor);
                    int start = box == null ? 0 : box.SelectionStart;
                    int length = box == null ? 0 : box.SelectionLength;
                    _editor.FindForm().Activate();
                    _editor.Focus();
                    // 得到焦点时文本框会全选，恢复原来的光标位置，免得下一个字把已输入的替换掉
                    if (box != null)
                    {
                        box.Select(start, length);
                    }
                }
            }
            KeyValuePair<SecuAsstBlockType, string> search = lstTabSearch[tabControl.SelectedIndex];
            ClientCallBack.GetInstance().SecuAsstService.FilterSecuAsst(_filterCode, (int)search.Key, search.Value);
        }

        /// <summary>
        /// 输入框本身或其中的文本框
        /// </summary>
        private static TextBoxBase FindTextBox(Control editor)
        {
            if (editor is TextBoxBase)
            {
                return (TextBoxBase)editor;
            }
            foreach (Control child in editor.Controls)
            {
                TextBoxBase box = FindTextBox(child);
                if (box != null)
                {
                    return box;
                }
            }
            return null;
        }

        /// <summary>
        /// 数据进程的检索结果(可能在其他线程)：只显示当前关键字的结果
        /// </summary>
        private void SecuAsstService_FilterSecuAsstReceive(FilterSecuAsstReceiveEventArgs args)
        {
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            this.BeginInvoke(new MethodInvoker(delegate
            {
                if (args.FilterCode == _filterCode)
                {
                    ShowResult(args.MatchResults);
                }
            }));
        }

        /// <summary>
        /// 解析匹配结果(MatchResultData文本)，按匹配位置、分类顺序排好后画到当前页签
        /// </summary>
        public void ShowResult(string matchResults)
        {
            List<MatchResultData> lstMatchResultData = new List<MatchResultData>();
            string rest = matchResults;
            while (!string.IsNullOrEmpty(rest))
            {
                MatchResultData data = new MatchResultData();
                rest = data.ToClass(rest);
                if (!string.IsNullOrEmpty(data.Value))
                {
                    lstMatchResultData.Add(data);
                }
            }
            lstMatchResultData.Sort(new MatchResultCompareByOrder());
            List<SecuAsstDrawData> lstDrawData = Utility.ForamtSecuAsstDrawData(lstMatchResultData, _filterCode);
            SecuAsstControl list = CurrentList;
            list.SelectedIndex = -1;
            list.PaintStock(lstDrawData);
            list.Invalidate(true);
            list.SelectRow(0);
        }

        /// <summary>
        /// 输入框的按键：上下选择、回车选中、Esc关闭
        /// </summary>
        public void EditorKeyDown(KeyEventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }
            SecuAsstControl list = CurrentList;
            int count = list.Seclist.Count;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (list.SelectedIndex > 0)
                    {
                        list.SelectRow(list.SelectedIndex - 1);
                    }
                    break;
                case Keys.Down:
                    if (list.SelectedIndex < count - 1)
                    {
                        list.SelectRow(list.SelectedIndex + 1);
                    }
                    break;
                case Keys.Enter:
                    // 没有匹配的证券时回车只关闭窗口
                    if (count > 0 && list.SelectedIndex >= 0)
                    {
                        Choose(list.SelectedIndex);
                    }
                    else
                    {
                        HideAssistant();
                    }
                    break;
                case Keys.Escape:
                    HideAssistant();
                    break;
                default:
                    return;
            }
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// 选中第index条：向数据进程取这只证券的完整信息后回调
        /// </summary>
        public void Choose(int index)
        {
            SecuAsstDrawData data = CurrentList.Seclist[index];
            HideAssistant();
            Security security = ClientCallBack.GetInstance().SecuAsstService.SearchOneSecuInfoSync(data.StockCode);
            if (security == null)
            {
                LogWriter.Write("键盘精灵", "[键盘精灵]---没有取到证券信息：" + data.StockCode, LogScope.Normal);
                return;
            }
            if (_callBack != null)
            {
                _callBack.SecurityCallBack(security);
            }
        }

        private void HideAssistant()
        {
            _filterCode = string.Empty;
            this.Hide();
        }

        #region ISecuAction 成员

        public void SelectTab(int index)
        {
            tabControl.SelectTab(index);
            Refilter();
        }

        #endregion

        private void Refilter()
        {
            if (_filterCode.Length > 0)
            {
                Filter(_filterCode);
            }
            if (_editor != null)
            {
                _editor.Focus();
            }
        }

        private void Page_Click(object sender, EventArgs e)
        {
            Refilter();
        }

        private void List_MouseClickSelect(object sender, MouseEventArgs e)
        {
            if (_editor != null)
            {
                _editor.Focus();
            }
        }

        private void List_MouseDoubleClickSelect(object sender, MouseEventArgs e)
        {
            SecuAsstControl list = CurrentList;
            if (list.SelectedIndex >= 0 && list.SelectedIndex < list.Seclist.Count)
            {
                Choose(list.SelectedIndex);
            }
        }

        /// <summary>
        /// 输入框失去焦点且焦点不在精灵里时关闭
        /// </summary>
        private void Editor_LostFocus(object sender, EventArgs e)
        {
            if (!this.IsHandleCreated)
            {
                return;
            }
            this.BeginInvoke(new MethodInvoker(delegate
            {
                if (this.Visible && !this.ContainsFocus && !this.Bounds.Contains(Control.MousePosition)
                    && (_editor == null || !_editor.ContainsFocus))
                {
                    HideAssistant();
                }
            }));
        }

        protected override void Dispose(bool disposing)
        {
            ClientCallBack.GetInstance().SecuAsstService.FilterSecuAsstReceive -= new FilterSecuAsstReceiveEventHandle(SecuAsstService_FilterSecuAsstReceive);
            if (_editor != null)
            {
                _editor.LostFocus -= new EventHandler(Editor_LostFocus);
            }
            base.Dispose(disposing);
        }
    }
}
