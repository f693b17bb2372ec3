/*
 * Builds the tables behind the analysis grids. GetParentData and GetSubData choose a source by the
 * control's analysis type: basic tables come from DataRetriveHelper, while return and risk point
 * analyses also fetch a calculated-index table and join it onto the basic rows through MergeTable,
 * GenSchemes and GenTableData. The risk-reward time series is reshaped by ChangeDataByShowCircle,
 * which thins points when the display circle compares higher than the calculation circle and
 * spreads them over trade dates through ExpandData and the delegates in DicCircleFindIndex when it
 * compares lower. GetIndexTreeSource keeps the index tree list in the static _IndexData after its
 * first successful load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Windows.Forms;
using ZentaTix.Models;
using ZentaTix.Custom.CustomControls;
using ZentaTix.Utility;
using LanraVel;

namespace ZentaTix.Utility
{
    /// <summary>
    /// 业务逻辑层类
    /// </summary>
    public sealed class BLL
    {
        // 系列指数切换时，需要取计算指数自变量对应的列号(其中，分别为周、月、年)
        private delegate int GetDateIndexOfCircel(DateTime date);

        /// <summary>
        /// 获得日期的(周)序数
        /// 一般情况下的日期与周序数的自变量映射关系
        /// </summary>
        /// <param name="date">给定的日期</param>
        /// <returns>日期对应的周序数(1,2,3 ... 6,0)</returns>
        private static int GetDateIndexOfWeek(DateTime date)
        {
            // DayOfWeek numbers Sunday as 0 and Saturday as 6, so a Friday gives 5 and ExpandData
            // tries Friday back to Monday, while a Sunday gives 0 and expands nothing.
            return (int)date.DayOfWeek;
        }

        /// <summary>
        /// 获得日期的(月)序数
        /// 一般情况下的日期与月序数的自变量映射关系
        /// </summary>
        /// <param name="date">给定的日期</param>
        /// <returns>日期对应的月序数(1,2,3 ... 31)</returns>
        private static int GetDateIndexOfMonth(DateTime date)
        {
            // Day of the month, 1 to 31; for 31 January ExpandData tries all 31 days back to 1
            // January.
            return date.Day;
        }
        /// <summary>
        /// 获得日期的(年)序数
        /// 一般情况下的日期与年序数的自变量映射关系
        /// </summary>
        /// <param name="date">给定的日期</param>
        /// <returns>日期对应的年序数(1,2,3 ... 366)</returns>
        private static int GetDateIndexOfYear(DateTime date)
        {
            // Day of the year, 1 to 365, or 366 in a leap year, so a year-circle point can be
            // spread back to 1 January.
            return date.DayOfYear;
        }

        // 为了支持系列指数切换，指数计算结果做了处理。那么按照【日期x指数代码】主键去合并基本数据表和计算指数数据表
        // 这样就实现了基本数据表中添加指数相关信息列（包括计算指数列与基本数据表中的只读属性的基本数据列）
        // 结果集中计算指数相同的若干行按照系列指数分成相应倍数(数学上与系列指数成正比即比例相同，同时与离散化指数大小成反比)
        // 最后的计算结果要求为浮点型，但是为了兼容筛选结果的情况下，需要保险起见(因为可能只有一行结果)
        private static DataTable MergeTable(DataTable dtBase, DataTable dtCalIndex, GridType gridType)
        {
            // Either table missing yields null instead of a partial join.
            if (dtBase == null || dtCalIndex == null)
            {
                return null;
            }
            else if (dtBase.Rows.Count != dtCalIndex.Rows.Count)
            {
                // Counts must match before any column is built: 50 basic rows need exactly 50
                // calculated rows, otherwise null is returned.
                return null;
            }

            // The schema takes every basic column plus every calculated column except the first,
            // the calculated ones typed double.
            DataColumn[] tmpDataColumns = GenSchemes<double>(dtBase.Columns, dtCalIndex.Columns);
            DataTable dataJoined = GenTableData(tmpDataColumns, dtBase, dtCalIndex);

            return dataJoined;
        }

        /// <summary>
        /// For each basic row, in order, the calculated row is found by comparing the basic row's
        /// first column with the calculated table's key field, Code unless the last argument names
        /// another.
        /// </summary>
        private static DataTable GenTableData(DataColumn[] columns, DataTable dtBase, DataTable dtCalIndex, string dtCalIndexPKField = "Code")
        {
            DataTable dataJoin = null;
            try
            {
                dataJoin = new DataTable(); 
                dataJoin.Columns.AddRange(columns);

                int totalRacecourse = dtBase.Rows.Count;
                for (int i = 0; i < totalRacecourse; i++)
                {
                    DataRow drJoin = dataJoin.NewRow();
                    DataRow drBase = dtBase.Rows[i];
                    string str = drBase[0].ToString();

                    //找到当前交易数据所对应的聚类数据
                    DataRow drIndex = dtCalIndex.Select(dtCalIndexPKField + "='" + str + "'")[0];
                    double tmpVal;

                    // 拷贝基本数据行中的每一列
                    int j = 0;
                    // Basic values keep their positions, which match the schema because GenSchemes
                    // copies the basic columns first and in the same order.
                    for (; j < dtBase.Columns.Count; j++)
                    {
                        drJoin[j] = drBase[j];
                    }
                    // 相关计算指数列
                    j = 1;
                    // Calculated column 0 is the key and is skipped; column j lands at j + basic
                    // count - 1, so with 3 basic columns, calculated columns 1 and 2 go to
                    // positions 3 and 4.
                    for (; j < dtCalIndex.Columns.Count; j++)
                    {
                        // Text that does not parse as a double, such as an empty string or the
                        // empty text of DBNull, is stored as NaN instead of failing the row;
                        // "1.25" is stored as 1.25.
                        if (Double.TryParse(drIndex[j].ToString(), out tmpVal))
                            drJoin[j + dtBase.Columns.Count - 1] = tmpVal;
                        else
                            drJoin[j + dtBase.Columns.Count - 1] = Double.NaN;
                    }
                    dataJoin.Rows.Add(drJoin);
                }
            }
            catch (Exception ex)
            {
                // If a basic code has no matching calculated row, indexing [0] of the Select
                // result throws; the error is logged and the table with the rows added so far is
                // still returned.
                ModuleLoggerHelper.WriteClientErrorLog(ex);
            }
            return dataJoin;
        }

        /// <summary>
        /// 归并指数基本信息数据列与聚类列(公共列为字段【BKID】，其中BKID是中金统一定义的主键，为证监会行业代码、以及mci_ind 的个股指数代码)
        /// </summary>
        /// <typeparam name="T">聚类指数列的数据类型(该算法适用于聚类的所有计算指数都为DACCId类型的数据列)</typeparam>
        /// <param name="cols1"> 基本指数信息列</param>
        /// <param name="cols2"> 所有相关条件指数的聚类指数合并列集合</param>
        /// <returns></returns>
        private static DataColumn[] GenSchemes<T>(DataColumnCollection cols1, DataColumnCollection cols2)
        {
            // 由于【BKID字段只需要1列)
            int colCount = cols1.Count + cols2.Count - 1;

            // With 3 basic and 3 calculated columns the array holds 5 entries, because the
            // calculated key column is not repeated.
            DataColumn[] coms = new DataColumn[colCount];
            int i = 0;
            // 基本数据列
            for (; i < cols1.Count; i++)
            {
                // New DataColumn objects are built from name and type because a column can belong
                // to only one table; constraints and defaults of the source columns are not
                // carried over.
                coms[i] = new DataColumn(cols1[i].ColumnName, cols1[i].DataType);
            }
            // 计算指数列
            i = 1;
            for (; i < cols2.Count; i++)
            {
                // Every calculated column gets type T whatever its source type; GenTableData then
                // fills them with parsed doubles or NaN.
                coms[i + cols1.Count - 1] = new DataColumn(cols2[i].ColumnName, typeof(T));
            }
            return coms;
        }
         // 内存中的主指数树，减少对基本数据(ISPE_BLOCKTREE文件)的磁盘访问，一是为了加速【按主指数搜索板块】
        // 另外，弹出搜索界面时，不再需要
        private static List<BindingType> _IndexData = null;

        /// <summary>
        /// Used to GetTreeListOperation which change parentTypeData to SubTypeData of ordetTable...
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static DataTable GetParentData(RightPartControlBase control)
        {
            DataTable dtView = null;
            try
            {
                AnalysisType currType = control.CurrAnalysisType;
                // Analysis types not listed in this switch leave dtView null, which the emptiness
                // check below then reports as no data.
                switch (currType)
                {
                    case AnalysisType.TradeTimePointAnalysis:
                    case AnalysisType.FinanceTimePointAnalysis:
                    case AnalysisType.IndexComponentTimePointAnalysis:
                    case AnalysisType.TradeTimeSeriesAnalysis:
                    case AnalysisType.FinanceTimeSeriesAnalysis:
                        dtView = DataRetriveHelper.GetParentGridBasicTable(control);    
                        break;

                    case AnalysisType.ReturnTimePointAnalysis:
                    case AnalysisType.RiskTimePointAnalysis:
                    case AnalysisType.RiskRewardTimePointAnalysis:
                        dtView = DataRetriveHelper.GetParentGridBasicTable(control);
                        //由于计算指数相关的DataTable是从聚类平台获取的，一般情况下，指数页面温文中修改计算指数相关参数均需要重新获取计算指数
                        DataTable calTable = DataRetriveHelper.GetCalIndexTable(control.IndexArgument).DefaultView.ToTable(false, ConstValues.DicAnalysis2CalIndexFields[currType]);
                        // Only the fields configured for this analysis type are kept from the
                        // calculated table before the join; a row-count mismatch makes MergeTable
                        // return null.
                        dtView = MergeTable(dtView, calTable, GridType.Parent);
                        break;

                    case AnalysisType.RiskRewardTimeSeriesAnalysis:
                        // The time series comes straight from the calculated-index source and is
                        // then fitted from the calculation circle to the display circle.
                        dtView = DataRetriveHelper.GetTimeSeriesCalIndexTable(control.IndexArgument);
                        dtView = ChangeDataByShowCircle(dtView, control.ParamCalCircel, control.ParamBasicCircel);
                        break;
                }

                // A missing table and an empty one are treated alike: the warning is shown and
                // null is returned.
                if ((dtView == null) || (dtView.Rows.Count <= 0))
                {
                    MessageBox.Show("服务器获取数据为空!", "ixvatix-指数分析提示：", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // An exception is only logged, with no message to the user, and whatever dtView
                // held at that moment is returned.
                ModuleLoggerHelper.WriteServerErrorLog(ex);
            }

            return dtView;
        }

        /// <summary>
        /// 聚类时的间隔与计算第一张表相同的时候进行的数据调整
        /// 周调整成月【计算周期&显示周期】上【周(50年度数据角度)==》月(基本数据的角度)】,这中情况下，月中可能包含N(1或者2等)个周，根据时间约束
        /// 选择月的末尾一周作为该月数据点显示。
        ///  例如计算到结果：2012年01月06日，（其中1日是周五）；而基本数据到2012年01月31日（其中31日是周二）
        /// </summary>
        /// <param name="originalDT">原始计算数据集</param>
        /// <param name="calCircle">计算周期(misc_calparam.calcircle)</param>
        /// <param name="showCircle">显示周期(misc_calparam.showcircle)</param>
        /// <returns></returns>
        private static DataTable ChangeDataByShowCircle(DataTable originalDT, CircleType calCircle, CircleType showCircle)
        {
            // 存储调整后的数据集,采用与原始数据集相同的列结构
            DataTable newDT = originalDT.Clone();
            // 基本的计算周期和显示周期调整结果为：计算周期 <= 显示周期的两种情况
            if (calCircle == showCircle) return originalDT;

            // 如果是需要将数据本身值改变，也就意味着可能会多次出现重复数据点(比如计算周期为月)，这是需要先获取不同点个数
            SortedList<DateTime, DataRow> sortData = new SortedList<DateTime, DataRow>();
            // Equal circles have already returned the original table; from here rows are keyed by
            // date.
            int pointCount = originalDT.Rows.Count;
            DateTime date;
            // Rows are keyed by their TNDATE text: a row whose date does not parse is dropped, and
            // of two rows with the same date the later one wins, so the SortedList holds one row
            // per distinct date in ascending order.
            foreach (DataRow dr in originalDT.Rows)
            {
                if (DateTime.TryParse(dr["TNDATE"].ToString(), out date))
                    sortData[date] = dr;
            }
            // The date list is taken before any expansion and passed to DateHelper.IsLastOfCircle
            // as the known dates.
            List<DateTime> tDates = sortData.Keys.ToList();
            // From here pointCount counts distinct dates, not source rows.
            pointCount = sortData.Count;

            // 如果是显示界别小于计算级别，那么数据不变，或者是超时时间段的数据去除leaveOutPointCount个(计算一般是靠后的数据)
            if (showCircle > calCircle)
            {
                //  筛选数据本身作为图的数据源
                for (int i = pointCount - 1; i > 0; i--)
                {
                    // The walk runs from the latest date backwards, and a point is kept only when
                    // DateHelper.IsLastOfCircle accepts it for the display circle, so newDT is
                    // filled newest first.
                    date = sortData.Keys[i];
                    // 如果当前日期是周期内最后一天(例如是周日，那么该点是满足需要的，采用最后一个结果为周五)，利用当前Index指定的DataRow追加到新的数据集中
                    if (DateHelper.IsLastOfCircle(date, showCircle,tDates))
                    {
                        newDT.ImportRow(sortData.Values[i]);
                    }
                }

                return newDT;
            }
            else
            {
                // 对应开始的需求，显示界别大于计算界别的情况下
                List<DateTime> tradedates = DataRetriveHelper.GetIndexTradeDate();
                // The trade dates bound the expansion: ExpandData writes only dates that appear in
                // this list.
                if (showCircle < calCircle)
                {
                    // ExpandData adds dates to sortData in place, so pointCount is read again
                    // afterwards.
                    ExpandData(sortData, tradedates, calCircle, showCircle);
                    pointCount = sortData.Count;
                    //如果有主指数，将会只取主指数对应的日期的数据；否则显示全部(扰动项)的全部相关结果
                    for (int i = pointCount - 1; i > 0; i--)
                    {
                        // Original and added dates are imported newest first with no further
                        // filtering.
                        newDT.ImportRow(sortData.Values[i]);
                    }
                }
                return newDT;
            }
        }

        // 根据计算周期和显示周期工作日判断VB计算过程中日周期自动填补的行为
        private static readonly Dictionary<CircleType, GetDateIndexOfCircel> DicCircleFindIndex = new Dictionary<CircleType, GetDateIndexOfCircel>()
        {
            {CircleType.Week,GetDateIndexOfWeek},{CircleType.Months,GetDateIndexOfMonth},{CircleType.Years,GetDateIndexOfYear}
        };

        /// <summary>
        /// Excan PointSeries' 1 Cal-point Vs 1 DT-point
        /// </summary>
        /// <param name="sortData"></param>
        /// <param name="tdates"></param>
        /// <param name="calCircle"></param>
        /// <param name="showCircle"></param>
        private static void ExpandData(SortedList<DateTime, DataRow> sortData, List<DateTime> tDates, CircleType calCircle, CircleType showCircle)
        {
            GetDateIndexOfCircel deel;
            // Only Week, Months and Years have a date-index delegate; for any other calculation
            // circle the lookup fails and sortData is left unchanged.
            if (!DicCircleFindIndex.TryGetValue(calCircle, out deel))
            {

            }
            else
            {
                int pointCount = sortData.Count;
                for (int i = pointCount - 1; i > 0; i--)
                {
                    DateTime date = sortData.Keys[i];
                    DataRow dr = sortData[date];
                    //如果当前日期是周期内最后一天(例如是周日，那么该点是满足需要的，采用最后一个结果为周五)，利用当前Index指定的DataRow追加到新的数据集中
                    int dateLenth = deel(date);
                    // The delegate's value is how many days, counting the point's own date, are
                    // tried going backwards: a Friday week point gives 5 and tries Friday through
                    // Monday.
                    for (int j = 0; j < dateLenth; j++)
                    {
                        DateTime expandDate = date.AddDays(-j);
                        // A candidate date is used only if it is a trade date, so weekends and
                        // holidays are skipped; for a non-daily display only dates that
                        // IsLastOfCircle accepts are written.
                        if (tDates.Contains(expandDate))
                        {
                            //如果周1为交易日，那么周5-周1的时间段数据均需要显示
                            if (showCircle == CircleType.Day)
                            {
                                // With a daily display every covered trade date gets the point's
                                // row, so one weekly value appears on each trading day of that
                                // week; an existing entry at that date is overwritten.
                                sortData[expandDate] = dr;
                            }
                            else
                            {
                                //如果周4为最后一个交易日，那么周5-周4的时间段数据均需要显示
                                if (DateHelper.IsLastOfCircle(expandDate, showCircle, tDates)) sortData[expandDate] = dr;
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 获取中间Grid层的数据列表
        /// </summary>
        /// <returns>根据页设置的指数分析功能参数窗口参数的返回中间Grid层面的DataTable</returns>
        public static DataTable GetSubData(RightPartControlBase control)
        {
            DataTable dtView = null;
            try
            {

                AnalysisType currType = control.CurrAnalysisType;
                // Unlike GetParentData, an empty result here gives no message; the series types
                // and the risk-reward point type return null.
                switch (currType)
                {
                    case AnalysisType.TradeTimePointAnalysis:
                    case AnalysisType.FinanceTimePointAnalysis:
                    case AnalysisType.IndexComponentTimePointAnalysis:
                        dtView = DataRetriveHelper.GetSubGridBasicTable(control);
                        break;
                        // 票选择的指数变更后，重新获取指数风险指标、风险收益指标
                    case AnalysisType.ReturnTimePointAnalysis:
                    case AnalysisType.RiskTimePointAnalysis:
                        // A missing index code falls back to 000001 and a missing start date to
                        // RightPartControlBase.DefaultUserStartDate; the end date, circle, rate
                        // and sample count are passed as they are.
                        string indexCode = String.IsNullOrEmpty(control.ParamIndexCode) ? "000001" : control.ParamIndexCode;
                        DateTime tstartDate = control.ParamStartDate.HasValue ? control.ParamStartDate.Value : RightPartControlBase.DefaultUserStartDate;
                        // 仅用于当前有效的主指数条件下选定父级别记录行
                        BlockType blockType = control.DicCurrentIndex2ComponentBlock.ElementAt<KeyValuePair<string, BlockType>>(control.GCParentFocusedRowHandle).Value;
                        // The block type is the entry at the parent grid's focused row position in
                        // DicCurrentIndex2ComponentBlock; a position out of range makes ElementAt
                        // throw, which is logged and leaves the result null.
                        dtView = DataRetriveHelper.GetSubGridBasicTable(control);
                        // The varieties named in the basic table become the set the calculated
                        // indexes are requested for.
                        string[] riskRewardVarities = DataRetriveHelper.GetVarietyFromDt(dtView);
                        // 以风险指标为例
                        CalIndexArgument args = new CalIndexArgument(riskRewardVarities, tstartDate, control.ParamEndDate, control.ParamCalCircel, CalType.P2PAsoc, blockType, indexCode, control.ParamRate, control.ParamSampleNum);
                        // The arguments use CalType.P2PAsoc and the parent row's block type; the
                        // result keeps only the configured fields before the same join the parent
                        // grid uses.
                        DataTable calTable = DataRetriveHelper.GetCalIndexTable(args).DefaultView.ToTable(false, ConstValues.DicAnalysis2CalIndexFields[currType]);

                        dtView = MergeTable(dtView, calTable, GridType.Sub);
                        break;
                        // 风险收益指标的显示
                    case AnalysisType.RiskRewardTimePointAnalysis:
                        // 注意GridType.Sub是不存在于风险收益二维分析的
                        dtView = null;
                        break;

                    case AnalysisType.TradeTimeSeriesAnalysis:
                    case AnalysisType.FinanceTimeSeriesAnalysis:
                    case AnalysisType.RiskRewardTimeSeriesAnalysis:
                        dtView = null;
                        break;
                    default:
                        // Types not named above fall back to the plain sub-grid table.
                        dtView = DataRetriveHelper.GetSubGridBasicTable(control);
                        break;
                }
            }
            catch (Exception ex)
            {
                ModuleLoggerHelper.WriteServerErrorLog(ex);
            }
            return dtView;
        }

        #region 将获取的和一个类型相关的数据库数据(DataTable)转换成类型(Protobuf-python)数据列表(类型为：ZentaTix.Models.Index)
        /// <summary>
        /// 从本机文件获取指数树形数据，并转换为以ZentaTix.Models.Index为节点数据的列表
        /// </summary>
        /// <returns>指数树形结构节点列表</returns>
        public static List<BindingType> GetIndexTreeSource()
        {
            // The tree is loaded from the local file only while the cache is null or empty; if
            // loading yields null, as for a missing file or an empty table, the cache stays null
            // and the next call tries again.
            if (_IndexData == null || _IndexData.Count == 0)
            {
                DataTable dtIndex = LocalDataRetriver.GetIndexTreeData();

                // The list is kept in static _IndexData and the same instance is returned to every
                // caller, so a change made through one reference is seen by all.
                _IndexData = TranslationHelper.TransformToList(dtIndex);
            }

            return _IndexData;
        }
        #endregion
    }
}
