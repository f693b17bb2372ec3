/*
 * Manages the indicator columns of a DevExpress stock-pool grid and the matching summary grid, and
 * opens quote or detail pages for the stocks selected in it. Removal and clearing run under
 * thisLock and keep four things in step: gvStockPool columns, gvGridCount columns,
 * CurrentIndexList entries and the cbbEditBox items. Double-clicking an indicator may show a
 * parameter dialog, which can split the indicator into several clones. Each indicator, or each
 * clone, is passed to TLDoubleClick. GetAllIndexCompleted binds GridBindingSource to the grid,
 * formats decimal columns by their unit ratio, then invokes the account refresh on the UI thread.
 * Init or InitForQueue must run first, because they create the lists, the table and its three
 * fixed columns that the rest of the code reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using CyriTo;
using TorroVan.BlockDetails;

using LanraVel;

using LordeRex.Entity;
using LordeRex.ParameterForm;

using QuateMex.DataService;
using QuateMex.Entity;

using PelveNor.StartService;

namespace PelveNor.BaseControl
{
    public partial class AnalysisMainControl : UserControl, IndexDataCallBack
    {
        #region Public Methods
        /// <summary>
        /// Has two modes. If SelectedColumnsList has entries, each listed column is removed, then
        /// SelectedColumn as well when it is not fixed. Otherwise only SelectedColumn is removed,
        /// and only when its header is painted red. Both paths then reselect a column, rebuild the
        /// transfer parameters and the weighted-factor list.
        /// </summary>
        public void RemoveSelectedColumn()
        {
            // Takes thisLock, the same lock ClearAllColumn uses, so a removal and a full clear
            // cannot interleave on the column collections.
            lock (thisLock)
            {
                if (this.SelectedColumnsList.Count > 0)
                {
                    foreach (GridColumn column in SelectedColumnsList)
                    {
                        // Drops the grid column first; the field name is still read from the
                        // removed GridColumn object for the lookups that follow.
                        this.gvStockPool.Columns.Remove(column);
                        // Removes the parameter type recorded for this field, keyed by FieldName.
                        DeleteParameterType(column.FieldName);
                        // Custom index names are keyed by CustomizationCaption, not by Name or
                        // FieldName, so a column whose caption was edited will not match here.
                        if (IndexDataService.CustomIndexsName.Contains(column.CustomizationCaption))
                        {
                            IndexDataService.CustomIndexsName.Remove(column.CustomizationCaption);
                        }

                        // ColumnByName looks the summary column up by its Name, using the
                        // stock-pool column's FieldName, so both grids must name a column after
                        // the same field. The CurrentIndexList entry is then keyed by that summary
                        // column's Name.
                        var countColumn = this.gvGridCount.Columns.ColumnByName(column.FieldName);
                        if (countColumn != null)
                        {
                            this.gvGridCount.Columns.Remove(countColumn);
                            if (CurrentIndexList.ContainsKey(countColumn.Name))
                            {
                                CurrentIndexList.Remove(countColumn.Name);
                            }
                        }
                    }
                    // Emptied before ChangeColumn so the next call starts with a fresh
                    // multi-selection.
                    SelectedColumnsList.Clear();

                    // Called once after the batch, and again below if SelectedColumn is also
                    // removed, so the layout is rebuilt each time the column set changes.
                    ChangeColumn();
                    if (SelectedColumn != null)
                    {
                        string id = SelectedColumn.Name;
                        // Combo items hold captions with the header line breaks turned into
                        // spaces, so the caption is converted the same way before the lookup.
                        string Caption = SelectedColumn.Caption.Replace("\r\n", " ");
                        // Fixed columns, such as code and name, are never removed, even when they
                        // are the selected column.
                        if (IsNotFixedColumn(id))
                        {
                            if (cbbEditBox.Properties.Items.Contains(Caption))
                            {
                                cbbEditBox.Properties.Items.Remove(Caption);
                            }

                            var countColumn = this.gvGridCount.Columns.ColumnByName(SelectedColumn.FieldName);
                            if (countColumn != null)
                            {
                                this.gvGridCount.Columns.Remove(countColumn);
                                if (CurrentIndexList.ContainsKey(countColumn.Name))
                                {
                                    CurrentIndexList.Remove(countColumn.Name);
                                }
                            }
                            this.gvStockPool.Columns.Remove(SelectedColumn);
                            ChangeColumn();
                        }
                    }
                }
                else if (SelectedColumn != null)
                {
                    // Here the CurrentIndexList entry is keyed by SelectedColumn.Name, while the
                    // batch branch uses the summary column's Name; both must be the same string
                    // for the entry to be found.
                    string id = SelectedColumn.Name;

                    if (IsNotFixedColumn(id))
                    {
                        // Only a column whose header text is red is removed in this single-column
                        // mode; any other colour makes the call do nothing but the refresh steps
                        // below.
                        if (SelectedColumn.AppearanceHeader.ForeColor == Color.Red)
                        {
                            string Caption = SelectedColumn.Caption.Replace("\r\n", " ");
                            if (cbbEditBox.Properties.Items.Contains(Caption))
                            {
                                cbbEditBox.Properties.Items.Remove(Caption);
                            }

                            var countColumn = this.gvGridCount.Columns.ColumnByName(SelectedColumn.FieldName);
                            if (countColumn != null)
                            {
                                this.gvGridCount.Columns.Remove(countColumn);
                                if (CurrentIndexList.ContainsKey(id))
                                {
                                    CurrentIndexList.Remove(id);
                                }
                            }
                            this.gvStockPool.Columns.Remove(SelectedColumn);
                            ChangeColumn();
                        }
                    }
                }

                // Runs whether or not anything was removed, so focus always moves to the last
                // remaining column.
                SelectLastColumn();
                ReFreshDataTransPara();

                // The horizontal scroll setting is switched to Auto and then back to Never. The
                // final state is the same as before, with no horizontal scrollbar.
                this.gvStockPool.HorzScrollVisibility = ScrollVisibility.Auto;
                this.gvStockPool.HorzScrollVisibility = ScrollVisibility.Never;

                // Rebuilt last, after every removal, so the weighted-factor list reflects only the
                // columns still in the grid.
                InitWeightedFactorList();
            }
        }

        /// <summary>
        /// Removes every non-fixed column from both grids, empties the combo box and the
        /// transfer-parameter list, and resets _heightMax, all under thisLock.
        /// </summary>
        public void ClearAllColumn()
        {
            lock (thisLock)
            {
                // Names are collected first and removed in a second loop, because removing items
                // while enumerating gvStockPool.Columns would change the collection being
                // iterated.
                List<string> names = new List<string>();
                foreach(GridColumn h in this.gvStockPool.Columns)
                {
                    if (IsNotFixedColumn(h.Name))
                    {
                        names.Add(h.Name);
                    }
                }

                foreach (string name in names)
                {
                    // Looked up again by name, because the first loop only stored strings; a null
                    // result is skipped rather than treated as an error.
                    var item = this.gvStockPool.Columns.ColumnByName(name);
                    if (item != null)
                    {
                        this.gvStockPool.Columns.Remove(item);
                        var scountColumn = this.gvGridCount.Columns.ColumnByName(item.FieldName);
                        if (scountColumn != null)
                            this.gvGridCount.Columns.Remove(scountColumn);
                    }
                }

                // All combo items are cleared, on the basis that every remaining column is a fixed
                // one.
                this.cbbEditBox.Properties.Items.Clear();
                // Zero is the reset value for the stored maximum height once no indicator columns
                // remain.
                this._heightMax = 0;

                ChangeColumn();
                
                // The null check allows a call before InitCustDefine has created the list.
                if (this.DataTransParaList != null)
                {
                    this.DataTransParaList.Clear();
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Clears the indicator columns only when the user answers OK in the confirmation box; any
        /// other answer leaves the grid unchanged.
        /// </summary>
        private void ClearIndexesColumns()
        {
            if (App.ShowMessageBox("系统消息", "是否要清空指标？") == System.Windows.Forms.DialogResult.OK)
            {
                this.InitClearData();
            }
        }

        /// <summary>
        /// Only forwards to ClearAllColumn, so both entry points share one locked clearing path.
        /// </summary>
        private void InitClearData()
        {
            this.ClearAllColumn();
        }

        /// <summary>
        /// Creates the fresh collections, service, indicator, empty DataTable and module-file paths
        /// under the user's info directory. A later call replaces these objects, so anything still
        /// holding the old ones no longer sees updates.
        /// </summary>
        private void InitCustDefine()
        {
            this.SelectedColumnsList = new List<GridColumn>();
            this.DataTransParaList = new List<DataTransPara>();
            this.indexParaService = new IndexParaService();
            this.CurrentIndex = new Indicator();
            this.CurrentIndexList = new Dictionary<string, Indicator>();
            this.GridBindingSource = new DataTable();
            // Both paths come from Authentication.UserInfoDir; the file name is built with a
            // backslash inside the literal, so it sits inside the module directory.
            this.analysisFileModuleDirectory = Path.Combine(Authentication.UserInfoDir, @"AnalysisModule");
            this.analysisFileModuleName = Path.Combine(Authentication.UserInfoDir, @"AnalysisModule\EMAnalysisModules.xml");
        }

        /// <summary>
        /// Assigns toolbar glyphs. Each is requested from AnalysisStartService.GetIcon by a key
        /// name, a point and a 16×16 size.
        /// </summary>
        private void InitMenuImage()
        {
            this.btnFetchData.Glyph = AnalysisStartService.GetIcon("btnFetchData", new Point(16, 0), new Size(16, 16));
            this.btnShowData.Glyph = AnalysisStartService.GetIcon("btnShowData", new Point(960, 0), new Size(16, 16));
            this.btnSave.Glyph = AnalysisStartService.GetIcon("btnSave", new Point(64, 0), new Size(16, 16));
            this.btnShowPara.Glyph = AnalysisStartService.GetIcon("btnShowPara", new Point(240, 0), new Size(16, 16));
            this.btnModifyPara.Glyph = AnalysisStartService.GetIcon("btnModifyPara", new Point(256, 0), new Size(16, 16));
            this.btnDelIndicator.Glyph = AnalysisStartService.GetIcon("btnDelIndicator", new Point(128, 0), new Size(16, 16));
            this.btnClearIndicator.Glyph = AnalysisStartService.GetIcon("btnClearIndicator", new Point(144, 0), new Size(16, 16));
            this.btnDelRemark.Glyph = AnalysisStartService.GetIcon("btnDelRemark", new Point(368, 0), new Size(16, 16));
            this.btnIndexManager.Glyph = AnalysisStartService.GetIcon("btnIndexManager", new Point(160, 0), new Size(16, 16));
            this.btnExportExcel.Glyph = AnalysisStartService.GetIcon("btnExportExcel", new Point(0, 0), new Size(16, 16));
            this.btnCreateNewSheet.Glyph = AnalysisStartService.GetIcon("btnCreateNewSheet", new Point(800, 16), new Size(16, 16));
            this.btnHelper.Glyph = AnalysisStartService.GetIcon("btnHelper", new Point(240, 16), new Size(16, 16));
            // The two parameter images are kept in fields rather than only on a button, so other
            // code can switch btnUseDefaultParam between them.
            this.defaultParameterImage = AnalysisStartService.GetIcon("defaultParameterImage", new Point(256, 16), new Size(16, 16));
            this.unDefaultParameterImage = AnalysisStartService.GetIcon("unDefaultParameterImage", new Point(368, 16), new Size(16, 16));
            // The default-parameter button starts showing the un-default image.
            this.btnUseDefaultParam.Glyph = this.unDefaultParameterImage;
        }

        /// <summary>
        /// Adds the code, short-name and check columns only if missing. Repeat calls therefore do
        /// not hit the DataColumnCollection duplicate-name exception.
        /// </summary>
        private void InitDataSourceStruct()
        {
            // On a freshly created table these three checks add the columns at positions 0, 1 and
            // 2, which GetAllIndexCompleted relies on when it skips the first three columns.
            if (!this.GridBindingSource.Columns.Contains("SECURITYCODE"))
                this.GridBindingSource.Columns.Add(new DataColumn("SECURITYCODE"));

            if (!this.GridBindingSource.Columns.Contains("SECURITYSHORTNAME"))
                this.GridBindingSource.Columns.Add(new DataColumn("SECURITYSHORTNAME"));

            if (!this.GridBindingSource.Columns.Contains("ISCHECKED"))
            {
                DataColumn dc = new DataColumn("ISCHECKED", typeof(bool));
                // A default of true makes every newly added row start checked.
                dc.DefaultValue = true;
                this.GridBindingSource.Columns.Add(dc);
            }
        }

        /// <summary>
        /// Subscribes the control's own handlers to its events; each call adds one more
        /// subscription.
        /// </summary>
        private void InitEvents()
        {
            this.NoOtherColumnHandler += this.AnalysisMainControl_NoOtherColumnHandler;
            this.ExportExcelHandler += new EventHandler(AnalysisMainControl_ExportExcelHandler);
            this.GridViewDoubleClick += new EventHandler(AnalysisMainControl_GridViewDoubleClick);
        }

        /// <summary>
        /// Collects the distinct security codes of the selected rows and opens the add-block dialog
        /// modally with them. Rows that are null or have a DBNull code are skipped. With no
        /// selection the dialog still opens with an empty list.
        /// </summary>
        public void CreateNewUserBlock()
        {
            int[] selectedRow = this.gvStockPool.GetSelectedRows();
            List<string> showCodes = new List<string>();

            foreach (int selectedRowHandle in selectedRow)
            {
                DataRow selectedDataRow = this.gvStockPool.GetDataRow(selectedRowHandle);
                if (selectedDataRow == null || selectedDataRow["SECURITYCODE"] == DBNull.Value)
                    continue;

                string code = this.gvStockPool.GetRowCellValue(selectedRowHandle, "SECURITYCODE").ToString();
                // Codes are de-duplicated with List.Contains, so two selected rows for the same
                // code give one entry.
                if (!showCodes.Contains(code)) showCodes.Add(code);
            }
            AddBlockForm addBlockFrm = new AddBlockForm();
            addBlockFrm.LstAddCodes = showCodes;
            addBlockFrm.ShowDialog();

        }

        /// <summary>
        /// Adds the distinct codes of the selected rows to the block identified by blockCode
        /// through the IBlockService from ServiceHelper. It returns early when nothing is selected.
        /// </summary>
        public void AddSelectedStock2UserBlock(string blockCode)
        {
            int[] selectedRow = this.gvStockPool.GetSelectedRows();
            if (selectedRow == null || selectedRow.Length == 0)
                return;

            List<string> showCodes = new List<string>();

            foreach (int selectedRowHandle in selectedRow)
            {
                DataRow dataRow = this.gvStockPool.GetDataRow(selectedRowHandle);
                string code = dataRow["SECURITYCODE"].ToString();
                if (!showCodes.Contains(code)) showCodes.Add(code);
            }

            // The service is fetched per call, so nothing is cached on the control between calls.
            var service = ServiceHelper.GetService<IBlockService>();
            service.AddBlockElementsForSpecial(blockCode, showCodes);
        }

        /// <summary>
        /// Uses the focused row; GetFocusStock always returns an object, so the emptiness checks
        /// happen inside ShowStockQuote.
        /// </summary>
        public void ShowFocusStockQuote()
        {
            Security selectedSecu = GetFocusStock();
            ShowStockQuote(selectedSecu);
        }

        /// <summary>
        /// Uses the first selected row and reports through the return value whether a security was
        /// found. With no selection it returns false without opening anything.
        /// </summary>
        public bool ShowFirstSelectedStockQuote()
        {
            Security selectedSecu = GetFirstSelectedStock();
            if (selectedSecu != null)
            {
                ShowStockQuote(selectedSecu);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern as ShowFirstSelectedStockQuote, but opens the detail page.
        /// </summary>
        public bool ShowFirstSelectedStockDetails()
        {
            Security selectedSecu = GetFirstSelectedStock();
            if (selectedSecu != null)
            {
                ShowStockDetails(selectedSecu);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the focused row, as ShowFocusStockQuote does, and lets ShowStockDetails reject an
        /// empty security.
        /// </summary>
        public void ShowFocusStockDetails()
        {
            Security selectedSecu = GetFocusStock();
            ShowStockDetails(selectedSecu);
        }

        /// <summary>
        /// Builds a quote-page address from UserDefine, SecurityCode, Chinese and StrMarketCode and
        /// opens it with an empty title.
        /// </summary>
        private void ShowStockQuote(Security selectedSecu)
        {
            // Nothing opens when the security is null or its UserDefine equals string.Empty.
            if (selectedSecu == null || selectedSecu.UserDefine == string.Empty)
                return;

            // Codes ending in .OO or .BC never get a quote page.
            if (selectedSecu.SecurityCode.EndsWith(".OO") || selectedSecu.SecurityCode.EndsWith(".BC"))
                return;

            string url = string.Empty;

            // Market codes 15 and 16 request the kline view; every other market code requests the
            // trend view, with otherwise identical parameters.
            if (selectedSecu.StrMarketCode == "15" || selectedSecu.StrMarketCode == "16")
            {
                string urlFmt = "EM://quoteloader?view=quotestockview&type=kline&code={0}&emcode={1}&name={2}&typecode={3}";
                url = string.Format(urlFmt, selectedSecu.UserDefine, selectedSecu.SecurityCode, selectedSecu.Chinese, selectedSecu.StrMarketCode);
            }
            else
            {
                string urlFmt = "EM://quoteloader?view=quotestockview&type=trend&code={0}&emcode={1}&name={2}&typecode={3}";
                url = string.Format(urlFmt, selectedSecu.UserDefine, selectedSecu.SecurityCode, selectedSecu.Chinese, selectedSecu.StrMarketCode);
            }
            App.OpenPage(string.Empty, url, false);
        }

        /// <summary>
        /// Maps StrMarketCode to a page title and a detail-page address and opens it. Codes 18 to
        /// 21 and 27 open nothing.
        /// </summary>
        private void ShowStockDetails(Security selectedSecu)
        {
            if (selectedSecu == null || selectedSecu.UserDefine == string.Empty)
                return;

            if (selectedSecu.StrMarketCode.Equals("18") || 
                selectedSecu.StrMarketCode.Equals("19") ||
                selectedSecu.StrMarketCode.Equals("20") ||
                selectedSecu.StrMarketCode.Equals("21") ||
                selectedSecu.StrMarketCode.Equals("27"))
                return;


            string url = "";
            string pageTitle = "";
            // Any code not listed, including null-free unknown values, falls to the default
            // branch, which uses the same page and title as codes 1 to 6.
            switch (selectedSecu.StrMarketCode)
            {
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                    pageTitle = "股票深度资料";
                    url = string.Format("http://app.example/html_f9/index.html?securitycode={0}", selectedSecu.SecurityCode);
                    break;
                case "71":
                case "72":
                    pageTitle = "香港股票深度资料";
                    url = string.Format("http://app.example/html_f9_HKStock/index.html?securitycode={0}", selectedSecu.SecurityCode);
                    break;
                case "8":
                case "9":
                case "10":
                    pageTitle = "债券深度资料";
                    url = string.Format("http://app.example/html_f9_Bond/index.html?securitycode={0}", selectedSecu.SecurityCode);
                    break;
                case "13":
                case "14":
                case "15":
                case "16":
                    pageTitle = "基金深度资料";
                    url = string.Format("http://app.example/html_f9_Fund/index.html?securitycode={0}", selectedSecu.SecurityCode);
                    break;
                case "17":
                case "28":
                case "29":
                case "30":
                case "31":
                    pageTitle = "指数深度资料";
                    url = string.Format("http://app.example/html_f9_Index/index.html?securitycode={0}", selectedSecu.SecurityCode);
                    break;
                case "11":
                case "12":
                    pageTitle = "期货深度资料";
                    url = string.Format("http://app.example/html_f9_futures/index.html?securitycode={0}", selectedSecu.SecurityCode);
                    break;
                // Codes 22 to 26 pass the security code as a prod query value instead of
                // securitycode.
                case "22":
                    pageTitle = "券商资管深度资料";
                    url = string.Format("http://app.example/html_f9_SecuritiesTrader/productInfo.html?prod={0}", selectedSecu.SecurityCode);
                    break;
                case "23":
                    pageTitle = "保险深度资料";
                    url = string.Format("http://app.example/html_Money_Insurance/InsurProduct.html?prod={0}", selectedSecu.SecurityCode);
                    break;
                case "24":
                    pageTitle = "银行理财深度资料";
                    url = string.Format("http://app.example/html_Money_Bank/productInfo.html?prod={0}", selectedSecu.SecurityCode);
                    break;
                case "25":
                case "26":
                    pageTitle = "阳光私募、信托深度资料";
                    url = string.Format("http://app.example/html_f9_Trust/productInfo.html?prod={0}", selectedSecu.SecurityCode);
                    break;
                case "101":
                    pageTitle = "美股深度资料";
                    url = string.Format("http://app.example/html_f9_USStock/index.html?securitycode={0}", selectedSecu.SecurityCode);
                    break;
                default:
                    pageTitle = "股票深度资料";
                    url = string.Format("http://app.example/html_f9/index.html?securitycode={0}", selectedSecu.SecurityCode);
                    break;
            }
            App.OpenPage(pageTitle, url, false);
        }

        /// <summary>
        /// Returns null when no row is selected; otherwise returns a Security for the first handle
        /// returned by GetSelectedRows. Only SecurityCode is set when StockBlockDetails has no row
        /// for that code.
        /// </summary>
        private Security GetFirstSelectedStock()
        {
            Security selectedSecu = null;

            Dictionary<string, DataRow> stockBlockDetails = StockBlockDetails;
            int[] selectedRow = this.gvStockPool.GetSelectedRows();
            string secuCode = string.Empty;
            string cName = string.Empty;
            string userDefine = string.Empty;
            string marketCode = string.Empty;

            if (selectedRow.Length > 0)
            {
                selectedSecu = new Security();
                // Only selectedRow[0] is used, so with several rows selected the rest are ignored.
                DataRow dataRow = this.gvStockPool.GetDataRow(selectedRow[0]);
                secuCode = dataRow["SECURITYCODE"].ToString();
                selectedSecu.SecurityCode = secuCode;

                // StockBlockDetails is keyed by security code. Its row supplies the name at index
                // 1, UserDefine at index 2 and the market code at index 3.
                if (stockBlockDetails.ContainsKey(secuCode))
                {
                    DataRow blockDetail = stockBlockDetails[secuCode];
                    if (blockDetail != null)
                    {
                        cName = blockDetail[1].ToString();
                        userDefine = blockDetail[2].ToString();
                        marketCode = blockDetail[3].ToString();
                        selectedSecu.Chinese = cName;
                        selectedSecu.UserDefine = userDefine;
                        selectedSecu.StrMarketCode = marketCode;
                    }
                }
            }

            return selectedSecu;
        }

        /// <summary>
        /// Unlike GetFirstSelectedStock, this never returns null. With no focused row it returns a
        /// new Security with none of the fields below assigned.
        /// </summary>
        private Security GetFocusStock()
        {
            Security selectedSecu = null;

            Dictionary<string, DataRow> stockBlockDetails = StockBlockDetails;
            string secuCode = string.Empty;
            string cName = string.Empty;
            string userDefine = string.Empty;
            string marketCode = string.Empty;

            selectedSecu = new Security();
            DataRow dataRow = this.gvStockPool.GetFocusedDataRow();

            if (dataRow != null)
            {
                secuCode = dataRow["SECURITYCODE"].ToString();
                selectedSecu.SecurityCode = secuCode;

                if (stockBlockDetails.ContainsKey(secuCode))
                {
                    DataRow blockDetail = stockBlockDetails[secuCode];
                    if (blockDetail != null)
                    {
                        cName = blockDetail[1].ToString();
                        userDefine = blockDetail[2].ToString();
                        marketCode = blockDetail[3].ToString();
                        selectedSecu.Chinese = cName;
                        selectedSecu.UserDefine = userDefine;
                        selectedSecu.StrMarketCode = marketCode;
                    }
                }
            }

            return selectedSecu;
        }

        /// <summary>
        /// Sends a double-clicked tree indicator to TLDoubleClick. The parameter dialog is shown
        /// first only when the indicator has parameters, canPopup is true, useDefaultParam is false
        /// and IndexParaService.CanPopup agrees. Every other path reformats the date-type
        /// parameters and calls TLDoubleClick directly. Any exception is logged and not rethrown.
        /// </summary>
        public void TreeListDoubleClick(Indicator indicator, bool canPopup)
        {
            try
            {
                // ParaMeters holds a JSON list of ObjectParamter; an empty or null string skips
                // the dialog.
                if (indicator.ParaMeters != null && indicator.ParaMeters.Length > 0 && canPopup && !(useDefaultParam))
                {
                    if (indexParaService.CanPopup(indicator))
                    {
                        List<ObjectParamter> CurrentList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
                        UnitCodeItem CurrentUnitCodeItem = this.InitDataParaUnit(indicator);

                        DataParamFrm paramFrm = new DataParamFrm();
                        // When a type-444 parameter has a value, it is prefixed onto the type-217
                        // default as "value:old". For example, 444 = "2" and 217 = "0" gives
                        // "2:0".
                        ObjectParamter param444 = CurrentList.Find((obj) => { return obj.Type.Equals("444"); });
                        if (param444 != null)
                        {
                            // 如果有定义 444 会计期间，则对于本年累计类型指标显示  会计期间:0:本年累计

                            string yearValue = param444.DefaultValue.ToString().Trim();
                            if (!string.IsNullOrEmpty(yearValue))
                            {
                                ObjectParamter param217 = CurrentList.Find((obj) => { return obj.Type.Equals("217"); });
                                param217.DefaultValue = string.Format("{0}:{1}", yearValue, param217.DefaultValue);
                            }
                        }

                        // Parameters are reordered so every type-261 entry moves to the end while
                        // the others keep their order. For example, the types [261, 100, 312]
                        // become [100, 312, 261].
                        List<ObjectParamter> objectFilters = new List<ObjectParamter>();
                        List<ObjectParamter> objectUnits = new List<ObjectParamter>();

                        foreach (ObjectParamter obj in CurrentList)
                        {
                            if (obj.Type == "261")
                            {
                                objectUnits.Add(obj);
                            }
                            else
                            {
                                objectFilters.Add(obj);
                            }
                        }
                        foreach (ObjectParamter unit in objectUnits)
                        {
                            objectFilters.Add(unit);
                        }

                        // The reordered list is written back to the indicator before the dialog
                        // opens, so the indicator keeps this order even if the user cancels.
                        indicator.ParaMeters = JSONHelper.SerializeObject(objectFilters);

                        paramFrm.InitParamFrmSetting(objectFilters, CurrentUnitCodeItem);
                        paramFrm.StartPosition = FormStartPosition.CenterParent;
                        // Cancel ends here: no column is added and only the reordering above
                        // remains on the indicator.
                        if (paramFrm.ShowDialog() == DialogResult.OK) // 如果有直接保存，否则不刷新表格数据
                        {
                            CurrentList = paramFrm.CurrentList;
                            CurrentUnitCodeItem = paramFrm.CurrentUnitCodeItem;
                            // Multi-report choices take precedence over multi-interval choices;
                            // each path creates its own columns instead of calling TLDoubleClick
                            // on the original indicator.
                            if (paramFrm.MultiReportList != null && paramFrm.MultiReportList.Count > 0)
                            {
                                // 按报告期类多参数情况处理
                                SetMultiReport(indicator, CurrentList, CurrentUnitCodeItem, paramFrm.MultiReportList);
                            }
                            else if (paramFrm.MultiTimeInterval != null && paramFrm.MultiTimeInterval.Count > 0)
                            {
                                // 年份参数多选 106指标 做特殊处理 检索同一个指标多个 时间区间值  
                                SetMutiTimeInterval(indicator, CurrentList, CurrentUnitCodeItem, paramFrm.MultiTimeInterval);

                            }
                            else
                            {
                                // Type 100 and 285 values are passed through
                                // IndexDataService.GetDateForFormat before serialising; the same
                                // pass is repeated in the two no-dialog branches below.
                                foreach (ObjectParamter obj in CurrentList)
                                {
                                    if (obj.Type == "100" || obj.Type == "285")
                                    {
                                        if (obj.DefaultValue != null)
                                            obj.DefaultValue = IndexDataService.GetDateForFormat(obj.DefaultValue.ToString());
                                    }
                                }
                                indicator.ParaMeters = JSONHelper.SerializeObject(CurrentList);
                                TLDoubleClick(indicator, false);
                            }
                        }
                    }
                    else
                    {
                        // CanPopup refused the dialog, so the stored parameters are used as they
                        // are, apart from the date formatting.
                        if (!string.IsNullOrEmpty(indicator.ParaMeters))
                        {
                            List<ObjectParamter> objectParamterList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
                            if (objectParamterList != null)
                            {
                                foreach (ObjectParamter obj in objectParamterList)
                                {
                                    if (obj.Type == "100" || obj.Type == "285")
                                    {
                                        if (obj.DefaultValue != null)
                                            obj.DefaultValue = IndexDataService.GetDateForFormat(obj.DefaultValue.ToString());
                                    }
                                }
                                indicator.ParaMeters = JSONHelper.SerializeObject(objectParamterList);
                            }
                        }
                        TLDoubleClick(indicator, false);
                    }
                }
                else
                {
                    // Reached when there are no parameters, canPopup is false or default
                    // parameters are switched on.
                    if (!string.IsNullOrEmpty(indicator.ParaMeters))
                    {
                        List<ObjectParamter> objectParamterList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
                        if (objectParamterList != null)
                        {
                            foreach (ObjectParamter obj in objectParamterList)
                            {
                                if (obj.Type == "100" || obj.Type == "285")
                                {
                                    if (obj.DefaultValue != null)
                                        obj.DefaultValue = IndexDataService.GetDateForFormat(obj.DefaultValue.ToString());
                                }
                            }
                            indicator.ParaMeters = JSONHelper.SerializeObject(objectParamterList);
                        }
                    }
                    TLDoubleClick(indicator, false);
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are written to the log, and the double-click ends
                // silently.
                LogWriter.Write("双击指标树：", ex.Message + System.Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// For each chosen interval it builds a clone of the indicator with that interval and sends
        /// it to TLDoubleClick. With two intervals and one type-312 slot this makes two clones and
        /// two TLDoubleClick calls. objParaList is changed in place, so afterwards every type-312
        /// slot holds the last interval.
        /// </summary>
        private void SetMutiTimeInterval(Indicator indicator, List<ObjectParamter> objParaList, UnitCodeItem unitCodeItem, List<ObjectParamter> MultiTimeInterval)
        {
            // Records the positions of all type-312 parameters first, so each slot can be
            // overwritten in every pass. With no such slot, every clone gets the same parameters.
            List<int> paraTimeIndex = new List<int>();
            for (int i = 0; i < objParaList.Count; i++)
            {
                if (objParaList[i].Type == "312")
                {
                    paraTimeIndex.Add(i);
                }
            }
            for (int i = 0; i < MultiTimeInterval.Count; i++)//根据选择的项目数 调用指标
            {
                //设置年份参数
                for (int j = 0; j < paraTimeIndex.Count; j++)
                {
                    // The interval object itself is stored, not a copy, so every slot in a pass
                    // refers to the same instance.
                    objParaList[paraTimeIndex[j]] = MultiTimeInterval[i];
                }
                //重新生成指标参数
                string paraValueText = JSONHelper.SerializeObject(objParaList);

                //重新生成指标对象
                Indicator indicatorClone = indicator.Clone() as Indicator;
                indicatorClone.ParaMeters = paraValueText;
                // Registers the clone's parameter definition from the current list before its unit
                // fields are filled in.
                SetDefineIndexParameter(indicatorClone, objParaList);

                //上面三行代码是为了生成一个新的指标对象 也可以说是复制指标属性到新的指标对象，这样不会影响指标树里面指标的属性

                //为单位设置属性
                double originalUnitCode = -1;
                // When parsing fails, double.TryParse sets its out value to 0, so these -1
                // starting values never reach the clone.
                double showUnitCode = -1;
                double unitType = -1;
                double.TryParse(unitCodeItem.OriginalUnitCode, out originalUnitCode);
                double.TryParse(unitCodeItem.ShowUnitCode, out showUnitCode);
                double.TryParse(unitCodeItem.UnitType, out unitType);

                indicatorClone.OriginalUnitCode = originalUnitCode;
                indicatorClone.ShowUnitCode = showUnitCode;
                indicatorClone.UnitCoefficient = unitCodeItem.UnitCoefficient;
                indicatorClone.UnitName = unitCodeItem.UnitName;
                indicatorClone.UnitRelationDesc = unitCodeItem.UnitRelationDesc;
                indicatorClone.UnitRelationName = unitCodeItem.UnitRelationName;
                indicatorClone.UintType = unitType;

                // Each clone is sent to TLDoubleClick with false, the same flag used for single
                // indicators.
                TLDoubleClick(indicatorClone, false);
            }
        }

        #endregion Private Methods

        #region methods

        /// <summary>
        /// Runs the same setup as Init in the same order, but neither loads the analysis module
        /// file nor subscribes to connection changes.
        /// </summary>
        public void InitForQueue()
        {
            this.InitCustDefine();
            this.InitMenuImage();
            this.InitEvents();
            this.InitDataSourceStruct();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // InitCustDefine has to run before InitDataSourceStruct, because that method adds
            // columns to the table InitCustDefine creates.
            this.InitCustDefine();
            this.InitMenuImage();
            this.InitEvents();
            this.InitDataSourceStruct();
            this.LoadAnalysisModuleFile();
            // The handler reacts only to result 2; every other value leaves the menu as it is.
            Authentication.ConnectStateChanged += new Authentication.ConnectStateChangedEventHandle(Authentication_ConnectStateChanged);
        }

        /// <summary>
        /// A result of 2 unlocks the menu buttons; 1 and any other value do nothing.
        /// </summary>
        private void Authentication_ConnectStateChanged(int result)
        {
            if (result == 1)
            {
            }
            else if (result == 2)
            {
                this.UnLockMenuBtn();
            }
        }

        /// <summary>
        /// Binds GridBindingSource to the grid, sets the display format of decimal indicator
        /// columns, restores the previous selection and records the data columns in countFields. It
        /// then runs AsyncReflashAccountData through Invoke and unlocks the menu buttons.
        /// </summary>
        public void GetAllIndexCompleted()
        {
            // Returns early if the control was disposed before the index data arrived, so nothing
            // touches a destroyed grid.
            if (this.IsDisposed)
            {
                return;
            }

            // The selection is saved before DataSource is replaced and restored after EndUpdate,
            // so rebinding keeps the user's selection where the state allows it.
            this.SavePreSelectionState();
            // BeginUpdate suppresses redraws while the columns are reformatted; EndUpdate below
            // must be reached to repaint.
            this.gcStockPool.BeginUpdate();
            this.gcStockPool.DataSource = this.GridBindingSource;

            //在将数据填充至表格期间设置数据表格样式
            for (int i = 0; i < this.gvStockPool.Columns.Count; i++)
            {
                try
                {
                    // Columns whose field is not in the table yield null and are skipped.
                    Type colType = this.GetColType(this.GridBindingSource, this.gvStockPool.Columns[i].FieldName);
                    if (colType == null)
                    {
                        continue;
                    }
                    // Only columns whose Tag is a non-empty Hashtable with an IndicatorObj entry
                    // are considered for formatting.
                    var columnTag = (this.gvStockPool.Columns[i].Tag as System.Collections.Hashtable);
                    if (columnTag != null && columnTag.Count > 0)
                    {
                        try
                        {
                            Indicator indicator = columnTag["IndicatorObj"] as Indicator;
                            if (indicator != null && colType.ToString().Equals("System.Decimal"))
                            {
                                // Without a type-261 parameter the ratio stays 1 and the column
                                // keeps its default format. Otherwise the 261 value is converted
                                // by GetUnitProportion.
                                decimal  dUnitDefaultType = new decimal(1);
                                List<ObjectParamter> obpaList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
                                foreach (ObjectParamter op in obpaList)
                                {
                                    if (op.Type.Equals("261"))
                                    {
                                        dUnitDefaultType = LordeRex.Unit.UnitDataHandle.GetUnitProportion(op.DefaultValue.ToString());
                                        break;
                                    }
                                }
                                // A ratio of at least 1.5 switches to four decimals. For example,
                                // a ratio of 10000 shows 12345.6 as 12,345.6000.
                                if (dUnitDefaultType >= new decimal(1.5))
                                {
                                    this.gvStockPool.Columns[i].DisplayFormat.FormatString = "#,##0.0000";
                                    this.gvStockPool.Columns[i].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Write("数据浏览器", ex.Message, LanraVel.LogScope.Debug);
                            LogWriter.Write("数据浏览器", ex.StackTrace, LanraVel.LogScope.Debug);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据浏览器", ex.Message, LanraVel.LogScope.Debug);
                    LogWriter.Write("数据浏览器", ex.StackTrace, LanraVel.LogScope.Debug);
                }
            }

            this.gcStockPool.EndUpdate();

            // Restored after EndUpdate so the selection is applied to the rebound, redrawn rows.
            this.ResumePreSelectionState();

            // countFields is locked itself while the field names are appended.
            lock (countFields)
            {
                // Starts at 3 to skip SECURITYCODE, SECURITYSHORTNAME and ISCHECKED, which
                // InitDataSourceStruct places first.
                for (int i = 3; i < this.GridBindingSource.Columns.Count; i++)
                {
                    this.countFields.Add(this.GridBindingSource.Columns[i].ColumnName);
                }
            }

            // Control.Invoke runs the account refresh on the control's UI thread and waits for it
            // to finish before the buttons are unlocked.
            ReflashAccountDataHandler d = new ReflashAccountDataHandler(AsyncReflashAccountData);
            this.Invoke(d);

            // Unlocked last, after the data, formats and account refresh are in place.
            this.UnLockMenuBtn();
        }

        #endregion
    }
}
