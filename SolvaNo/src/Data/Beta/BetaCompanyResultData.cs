/*
 * Holds one company's beta inputs and results: cleaned stock and index price rows, the observation
 * count, eligibility flags, stock identity and the computed beta result. The daily FormatData
 * overload converts and filters the stock, index, listing-date and financial tables. When the data
 * can't support a calculation, it sets the flags false and returns early; otherwise it builds the
 * paired price list and runs the calculation with the financial table and dblBeta. The two weekly
 * overloads skip those checks and compute index beta from the paired rows directly. Clear resets
 * an instance for reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SolvaNo.Common;

namespace SolvaNo.Data.Beta
{
    [Serializable]
    public class BetaCompanyResultData : BetaBaseResultData
    {
        /// <summary>
        /// Both eligibility flags start true. Only the checks in the daily FormatData lower them,
        /// and Clear restores them, so a result from a weekly overload always reports them as true.
        /// </summary>
        private bool _isStockSatifyListingOffMarket = true;
        /// <summary>
        /// 股票是否满足计算条件
        /// </summary>
        public bool IsStockSatifyListingOffMarket
        {
            get { return _isStockSatifyListingOffMarket; }
            set { _isStockSatifyListingOffMarket = value; }
        }
        private bool _isIndexSatifyListingOffMarket = true;
        /// <summary>
        /// 指数是否满足计算条件
        /// </summary>
        public bool IsIndexSatifyListingOffMarket
        {
            get { return _isIndexSatifyListingOffMarket; }
            set { _isIndexSatifyListingOffMarket = value; }
        }


        /// <summary>
        /// In the daily path this is the number of stock rows left after empty rows are removed. It
        /// is set even when the data is rejected, except when the cleaned stock table is null.
        /// </summary>
        private int _observeCount = 0;
        /// <summary>
        /// 观察数量
        /// </summary>
        public int ObserveCount
        {
            get { return _observeCount; }
            set { _observeCount = value; }
        }
        /// <summary>
        /// 是否指数多一期数据
        /// </summary>
        private bool _isOneDiffObserveCount = false;
        /// <summary>
        /// Set only by the weekly overloads, when the index table has exactly one more row than the
        /// stock table, e.g. 53 index rows against 52 stock rows.
        /// </summary>
        public bool IsOneDiffObserveCount
        {
            get { return _isOneDiffObserveCount; }
            set { _isOneDiffObserveCount = value; }
        }
        /// <summary>
        /// 公司ID
        /// </summary>
        private BetaStockInfo _betaStockInfo = new BetaStockInfo();
        /// <summary>
        /// 公司ID
        /// </summary>
        public BetaStockInfo BetaStockInfo
        {
            get { return _betaStockInfo; }
            set { _betaStockInfo = value; }
        }
        /// <summary>
        /// 结果
        /// </summary>
        private BetaCompanyCalculateResultData _betaResultData = new BetaCompanyCalculateResultData();
        /// <summary>
        /// 结果
        /// </summary>
        public BetaCompanyCalculateResultData BetaResultData
        {
            get { return _betaResultData; }
            set { _betaResultData = value; }
        }

        /// <summary>
        /// 指数，股票数据供计算
        /// </summary>
        private List<BetaOriginData> _lstBetaData = new List<BetaOriginData>();
        /// <summary>
        /// 指数，股票数据供计算
        /// </summary>
        public List<BetaOriginData> LstBetaData
        {
            get { return _lstBetaData; }
            set { _lstBetaData = value; }
        }



        /// <summary>
        /// 后台数据清空
        /// </summary>
        public void Clear()
        {
            // Resets the result, price list, both flags and the count, but leaves
            // IsOneDiffObserveCount and BetaStockInfo as they are.
            _betaResultData.Clear();
            _lstBetaData.Clear();
            _isStockSatifyListingOffMarket = true;
            _isIndexSatifyListingOffMarket = true;
            _observeCount = 0;
        }

        /// <summary>
        /// 数据初步处理（按日频观察）
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="dsStock"></param>
        /// <param name="dsIndex"></param>
        /// <returns></returns>
        public static BetaCompanyResultData FormatData(BetaCompanyConditionData conditionData, DataSet dsStock, DataSet dsIndex, DataSet dsFinancial, List<string> lstCompanyBetaFields, double[] dblBeta)
        {
            // The caller's three DataSets are emptied and disposed in the finally block, whether
            // the method returns or throws, so they can't be used after the call.
            BetaCompanyResultData betaResultData = new BetaCompanyResultData();
            DataTable dtStockClear = null, dtStock = null, dtIndexClear = null, dtIndex = null, dtStockListingDate = null, dtIndexListingDate = null, dtFinancial = null;
            try
            {
                // Each price DataSet needs at least two tables; otherwise the result comes back
                // with both flags false and nothing computed.
                if (dsStock != null && dsStock.Tables.Count >= 2 && dsIndex != null && dsIndex.Tables.Count >= 2)
                {
                    dtStock = Utility.ConvertToDataTableNoneDate(dsStock, "IND_STOCKPRICE", DataConst.LstStockFields);
                    dtStockClear = dtStock.Clone();
                    foreach (DataRow item in dtStock.Rows)
                    {
                        // Rows whose second column is empty are dropped, so gaps don't enter the
                        // price series; the clone supplies the schema that ImportRow needs.
                        if (item[1].ToString() == "") continue;
                        dtStockClear.ImportRow(item);
                    }

                    dtIndex = Utility.ConvertToDataTableNoneDate(dsIndex, "IND_INDEXPRICE", DataConst.LstIndexFields);
                    dtIndexClear = dtIndex.Clone();
                    foreach (DataRow item in dtIndex.Rows)
                    {
                        if (item[1].ToString() == "") continue;
                        dtIndexClear.ImportRow(item);
                    }

                    // The listing-date tables are only tested for being empty below; their rows
                    // are not read here.
                    dtStockListingDate = Utility.ConvertToDataTableNoneDate(dsStock, "IND_LISTINGENDDATE_STOCK", DataConst.LstStockListingDateFields);
                    dtIndexListingDate = Utility.ConvertToDataTableNoneDate(dsIndex, "IND_LISTINGENDDATE_STOCK", DataConst.LstIndexListingDateFields);

                    dtFinancial = Utility.ConvertToDataTableNoneDate(dsFinancial, "FieldBetaTableName", lstCompanyBetaFields);

                    // Each series needs at least two cleaned rows; fewer rejects the result with
                    // both flags false.
                    if (dtStockClear == null || dtStockClear.Rows.Count < 2)
                    {
                        if (dtStockClear != null)
                            betaResultData.ObserveCount = dtStockClear.Rows.Count;
                        betaResultData.IsStockSatifyListingOffMarket = false;
                        betaResultData.IsIndexSatifyListingOffMarket = false;
                        return betaResultData;
                    }
                    if (dtIndexClear == null || dtIndexClear.Rows.Count < 2)
                    {
                        betaResultData.ObserveCount = dtStockClear.Rows.Count;
                        betaResultData.IsStockSatifyListingOffMarket = false;
                        betaResultData.IsIndexSatifyListingOffMarket = false;
                        return betaResultData;
                    }
                    // The second test rejects any mismatch, so the counts must be exactly equal;
                    // e.g. 250 stock rows against 251 index rows is rejected.
                    if (dtIndexClear.Rows.Count - dtStockClear.Rows.Count > 1 || dtIndexClear.Rows.Count != dtStockClear.Rows.Count)
                    {
                        betaResultData.ObserveCount = dtStockClear.Rows.Count;
                        betaResultData.IsStockSatifyListingOffMarket = false;
                        betaResultData.IsIndexSatifyListingOffMarket = false;
                        return betaResultData;
                    }

                    // The count is recorded before the listing-date checks, so it is kept even if
                    // those checks fail.
                    betaResultData.ObserveCount = dtStockClear.Rows.Count;
                    //当个股的上市和退市日期不管用时，将其设置为不满足退市条件
                    if (dtStockListingDate == null || dtStockListingDate.Rows.Count == 0)
                    {
                        betaResultData.IsStockSatifyListingOffMarket = false;
                    }
                    if (dtIndexListingDate == null || dtIndexListingDate.Rows.Count == 0)
                    {
                        betaResultData.IsIndexSatifyListingOffMarket = false;
                    }
                    // Identity and the paired list are filled only while both flags still hold. An
                    // empty paired list lowers both flags and leaves the default result in place.
                    if (betaResultData.IsStockSatifyListingOffMarket && betaResultData.IsIndexSatifyListingOffMarket)
                    {                        
                        betaResultData.BetaStockInfo.StockCd = conditionData.StockCode;
                        betaResultData.BetaStockInfo.StockNm = conditionData.StockNm;

                        betaResultData.LstBetaData = BetaOriginData.FormatListBetaData(conditionData, dtStockClear, dtIndexClear);
                        if (betaResultData.LstBetaData != null && betaResultData.LstBetaData.Count > 0)
                            betaResultData.BetaResultData = BetaCompanyCalculateResultData.CalBetaOtherIndex(conditionData, betaResultData.LstBetaData, dtFinancial, dblBeta);
                        else
                        {
                            betaResultData.IsStockSatifyListingOffMarket = false;
                            betaResultData.IsIndexSatifyListingOffMarket = false;
                        }
                    }
                }
                else
                {
                    betaResultData.IsStockSatifyListingOffMarket = false;
                    betaResultData.IsIndexSatifyListingOffMarket = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing Tables releases the tables inside the caller's DataSet. Setting the
                // parameter to null only changes this method's local reference.
                if (dsStock != null)
                {
                    dsStock.Tables.Clear();
                    dsStock.Dispose();
                    dsStock = null;
                }

                if (dsIndex != null)
                {
                    dsIndex.Tables.Clear();
                    dsIndex.Dispose();
                    dsIndex = null;
                }

                if (dsFinancial != null)
                {
                    dsFinancial.Tables.Clear();
                    dsFinancial.Dispose();
                    dsFinancial = null;
                }

                dtStock = null;
                dtIndex = null;
                dtStockClear = null;
                dtIndexClear = null;
                dtStockListingDate = null;
                dtIndexListingDate = null;
                dtFinancial = null;
            }
            return betaResultData;
        }
        /// <summary>
        /// 图形展示公司Beta左右偏歪斜程度和峰度数据初步处理（按周观察，比如：周一到周一）
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static BetaCompanyResultData FormatData(DataSet ds)
        {
            // Reads the weekly tables by name. If either is missing or empty, a fresh default
            // result with no data is returned. This overload leaves the DataSet undisposed.
            BetaCompanyResultData betaResultData = new BetaCompanyResultData();
            if (ds != null)
            {
                //股票股
                DataTable dtStock = ds.Tables["IND_STOCKWEEKLYPRICE"];
                DataTable dtIndex = ds.Tables["IND_INDEXWEEKLYPRICE"];
                if (dtStock != null && dtStock.Rows.Count > 0 && dtIndex != null && dtIndex.Rows.Count > 0)
                {
                    betaResultData.LstBetaData = BetaOriginData.FormatListBetaData(dtStock, dtIndex);
                    if (dtIndex.Rows.Count - dtStock.Rows.Count == 1)
                    {
                        betaResultData.IsOneDiffObserveCount = true;
                    }
                    betaResultData.BetaResultData = BetaCompanyCalculateResultData.CalBetaIndex(betaResultData.LstBetaData);
                }
            }
            return betaResultData;
        }
        /// <summary>
        /// 供编辑区计算数据初步处理（按周观察，比如：周一到周一）
        /// </summary>
        /// <param name="dtStock"></param>
        /// <param name="dtIndex"></param>
        /// <returns></returns>
        public static BetaCompanyResultData FormatData(DataTable dtStock, DataTable dtIndex)
        {
            // Works like the DataSet overload on tables supplied directly. Neither weekly overload
            // filters empty rows or compares row counts before pairing.
            BetaCompanyResultData betaResultData = new BetaCompanyResultData();
            if (dtStock != null && dtStock.Rows.Count > 0 && dtIndex != null && dtIndex.Rows.Count > 0)
            {
                betaResultData.LstBetaData = BetaOriginData.FormatListBetaData(dtStock, dtIndex);
                if (dtIndex.Rows.Count - dtStock.Rows.Count == 1)
                {
                    betaResultData.IsOneDiffObserveCount = true;
                }
                betaResultData.BetaResultData = BetaCompanyCalculateResultData.CalBetaIndex(betaResultData.LstBetaData);
            }
            return betaResultData;
        }
    }
}
