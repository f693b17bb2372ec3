using System;
using System.Drawing;
using System.Windows.Forms;
using GaldaLix.ComponentUI.Event;

namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// 树的查找栏：输入关键字后按查找(或回车)通知树定位节点，改动文字时通知树清除上次的查找结果
    /// </summary>
    public class FilterForm : UserControl
    {
        public TextBox textEdit1;
        private Button btnSearch;

        public event TreeListCustomEvent.TreeListFilterClickEventHandle OnTreeListClicked;
        public event TreeListCustomEvent.FilterTextChangedEventHandle OnFilterTextChanged;

        public FilterForm()
        {
            textEdit1 = new TextBox();
            btnSearch = new Button();
            btnSearch.Text = "查找";
            btnSearch.Dock = DockStyle.Right;
            btnSearch.Width = 48;
            textEdit1.Dock = DockStyle.Fill;
            this.Height = 24;
            this.Controls.Add(textEdit1);
            this.Controls.Add(btnSearch);
            textEdit1.TextChanged += delegate(object sender, EventArgs e)
            {
                if (OnFilterTextChanged != null) OnFilterTextChanged();
            };
            textEdit1.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter) Search();
            };
            btnSearch.Click += delegate(object sender, EventArgs e) { Search(); };
        }

        /// <summary>
        /// 查找栏的提示文字
        /// </summary>
        public string FilterText { get; set; }

        private void Search()
        {
            string keyWords = textEdit1.Text.Trim();
            if (keyWords.Length > 0 && keyWords != FilterText && OnTreeListClicked != null)
            {
                OnTreeListClicked(keyWords);
            }
        }
    }
}
