/*
 * Lets the user import the members of a block from clipboard text or a text file, match them
 * against securities through the assistant service, and edit the matched list before closing.
 * Input goes into the read-only source box; MatchInputStock normalises it, subscribes to the
 * service's reply event, sends the request and locks every control behind a wait label. The reply
 * handler turns each returned entry into a row of a new DataTable and posts it to
 * RefreshStockInfo, which unlocks the form and binds the table to the grid. Delete and clear then
 * work on _currentSectorDataTable and rebind through RefreshStockInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyriTo;
using DraviNix;
using DevExpress.XtraGrid.Columns;
using System.Data;
using TorroVan.Comm;
using DevExpress.Utils;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Text;

namespace TorroVan.BlockDetails
{
    public partial class InputBlockComponentForm : EMDialogForm
    {
        /// <summary>
        /// Service used both to send match requests and to raise MatchSecuAsstReceive with the
        /// results; it is set to null during Dispose.
        /// </summary>
        private ClientSecuAsstService client = ClientCallBack.GetInstance().SecuAsstService;
        /// <summary>
        /// Host application service; here it is used only to show the delete confirmation box.
        /// </summary>
        private IApp App = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Wait label shown over the form while a match request is pending; it is created the first
        /// time a match runs and kept for later requests.
        /// </summary>
        private MsgLabel msgLabel;

        /// <summary>
        /// Matches RefreshStockInfo so the reply handler can pass the built table to it through
        /// BeginInvoke.
        /// </summary>
        private delegate void RefreshSecurityDelegate(DataTable dtStockInfo);

        /// <summary>
        /// Chooses which tables MatchInputStock asks the service to search; the default empty
        /// string matches none of its branches, so the table list sent is empty.
        /// </summary>
        private string blockID = "";
        /// <summary>
        /// 板块ID
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>

        public string BlockID
        {
            get { return blockID; }
            set { blockID = value; }
        }

        /// <summary>
        /// Only sets the source text; a caller that sets it before the form loads has that text
        /// matched automatically by the Load timer.
        /// </summary>
        public string ClipBoardContent
        {
            set
            {
                txtInputSource.Text = value;
            }
        }

        /// <summary>
        /// Write-only shortcut for the form's caption.
        /// </summary>
        public string FormTitle
        {
            set { this.Text = value; }
        }


        /// <summary>
        /// 板块管理->板块详情->板块分类中的股票代表的datatable
        /// </summary>
        /// <remarks></remarks>
        private DataTable _currentSectorDataTable;

        /// <summary>
        /// 板块管理->板块详情->板块分类中的股票代表的datatable
        /// </summary>
        /// <remarks></remarks>
        public DataTable CurrentSectorDataTable
        {
            // Shared by RefreshStockInfo, delete and clear; a table assigned here is disposed by
            // RefreshStockInfo as soon as a different table is bound.
            get { return _currentSectorDataTable; }
            set { _currentSectorDataTable = value; }
        }


        public InputBlockComponentForm()
        {
            InitializeComponent();
            // Handlers are attached in code rather than in the designer so that ReleaseEvents can
            // detach the same set during Dispose.
            BindEvents();
            // Starts the grid in its unfocused look; the focus handlers switch it from then on.
            InitGridViewLayOutViewAllSelect();
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        /// <remarks></remarks>
        private void BindEvents()
        {
            // The close button is wired in the designer and is the only handler not attached here.
            this.Load += new EventHandler(InputBlockComponentForm_Load);
            btnCopyInput.Click += new EventHandler(btnCopyInput_Click);
            btnFileInput.Click += new EventHandler(btnFileInput_Click);
            btnDeleteSelect.Click += new EventHandler(btnDeleteSelect_Click);
            btnClearAll.Click += new EventHandler(btnClearAll_Click);
            gvSecurityInfo.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(gvSecurityInfo_CustomDrawRowIndicator);
            gvSecurityInfo.LostFocus += new EventHandler(gvSecurityInfo_LostFocus);
            gvSecurityInfo.GotFocus += new EventHandler(gvSecurityInfo_GotFocus);
        }

        /// <summary>
        /// 取消绑定事件
        /// </summary>
        /// <remarks></remarks>
        private void ReleaseEvents()
        {
            // Also removes the reply subscription that MatchInputStock adds, so a reply arriving
            // after disposal does not reach this form; any exception from detaching is swallowed.
            try
            {
                this.Load -= new EventHandler(InputBlockComponentForm_Load);
                btnCopyInput.Click -= new EventHandler(btnCopyInput_Click);
                btnFileInput.Click -= new EventHandler(btnFileInput_Click);
                btnDeleteSelect.Click -= new EventHandler(btnDeleteSelect_Click);
                btnClearAll.Click -= new EventHandler(btnClearAll_Click);
                gvSecurityInfo.CustomDrawRowIndicator -= new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(gvSecurityInfo_CustomDrawRowIndicator);
                gvSecurityInfo.LostFocus -= new EventHandler(gvSecurityInfo_LostFocus);
                gvSecurityInfo.GotFocus -= new EventHandler(gvSecurityInfo_GotFocus);
                client.MatchSecuAsstReceive -= new MatchSecuAsstReceiveEventHandle(client_MatchSecuAsstReceive);
            }
            catch (Exception) { };
        }

        /// <summary>
        /// 列表控件失去焦点时项目列表显示上的标示
        /// </summary>
        /// <remarks></remarks>
        private void InitGridViewLayOutViewAllSelect()
        {
            // Focused cell and hidden-selection row use the lost-focus colours, while the focused
            // row uses the selected-row colours.
            gvSecurityInfo.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            gvSecurityInfo.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gvSecurityInfo.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gvSecurityInfo.Appearance.FocusedCell.Options.UseBackColor = true;
            gvSecurityInfo.Appearance.FocusedCell.Options.UseForeColor = true;
            gvSecurityInfo.Appearance.FocusedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvSecurityInfo.Appearance.FocusedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            gvSecurityInfo.Appearance.FocusedRow.Options.UseBackColor = true;
            gvSecurityInfo.Appearance.FocusedRow.Options.UseForeColor = true;
            gvSecurityInfo.Appearance.GroupPanel.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvSecurityInfo.Appearance.GroupPanel.Options.UseBackColor = true;
            gvSecurityInfo.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gvSecurityInfo.Appearance.HideSelectionRow.Options.UseForeColor = true;
            gvSecurityInfo.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;
        }

        /// <summary>
        /// 根据当前选定的分类配对要导入的股票
        /// </summary>
        /// <remarks></remarks>
        private void MatchInputStock()
        {
            // Empty or whitespace-only input returns before any subscription or request, so the
            // form is not locked.
            string inputSource = txtInputSource.Text.Trim();
            if (inputSource == "") return;
            string[] tempArr = null;
            StringBuilder tempStr = null;
            try
            {
                // The third separator is turned into the second first, so the split below only
                // needs to break on the second and fourth separators; RemoveEmptyEntries drops
                // blanks left by runs of separators.
                inputSource = inputSource.Replace(Const.STOCK_SEPARATER_3, Const.STOCK_SEPARATER_2);
                tempArr = inputSource.Split(new string[] { Const.STOCK_SEPARATER_2, Const.STOCK_SEPARATER_4 }, StringSplitOptions.RemoveEmptyEntries);
                tempStr = new StringBuilder();
                foreach (string s in tempArr)
                {
                    // The pieces are rejoined with the first separator written before each one,
                    // e.g. pieces A and B become SEP1 A SEP1 B.
                    tempStr.Append(Const.STOCK_SEPARATER_1);
                    tempStr.Append(s);
                }
                // Drops the first character, where the separator written before the first piece
                // starts, so the request string begins with the first piece.
                tempStr.Remove(0, 1);
                // Subscribes per request; the reply handler unsubscribes itself, so each request
                // is paired with one handled reply.
                client.MatchSecuAsstReceive += new MatchSecuAsstReceiveEventHandle(client_MatchSecuAsstReceive);
                #region "根据确认的板块对要配对的相应股票表做配对"
                //根据确认的板块对要配对的相应股票表做配对
                string tabToBeMatched = "";
                // Each recognised block ID maps to a fixed pipe-separated list of table names; any
                // other ID leaves the list empty.
                if (blockID == "1")
                {
                    tabToBeMatched = "tabGG|tabHS|tabSB|tabMGGP";
                }
                else if (blockID == "6" || blockID == "13")
                {
                    tabToBeMatched = "tabZQ";
                }
                else if (blockID == "9")
                {
                    tabToBeMatched = "tabZS";
                }
                else if (blockID == "7")
                {
                    tabToBeMatched = "tabQH";
                }
                else if (blockID == "5" || blockID == "14" || blockID == "15")
                {
                    tabToBeMatched = "tabJJ";
                }
                else if (blockID == "12")
                {
                    tabToBeMatched = "tabWH";
                }
                else if (blockID == "8")
                {
                    tabToBeMatched = "tabLL";
                }
                // Sends the request; the result comes back through client_MatchSecuAsstReceive,
                // not as a return value.
                client.MatchSecuAsstFromExistCharacter(tempStr.ToString(), tabToBeMatched);
                // The label is centred on the form using the form size at the moment it is first
                // created.
                if (msgLabel == null)
                {
                    msgLabel = new MsgLabel();
                    this.Controls.Add(msgLabel);
                    msgLabel.Location = new Point(this.Width / 2 - msgLabel.Width / 2, this.Height / 2 - msgLabel.Height / 2);
                }
                // Every control except the wait label is disabled until RefreshStockInfo
                // re-enables them when the reply is shown.
                foreach (Control c in this.Controls)
                {
                    if (c != msgLabel)
                    {
                        c.Enabled = false;
                    }
                }
                msgLabel.Visible = true;
                msgLabel.BringToFront();
                #endregion
            }
            finally
            {
                inputSource = null;
                tempArr = null;
                tempStr = null;
            }
        }

        /// <summary>
        /// 配对股票之后的代码动作
        /// </summary>
        /// <param name="args"></param>
        /// <remarks></remarks>
        private void client_MatchSecuAsstReceive(MatchSecuAsstReceiveEventArgs args)
        {
            // Keeps the reply's list so the finally block can clear it after the rows are built.
            List<string> matchedStockList = args.MatchedLstSecuAsstData;
            // Unsubscribes before processing, matching the subscribe done for each request in
            // MatchInputStock.
            client.MatchSecuAsstReceive -= new MatchSecuAsstReceiveEventHandle(client_MatchSecuAsstReceive);
            //对象初始化
            DataTable dtStockInfo = Utility.FormatDataTable();
            DataRow dr = null;
            string[] tempArr = null;
            try
            {
                foreach (string s in matchedStockList)
                {
                    // Each entry is split on "$": for "A$B$C$D" the code is A, the short name B,
                    // the publish code C and the category D.
                    tempArr = s.Split("$".ToCharArray());
                    // Entries with fewer than four parts are skipped and any parts past the fourth
                    // are ignored; PUBLISHCODE is stored in the table although the grid has no
                    // column for it.
                    if (tempArr.Length >= 4)
                    {
                        dr = dtStockInfo.NewRow();
                        dr["SECURITYCODE"] = tempArr[0];
                        dr["SECURITYSHORTNAME"] = tempArr[1];
                        dr["PUBLISHCODE"] = tempArr[2];
                        dr["CATEGORYCODE"] = tempArr[3];
                        dtStockInfo.Rows.Add(dr);
                    }
                }
                // If the window handle does not exist, BeginInvoke cannot be used, so no table is
                // posted.
                if (this.IsHandleCreated)
                {
                    // The new table is built here; RefreshStockInfo, on the UI thread, disposes the
                    // table the grid showed and makes this one _currentSectorDataTable, on which
                    // deletes and clears later work.
                    this.BeginInvoke(new RefreshSecurityDelegate(RefreshStockInfo), new object[] { dtStockInfo });
                }
            }
            finally
            {
                {
                    // Empties the list passed in args once its entries have been copied into the
                    // table.
                    if (matchedStockList != null)
                    {
                        for (int i = 0; i < matchedStockList.Count; i++)
                            matchedStockList[i] = null;
                        matchedStockList.Clear();
                        matchedStockList = null;
                    }
                    tempArr = null;
                    args = null;
                }
            }

        }

        /// <summary>
        /// 刷新DataGridView
        /// </summary>
        /// <param name="dt"></param>
        /// <remarks></remarks>
        public void RefreshStockInfo(DataTable dt)
        {
            // Undoes the lock applied by MatchInputStock; delete and clear also pass through here,
            // where this has no further effect.
            foreach (Control c in this.Controls)
            {
                if (c != msgLabel)
                {
                    c.Enabled = true;
                }
            }
            if (msgLabel != null)
            {
                msgLabel.Visible = false;
            }
            // BeginUpdate/EndUpdate batch the rebind into one repaint, and clearing DataSource
            // first makes the grid rebind even when the same table is passed again, as delete and
            // clear do.
            gcSecurityInfo.BeginUpdate();
            gcSecurityInfo.DataSource = null;
            // Only a different table causes the old one to be disposed; passing the current table,
            // as delete and clear do, keeps it alive.
            if (dt != _currentSectorDataTable)
            {
                //清理内存中用于保存证券信息的DataTable
                Utility.DisposeDataTable(_currentSectorDataTable);
                _currentSectorDataTable = dt;
            }
            gcSecurityInfo.DataSource = dt;
            gcSecurityInfo.EndUpdate();
        }

        private string GetMatchBlock()
        {
            return "";
        }

        #region "事件"
        private void InputBlockComponentForm_Load(object sender, EventArgs e)
        {
            //当窗口为显示的时候，传送项目执行命令；否则会报错，找不到句柄.
            Timer timer = new Timer();
            // The first tick after the handle exists stops the timer, so the match runs once per
            // load on the text already in the source box.
            timer.Interval = 10;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // Each tick before the handle exists does nothing and waits for the next one, 10 ms
            // later.
            if (IsHandleCreated)
            {
                (sender as Timer).Stop();
                MatchInputStock();
            }
        }

        private void btnCopyInput_Click(object sender, EventArgs e)
        {
            // Cleared first so that, when the clipboard holds no text, the box stays empty and no
            // request is sent.
            txtInputSource.Text = "";
            IDataObject obj = Clipboard.GetDataObject();
            try
            {
                if (obj.GetDataPresent(DataFormats.Text))
                {
                    txtInputSource.Text = obj.GetData(DataFormats.Text).ToString();
                    MatchInputStock();
                }
            }
            finally
            {
                obj = null;
            }
            
        }

        private void btnFileInput_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "文本文件(*.txt)|*.txt";
            openDialog.FilterIndex = 1;
            openDialog.InitialDirectory = Application.StartupPath;
            // Cancelling leaves the source text and the grid as they were.
            DialogResult result = openDialog.ShowDialog();
            try 
            {
                if (result == DialogResult.OK)
                {
                    txtInputSource.Text = "";
                    // The file's encoding is chosen by Utility.GetFileEncodeType before reading,
                    // and a successful read starts a new match request.
                    txtInputSource.Text = File.ReadAllText(openDialog.FileName, Utility.GetFileEncodeType(openDialog.FileName));
                    MatchInputStock();
                }
            }
            finally
            {
                openDialog.Dispose();
                openDialog = null;
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnDeleteSelect_Click(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected or the grid is empty, and the confirmation
            // box is not shown.
            int[] row = gvSecurityInfo.GetSelectedRows();
            if ((row.Length == 0) || (gvSecurityInfo.RowCount == 0))
            {
                return;
            }
            // Any answer other than OK returns without removing rows; the finally block still
            // runs.
            DialogResult result = App.ShowMessageBox("提示", string.Format("确认删除成份"), MessageBoxButtonType.OKCancel, MessageBoxFormType.ConfirmInformation);
            try
            {
                if (result != DialogResult.OK)
                {
                    return;
                }
                // Selected handles are used as table positions, which holds because sorting is
                // switched off on every column; removing from the last entry to the first keeps
                // the rest valid when the handles come in ascending order, e.g. removing 3 and
                // then 1 from [1, 3].
                for (int i = row.Length - 1; i >= 0; i--)
                {
                    _currentSectorDataTable.Rows.RemoveAt(row[i]);
                }
                // The same table is passed back, so RefreshStockInfo rebinds it without disposing
                // it.
                RefreshStockInfo(_currentSectorDataTable);
            }
            finally
            {
                row = null;
            }
            
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            // The old table is disposed here and replaced by an empty one in the same format,
            // which RefreshStockInfo then binds without disposing it again.
            Utility.DisposeDataTable(_currentSectorDataTable);
            _currentSectorDataTable = Utility.FormatDataTable();
            RefreshStockInfo(_currentSectorDataTable);
        }

        #endregion

        #region "事件"
        /// <summary>
        /// 画序号标题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void gvSecurityInfo_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Data rows are numbered from one (handle 0 shows "1"); negative handles get no
            // number, and the top-left indicator cell shows "No.".
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString(CultureInfo.InvariantCulture);
                return;
            }
            if (e.Info.IsTopMost)
            {
                e.Info.DisplayText = "No.";
            }
        }
        #endregion

        #region "获得焦点和失去焦点调整Gridview列表样式"
        private void gvSecurityInfo_GotFocus(object sender, EventArgs e)
        {
            // With focus, the focused cell takes the selected-row colours, so it blends into the
            // highlighted row.
            gvSecurityInfo.Appearance.FocusedCell.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvSecurityInfo.Appearance.FocusedCell.Options.UseBackColor = true;
            gvSecurityInfo.Appearance.FocusedCell.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            gvSecurityInfo.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        private void gvSecurityInfo_LostFocus(object sender, EventArgs e)
        {
            // Without focus, the focused cell and the hidden selection both take the lost-focus
            // colours, matching the initial look set by InitGridViewLayOutViewAllSelect.
            gvSecurityInfo.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gvSecurityInfo.Appearance.FocusedCell.Options.UseBackColor = true;
            gvSecurityInfo.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gvSecurityInfo.Appearance.FocusedCell.Options.UseForeColor = true;
            gvSecurityInfo.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gvSecurityInfo.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;
            gvSecurityInfo.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                //将整个页面的捕获证券代码证券名称暂时关闭下，
                //以避免对整个工具体验不一致.
                client.MatchSecuAsstFromExistCharacter("false", "");
                // Runs before the fields are nulled, since it needs client to remove the reply
                // subscription.
                ReleaseEvents();

                // Each designer control is disposed and nulled here, whether or not disposing is
                // true; an exception at any step is written to the log and the rest of this block
                // is skipped.
                client = null;
                ClipBoardContent = null;
                FormTitle = null;
                if (lblInputedTip != null)
                { 
                    lblInputedTip.Dispose();
                    lblInputedTip = null;
                }
                if (gcSecurityInfo != null)
                { 
                    gcSecurityInfo.Dispose();
                    gcSecurityInfo = null;
                }
                if (gvSecurityInfo != null)
                { 
                    gvSecurityInfo.Dispose();
                    gvSecurityInfo = null;
                }
                if (SECURITYCODE != null)
                { 
                    SECURITYCODE.Dispose();
                    SECURITYCODE = null;
                }
                if (SECURITYSHORTNAME != null)
                { 
                    SECURITYSHORTNAME.Dispose();
                    SECURITYSHORTNAME = null;
                }
                if (CATEGORYCODE != null)
                { 
                    CATEGORYCODE.Dispose();
                    CATEGORYCODE = null;
                }
                if (btnFileInput != null)
                { 
                    btnFileInput.Dispose();
                    btnFileInput = null;
                }
                if (btnCopyInput != null)
                { 
                    btnCopyInput.Dispose();
                    btnCopyInput = null;
                }
                if (btnClearAll != null)
                { 
                    btnClearAll.Dispose();
                    btnClearAll = null;
                }
                if (btnDeleteSelect != null)
                { 
                    btnDeleteSelect.Dispose();
                    btnDeleteSelect = null;
                }
                if (lblSource != null)
                { 
                    lblSource.Dispose();
                    lblSource = null;
                }
                if (txtInputSource != null)
                { 
                    txtInputSource.Dispose();
                    txtInputSource = null;
                }
                if (btnConfirm != null)
                { 
                    btnConfirm.Dispose();
                    btnConfirm = null;
                }
            }
            catch (Exception ex)
            {
               LanraVel.LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Normal);
            }
            
            // Reached even after a logged exception, so the designer container and the base form
            // are always disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
