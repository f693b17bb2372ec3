/*
 * A grid of research reports above a browser panel: InitGridViewData rebuilds the columns,
 * collects the research-report records for every code in Codes from DataCenterCore, sorts them and
 * binds them. After binding, GvReportsDataBindingComplete numbers the rows, draws the star text
 * and selects the row whose InfoCode equals SelectedId. Each selection change loads that record's
 * Url into a CefSharp WebView, which is created on the first selection. The two ReLoad overloads
 * are the entry points for changing the shown codes or the selected report. Esc pressed inside the
 * browser closes the hosting form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SolveZa;
using DalsaVexDataCore;
using LorreNor;
using CefSharp;
using CefSharp.WinForms;

namespace SolveZa.CommonControls
{
    public class UcResearchReport: UserControl,IKeyboardHandler
    {
        private WebView _webBrowser;
        private List<int> _codes;
        private int _code;
        private string _selectedId;
        private IContainer components;
        private DataGridView gvReports;
        private Panel panel1;
        DataCenterCore _dc = DataCenterCore.CreateInstance();

        /// <summary>
        /// Used with BeginInvoke so that ParentForm.Close runs on the control's own UI thread.
        /// </summary>
        private delegate void CloseForm();

        public UcResearchReport()
        {
            InitializeComponent();
            _codes = new List<int>();
            gvReports.MultiSelect = false;
            // Moving keyboard focus to the grid when the pointer enters it lets the arrow keys
            // change the selected report again after the browser had focus.
            gvReports.MouseEnter += gvReports_MouseEnter;
            gvReports.SelectionChanged += gvReports_SelectionChanged;
        }

        private void gvReports_SelectionChanged(object sender, EventArgs e)
        {
            if (gvReports.CurrentRow == null)
            {
                return;
            }
            // The cast relies on InitGridViewData binding a List of these records. A plain List
            // cannot be sorted by the grid, so a row index is also an index into this list.
            var data = (List<OneInfoMineOrgDataRec>)gvReports.DataSource;
            // When the parent is a Form, the report title and an Esc hint are written to the Text
            // of the control three levels up.
            if (this.Parent is Form)
            {
                this.Parent.Parent.Parent.Text = data[gvReports.CurrentRow.Index].Title+"  [按Esc关闭本窗口]";
            }
            
            // The browser is created with the first selected Url. Later selections reuse it
            // through Load.
            if (_webBrowser == null) //最开始的时候初始化
            {
                _webBrowser = new WebView(data[gvReports.CurrentRow.Index].Url, new BrowserSettings());
                _webBrowser.Dock = DockStyle.Fill;
                // Routes the browser's key events to OnKeyEvent below.
                _webBrowser.KeyboardHandler = this;
                panel1.Controls.Add(_webBrowser);

            }
            else
            {
                // Any exception thrown by Load is caught and ignored, so a selection change never
                // throws from here.
                try
                {
                    _webBrowser.Load(data[gvReports.CurrentRow.Index].Url);
                }
                catch
                {

                }
                

            }
        }

        void gvReports_MouseEnter(object sender, EventArgs e)
        {
            gvReports.Focus();
        }

        /// <summary>
        /// The cell indexes follow the column order in InitGridViewData: 0 is the row number, 4 the
        /// hidden Star value, 5 the star text and 6 the hidden InfoCode. For example, a Star of 3
        /// gives "★★★", and 0 or less gives an empty cell. Setting CurrentCell raises
        /// SelectionChanged, which loads that report. If several rows match, the last one wins.
        /// </summary>
        private void GvReportsDataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow row in gvReports.Rows)
            {
                row.Cells[0].Value = row.Index + 1;
                var star = Convert.ToInt32(row.Cells[4].Value);
                var starCell = new StringBuilder();
                for (int i = 0; i < star; i++)
                {
                    starCell.Append("★");
                }
                row.Cells[5].Value = starCell.ToString();

                if (row.Cells[6].Value.ToString() == SelectedId)
                {
                    gvReports.CurrentCell = row.Cells[0];
                }
            }
            
        }

        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public List<int> Codes
        {
            get
            {
                // Reading Codes changes the list: a nonzero Code that is not yet present is
                // appended. For example, an empty list with Code 600 returns [600]. A Code of 0
                // adds nothing.
                if (Code != 0 && !_codes.Contains(Code)) //传入的codes可能为空
                {
                    _codes.Add(Code);
                }
                return _codes;
            }
            set { _codes = value; }
        }

        public string SelectedId
        {
            get { return _selectedId; }
            set { _selectedId = value; }
        }

        /// <summary>
        /// With no codes, the method returns before clearing anything, so the grid keeps its
        /// previous rows.
        /// </summary>
        public void InitGridViewData()
        {
            if (Codes.Count <= 0)
            {
                return ;
            }

            // The columns are built by hand on every call. Their order fixes the cell indexes used
            // in GvReportsDataBindingComplete and ReLoad.
            gvReports.AutoGenerateColumns = false;
            gvReports.Columns.Clear();
            DataGridViewColumn noColumn = new DataGridViewColumn();
            noColumn.HeaderText = "序号";
            noColumn.Width = 60;
            noColumn.CellTemplate = new DataGridViewTextBoxCell();
            noColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            noColumn.DefaultCellStyle = new DataGridViewCellStyle();
            noColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            gvReports.Columns.Add(noColumn);

            DataGridViewColumn dateColumn = new DataGridViewColumn();
            dateColumn.HeaderText = "日期";
            dateColumn.DataPropertyName = "PublishDate";
            dateColumn.Width = 60;
            dateColumn.CellTemplate = new DataGridViewTextBoxCell();
            dateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dateColumn.DefaultCellStyle = new DataGridViewCellStyle();
            dateColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            gvReports.Columns.Add(dateColumn);

            DataGridViewColumn orgNameColumn = new DataGridViewColumn();
            orgNameColumn.HeaderText = "机构名称";
            orgNameColumn.DataPropertyName = "MediaName";
            orgNameColumn.Width = 80;
            orgNameColumn.CellTemplate = new DataGridViewTextBoxCell();
            orgNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            orgNameColumn.DefaultCellStyle = new DataGridViewCellStyle();
            orgNameColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            gvReports.Columns.Add(orgNameColumn);

            DataGridViewColumn headerColumn = new DataGridViewColumn();
            headerColumn.HeaderText = "研报标题";
            headerColumn.DataPropertyName = "Title";
            headerColumn.CellTemplate = new DataGridViewTextBoxCell();
            headerColumn.DefaultCellStyle = new DataGridViewCellStyle();
            headerColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gvReports.Columns.Add(headerColumn);

            // The raw Star value is bound here but hidden. The unbound column after it shows the
            // same value as stars.
            DataGridViewColumn affectColumn = new DataGridViewColumn();
            affectColumn.HeaderText = "机构影响力";
            affectColumn.CellTemplate = new DataGridViewTextBoxCell();
            affectColumn.DataPropertyName = "Star";
            affectColumn.Width = 100;
            affectColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            affectColumn.Visible = false;
            gvReports.Columns.Add(affectColumn);
            
            DataGridViewColumn stars = new DataGridViewColumn();
            stars.HeaderText = "机构影响力";
            stars.Width = 100;
            stars.CellTemplate = new DataGridViewTextBoxCell();
            stars.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            stars.DefaultCellStyle = new DataGridViewCellStyle();
            stars.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gvReports.Columns.Add(stars);
            

            DataGridViewColumn infoCodeColumn = new DataGridViewColumn();
            infoCodeColumn.HeaderText = "InfoCode";
            infoCodeColumn.DataPropertyName = "InfoCode";
            infoCodeColumn.Width = 90;
            infoCodeColumn.CellTemplate = new DataGridViewTextBoxCell();
            infoCodeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            infoCodeColumn.Visible = false;
            gvReports.Columns.Add(infoCodeColumn);

            gvReports.Columns[0].HeaderCell.Style.Alignment =
            gvReports.Columns[1].HeaderCell.Style.Alignment =
            gvReports.Columns[2].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;


            List<OneInfoMineOrgDataRec> list = new List<OneInfoMineOrgDataRec>();
            foreach (var code in Codes)
            {
                var dict = _dc.GetInfoMineOrg(code);
                List<OneInfoMineOrgDataRec> lst;
                // A code with no data, or with no ResearchReport entry, adds nothing. The records
                // of all codes are joined into one list.
                if (dict != null && dict.TryGetValue(InfoMineOrg.ResearchReport, out lst))
                {
                    list.AddRange(lst);
                }
            }
            // The order comes from the record type's default comparison.
            list.Sort();
            // Binding raises DataBindingComplete, where the row matching SelectedId is selected.
            gvReports.DataSource = list;
        }

        public void ReLoad(string id,int code)
        {
            // With the same code, the rows are not fetched again. Only the selection moves to the
            // row whose InfoCode equals id.
            if (code.Equals(Code))//判断是否改变
            {
                _selectedId = id;//相当于刷新
                foreach (DataGridViewRow row in gvReports.Rows)
                {
                    if (row.Cells[6].Value.ToString() == _selectedId)
                    {
                        gvReports.CurrentCell = row.Cells[0];
                    }
                } 
                return;
            }
            // A fresh empty list makes Codes return just the new code. A code of 0 leaves Codes
            // empty, so InitGridViewData returns early and the old rows stay.
            _codes = new List<int>();
            Code = code;
            SelectedId = id;
            InitGridViewData();

            
        }

        public void ReLoad(string id, List<int> codes)
        {
            // The caller's list is kept by reference. Reading Codes can append the current Code to
            // it.
            _codes = codes;
            SelectedId = id;
            InitGridViewData();
            // The selection is also made during binding. This loop repeats it on the rows now
            // shown, which are the old rows if InitGridViewData returned early.
            foreach (DataGridViewRow row in gvReports.Rows)
            {
                if (row.Cells[6].Value.ToString() == _selectedId)
                {
                    gvReports.CurrentCell = row.Cells[0];
                }
            } 
        }

        /// <summary>
        /// Only Esc is marked as handled; other keys go on to the page.
        /// </summary>
        public bool OnKeyEvent(IWebBrowser browser, KeyType type, int code, int modifiers, bool isSystemKey, bool isAfterJavaScript)
        {
            // Esc is matched for every key event type. With no ParentForm, it is passed on like
            // any other key.
            if (code == Convert.ToInt32((Keys.Escape))&&this.ParentForm!=null)
            {
                // The close is posted rather than called, because this handler runs inside the
                // browser's callback, which may not be on the WinForms UI thread.
                this.BeginInvoke(new CloseForm(this.ParentForm.Close));
                return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // The grid is disposed whatever the value of disposing. The browser is a child of
            // panel1, so base.Dispose disposes it along with the other child controls.
            if (gvReports != null)
            {
                gvReports.Dispose();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 is added before gvReports, so the grid is docked first and keeps the top strip
        /// while the panel fills the rest. With AutoSizeColumnsMode set to Fill, only the title
        /// column, which has no fixed AutoSizeMode, stretches.
        /// </summary>
        private void InitializeComponent()
        {
            this.gvReports = new DataGridView();
            this.panel1 = new Panel();
            ((ISupportInitialize)(this.gvReports)).BeginInit();
            this.SuspendLayout();
            // 
            // gvReports
            // 
            this.gvReports.AllowUserToAddRows = false;
            this.gvReports.AllowUserToDeleteRows = false;
            this.gvReports.AllowUserToResizeRows = false;
            this.gvReports.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gvReports.BackgroundColor = Color.White;
            this.gvReports.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvReports.Dock = DockStyle.Top;
            this.gvReports.Location = new Point(0, 0);
            this.gvReports.Name = "gvReports";
            this.gvReports.ReadOnly = true;
            this.gvReports.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.gvReports.RowHeadersVisible = false;
            this.gvReports.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvReports.RowTemplate.Height = 20;
            this.gvReports.ScrollBars = ScrollBars.Vertical;
            this.gvReports.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvReports.Size = new Size(839, 142);
            this.gvReports.TabIndex = 2;
            this.gvReports.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.GvReportsDataBindingComplete);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 142);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(839, 92);
            this.panel1.TabIndex = 3;
            // 
            // UcResearchReport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gvReports);
            this.Margin = new Padding(2);
            this.Name = "UcResearchReport";
            this.Size = new Size(839, 234);
            ((ISupportInitialize)(this.gvReports)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
