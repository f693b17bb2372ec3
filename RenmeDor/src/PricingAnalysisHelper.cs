/*
 * Static grid event handlers and query helpers shared by the pricing-analysis views. The
 * CustomDrawCell handlers set alignment, colours and display text for the cash-flow, result/index
 * and bond-detail grids, showing "--" for nulls or Max/Min sentinel values. The bond-detail
 * handlers work as a pair so that only row 6, column 5 opens an editor, a read-only memo held in
 * one static repository item. The Query methods build "rpt name=..." command strings and pass them
 * to Requestor.AsyncBindDataSource, whose callback later receives the DataTable.
 * RefreshCurveButton maps a bond's market and type to a yield-curve title and code, and
 * DealDigital copies a DataSet's tables with numbers rounded to a fixed number of decimals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ZenraBex;

namespace RenmeDor
{
    /// <summary>
    /// 定价分析
    /// </summary>
    public static class PricingAnalysisHelper
    {
        /// <summary>
        /// 指数对应的列名
        /// </summary>
        public const string ResultAndIndexName = "columnName";

        /// <summary>
        /// 现金流图表的header
        /// </summary>
        public const string BondCashFlowHeaderCaption_Curve = "发生日,现金流,期限(年),利率(%),自定义利率(%)";

        /// <summary>
        /// 现金流图表的filed
        /// </summary>
        public const string BondCashFlowFiledName = "Column0,Column1,Column2,Column3,Column4";

        /// <summary>
        /// 现金流图表的header
        /// </summary>
        public const string BondCashFlowHeaderCaption_Lilv = "期限,利率(%),自定义利率(%),波动率(%),自定义波动率(%)";
        /// <summary>
        /// 收益率曲线的header
        /// </summary>
        public const string ShouYiQuXianHeader = "^Column1|期限(年),Column2|利率(%),曲线名称";
        /// <summary>
        /// 固息债的现金流的表头
        /// </summary>
        public const string CashFlowHeader_GuXi = "Column0|现金流发生日,Column1|现金流,Column2|票面利率";
        /// <summary>
        /// 浮息债的现金流的表头
        /// </summary>
        public const string CashFlowHeader_FuXi = "Column0|现金流发生日,Column1|现金流,Column2|票面利率,Column3|基础利率,Column4|固定利差";
        /// <summary>
        /// 结果和指数的表头
        /// </summary>
        public const string PricingResultAndIndexHeader_part1 = "|  ,Column0|全价,Column1|收益率,Column2|净价,Column3|久期,Column4|修正久期,Column5|凸性";
        /// <summary>
        /// 结果和指数的表头
        /// </summary>
        public const string PricingResultAndIndexHeader_part2 = "|  ,Column0|全价,Column1|净价,Column2|到期收益率,Column3|当期收益率,Column4|市场利差,Column5|有效利差,Column6|基础久期,Column7|利差久期,Column8|利差凸性";
        /// <summary>
        /// 确定性现金流资产计价结果
        /// </summary>
        public const string PricingResultAndIndexHeader_part3 = "|  ,Column0|全价,Column1|收益率,Column2|净价,Column3|OAS(bp)";
        /// <summary>
        /// 确定性现金流资产计价指数
        /// </summary>
        public const string PricingResultAndIndexHeader_part4 = "|  ,Column4|收益率,Column5|久期,Column6|修正久期,Column7|凸性";
        /// <summary>
        /// 固息债结果和指数
        /// </summary>
        public const string PricingResultAndIndexHeader_Fixed = "columnName|  ,Column0|全价,Column1|收益率,Column2|净价,Column3|久期,Column4|修正久期,Column5|凸性";
        /// <summary>
        /// 浮息债结果和指数
        /// </summary>
        public const string PricingResultAndIndexHeader_Float = "columnName|  ,Column0|全价,Column1|净价,Column2|到期收益率,Column3|当期收益率,Column4|市场利差,Column5|有效利差,Column6|基础久期,Column7|利差久期,Column8|利差凸性";
        /// <summary>
        /// 结果
        /// </summary>
        public const string PricingResultHeader = "columnName|  ,Column0|全价,Column1|收益率,Column2|净价,Column3|OAS(bp)";
        /// <summary>
        /// 指数
        /// </summary>
        public const string PricingIndexHeader = "columnName|  ,Column4|收益率,Column5|久期,Column6|修正久期,Column7|凸性";
        /// <summary>
        /// 现金流数据格式化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void CashFlow_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // The column with handle 0 keeps its default alignment; every other column is
            // right-aligned (Far).
            if (e.Column.ColumnHandle != 0)
            {
                e.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            }
            // A null cell shows "--" and returns before any date parsing is attempted.
            if (e.CellValue == null)
            {
                e.DisplayText = "--";
                return;
            }
            DateTime date = DateTime.Now;
            if (DateTime.TryParse(e.CellValue.ToString(), out date))
            {
                date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// 收益率曲线数据格式化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void PricingResultAndIndex_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // The column whose field is "columnName" holds the row labels (the _Fixed, _Float,
            // Result and Index headers all start with it), so it is shaded like a header and left
            // unformatted.
            if (e.Column.FieldName == ResultAndIndexName)
            {
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;
                return;
            }
            e.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            // Float and double cells are handled alike; cells of any other type keep their default
            // display text.
            if (e.CellValue is float)
            {
                float cellValue = (float)e.CellValue;
                // MaxValue and MinValue mark missing values and show as "--"; other values use n4,
                // so 3.14159265 shows as "3.1416" and 12345.6 as "12,345.6000" in a culture that
                // groups with commas.
                if (cellValue == float.MaxValue || cellValue == float.MinValue)
                {
                    e.DisplayText = "--";
                    return;
                }
                e.DisplayText = cellValue.ToString("n4");
            }
            else if (e.CellValue is double)
            {
                double cellValue = (double)e.CellValue;
                if (cellValue == double.MaxValue || cellValue == double.MinValue)
                {
                    e.DisplayText = "--";
                    return;
                }
                e.DisplayText = cellValue.ToString("n4");
            }
        }

        /// <summary>
        /// 债券详细信息数据格式化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void BondInfo_GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Columns with even handles (0, 2, 4, ...) get the header back colour, so shaded label
            // columns alternate with plain value columns.
            if (e.Column.ColumnHandle % 2 == 0)
            {
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;
            }
            GridView currGridView = sender as GridView;
            int columnIndex = e.Column.ColumnHandle;
            int rowIndex = e.RowHandle;
            // For the value in column 5, the caption is read from column 4 of the same row; when
            // it contains "剩余天数" the value is shown with no decimals, so 123.6 shows as "124". If
            // the value does not parse, the default text stays.
            if (columnIndex == 5)
            {
                //某一行的前一列的值
                string caption = currGridView.GetRowCellValue(rowIndex, currGridView.Columns[columnIndex - 1]).ToString();
                if (caption.Contains("剩余天数"))
                {
                    float q;
                    if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out q))
                    {
                        e.DisplayText = q.ToString("F0");
                    }
                }
            }
        }

        /// <summary>
        /// 债券详细信息的绑定显示类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void BondInfo_GridViewCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // This must name the same cell that BondInfo_GridViewShowingEditor allows, row 6 and
            // column 5, so the only editor that opens is the read-only memo.
            if (e.Column.ColumnHandle == 5 && e.RowHandle == 6)
            {
                e.RepositoryItem = m_RepositoryMemoEx;
            }
        }

        /// <summary>
        /// 债券详细信息的悬浮显示政策
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void BondInfo_GridViewShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //全部设置为不可编辑，只对行备注设置可编辑
            e.Cancel = true;
            // Cancel is already true here, so a sender that is not a GridView leaves every cell
            // closed to editing.
            GridView currentView = sender as GridView;
            if (currentView == null)
            {
                return;
            }
            // The focused cell is checked, not a cell from the event arguments.
            int columnIndex = currentView.FocusedColumn.ColumnHandle;
            int rowIndex = currentView.FocusedRowHandle;
            if (columnIndex == 5 && rowIndex == 6)
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// A single instance is shared by every grid that uses BondInfo_GridViewCustomRowCellEdit.
        /// ReadOnly lets the memo display text without changing it.
        /// </summary>
        static RepositoryItemMemoExEdit m_RepositoryMemoEx;

        /// <summary>
        /// The static constructor runs before the class is first used, so m_RepositoryMemoEx is set
        /// before any handler can assign it.
        /// </summary>
        static PricingAnalysisHelper()
        {
            m_RepositoryMemoEx = new RepositoryItemMemoExEdit();
            m_RepositoryMemoEx.ReadOnly = true;
        }

        /// <summary>
        /// 获取现金流对应的利率曲线数据
        /// </summary>
        /// <param name="bindAction"></param>
        /// <param name="emCode"></param>
        /// <param name="type"></param>
        /// <param name="mode"></param>
        /// <param name="code"></param>
        /// <param name="rootCode"></param>
        /// <param name="date"></param>
        public static void QueryCashFlowCurveData(Action<DataTable> bindAction, string emCode, string type, string mode, string code, string rootCode, DateTime date)
        {
            // The command is built before validation so that a rejected call still logs its full
            // parameters; the date is written as yyyyMMdd digits with no separators.
            string cmd = string.Format("rpt name=CashRateCurve emCode={0} type={1} mode={2} code={3} rootCode={4} date={5}", emCode, type, mode, code, rootCode, date.ToString("yyyyMMdd"));
            // A null callback or any empty string argument is logged and nothing is sent; date is
            // a value type and is not checked.
            if (bindAction == null || string.IsNullOrEmpty(emCode) || string.IsNullOrEmpty(type) || string.IsNullOrEmpty(mode) || string.IsNullOrEmpty(code) || string.IsNullOrEmpty(rootCode))
            {
                LanraVel.LogWriter.Write("定价分析", "取现金流对于应的利率曲线数据出错：cmd=" + cmd, LanraVel.LogScope.LogFile);
                return;
            }
            // The request runs asynchronously; bindAction is called later with the resulting
            // DataTable.
            Requestor.AsyncBindDataSource<DataTable>(cmd, bindAction, "Bond", null, null, null);
        }

        /// <summary>
        /// 获取债券的基础信息
        /// </summary>
        /// <param name="bindAction"></param>
        /// <param name="emCode"></param>
        /// <param name="columns"></param>
        public static void QueryBondBaseInfo(Action<DataTable> bindAction, string emCode, string columns)
        {
            // The result is "rpt name=BasicInfo emCode=<emCode> columns=<columns>". Neither
            // argument is validated, and the command is logged before it is sent.
            string qryCmd = string.Empty;
            string qryRpt = "rpt name=BasicInfo";
            string param = "emCode=" + emCode;
            qryCmd = qryRpt + " " + param;
            qryCmd += " columns=" + columns;
            LanraVel.LogWriter.Write("定价分析", "债券基本资料查询 " + qryCmd, LanraVel.LogScope.LogFile);
            Requestor.AsyncBindDataSource<DataTable>(qryCmd, bindAction, "Bond", null, "--", "f4");
        }

        /// <summary>
        /// 查询债券现金流信息
        /// </summary>
        /// <param name="bindAction"></param>
        /// <param name="emCode"></param>
        /// <param name="columns"></param>
        /// <param name="isFloat"></param>
        public static void QueryCashFlowData(Action<DataTable> bindAction, string emCode, string columns, bool isFloat)
        {
            // The result is "rpt name=CashFlow emCode=<emCode>", with " isFloat=1" appended only
            // when isFloat is true; nothing is added for a fixed-rate bond.
            string cmd_CashFlow = string.Empty;
            string qryRpt = "rpt name=CashFlow";
            string param = "emCode=" + emCode;
            cmd_CashFlow = qryRpt + " " + param;
            if (isFloat)
            {
                cmd_CashFlow += " isFloat=1";
            }
            LanraVel.LogWriter.Write("定价分析", "现金流查询 cmd=" + cmd_CashFlow, LanraVel.LogScope.LogFile);
            Requestor.AsyncBindDataSource<DataTable>(cmd_CashFlow, bindAction, "Bond", null, "--", "f4");
        }

        /// <summary>
        /// 刷新曲线按钮
        /// </summary>
        /// <param name="selectTitle"></param>
        /// <param name="curvesCode"></param>
        /// <param name="bondPrimaryInfo"></param>
        public static void RefreshCurveButton(ref string selectTitle, ref string curvesCode, BondPrimaryInfo bondPrimaryInfo)
        {
            // Exchange markets and the over-counter/bank markets have separate tables, so the same
            // bond type can map to different curves: "国债" gives "1075" on Shanghai or Shenzhen but
            // "1104" on the bank market. When no case matches, both ref arguments keep the values
            // the caller passed in.
            switch (bondPrimaryInfo.TradeMarket)
            {
                // Shanghai and Shenzhen share one mapping; for example "企业债" gives the AAA
                // exchange enterprise-bond curve, code "1074".
                case TradeMarketType.ShangHaiMarket:
                case TradeMarketType.ShenZhenMarket:
                    switch (bondPrimaryInfo.TaxBondType)
                    {
                        case "国债":
                            selectTitle = "交易所固定利率国债收益率曲线";
                            curvesCode = "1075";
                            break;
                        case "金融债":
                            selectTitle = "银行间固定利率政策性金融债收益率曲线(国开行)";
                            curvesCode = "1462";
                            break;
                        case "企业债":
                        case "公司债":
                        case "可转换债":
                        case "可分离转债存债":
                        case "可转换债券":
                            selectTitle = "交易所固定利率企业债收益率曲线(AAA)";
                            curvesCode = "1074";
                            break;
                        case "地方政府债":
                            selectTitle = "地方政府债收益率曲线";
                            curvesCode = "1463";
                            break;
                        case "资产支持证券":
                            selectTitle = "银行间固定利率资产支持证券收益率曲线(AAA)";
                            curvesCode = "1106";
                            break;
                        case "中小企业集合债券":
                            selectTitle = "中国固定利率国债收益率曲线";
                            curvesCode = "1073";
                            break;
                    }
                    break;
                // Over-counter and bank-market bonds share this larger mapping, which also covers
                // note and bill types that the exchange branch has no case for.
                case TradeMarketType.OverCounter:
                case TradeMarketType.BankMarket:
                    switch (bondPrimaryInfo.TaxBondType)
                    {
                        case "国债":
                            selectTitle = "银行间固定利率国债收益率曲线";
                            curvesCode = "1104";
                            break;
                        case "金融债":
                            selectTitle = "银行间固定利率政策性金融债收益率曲线(国开行)";
                            curvesCode = "1462";
                            break;
                        case "企业债":
                            selectTitle = "银行间固定利率企业债收益率曲线(AAA)";
                            curvesCode = "1086";
                            break;
                        case "中期票据":
                            selectTitle = "银行间中短期票据收益率曲线(AAA)";
                            curvesCode = "1078";
                            break;
                        case "央行票据":
                            selectTitle = "央行票据收益率曲线";
                            curvesCode = "1077";
                            break;
                        case "短期融资券":
                            selectTitle = "中国固定利率国债收益率曲线";
                            curvesCode = "1073";
                            break;
                        case "地方政府债":
                            selectTitle = "地方政府债收益率曲线";
                            curvesCode = "1463";
                            break;
                        case "政府支持机构债":
                            selectTitle = "固定利率铁道部收益率曲线";
                            curvesCode = "1076";
                            break;
                        case "资产支持证券":
                            selectTitle = "银行间固定利率资产支持证券收益率曲线(AAA)";
                            curvesCode = "1106";
                            break;
                        case "超短期融资券":
                            selectTitle = "中国固定利率国债收益率曲线";
                            curvesCode = "1073";
                            break;
                        case "中小企业集合票据":
                            selectTitle = "银行间中短期票据收益率曲线(AAA)";
                            curvesCode = "1078";
                            break;
                        case "中小企业集合债券":
                            selectTitle = "中国固定利率国债收益率曲线";
                            curvesCode = "1073";
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// 将dataset中的DataTable已指定的精确度进行处理
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="digitalNum"></param>
        /// <returns></returns>
        public static List<DataTable> DealDigital(DataSet dataSet, Int32? digitalNum)
        {
            // A null DataSet, or one with no tables, returns null rather than an empty list.
            List<DataTable> list = new List<DataTable>();
            if (dataSet == null || dataSet.Tables.Count == 0)
            {
                return null;
            }

            // A null precision defaults to 4 decimals.
            if (digitalNum == null)
            {
                digitalNum = 4;
            }
            // Sentinels are detected by comparing each cell's text with these strings, which are
            // formatted in the current culture in the same way as the cell text.
            string doubleMaxValue = Double.MaxValue.ToString();
            string floatMaxValue = Single.MaxValue.ToString();
            for (int i = 0; i < dataSet.Tables.Count; i++)
            {
                DataTable dtSource = dataSet.Tables[i];
                // Clone copies only the schema, so each target row is built cell by cell below;
                // there is one target table per source table, in the same order.
                DataTable dtTarget = dtSource.Clone();

                for (int j = 0; j < dtSource.Rows.Count; j++)
                {
                    DataRow row = dtTarget.NewRow();

                    for (int k = 0; k < dtSource.Columns.Count; k++)
                    {
                        double tempValue = 0;
                        // Each cell takes one of three paths. Numeric text other than a sentinel
                        // becomes a fixed-point string, so "3.14159" with precision 4 becomes
                        // "3.1416". A MaxValue sentinel becomes DBNull. Any other text, such as
                        // "--", is copied unchanged.
                        if (dtSource.Rows[j][k].ToString() != doubleMaxValue && dtSource.Rows[j][k].ToString() != floatMaxValue && double.TryParse(dtSource.Rows[j][k].ToString(), out tempValue))
                        {
                            row[k] = tempValue.ToString("f" + digitalNum.Value);
                        }
                        else if (dtSource.Rows[j][k].ToString() == doubleMaxValue || dtSource.Rows[j][k].ToString() == floatMaxValue)
                        {
                            row[k] = DBNull.Value;
                        }
                        else
                        {
                            row[k] = dtSource.Rows[j][k].ToString();
                        }
                    }
                    // Rows are added in source order, so row indexes match the source table.
                    dtTarget.Rows.Add(row);
                }
                list.Add(dtTarget);
            }
            return list;
        }
    }
}
