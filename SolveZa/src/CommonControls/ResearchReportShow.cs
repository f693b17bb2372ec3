/*
 * Shows a fixed-size dialog that lists research reports for one stock code and displays the chosen
 * report's page in an embedded browser. A caller sets Code, and optionally SelectedId, then calls
 * InitGridViewData, which builds the grid columns and binds the list returned by DC.GetOrgRate.
 * Once binding finishes, each row gets its serial number and star rating, and the current cell
 * moves to the row whose Id matches SelectedId. Entering a row sets the window title and loads
 * that row's Url into a browser that is created on first use inside panel1. Escape closes the form
 * whether the grid or the browser has focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CyriTo;
using LorreNor;
using DalsaVexDataCore;
using CefSharp.WinForms;
using CefSharp;

namespace SolveZa.CommonControls
{
    public partial class ResearchReportShow : EMBaseForm, IKeyboardHandler
    {
        private WebView _webBrowser;

        /// <summary>
        /// Supplies the report list that InitGridViewData binds.
        /// </summary>
        private readonly DataCenterCore DC = DataCenterCore.CreateInstance();

        public ResearchReportShow()
        {
            InitializeComponent();
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Size = new System.Drawing.Size(810, 480);            
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
        }

        private int _code;

        /// <summary>
        /// 股票代码
        /// </summary>
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private long _selectedId;

        /// <summary>
        /// 选中的研报ID
        /// </summary>
        public long SelectedId
        {
            get { return _selectedId; }
            set { _selectedId = value; }
        }
        
        /// <summary>
        /// 初始化研究报告列表
        /// </summary>
        public void InitGridViewData()
        {
            // A code of 0 returns before any columns are added, so the grid stays empty.
            if (Code == 0)
            {
                return;
            }
            OrgRateDataRec dataRec = DC.GetOrgRate(Code);
            
            // With auto-generation off, only the seven columns below appear, and
            // gvReports_DataBindingComplete relies on their order by index: 0 serial number, 4
            // hidden raw Influence, 5 visible stars, 6 hidden Id.
            gvReports.AutoGenerateColumns = false;
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = "序号";
            col.Width = 60;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            gvReports.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "日期";
            col.DataPropertyName = "WrittenDate";
            col.Width = 60;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            gvReports.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "机构名称";
            col.DataPropertyName = "OrgName";
            col.Width = 80;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            gvReports.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "研报标题";
            col.DataPropertyName = "Title";
            gvReports.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "机构影响力";
            col.DataPropertyName = "Influence";
            col.Width = 90;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col.Visible = false;
            gvReports.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "机构影响力";
            col.Width = 90;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            gvReports.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "ID";
            col.DataPropertyName = "Id";
            col.Width = 90;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col.Visible = false;
            gvReports.Columns.Add(col);
            // If GetOrgRate returns null, the columns are still shown but there are no rows.
            if (dataRec != null)
            {
                gvReports.DataSource = dataRec.OrgRateDataList;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // BeginInvoke defers Close until key processing has returned.
                BeginInvoke(new CloseForm(this.Close));
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void gvReports_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The cast expects the bound source to be a List<OneOrgRateItem>, and e.RowIndex is
            // used directly as the list index.
            List<OneOrgRateItem> dataList = (List<OneOrgRateItem>)gvReports.DataSource;
            this.Text = dataList[e.RowIndex].Title + "  [按Esc关闭本窗口]";
            // The browser is created on the first row entry using that row's Url, and later
            // entries reuse it through Load.
            if (_webBrowser == null)
            {
                _webBrowser = new WebView(dataList[e.RowIndex].Url, new BrowserSettings());
                _webBrowser.Dock = DockStyle.Fill;
                _webBrowser.KeyboardHandler = this;
                panel1.Controls.Add(_webBrowser);
            }
            else
            {
                // Any exception from Load is ignored, so the title may already show the new report
                // while the page does not change.
                try
                {
                    _webBrowser.Load(dataList[e.RowIndex].Url);
                }
                catch
                {
                }
            }
        }

        private void gvReports_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow row in gvReports.Rows)
            {
                // Numbering starts at 1, so the row at index 0 shows 1.
                row.Cells[0].Value = row.Index + 1;
                
                // Influence 3 gives "★★★" in column 5, while 0 or a negative value gives an empty
                // string.
                int infValue = Convert.ToInt32(row.Cells[4].Value);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < infValue; i++)
                {
                    sb.Append("★");
                }
                row.Cells[5].Value = sb.ToString();
                // Moving the current cell to another row raises RowEnter, which loads that
                // report's page.
                if (Convert.ToInt64(row.Cells[6].Value) == SelectedId)
                {
                    gvReports.CurrentCell = row.Cells[0];
                }
            }
        }

        delegate void CloseForm();

        #region IKeyboardHandler 成员

        public bool OnKeyEvent(IWebBrowser browser, KeyType type, int code, int modifiers, bool isSystemKey, bool isAfterJavaScript)
        {
            // The browser passes key codes as integers, so they are compared with the numeric
            // value of Keys.Escape.
            if (code == Convert.ToInt32(Keys.Escape))
            {
                BeginInvoke(new CloseForm(this.Close));
            }
            // Only Escape is reported as handled; other keys go on to the browser.
            return code == Convert.ToInt32(Keys.Escape);
        }

        #endregion
    }
}
