/*
 * Dialog for showing, hiding and reordering a user's saved queries of one search type. On Load,
 * LoadData runs on a worker thread. It picks a type key from searchType, asks the server for the
 * list with getQueryList, fills a three-column DataTable (display flag, name, id) and hands it to
 * the UI thread for binding. Clicks on the display column record toggles in showUpdate, and the up
 * and down buttons move rows and set isOrder. The OK button sends the recorded display changes,
 * any entries in nameUpdate and, when isOrder is set, the full id order, all under the same cid
 * and type key. It then runs the page's JavaScript callback and closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using CyriTo;
using LorreLio.Models;
using LanraVel;
using DorsaTec;

namespace LorreLio
{
    /// <summary>
    /// 订阅条件排序及显示设置窗体，主要功能为：
    /// 设置条件是否显示、调整条件顺序，并提交到服务端
    /// </summary>
    public partial class FavoritManagment : EMBaseForm
    {
        /// <summary>
        /// Assigned from app in the constructor. Every server request in this form goes through it.
        /// </summary>
        DataQuery dataQuery;
        IApp app = ServiceHelper.GetService<IApp>();
        string userID = Authentication.UserID;
        
        /// <summary>
        /// 搜索类型值
        /// </summary>
        string searchType = String.Empty;

        string currentSearchDataPath = string.Empty;

        /// <summary>
        /// 已保存条件存储路径
        /// </summary>
        string Savedpath = Authentication.UserInfoDir + "AdvancedSearch\\";
        /// <summary>
        /// 是否需要排序
        /// </summary>        
        bool isOrder = false;
        /// <summary>
        /// 加载数据的线程
        /// </summary>
        Thread loadThread;

        /// <summary>
        /// Keyed by query id, with the new display value as text. Clicking an entry twice removes
        /// it, so only net changes are sent.
        /// </summary>
        Dictionary<string, string> showUpdate= new Dictionary<string,string>();
        Dictionary<string, string> nameUpdate = new Dictionary<string, string>();

        /// <summary>
        /// 优化后的数据存放数据
        /// </summary>
        private AllFavorteDataClassList records;

        /// <summary>
        /// Set by LoadData from searchType and reused by every later command. It stays empty for a
        /// searchType the switch does not list.
        /// </summary>
        private string commandTypeKey = string.Empty;
        /// <summary>
        /// Scratch buffer that each request overwrites with its JSON text before sending.
        /// </summary>
        private string command = string.Empty;
        /// <summary>
        /// 调用命令对应的回调名
        /// </summary>
        private string callBackFunName = string.Empty;
        /// <summary>
        /// Passed to ExecuteJavsScript so the callback runs in the page that opened this dialog.
        /// </summary>
        private string receivedID = string.Empty;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="receivedID"></param>
        /// <param name="data"></param>
        public FavoritManagment(string receivedID, ConfigMySubscriptionsParameterClass data)
        {
            InitializeComponent();
            this.searchType = data.infoType;
            this.callBackFunName = data.callBackFunName;
            this.receivedID = receivedID;
            dataQuery = app.DataQuery;
        }
        private void FavoritManagment_Load(object sender, EventArgs e)
        {
            // Runs LoadData on a new thread so the server query does not freeze the dialog.
            // Dispose aborts that thread if it is still alive.
            LoadFavoritDataDelegate load = new LoadFavoritDataDelegate(LoadData);
            loadThread = new Thread(load.Invoke);
            loadThread.Start();
        }

        /// <summary>
        /// 加载收藏数据
        /// </summary>
        private void LoadData()
        {
            // The column order is fixed: 0 is the display flag, 1 is the name, 2 is the id. The
            // other handlers and the OK button read cells by these indexes.
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("是否显示", typeof(bool));
            dtResult.Columns.Add("订阅名称");
            dtResult.Columns.Add("编号");
            // Maps the search type to the server's key, for example "news" becomes "H1" and "web"
            // becomes "H0".
            switch (searchType)
            {
                case "researchReport":
                    commandTypeKey = "H3";
                    break;
                case "news":
                    commandTypeKey = "H1";
                    break;
                case "laws":
                    commandTypeKey = "H4";
                    break;
                case "announcement":
                    commandTypeKey = "H2";
                    break;
                case "web":
                    commandTypeKey = "H0";
                    break;
            }
               
            try
            {
                // Example request for user U and news:
                // {"request":"getQueryList","cid":"U","h":"H1","limit":""}.
                command = "{\"request\":\"getQueryList\",\"cid\":\"" + userID + "\",\"h\":\"" + commandTypeKey + "\",\"limit\":\"\"}";

                string jsonString = dataQuery.QueryIndex(command).ToString();
                
                records = JSONHelper.DeserializeObject<AllFavorteDataClassList>(jsonString); ;
                // A null reply leaves the grid unbound. A null records.records list throws and
                // ends up in the catch below.
                if (records != null)
                {
                    foreach (var item in records.records)
                    {
                        DataRow dr = dtResult.NewRow();
                        dr[0] = item.display;
                        dr[1] = item.name;
                        dr[2] = item.id;
                        dtResult.Rows.Add(dr);
                    }

                    BindFavoritDataDelegate bind = new BindFavoritDataDelegate(BindGridData);
                    // Control.Invoke runs BindGridData on the UI thread, which owns the grid, and
                    // waits until binding finishes.
                    this.Invoke(bind, dtResult);
                }

            }
            catch (Exception ex)
            {
                // Any failure in querying, parsing or binding is only logged, and the dialog stays
                // open with an empty grid.
                LogWriter.Write("高级搜索", "执行QueryIndex查询全部搜索条件时出现异常,异常信息:" + ex.ToString(), LogScope.ErrorNotice);
            }            
        }

        /// <summary>
        /// 绑定列表数据，并设置列属性
        /// </summary>
        /// <param name="dt"></param>
        private void BindGridData(DataTable dt)
        {
            gridControl1.DataSource = dt;
            // The id column stays in the table for the commands but is hidden. Sorting is turned
            // off so that the order on screen stays the DataTable row order the OK button sends.
            gridView1.Columns[2].Visible = false;
            gridView1.OptionsCustomization.AllowSort = false;
            gridView1.Columns[0].Width = 80;
            gridView1.Columns[0].AppearanceHeader.Options.UseTextOptions = true;
            gridView1.Columns[0].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridView1.Columns[1].AppearanceHeader.Options.UseTextOptions = true;
            gridView1.Columns[1].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        }


        /// <summary>
        /// 单元格点击事件
        /// 切换是否显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView1_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {           
            // Only left clicks toggle. A click on any column other than the display column does
            // nothing.
            if (e.Button != MouseButtons.Left) return;
            DataRow dr = gridView1.GetDataRow(e.RowHandle);
            string key = dr[2].ToString();
            //选择是否显示
            if (e.Column.Name == "col是否显示")
            {
                // Example: the cell holds True, so display becomes false. The cell gets "False",
                // which the bool column converts, and showUpdate[id] is set to "False".
                bool display = !Boolean.Parse(dr[0].ToString());
                dr[0] = display.ToString();
                // A second click restores the original value, so removing the key keeps the row
                // from being sent at all.
                if (showUpdate.ContainsKey(key))
                {
                    showUpdate.Remove(key);
                }
                else
                {
                    showUpdate.Add(key, dr[0].ToString());
                }
               
            }
        }
 
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButton5_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 确定修改，将修改内容提交到服务端
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButton4_Click(object sender, EventArgs e)
        {
            //修改是否显示等信息
            foreach (var item in showUpdate)
            {
                try
                {
                    // ToLower turns "True" or "False" into the JSON literal true or false, which
                    // is written without quotes.
                    command = "{\"request\":\"setQueryDisplay\",\"cid\":\"" + userID + "\",\"h\":\"" + commandTypeKey + "\",\"id\":\"" + item.Key + "\",\"display\":" + item.Value.ToLower() + "}";
                    dataQuery.QueryIndex(command);
                }
                catch
                {
                        
                }
            }
            // Each request has its own try, so one failed id does not stop the rest. Failures are
            // dropped silently.
            foreach (var item in nameUpdate)
            {
                try
                {
                    // JsonConvert.ToString returns the name as a quoted, escaped JSON string, so
                    // quotes in a name do not break the command.
                    command = "{\"request\":\"setQueryName\",\"cid\":\"" + userID + "\",\"h\":\"" + commandTypeKey + "\",\"operate\":\"update\",\"id\":\"" + item.Key + "\",\"name\":" + Newtonsoft.Json.JsonConvert.ToString(item.Value) + " }";
                    dataQuery.QueryIndex(command);
                }
                catch
                {

                }
            }


            ////判断是否上下移动
            if (isOrder)
            {               
                // Sends the ids in the current table order. Example: rows with ids a, b, c produce
                // "ids":["a","b","c"].
                DataTable dt = gridControl1.DataSource as DataTable;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sb.Append("\"");
                    sb.Append(dt.Rows[i][2].ToString());
                    sb.Append("\"");
                    // A comma goes between items only, never after the last one.
                    if (i != dt.Rows.Count - 1)
                    {
                        sb.Append(",");
                    }
                }
                try
                {
                    command = "{\"request\":\"setQueryIndex\",\"cid\":\"" + userID + "\",\"h\":\"" + commandTypeKey + "\",\"ids\":[" + sb.ToString() + "]}";
                    dataQuery.QueryIndex(command);
                }
                catch
                {

                }
            }
            
       
            // The callback runs and the dialog closes whether or not any request succeeded.
            DraviNix.ClientCallBack.GetInstance().WebViewService.ExecuteJavsScript(receivedID, callBackFunName + "()");
            this.Close();
           
            
        }
        /// <summary>
        /// 下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButton2_Click(object sender, EventArgs e)
        {

            DataTable dt = gridControl1.DataSource as DataTable;
            DataRow dr = gridView1.GetDataRow(gridView1.FocusedRowHandle);
            if (dt == null || dr == null) { return; }
            // The focused row's position in the DataTable, which is the order the OK button sends.
            int rowIndex = dt.Rows.IndexOf(dr);

            // The move happens only if a row exists below. Example: with 3 rows, index 2 is last,
            // and 3 <= 2 is false, so nothing moves.
            if (rowIndex + 1 <= dt.Rows.Count - 1)
            {
                // The values are copied into a fresh row, the old one is removed, and the copy is
                // inserted one slot lower. Example: index 0 out, copy in at index 1.
                DataRow newDr = dt.NewRow();
                newDr[0] = dr[0];
                newDr[1] = dr[1];
                newDr[2] = dr[2];
                dt.Rows.Remove(dr);
                dt.Rows.InsertAt(newDr, rowIndex + 1);
            }
            // Focus follows the row downward. isOrder is set even when no row moved, so the order
            // is then still sent on OK.
            gridView1.MoveNext();
            isOrder = true;
            
        }
        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            DataTable dt = gridControl1.DataSource as DataTable;
            int rowhandle = gridView1.FocusedRowHandle;
            DataRow dr = gridView1.GetDataRow(rowhandle);
            if (dt == null || dr == null) { return; }
            int rowIndex = dt.Rows.IndexOf(dr);
            // The first row, index 0, stays in place, but isOrder is still set below.
            if (rowIndex - 1 >= 0)
            {
                DataRow newDr = dt.NewRow();
                newDr[0] = dr[0];
                newDr[1] = dr[1];
                newDr[2] = dr[2];
                dt.Rows.Remove(dr);
                dt.Rows.InsertAt(newDr, rowIndex - 1);
                //--重新定位
                gridView1.FocusedRowHandle = rowIndex - 1;
                
            }
            isOrder = true;
        }


        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Stops the loading thread if it is still running. Any exception from this is
                // logged, and disposal goes on.
                if (loadThread != null)
                {
                    loadThread.Abort();
                    loadThread = null;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索FavoritManagment", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.ByError);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
