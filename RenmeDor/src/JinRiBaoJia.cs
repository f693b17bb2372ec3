/*
 * Shows bond quotes in an upper banded grid and trade market data in a lower banded grid, both
 * filled from one asynchronous request. GetData asks Requestor for three reports. BindData moves
 * the result to the UI thread, and UpdateData binds table 0 to the quotes grid and table 1 to the
 * trades grid, then hands the whole DataSet to any RefreshDataSource subscriber. Each incoming
 * table ends with a trailer row: its first cell becomes the first band caption, and in the quotes
 * table its second cell lists the values for the three filter popups. The popups, the bond-code
 * box and the code assist callback become column filter criteria on the quotes grid, while the
 * check boxes and the radio group only toggle column and band visibility. Load must run before
 * data arrives, because it builds both grids and the context menus; updates that come earlier are
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using ZenraBex;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using CyriTo;
using LanraVel;
using PriroVel;
using TorroVan.BlockDetails;

namespace RenmeDor
{
    /// <summary>
    /// Derives from ThreadQueryClass, whose QueryData override and isThreadContinueWork flag are
    /// used below. It implements ISecurityCallBack so the code assist popup opened from the
    /// bond-code box can hand back the chosen security.
    /// </summary>
    public class JinRiBaoJia : ThreadQueryClass, ISecurityCallBack
    {
        /// <summary>
        /// 债券类型绑定数据源
        /// </summary>
        public static DataTable ZhaiquanleixingDataTable = null;

        /// <summary>
        /// 息票类别绑定数据源
        /// </summary>
        public static DataTable XipiaoleibieDataTable = null;

        /// <summary>
        /// 报价机构绑定数据源
        /// </summary>
        public static DataTable BaojiajigouDataTable = null;

        /// <summary>
        /// 刷新数据源委托
        /// </summary>
        public delegate void RefreshDataSourceDelegate(int index, DataSet ds);

        /// <summary>
        /// 数据更新后的回调
        /// </summary>
        public RefreshDataSourceDelegate RefreshDataSource;

        #region popup menu
        /// <summary>
        /// 今日报价 菜单
        /// </summary>
        private PopupMenu pmuGridMenu_JinRiBaoJia = null;

        /// <summary>
        /// 成交行情 菜单
        /// </summary>
        private PopupMenu pmuGridMenu_ChengJiaoHangQing = null;
        #endregion

        #region 控件
        /// <summary>
        /// Load creates this container when it is null. InitMenu registers its BarManager here, so
        /// disposing the container in Dispose also disposes the manager of both context menus.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        /// <summary>
        /// Upper grid. Its GridControl and GridView stay null until CreateGridControl runs in Load,
        /// and UpdateData relies on that to drop data that arrives too early.
        /// </summary>
        private UCGridTableView ucGridTableViewJinRiBaoJia;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.CheckEdit ckJiaCha;
        private DevExpress.XtraEditors.CheckEdit ckZuiXinChengJiao;
        private DevExpress.XtraEditors.CheckEdit ckFengXianZhiBiao;
        private DevExpress.XtraEditors.CheckEdit ckJiChuZhiBiao;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        /// <summary>
        /// Each of the three filter popups starts with ValueString "全部", which
        /// FilterDataBySelectData reads as no filter. BindPopups refills their items from every
        /// quotes update.
        /// </summary>
        private PopupControl pcXiPiaoLeiBie;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private PopupControl pcBaoJiaFang;
        private PopupControl pcZhaiQuanLeiXing;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private EMTabControl xtraTabControl2;
        private EMTabPage xtraTabPage5;
        private UCGridTableView ucGridTableViewChengJiaoHangQing;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        /// <summary>
        /// Index 0 shows the price columns of the trades grid and index 1 the yield columns. Load
        /// calls its change handler once directly, and only BindDataForChengJiaoHangQing attaches
        /// it.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        #endregion

        #region 隐藏 字段
        /// <summary>
        /// Layout of the quotes grid. '^' starts a band group, each 'ColumnN|caption' entry is a
        /// column, and the last entry of a group is the band caption. Load fills '{0}' with the
        /// date. The captions 基础指标, 价差 and 最新成交 must stay equal to the band-name fields below, or
        /// hiding those bands stops working.
        /// </summary>
        private string header = "^Column0|债券代码,Column1|债券名称,Column2|剩余年限,@@{0}^Column3|票面/参考利率(%),Column4|债券类型,Column5|息票类别,基础指标"
                              + "^Column6|报价方,Column7|时间,Column8|数量(手),Column9|买入价,Column10|收益率(%),Column11|修正久期,Column12|凸性,买入"
                              + "^Column13|时间,Column14|成交金额(万元),Column15|成交量(手),Column16|净价,Column17|收益率(%),最新成交"
                              + "^Column18|净价价差,Column19|收益率价差(bp),价差"
                              + "^Column20|凸性,Column21|修正久期,Column22|收益率(%),Column23|卖出价,Column24|数量(手),Column25|时间,Column26|报价方,卖出";

        /// <summary>
        /// Passed unchanged to both grids through NeedSetHAlignmentString. UCGridTableView
        /// interprets it.
        /// </summary>
        private string halignmentString = "票面/参考利率(%)\r\n,Column9|买入价,剩余年限Column10|收益率(%),Column11|修正久期,Column12|凸性"
            + "\r\nColumn14|成交金额(万元),Column16|净价,Column17|收益率(%),最新成交"
            + "^Column18|净价价差,Column19|收益率价差(bp),价差\r\n"
            + "^Column20|凸性,Column21|修正久期,Column22|收益率(%),Column23|卖出价最优买价,Column4|最优卖价\t\r\nColumn5|上日均价,Column6|开盘价,Column7|最高价,Column8|最低价,Column9|最新价,Column10|均价"
            + ",Column12|成交金额(万元),成交量(手),数量(手)\r\nColumn13|成交笔数";

        /// <summary>
        /// Layout of the trades grid, in the same format. A dated band holds code, name and time.
        /// Column3 to Column10 and Column11 to Column18 carry the same eight captions, so the radio
        /// group can show one set at a time, and Column19 to Column21 hold volume, amount and trade
        /// count.
        /// </summary>
        private string detailHeaderJiaGe = "^Column0|债券代码,Column1|债券名称,Column2|买入时间,@@{0}" + 
                                                "^Column3|最优买价,Column4|最优卖价,Column5|上日均价,Column6|开盘价,Column7|最高价,Column8|最低价," +
                                                "Column9|最新价,Column10|均价,Column11|最优买价,Column12|最优卖价,Column13|上日均价,Column14|开盘价,Column15|最高价,Column16|最低价," +
                                                "Column17|最新价,Column18|均价,Column19|成交量(手),Column20|成交金额(万元),Column21|成交笔数,empty";

        /// <summary>
        /// Columns left visible for radio index 0: code, name, time, the first set Column3 to
        /// Column10, and the volume, amount and count columns.
        /// </summary>
        private string detailHeaderJiaGeColumns = "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8,Column9,Column10,Column19,Column20,Column21";
        /// <summary>
        /// Columns left visible for radio index 1: the same list, with the second set Column11 to
        /// Column18 in place of the first.
        /// </summary>
        private string detailHeaderShouYiColumns = "Column0,Column1,Column2,Column11,Column12,Column13,Column14,Column15,Column16,Column17,Column18,Column19,Column20,Column21";


        /// <summary>
        /// Band names are compared by exact equality with the band Caption in HiddenColumns and
        /// HiddenOrShowColumns.
        /// </summary>
        private string jichuzhibiaoBand = "基础指标";

        private string jiachaBand = "价差";

        private string zuixingchengjiaoBand = "最新成交";

        /// <summary>
        /// Load fills these field-name lists, one per check box, before HiddenColumns reads them.
        /// </summary>
        private List<string> jichuzhibiaoColumns = new List<string>();

        private List<string> jiachaColumns = new List<string>();

        private List<string> zuixingchengjiaoColumns = new List<string>();

        /// <summary>
        /// Column11, Column12, Column20 and Column21 sit in the buy and sell bands, so this list is
        /// toggled without any band.
        /// </summary>
        private List<string> fengxianzhibiaoColumns = new List<string>();

        /// <summary>
        /// Resolved when the instance is constructed. LoadPupopData builds its configuration paths
        /// from ConfigDir.
        /// </summary>
        private IApp App = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// 不需要显示的列（祥见列名对应表）
        /// </summary>
        public static string FilterColumnCaptions = "债券类型,息票类别";
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public JinRiBaoJia()
        {
            // Builds only the child controls. Load creates the grids themselves later, and assigns
            // TimeTypeQuery again at its end.
            InitializeComponent();
            TimeTypeQuery = TimeType.GuDingShouYI;
        }

        /// <summary>
        /// Order matters in this method. components must exist before InitMenu, and the column
        /// lists must be filled before HiddenColumns. Each grid must be created before its sort,
        /// draw handler and visibility calls, because its GridView is null until CreateGridControl
        /// runs.
        /// </summary>
        private void JinRiBaoJia_Load(object sender, EventArgs e)
        {
            // The designer code never assigns components, so a container is made here for the
            // BarManager created in InitMenu.
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            this.Dock = DockStyle.Fill;
            radioGroup1.Properties.Appearance.BackColor = Color.Transparent;
            radioGroup1.Properties.Appearance.Options.UseBackColor = true;
            radioGroup1.Properties.BorderStyle = BorderStyles.NoBorder;
            // Closing any of the three popups reapplies all three column filters together.
            pcBaoJiaFang.PopupClosed += FilterDataBySelectData;
            pcXiPiaoLeiBie.PopupClosed += FilterDataBySelectData;
            pcZhaiQuanLeiXing.PopupClosed += FilterDataBySelectData;
            #region 列分组
            // These names must match the 'ColumnN' field names in header. Column3 alone forms the
            // 基础指标 group.
            jichuzhibiaoColumns.AddRange(new string[] { "Column3" });
            jiachaColumns.AddRange(new string[] { "Column18", "Column19" });
            zuixingchengjiaoColumns.AddRange(new string[] { "Column13", "Column14", "Column15", "Column16", "Column17" });
            fengxianzhibiaoColumns.AddRange(new string[] { "Column11", "Column12", "Column20", "Column21" });
            #endregion
            // Fills the static configuration tables. A read failure is swallowed, so the tables
            // may stay null.
            LoadPupopData();
            ucGridTableViewJinRiBaoJia.GridAllowSort = true;
            ucGridTableViewJinRiBaoJia.GridShowIndicator = true;
            ucGridTableViewJinRiBaoJia.GridColumnWidth = 120;
            ucGridTableViewJinRiBaoJia.GridColumnAutoWidth = false;
            ucGridTableViewJinRiBaoJia.NeedSetHAlignmentString = halignmentString;
            // One date string fills the first-band placeholder of both grids. The trailer row of
            // each later update replaces that caption.
            string sysDate = DateTime.Now.ToString("yyyy-MM-dd");
            header = string.Format(header, sysDate);
            // After this call GridView and GridControl exist, so the lines below can reach columns
            // by field name.
            ucGridTableViewJinRiBaoJia.CreateGridControl(GridShowStyle.BandGridView, header, null);

            //一定要排序，否则db的数据可以使这些排序箭头乱掉。
            ucGridTableViewJinRiBaoJia.GridView.SortInfo.Add(ucGridTableViewJinRiBaoJia.GridView.Columns["Column7"], DevExpress.Data.ColumnSortOrder.Descending);

            // Both grids share one draw handler, so the '--' and four-decimal display rules apply
            // to both.
            ucGridTableViewJinRiBaoJia.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
            ucGridTableViewJinRiBaoJia.GridView.BorderStyle = BorderStyles.NoBorder;
            InitMenu();
            ucGridTableViewJinRiBaoJia.GridView.MouseDown += new MouseEventHandler(ucGridTableViewJinRiBaoJia_MouseDown);
            // Starts with the optional column groups and the FilterColumnCaptions columns hidden.
            // The check boxes are unchecked by default and show the groups when checked.
            HiddenColumns();

            ucGridTableViewChengJiaoHangQing.GridAllowSort = true;
            ucGridTableViewChengJiaoHangQing.GridShowIndicator = true;
            ucGridTableViewChengJiaoHangQing.GridColumnWidth = 120;
            ucGridTableViewChengJiaoHangQing.GridColumnAutoWidth = false;
            ucGridTableViewChengJiaoHangQing.NeedSetHAlignmentString = halignmentString;
            detailHeaderJiaGe = string.Format(detailHeaderJiaGe, sysDate);
            ucGridTableViewChengJiaoHangQing.CreateGridControl(GridShowStyle.BandGridView, detailHeaderJiaGe, null);
            ucGridTableViewChengJiaoHangQing.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
            // Newest trade first, by the time column Column2.
            ucGridTableViewChengJiaoHangQing.GridView.SortInfo.Add(ucGridTableViewChengJiaoHangQing.GridView.Columns["Column2"], DevExpress.Data.ColumnSortOrder.Descending);
            // Applies the radio group's current index once. If no item is selected, neither branch
            // of the handler runs and visibility stays as created.
            radioGroup1_SelectedIndexChanged(null, null);
            ucGridTableViewChengJiaoHangQing.GridView.BorderStyle = BorderStyles.NoBorder;
            ucGridTableViewChengJiaoHangQing.GridView.MouseDown += new MouseEventHandler(ucGridTableViewChengJiaoHangQing_MouseDown);

            // 初始化实时行情
            GetData();
            
            // Registration as ImmediatelyServer.CurrentQuery comes last, after both grids exist
            // and the first request has been sent.
            TimeTypeQuery = TimeType.GuDingShouYI;
            ImmediatelyServer.CurrentQuery = this;
        }

        /// <summary>
        /// Counts and volumes, which are captions holding "(手)" or equal to 成交笔数, show "--" when
        /// the value is int.MaxValue. Every other numeric cell except the bond code is shown with
        /// four decimals, for example 3.1 becomes "3.1000".
        /// </summary>
        void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // These count and volume columns never get the four-decimal format. Apart from the
            // int.MaxValue case, their display text stays as the grid produced it.
            if (e.Column.Caption.Contains("(手)") || e.Column.Caption == "成交笔数")
            {
                // The comparison is done on text, so the cell must format exactly as int.MaxValue
                // does, that is 2147483647.
                if (e.CellValue.ToString() == int.MaxValue.ToString())
                {
                    e.DisplayText = "--";
                }
            }
            else
            {
                // The code column is excluded so a numeric-looking code keeps its text. N4 adds
                // group separators, so without this, "100001" would show as "100,001.0000".
                double dbl = 0;
                if (e.Column.Caption != "债券代码" && double.TryParse(e.CellValue.ToString(), out dbl))
                {
                    e.DisplayText = dbl.ToString("N4");
                }
                // These checks run after the N4 step, so a float or double maximum used as a
                // no-value marker ends as '--' and not as a huge formatted number.
                if (e.CellValue.ToString() == float.MaxValue.ToString())
                {
                    e.DisplayText = "--";
                }
                if (e.CellValue.ToString() == double.MaxValue.ToString())
                {
                    e.DisplayText = "--";
                }
            }
        }


        /// <summary>
        /// 从配置目录下读取弹出菜单数据
        /// </summary>
        private void LoadPupopData()
        {
            // The three files are read in order. If one throws, the catch returns, and the tables
            // not yet reached keep what they held before, which is null on first use.
            try
            {
                string path = App.ConfigDir + @"CashBond\zhaiquanleixing.xml";
                DataSet ds = new DataSet();
                ds.ReadXml(path);
                // These tables are static, so every instance shares them, and the Dispose of any
                // instance disposes and clears them.
                ZhaiquanleixingDataTable = ds.Tables[0];

                path = App.ConfigDir + @"CashBond\xipiaoleibie.xml";
                ds = new DataSet();
                ds.ReadXml(path);
                XipiaoleibieDataTable = ds.Tables[0];

                path = App.ConfigDir + @"CashBond\baojiajigou.xml";
                ds = new DataSet();
                ds.ReadXml(path);
                BaojiajigouDataTable = ds.Tables[0];
            }
            catch (Exception)
            {
                return;
            }

        }

        void ucGridTableViewJinRiBaoJia_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single right click opens the menu, at the screen cursor position. A double
            // right click or any other button hides it.
            if (e.Button == MouseButtons.Right && e.Clicks == 1)
            {
                this.pmuGridMenu_JinRiBaoJia.ShowPopup(MousePosition);
            }
            else
            {
                pmuGridMenu_JinRiBaoJia.HidePopup();
            }
        }

        void ucGridTableViewChengJiaoHangQing_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.Clicks == 1)
            {
                pmuGridMenu_ChengJiaoHangQing.ShowPopup(MousePosition);
            }
            else
            {
                pmuGridMenu_ChengJiaoHangQing.HidePopup();
            }
        }

        public override void QueryData()
        {
            // Invoke runs GetData on the thread that owns this control and blocks the caller until
            // it returns.
            this.Invoke(new QueryDataDelegate(GetData));
        }

        /// <summary>
        /// 请求实时行情数据
        /// </summary>
        public void GetData()
        {
            // Three report names joined by '#'. UpdateData uses the result's tables by position:
            // table 0 for quotes and table 1 for trades.
            string tableTag = "rpt name=ShFixBid#rpt name=ShFixMarket#rpt name=ShFixDeal";
            Requestor.AsyncBindDataSource<DataSet>(tableTag, BindData, "Bond", null, null, null);
        }

        /// <summary>
        /// Completion callback of the request in GetData. It uses Invoke so UpdateData touches the
        /// grids on the control's own thread.
        /// </summary>
        public void BindData(DataSet dataSet)
        {
            UpdateDataSetSource d = new UpdateDataSetSource(UpdateData);

            this.Invoke(d, dataSet);
        }

        /// <summary>
        /// 更新数据方法
        /// </summary>
        /// <param name="dataSet">请求的数据</param>
        private void UpdateData(DataSet dataSet)
        {
            // GridControl is null until Load creates the grid. Data arriving before then is
            // dropped rather than queued, and subscribers are not told about it either.
            if (dataSet == null || ucGridTableViewJinRiBaoJia.GridControl == null)
            {
                return;
            }
            if (dataSet.Tables.Count > 0)
            {
                BindDataForJinRiBaoJia(dataSet.Tables[0]);
            }
            if (dataSet.Tables.Count > 1)
            {
                BindDataForChengJiaoHangQing(dataSet.Tables[1]);
            }
            // Subscribers get the whole DataSet with index 1 after both grids are bound. Any
            // trailer row that binding removed is already gone from the tables they receive.
            if (RefreshDataSource != null)
            {
                RefreshDataSource(1, dataSet);
            }
        }

        /// <summary>
        /// 更新GRID
        /// </summary>
        /// <param name="dataSet"></param>
        public void RefreshDataSourceForGrid(DataSet dataSet)
        {
            // Binds exactly as UpdateData does but without raising RefreshDataSource, so a
            // subscriber can forward data here without it coming back to the subscriber.
            if (dataSet == null || ucGridTableViewJinRiBaoJia.GridControl == null)
            {
                return;
            }
            if (dataSet.Tables.Count > 0)
            {
                BindDataForJinRiBaoJia(dataSet.Tables[0]);
            }
            if (dataSet.Tables.Count > 1)
            {
                BindDataForChengJiaoHangQing(dataSet.Tables[1]);
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindDataForJinRiBaoJia(DataTable dtSource)
        {
            // An empty table leaves the grid, the band caption and the popups as they were.
            if (dtSource == null || dtSource.Rows.Count == 0)
            {
                return;
            }
            // The trailer row needs at least two columns because cell 1 carries the popup info. A
            // table with a single column is skipped entirely.
            if (dtSource.Rows.Count > 0 && dtSource.Columns.Count > 1)
            {
                //今日报价的bandcaption取数据源最后一行第0列的数据加在gridview的band上面。
                string bandCaption = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
                BandedGridView bandedGridView = ucGridTableViewJinRiBaoJia.GridView as BandedGridView;
                if (bandedGridView != null && bandedGridView.Bands.Count > 0)
                {
                    bandedGridView.Bands[0].Caption = bandCaption;
                }
                // The popup info is read before the trailer row is deleted from the source table,
                // since the row is gone after the next line.
                string info = dtSource.Rows[dtSource.Rows.Count - 1][1].ToString();
                dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
                DataTable dtOld = ucGridTableViewJinRiBaoJia.GridControl.DataSource as DataTable;
                // If the table is the one already bound, it is not bound again. The grid keeps
                // its current data, and the popups and filters are not rebuilt.
                if (dtOld != null && object.ReferenceEquals(dtOld, dtSource))
                {
                    return;
                }
                else
                {
                    //FocusedRowHandle
                    try
                    {
                        string columnName = "Column7";
                        // The focused row's time value in Column7 is the key for finding the same
                        // row after rebinding. If several rows share it, the first match in view
                        // order is focused.
                        DataRow dr = ucGridTableViewJinRiBaoJia.GridView.GetDataRow(ucGridTableViewJinRiBaoJia.GridView.FocusedRowHandle);
                        if (dr != null)
                        {
                            string sourceKeyValue = dr[columnName].ToString();
                            ucGridTableViewJinRiBaoJia.GridControl.DataSource = dtSource;
                            ucGridTableViewJinRiBaoJia.GridControl.RefreshDataSource();
                            // Row handles 0 to RowCount-1 follow the view's sorted and filtered
                            // order, so the match found is the one that appears highest in the
                            // grid.
                            for (int i = 0; i < ucGridTableViewJinRiBaoJia.GridView.RowCount; i++)
                            {
                                DataRow currRow = ucGridTableViewJinRiBaoJia.GridView.GetDataRow(i);
                                if (currRow[columnName].ToString() == sourceKeyValue)
                                {
                                    ucGridTableViewJinRiBaoJia.GridView.FocusedRowHandle = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            ucGridTableViewJinRiBaoJia.GridControl.DataSource = dtSource;
                            ucGridTableViewJinRiBaoJia.GridControl.RefreshDataSource();
                        }
                    }
                    catch (Exception)
                    {
                        // An error while rebinding or refocusing is ignored, and the popups and
                        // filters below are still rebuilt.
                        ;
                    }
                    // Each new trailer rebuilds the popups. Then all popup filters and the code
                    // filter are reapplied to the new source.
                    BindPopups(info);
                    FilterDataBySelectData();
                    FilterData(buttonBondCode.Text);
                }
            }
        }

        private void BindPopups(string info)
        {
            // The info string holds three ';'-separated groups in this order: quoters, bond type
            // codes and coupon kinds, each a ','-separated list. With fewer than three non-empty
            // groups, no popup changes. For example, 'A,B;1,3;Fixed' gives quoters A and B, type
            // codes 1 and 3, and one coupon kind.
            string[] bds = info.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (bds.Length < 3)
            {
                return;
            }
            #region 绑定报价方
            // GetPopupData supplies a table with PID, ID and EMCODE columns. Every added row gets
            // PID "全部", and for quoters ID and EMCODE hold the same text.
            DataTable dtbaojiafang = DataHelper.GetPopupData(null, null);
            string[] columns = bds[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < columns.Length; i++)
            {
                DataRow dr = dtbaojiafang.NewRow();
                dr["PID"] = "全部";
                dr["ID"] = columns[i];
                dr["EMCODE"] = columns[i];
                dtbaojiafang.Rows.Add(dr);
            }
            pcBaoJiaFang.SetData(dtbaojiafang, true);
            #endregion

            #region 绑定债券类型
            DataTable dtzquanleixing = DataHelper.GetPopupData(null, null);
            string[] columns2 = bds[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < columns2.Length; i++)
            {
                DataRow dr = dtzquanleixing.NewRow();
                dr["PID"] = "全部";
                string str = string.Empty;
                // A code that is not an integer parses to 0 and is looked up as 0. A code with no
                // entry, or with an empty name, in BondTypeDict is left out, so this popup can
                // have fewer rows than the list.
                int kind = 0;
                int.TryParse(columns2[i], out kind);
                if (DataConst.BondTypeDict.TryGetValue(kind, out str))
                {
                    if (!string.IsNullOrEmpty(str))
                    { 
                        dr["ID"] = columns2[i];
                        dr["EMCODE"] = str;
                        dtzquanleixing.Rows.Add(dr);
                    }
                }
            }
            pcZhaiQuanLeiXing.SetData(dtzquanleixing, true);
            #endregion

            #region 绑定息票类别
            DataTable dtxipiaoleibie = DataHelper.GetPopupData(null, null);
            string[] columns3 = bds[2].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < columns3.Length; i++)
            {
                DataRow dr = dtxipiaoleibie.NewRow();
                dr["PID"] = "全部";
                dr["ID"] = columns3[i];
                dr["EMCODE"] = columns3[i];
                dtxipiaoleibie.Rows.Add(dr);
            }

            // Coupon rows first get their raw ID as EMCODE, and TransXipaio then renames them to
            // display names.
            TransXipaio(ref dtxipiaoleibie);
            pcXiPiaoLeiBie.SetData(dtxipiaoleibie, true);
            #endregion
        }

        private void BindDataForChengJiaoHangQing(DataTable dtSource)
        {
            if (dtSource == null || dtSource.Rows.Count == 0)
            {
                return;
            }
            // Same trailer handling as the quotes table, but there is no info cell, so one column
            // is enough.
            if (dtSource.Rows.Count > 0 && dtSource.Columns.Count > 0)
            {
                //成交行情的bandcaption取数据源最后一行第0列的数据加在gridview的band上面。
                string bandCaption = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
                BandedGridView bandedGridView = ucGridTableViewChengJiaoHangQing.GridView as BandedGridView;
                if (bandedGridView != null && bandedGridView.Bands.Count > 0)
                {
                    bandedGridView.Bands[0].Caption = bandCaption;
                }
                dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
                DataTable dtOld = ucGridTableViewChengJiaoHangQing.GridControl.DataSource as DataTable;
                // Only the table already bound skips the rebind, as in the quotes grid.
                if (dtOld != null && object.ReferenceEquals(dtOld, dtSource))
                {
                    return;
                }
                else
                {
                    //FocusedRowHandle
                    try
                    {
                        // In this grid, focus is restored by the bond code in Column0, not by
                        // time.
                        string columnName = "Column0";
                        DataRow dr = ucGridTableViewChengJiaoHangQing.GridView.GetDataRow(ucGridTableViewChengJiaoHangQing.GridView.FocusedRowHandle);
                        if (dr != null)
                        {
                            string sourceKeyValue = dr[columnName].ToString();
                            ucGridTableViewChengJiaoHangQing.GridControl.DataSource = dtSource;
                            ucGridTableViewChengJiaoHangQing.GridControl.RefreshDataSource();
                            for (int i = 0; i < ucGridTableViewChengJiaoHangQing.GridView.RowCount; i++)
                            {
                                DataRow currRow = ucGridTableViewChengJiaoHangQing.GridView.GetDataRow(i);
                                if (currRow[columnName].ToString() == sourceKeyValue)
                                {
                                    ucGridTableViewChengJiaoHangQing.GridView.FocusedRowHandle = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            ucGridTableViewChengJiaoHangQing.GridControl.DataSource = dtSource;
                            ucGridTableViewChengJiaoHangQing.GridControl.RefreshDataSource();
                        }
                    }
                    catch (Exception)
                    {
                        ;
                    }
                }
            }
            // Removing the handler before adding it keeps exactly one subscription however many
            // updates arrive. This is the only place it is attached, so the radio group does
            // nothing until a trades table with rows has been bound.
            radioGroup1.SelectedIndexChanged -= this.radioGroup1_SelectedIndexChanged;
            radioGroup1.SelectedIndexChanged += this.radioGroup1_SelectedIndexChanged;
        }

        /// <summary>
        /// Replaces EMCODE with a display name for each known coupon kind, and kinds not in the
        /// switch keep their raw ID. The loop starts at index 1, so row 0 and any table with a
        /// single row are left alone. An ID that is neither a CouponKind name nor a number makes
        /// Enum.Parse throw, and the exception leaves BindPopups.
        /// </summary>
        private void TransXipaio(ref DataTable dt)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 1)
                {
                    for (int i = 1; i < dt.Rows.Count; i++)
                    {
                        CouponKind kind = (CouponKind)Enum.Parse(typeof(CouponKind), dt.Rows[i]["ID"].ToString());
                        switch (kind)
                        {
                            case CouponKind.Fixed:

                                dt.Rows[i]["EMCODE"] = "固息债";

                                break;
                            case CouponKind.FixedExercise:
                                dt.Rows[i]["EMCODE"] = "固息含权债";
                                break;
                            case CouponKind.Float:
                                dt.Rows[i]["EMCODE"] = "浮息债";
                                break;
                            case CouponKind.FloatExercise:
                                dt.Rows[i]["EMCODE"] = "浮息含权债";
                                break;
                            case CouponKind.Exercise:
                                dt.Rows[i]["EMCODE"] = "含期权债";
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the initial visibility of the quotes grid only. FilterColumnCaptions is tested with
        /// string Contains, so a caption matches when it is any part of that text, such as '债券类型'
        /// itself or a shorter piece of it.
        /// </summary>
        private void HiddenColumns()
        {


            BandedGridView bandedView = ucGridTableViewJinRiBaoJia.GridView as BandedGridView;
            if (bandedView == null || bandedView.Columns.Count == 0)
            {
                return;
            }
            for (int i = 0; i < bandedView.Columns.Count; i++)
            {
                if (jichuzhibiaoColumns.Contains(bandedView.Columns[i].FieldName) ||
                    jiachaColumns.Contains(bandedView.Columns[i].FieldName) ||
                    zuixingchengjiaoColumns.Contains(bandedView.Columns[i].FieldName) ||
                    fengxianzhibiaoColumns.Contains(bandedView.Columns[i].FieldName))
                {
                    bandedView.Columns[i].Visible = false;
                }
                if (JinRiBaoJia.FilterColumnCaptions.Contains(bandedView.Columns[i].Caption))
                {
                    bandedView.Columns[i].Visible = false;
                }
            }
            //隐藏band
            for (int i = 0; i < bandedView.Bands.Count; i++)
            {

                // The risk-indicator columns have no band of their own, so only these three bands
                // are hidden.
                if (bandedView.Bands[i].Caption == jichuzhibiaoBand ||
                    bandedView.Bands[i].Caption == jiachaBand ||
                    bandedView.Bands[i].Caption == zuixingchengjiaoBand)
                {
                    bandedView.Bands[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// isHidden is written straight to Visible, so true shows the columns and band, and the
        /// check box handlers pass Checked. Only the first band with a matching caption is changed.
        /// A null or empty bandName changes columns only.
        /// </summary>
        private void HiddenOrShowColumns(List<string> hiddenColumnName, string bandName, bool isHidden)
        {
            BandedGridView bandedView = ucGridTableViewJinRiBaoJia.GridView as BandedGridView;
            if (bandedView == null || bandedView.Columns.Count == 0)
            {
                return;
            }
            for (int i = 0; i < bandedView.Columns.Count; i++)
            {
                if (hiddenColumnName.Contains(bandedView.Columns[i].FieldName))
                {
                    bandedView.Columns[i].Visible = isHidden;
                }
            }
            if (!string.IsNullOrEmpty(bandName))
            {
                //隐藏band
                for (int i = 0; i < bandedView.Bands.Count; i++)
                {

                    if (bandedView.Bands[i].Caption == bandName)
                    {
                        bandedView.Bands[i].Visible = isHidden;
                        return;
                    }
                }
            }
        }

        #region 金花控件相关
        #region 债券代码查询
        /// <summary>
        /// 查询证券名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            // Every edit opens the code assist popup, with this control as the ISecurityCallBack.
            // Typing alone filters nothing unless the box is emptied, which clears the code
            // filter.
            SecuAsstAPI.Show(buttonBondCode, buttonBondCode.Parent, this, PriroVel.Data.SecuAsstBlockType.XingQing);
            if (string.IsNullOrEmpty(buttonBondCode.Text))
            {
                FilterData(string.Empty);
            }
            //光标定位到最后
            buttonBondCode.SelectionLength = 0;
            // SelectionLength is cleared first, so setting SelectionStart leaves no text selected
            // and puts the caret after the last character.
            buttonBondCode.SelectionStart = buttonBondCode.Text.Length;
        }

        public void SecurityCallBack(Security security)
        {
            // The handler is detached while Text is set so the change does not reopen the assist
            // popup. It is then reattached, and the chosen code is applied as the filter.
            this.buttonBondCode.EditValueChanged -= new System.EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.Text = security.EmCode;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            FilterData(buttonBondCode.Text);
        }

        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Key presses go to SecuAsstAPI.KeyDownEvent. Any exception is logged and does not
                // reach the edit box.
                IApp app = ServiceHelper.GetService<IApp>();
                SecuAsstAPI.KeyDownEvent(buttonBondCode, e);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情",
                    "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace,
                    LogScope.Internal);
            }
        }


        private void buttonBondCode_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ImportByManual _BoundBlockForm = new ImportByManual();//手动选股画面
            _BoundBlockForm.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.Bond;//板块类型为债券
            _BoundBlockForm.ShowInTaskbar = false;//不显示图标
            _BoundBlockForm.StartPosition = FormStartPosition.CenterScreen; //画面显示位置为屏幕中间
            if (_BoundBlockForm.ShowDialog() == DialogResult.OK)
            {
                if (_BoundBlockForm.OImportByManualControl.CurrentSectorView != null)
                {
                    DataTable stocks = _BoundBlockForm.OImportByManualControl.CurrentSectorView.ToTable();// 获取债券数据
                    if (stocks != null && stocks.Rows.Count > 0)
                    {

                        // Only the first selected row is used. Its SECURITYCODE is written into
                        // the box with the change handler detached, as in SecurityCallBack.
                        string code = stocks.Rows[0]["SECURITYCODE"].ToString();
                        string cname = stocks.Rows[0]["SECURITYSHORTNAME"].ToString();
                        this.buttonBondCode.EditValueChanged -= new System.EventHandler(this.buttonBondCode_EditValueChanged);
                        this.buttonBondCode.Text = code;
                        this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
                        FilterData(buttonBondCode.Text);
                    }
                }
            }
            // The picker form is disposed whether or not OK was pressed.
            _BoundBlockForm.Dispose();
        }

        #endregion

        #region popupcontrol
        private void FilterDataBySelectData()
        {
            // Column4, Column5 and Column6 are addressed by name below, so with fewer than six
            // columns the grid is not yet built and nothing is filtered.
            if (ucGridTableViewJinRiBaoJia.GridGetColumns().Count < 6)
            {
                return;
            }

            if (pcXiPiaoLeiBie.ValueString == "全部") // 息票
            {
                ucGridTableViewJinRiBaoJia.GridGetColumns()["Column5"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                // ValueString goes into the criteria text unchanged, so it must already be a list
                // the grid's criteria parser accepts, such as quoted values separated by commas.
                // The value "全部" clears the filter instead.
                ucGridTableViewJinRiBaoJia.GridGetColumns()["Column5"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column5] in (" + pcXiPiaoLeiBie.ValueString + ")");
            }

            if (pcBaoJiaFang.ValueString == "全部")// 报价方
            {
                ucGridTableViewJinRiBaoJia.GridGetColumns()["Column6"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableViewJinRiBaoJia.GridGetColumns()["Column6"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column6] in (" + pcBaoJiaFang.ValueString + ")");
            }

            if (pcZhaiQuanLeiXing.ValueString == "全部")// 债券类型
            {
                ucGridTableViewJinRiBaoJia.GridGetColumns()["Column4"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableViewJinRiBaoJia.GridGetColumns()["Column4"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column4] in (" + pcZhaiQuanLeiXing.ValueString + ")");
            }
        }
        #endregion

        #region CheckEdit
        /// <summary>
        /// 过滤数据
        /// </summary>
        /// <param name="emCode"></param>
        private void FilterData(string emCode)
        {
            // An empty code clears the filter on the first column. Otherwise single quotes are
            // doubled before the criteria is built, so AB'C becomes [Column0] in ('AB''C').
            if (string.IsNullOrEmpty(emCode))
            {
                ucGridTableViewJinRiBaoJia.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableViewJinRiBaoJia.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column0] in ('" + emCode.Replace("'", "''") + "')");
            }
        }

        private void ckJiChuZhiBiao_CheckedChanged(object sender, EventArgs e)
        {
            // Checking a box shows its columns and band, and unchecking hides them, because
            // Checked is passed as the visibility value.
            HiddenOrShowColumns(jichuzhibiaoColumns, this.jichuzhibiaoBand, ckJiChuZhiBiao.Checked);
        }

        private void ckChaJia_CheckedChanged(object sender, EventArgs e)
        {
            HiddenOrShowColumns(jiachaColumns, this.jiachaBand, ckJiaCha.Checked);
        }

        private void ckZuiXinChengJiao_CheckedChanged(object sender, EventArgs e)
        {
            HiddenOrShowColumns(zuixingchengjiaoColumns, this.zuixingchengjiaoBand, ckZuiXinChengJiao.Checked);
        }

        private void ckFengXianZhiBiao_CheckedChanged(object sender, EventArgs e)
        {
            // No band name is passed, so the risk columns are shown or hidden inside the bands
            // they already belong to.
            HiddenOrShowColumns(fengxianzhibiaoColumns, null, ckFengXianZhiBiao.Checked);
        }
        #endregion
        #endregion

        #region 右键菜单
        /// <summary>
        /// 初始化右键菜单
        /// </summary>
        private void InitMenu()
        {
            // One BarManager owns both menus and is added to components, so it is disposed with
            // them. This needs components to be non-null, which Load ensures before calling here.
            BarManager barManager = new BarManager(this.components);
            pmuGridMenu_JinRiBaoJia = new PopupMenu(barManager);
            pmuGridMenu_JinRiBaoJia.Name = "pmuGridMenu_JinRiBaoJia";
            pmuGridMenu_ChengJiaoHangQing = new PopupMenu(barManager);
            pmuGridMenu_ChengJiaoHangQing.Name = "pmuGridMenu_ChengJiaoHangQing";
            //实例化菜单项
            BarButtonItem btnExportToExcelJinRiBaoJia = new BarButtonItem();
            BarButtonItem btnExportToExcelChengJiaoHangQing = new BarButtonItem();

            //设置菜单项属性
            btnExportToExcelJinRiBaoJia.Caption = "导出Excel";
            btnExportToExcelJinRiBaoJia.CategoryGuid = new Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            btnExportToExcelJinRiBaoJia.Id = 3;
            btnExportToExcelJinRiBaoJia.Name = "导出Excel";
            btnExportToExcelJinRiBaoJia.ItemClick += btnExportToExcelJinRiBaoJia_ItemClick;
            pmuGridMenu_JinRiBaoJia.AddItem(btnExportToExcelJinRiBaoJia);
            //设置菜单项属性
            btnExportToExcelChengJiaoHangQing.Caption = "导出Excel";
            btnExportToExcelChengJiaoHangQing.CategoryGuid = new Guid("e6dad673-61c4-4970-82e1-0764781c7999");
            btnExportToExcelChengJiaoHangQing.Id = 4;
            btnExportToExcelChengJiaoHangQing.Name = "exportToExcel";
            btnExportToExcelChengJiaoHangQing.ItemClick += new ItemClickEventHandler(btnExportToExcelChengJiaoHangQing_ItemClick);

            pmuGridMenu_ChengJiaoHangQing.AddItem(btnExportToExcelChengJiaoHangQing);
        }
        #endregion

        #region GRID菜单操作
        private void btnExportToExcelJinRiBaoJia_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Exports the quotes grid as displayed, with its band and column captions rebuilt by
            // GetHtml as an HTML header.
            BandedGridView bandedGridView = ucGridTableViewJinRiBaoJia.GridView as BandedGridView;
           string  info = GetHtml(bandedGridView);
            string filename = "今日报价.xls";
            filename = CommonHelper.ReName(filename);
            ucGridTableViewJinRiBaoJia.GridGetGridView.Name = filename;
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(ucGridTableViewJinRiBaoJia.GridGetGridView, info, 2, filename);
        }

        private void btnExportToExcelChengJiaoHangQing_ItemClick(object sender, ItemClickEventArgs e)
        {
            BandedGridView bandedGridView = ucGridTableViewChengJiaoHangQing.GridView as BandedGridView;
            string info = GetHtml(bandedGridView);
            string filename = "成交行情.xls";
            filename = CommonHelper.ReName(filename);
            ucGridTableViewChengJiaoHangQing.GridGetGridView.Name = filename;
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(ucGridTableViewChengJiaoHangQing.GridGetGridView, info, 2, filename);
        }

        /// <summary>
        /// Builds a two-row HTML table. The first row has one cell per band, hidden bands included,
        /// each spanning the band's column count, for example colspan='5' for a band of five
        /// columns. The second row lists the captions of visible columns in visible bands only.
        /// </summary>
        private string GetHtml(BandedGridView bandedGridView1)
        {
            string htmlStr = string.Empty;
            StringBuilder gvBandCaptions = new StringBuilder();
            StringBuilder gvColumnCaptions = new StringBuilder();
            gvBandCaptions.Append("<tr>");
            gvColumnCaptions.Append("<tr>");
            for (int i = 0; i < bandedGridView1.Bands.Count; i++)
            {
                gvBandCaptions.AppendFormat("<td colspan='{0}'>", bandedGridView1.Bands[i].Columns.Count);
                gvBandCaptions.Append(bandedGridView1.Bands[i].Caption);
                gvBandCaptions.Append("</td>");
                if (bandedGridView1.Bands[i].Visible && bandedGridView1.Bands[i].Columns.Count > 0)
                {
                    foreach (BandedGridColumn col in bandedGridView1.Bands[i].Columns)
                    {
                        if (col.Visible)
                        {
                            gvColumnCaptions.Append("<td>");
                            gvColumnCaptions.Append(col.Caption);
                            gvColumnCaptions.Append("</td>");
                        }
                    }
                }
            }
            gvBandCaptions.Append("</tr>");
            gvColumnCaptions.Append("</tr>");
            htmlStr = "<table>" + gvBandCaptions.ToString() + gvColumnCaptions.ToString() + "</table>";
            return htmlStr;
        }

        /// <summary>
        /// Visibility is set from fixed column lists rather than toggled, so switching back and
        /// forth always gives the same layout. A SelectedIndex other than 0 or 1 leaves the columns
        /// unchanged.
        /// </summary>
        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            BandedGridView bandedGridView1 = ucGridTableViewChengJiaoHangQing.GridView as BandedGridView;
            if (bandedGridView1 == null) 
            {
                return;
            }
            if (radioGroup1.SelectedIndex == 0) // 显示为价格
            {
                foreach (BandedGridColumn col in bandedGridView1.Columns)
                {
                    // Commas are added on both sides so only whole names match. Without them,
                    // 'Column1' would also be found inside 'Column11'.
                    if (("," + detailHeaderJiaGeColumns + ",").Contains("," + col.FieldName + ","))
                    {
                        col.Visible = true;
                    }
                    else
                    {
                        col.Visible = false;
                    }
                }
            }
            else if (radioGroup1.SelectedIndex == 1)// 显示为收益率
            {
                foreach (BandedGridColumn col in bandedGridView1.Columns)
                {
                    if (("," + detailHeaderShouYiColumns + ",").Contains("," + col.FieldName + ","))
                    {
                        col.Visible = true;
                    }
                    else
                    {
                        col.Visible = false;
                    }
                }
            }
        }
        #endregion

        #region IDispose

        /// <summary>
        /// Clears the inherited thread flag first. It then disposes the menus, the shared static
        /// tables and the child controls, and finally components and the base. Any exception is
        /// logged, and the remaining steps, base.Dispose included, do not run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //线程工作标记,当前已经在执行的线程是无法终止的.
            isThreadContinueWork = false;
            try
            {
                if (pmuGridMenu_JinRiBaoJia != null)
                {
                    pmuGridMenu_JinRiBaoJia.Dispose();
                    pmuGridMenu_JinRiBaoJia = null;
                }
                if (pmuGridMenu_ChengJiaoHangQing != null)
                {
                    pmuGridMenu_ChengJiaoHangQing.Dispose();
                    pmuGridMenu_ChengJiaoHangQing = null;
                }
                // These tables are static, so this also clears them for every other instance. A
                // later Load reads them again.
                if (ZhaiquanleixingDataTable != null)
                {
                    ZhaiquanleixingDataTable.Dispose();
                    ZhaiquanleixingDataTable = null;
                }
                if (XipiaoleibieDataTable != null)
                {
                    XipiaoleibieDataTable.Dispose();
                    XipiaoleibieDataTable = null;
                }
                if (BaojiajigouDataTable != null)
                {
                    BaojiajigouDataTable.Dispose();
                    BaojiajigouDataTable = null;
                }
                if (jichuzhibiaoColumns != null)
                {
                    jichuzhibiaoColumns = null;
                }
                if (jiachaColumns != null)
                {
                    jiachaColumns = null;
                }
                if (zuixingchengjiaoColumns != null)
                {
                    zuixingchengjiaoColumns = null;
                }
                if (fengxianzhibiaoColumns != null)
                {
                    fengxianzhibiaoColumns = null;
                }
                if (splitContainerControl1 != null)
                {
                    splitContainerControl1.Dispose();
                }
                if (ucGridTableViewJinRiBaoJia != null)
                {
                    ucGridTableViewJinRiBaoJia.Dispose();
                }
                if (panelControl1 != null)
                {
                    panelControl1.Dispose();
                }
                if (ckJiaCha != null)
                {
                    ckJiaCha.Dispose();
                }
                if (ckZuiXinChengJiao != null)
                {
                    ckZuiXinChengJiao.Dispose();
                }
                if (ckFengXianZhiBiao != null)
                {
                    ckFengXianZhiBiao.Dispose();
                }
                if (ckJiChuZhiBiao != null)
                {
                    ckJiChuZhiBiao.Dispose();
                }
                if (buttonBondCode != null)
                {
                    buttonBondCode.Dispose();
                }
                if (pcXiPiaoLeiBie != null)
                {
                    pcXiPiaoLeiBie.Dispose();
                }
                if (labelControl6 != null)
                {
                    labelControl6.Dispose();
                }
                if (labelControl5 != null)
                {
                    labelControl5.Dispose();
                }
                if (labelControl2 != null)
                {
                    labelControl2.Dispose();
                }
                if (pcBaoJiaFang != null)
                {
                    pcBaoJiaFang.Dispose();
                }
                if (pcZhaiQuanLeiXing != null)
                {
                    pcZhaiQuanLeiXing.Dispose();
                }
                if (labelControl1 != null)
                {
                    labelControl1.Dispose();
                }
                // components holds the BarManager created in InitMenu, so the menus' manager is
                // disposed here.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exp)
            {
                LogWriter.Write("债券",
                    "初始化错误：" + exp.Message + "\r\n" + exp.StackTrace,
                    LogScope.Internal);
            }
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// Lays out a vertical split. The top panel holds the filter bar above the quotes grid. The
        /// bottom holds a single tab with the trades grid above the radio group. Both grids start
        /// with GridControl and GridView set to null.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ucGridTableViewJinRiBaoJia = new UCGridTableView();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.ckJiaCha = new DevExpress.XtraEditors.CheckEdit();
            this.ckZuiXinChengJiao = new DevExpress.XtraEditors.CheckEdit();
            this.ckFengXianZhiBiao = new DevExpress.XtraEditors.CheckEdit();
            this.ckJiChuZhiBiao = new DevExpress.XtraEditors.CheckEdit();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.pcXiPiaoLeiBie = new PopupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.pcBaoJiaFang = new PopupControl();
            this.pcZhaiQuanLeiXing = new PopupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabControl2 = new EMTabControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.xtraTabPage5 = new EMTabPage();
            this.ucGridTableViewChengJiaoHangQing = new UCGridTableView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiaCha.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckZuiXinChengJiao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFengXianZhiBiao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiChuZhiBiao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            this.xtraTabPage5.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridTableViewJinRiBaoJia);
            this.splitContainerControl1.Panel1.Controls.Add(this.panelControl1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabControl2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1005, 606);
            this.splitContainerControl1.SplitterPosition = 344;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ucGridTableViewJinRiBaoJia
            // 
            this.ucGridTableViewJinRiBaoJia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableViewJinRiBaoJia.GridControl = null;
            this.ucGridTableViewJinRiBaoJia.GridView = null;
            this.ucGridTableViewJinRiBaoJia.Location = new System.Drawing.Point(0, 29);
            this.ucGridTableViewJinRiBaoJia.Name = "ucGridTableViewJinRiBaoJia";
            this.ucGridTableViewJinRiBaoJia.Size = new System.Drawing.Size(1005, 315);
            this.ucGridTableViewJinRiBaoJia.TabIndex = 1;
            this.ucGridTableViewJinRiBaoJia.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucGridTableViewJinRiBaoJia_MouseDown);
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.ckJiaCha);
            this.panelControl1.Controls.Add(this.ckZuiXinChengJiao);
            this.panelControl1.Controls.Add(this.ckFengXianZhiBiao);
            this.panelControl1.Controls.Add(this.ckJiChuZhiBiao);
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.pcXiPiaoLeiBie);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.pcBaoJiaFang);
            this.panelControl1.Controls.Add(this.pcZhaiQuanLeiXing);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1005, 29);
            this.panelControl1.TabIndex = 0;
            // 
            // ckJiaCha
            // 
            this.ckJiaCha.Location = new System.Drawing.Point(695, 6);
            this.ckJiaCha.Name = "ckJiaCha";
            this.ckJiaCha.Properties.Caption = "价差";
            this.ckJiaCha.Size = new System.Drawing.Size(49, 19);
            this.ckJiaCha.TabIndex = 21;
            this.ckJiaCha.CheckedChanged += new System.EventHandler(this.ckChaJia_CheckedChanged);
            // 
            // ckZuiXinChengJiao
            // 
            this.ckZuiXinChengJiao.Location = new System.Drawing.Point(747, 6);
            this.ckZuiXinChengJiao.Name = "ckZuiXinChengJiao";
            this.ckZuiXinChengJiao.Properties.Caption = "最新成交";
            this.ckZuiXinChengJiao.Size = new System.Drawing.Size(74, 19);
            this.ckZuiXinChengJiao.TabIndex = 20;
            this.ckZuiXinChengJiao.CheckedChanged += new System.EventHandler(this.ckZuiXinChengJiao_CheckedChanged);
            // 
            // ckFengXianZhiBiao
            // 
            this.ckFengXianZhiBiao.Location = new System.Drawing.Point(827, 6);
            this.ckFengXianZhiBiao.Name = "ckFengXianZhiBiao";
            this.ckFengXianZhiBiao.Properties.Caption = "风险指标";
            this.ckFengXianZhiBiao.Size = new System.Drawing.Size(76, 19);
            this.ckFengXianZhiBiao.TabIndex = 19;
            this.ckFengXianZhiBiao.CheckedChanged += new System.EventHandler(this.ckFengXianZhiBiao_CheckedChanged);
            // 
            // ckJiChuZhiBiao
            // 
            this.ckJiChuZhiBiao.Location = new System.Drawing.Point(622, 6);
            this.ckJiChuZhiBiao.Name = "ckJiChuZhiBiao";
            this.ckJiChuZhiBiao.Properties.Caption = "基础指标";
            this.ckJiChuZhiBiao.Size = new System.Drawing.Size(73, 19);
            this.ckJiChuZhiBiao.TabIndex = 18;
            this.ckJiChuZhiBiao.CheckedChanged += new System.EventHandler(this.ckJiChuZhiBiao_CheckedChanged);
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(55, 5);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Size = new System.Drawing.Size(86, 20);
            this.buttonBondCode.TabIndex = 17;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonBondCode_KeyDown);
            // 
            // pcXiPiaoLeiBie
            // 
            this.pcXiPiaoLeiBie.DefaultText = null;
            this.pcXiPiaoLeiBie.Location = new System.Drawing.Point(511, 5);
            this.pcXiPiaoLeiBie.Name = "pcXiPiaoLeiBie";
            this.pcXiPiaoLeiBie.Size = new System.Drawing.Size(103, 19);
            this.pcXiPiaoLeiBie.TabIndex = 15;
            this.pcXiPiaoLeiBie.ValueString = "全部";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(5, 7);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 13);
            this.labelControl6.TabIndex = 14;
            this.labelControl6.Text = "债券代码";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(149, 7);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(36, 13);
            this.labelControl5.TabIndex = 12;
            this.labelControl5.Text = "报价方";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(461, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 13;
            this.labelControl2.Text = "息票类别";
            // 
            // pcBaoJiaFang
            // 
            this.pcBaoJiaFang.DefaultText = null;
            this.pcBaoJiaFang.Location = new System.Drawing.Point(189, 5);
            this.pcBaoJiaFang.Name = "pcBaoJiaFang";
            this.pcBaoJiaFang.Size = new System.Drawing.Size(103, 19);
            this.pcBaoJiaFang.TabIndex = 11;
            this.pcBaoJiaFang.ValueString = "全部";
            // 
            // pcZhaiQuanLeiXing
            // 
            this.pcZhaiQuanLeiXing.DefaultText = null;
            this.pcZhaiQuanLeiXing.Location = new System.Drawing.Point(350, 5);
            this.pcZhaiQuanLeiXing.Name = "pcZhaiQuanLeiXing";
            this.pcZhaiQuanLeiXing.Size = new System.Drawing.Size(103, 19);
            this.pcZhaiQuanLeiXing.TabIndex = 11;
            this.pcZhaiQuanLeiXing.ValueString = "全部";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(300, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 10;
            this.labelControl1.Text = "债券类型";
            // 
            // xtraTabControl2
            // 
            this.xtraTabControl2.AlwaysShowClose = false;
            this.xtraTabControl2.AlwaysShowMenuGlyph = false;
            this.xtraTabControl2.CanZoom = false;
            this.xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl2.HeaderPosition = TabHeaderPosition.Top;
            this.xtraTabControl2.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl2.LockTabControl = false;
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabControl2.SelectedTabPage = this.xtraTabPage5;
            this.xtraTabControl2.SelectedTabPageIndex = 0;
            this.xtraTabControl2.ShowToolTip = false;
            this.xtraTabControl2.Size = new System.Drawing.Size(1005, 257);
            this.xtraTabControl2.TabHeaderStyle = TabHeaderStyle.Flat;
            this.xtraTabControl2.TabIndex = 0;
            this.xtraTabControl2.TabPages.AddRange(new EMTabPage[] {
            this.xtraTabPage5});
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.radioGroup1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupControl1.Location = new System.Drawing.Point(0, 208);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new System.Drawing.Size(1005, 29);
            this.groupControl1.TabIndex = 3;
            // 
            // radioGroup1
            // 
            this.radioGroup1.Dock = System.Windows.Forms.DockStyle.Left;
            this.radioGroup1.Location = new System.Drawing.Point(2, 2);
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "显示为价格"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "显示为收益率")});
            this.radioGroup1.Size = new System.Drawing.Size(189, 25);
            this.radioGroup1.TabIndex = 0;
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage5.Controls.Add(this.ucGridTableViewChengJiaoHangQing);
            this.xtraTabPage5.Controls.Add(this.groupControl1);
            this.xtraTabPage5.IsDrawn = true;
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Selected = true;
            this.xtraTabPage5.Size = new System.Drawing.Size(1005, 237);
            this.xtraTabPage5.TabIndex = 0;
            this.xtraTabPage5.Text = "成交行情";
            this.xtraTabPage5.Title = "成交行情";
            // 
            // ucGridTableViewChengJiaoHangQing
            // 
            this.ucGridTableViewChengJiaoHangQing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableViewChengJiaoHangQing.GridControl = null;
            this.ucGridTableViewChengJiaoHangQing.GridView = null;
            this.ucGridTableViewChengJiaoHangQing.Location = new System.Drawing.Point(0, 0);
            this.ucGridTableViewChengJiaoHangQing.Name = "ucGridTableViewChengJiaoHangQing";
            this.ucGridTableViewChengJiaoHangQing.Size = new System.Drawing.Size(1005, 208);
            this.ucGridTableViewChengJiaoHangQing.TabIndex = 4;
            this.ucGridTableViewChengJiaoHangQing.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucGridTableViewChengJiaoHangQing_MouseDown);
            // 
            // JinRiBaoJia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "JinRiBaoJia";
            this.Size = new System.Drawing.Size(1005, 606);
            this.Load += new System.EventHandler(this.JinRiBaoJia_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiaCha.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckZuiXinChengJiao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFengXianZhiBiao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiChuZhiBiao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            this.xtraTabPage5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
