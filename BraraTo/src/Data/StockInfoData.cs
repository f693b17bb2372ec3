/*
 * Holds one stock's quote and valuation measures for a single date as strings, and turns query
 * results into sheets of rows for export. Each measure lives in one backing field exposed under
 * several property names, so reflection by a DataTable column name or by a requested field name
 * reaches the same value whichever alias is used. The DataSet overload of FormateStockInfo merges
 * per-field tables into one DataTable, and the DataTable overload turns each row into a
 * StockInfoData by setting the properties named like the columns. The list overload of
 * ConvertStockDataByOutputType then lays those records out by OutputType: one sheet per security,
 * one ordered sheet, or a security-by-date or date-by-security grid, each headed by title rows.
 * The DataSet overload of ConvertStockDataByOutputType does the same layout from arrays flattened
 * by Utility, and every converter logs its errors under one category and returns null.
 */
using BraraTo.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using LanraVel;
namespace BraraTo.Data
{
    /// <summary>
    /// A SecurityInfo subtype whose MarketType is set to Stock on construction and again by Clear.
    /// Every measure is kept as a preformatted string rather than a number, so the output
    /// converters can write it straight into a cell with only ToString.
    /// </summary>
    public class StockInfoData : SecurityInfo
    {
        /// <summary>
        /// Backing fields, one per measure. Each starts as the empty string, which the output
        /// converters treat as a missing value and replace with the null text chosen by the
        /// condition's NullFormat.
        /// </summary>
        private string _open="";
        private string _spj="";
        private string _high="";
        private string _low="";
        private string _zd="";
        private string _zdf="";
        private string _qspj="";
        private string _drcjjj="";
        private string _tvol="";
        private string _tvalcny="";
        private string _turnrate="";
        private string _pe="";
        private string _pb="";
        private string _ps="";
        private string _zsz="";
        private string _agszbhxs="";
        private string _bgszbhxszrm="";
        private string _ishare="";
        private string _ltag="";
        private string _ltbg="";
        private string _pcfjyxjl="";
        private string _pettm = "";

        /// <summary>
        /// Identity of the record: code, name, trade date and its formatted text. Clear does not
        /// reset these four, so a cleared instance keeps its code, name and date.
        /// </summary>
        private string _stockCode = "";
        private string _stockNm = "";
        /// <summary>
        /// Stays DateTime.MinValue when the source table has none of the TRADEDAY, TDAY or
        /// CHANGEDATE columns.
        /// </summary>
        private DateTime _date = DateTime.MinValue;
        private string _strDate = "";

        /// <summary>
        /// Only MarketType needs setting here; every string field already starts empty from its
        /// initializer.
        /// </summary>
        public StockInfoData()
        {
            this.MarketType = MarketType.Stock;
        }

        /// <summary>
        /// Compared by exact string equality with LstSearchSecurityCds and LstTotalSecurityCds in
        /// the converters, so its spelling and casing must agree with the condition lists or the
        /// record is left out.
        /// </summary>
        public string StockCode
        {
            get
            {
                return _stockCode;
            }
            set
            {
                _stockCode = value;
            }
        }

        public string StockNm
        {
            get
            {
                return _stockNm;
            }
            set
            {
                _stockNm = value;
            }
        }

        /// <summary>
        /// Compared with Equals and CompareTo against the distinct-date list, so a differing
        /// time-of-day part makes two readings of the same day count as different dates.
        /// </summary>
        public DateTime TDate
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
            }
        }

        /// <summary>
        /// Filled from TDate with the condition's DateFormat when rows are converted; it is not
        /// recomputed if TDate is changed afterwards.
        /// </summary>
        public string Str_Date
        {
            get
            {
                return this._strDate;
            }
            set
            {
                this._strDate = value;
            }
        }

        /// <summary>
        /// OPEN, WOPEN, MOPEN, NOPEN and Chk11Open all read and write _open, so a column named by
        /// any of them lands in the same slot and setting one changes what the others return.
        /// </summary>
        public string OPEN
        {
            get
            {
                return this._open;
            }
            set
            {
                this._open = value;
            }
        }

        /// <summary>
        /// 周线开盘价
        /// </summary>
        public string WOPEN
        {
            get
            {
                return this._open;
            }
            set
            {
                this._open = value;
            }
        }

        /// <summary>
        /// 月线开盘价
        /// </summary>
        public string MOPEN
        {
            get
            {
                return this._open;
            }
            set
            {
                this._open = value;
            }
        }

        /// <summary>
        /// 新三板开盘价
        /// </summary>
        public string NOPEN
        {
            get
            {
                return this._open;
            }
            set
            {
                this._open = value;
            }
        }
        /// <summary>
        /// 开盘价
        /// </summary>
        public string Chk11Open
        {
            get
            {
                return this._open;
            }
            set
            {
                this._open = value;
            }
        }

        /// <summary>
        /// NEW, SPJ and Chk12Spj share _spj; if a source row carries more than one of these
        /// columns, the one assigned last in column order wins.
        /// </summary>
        public string NEW
        {
            get
            {
                return this._spj;
            }
            set
            {
                this._spj = value;
            }
        }
        public string SPJ
        {
            get
            {
                return this._spj;
            }
            set
            {
                this._spj = value;
            }
        }
        /// <summary>
        /// 收盘价
        /// </summary>
        public string Chk12Spj
        {
            get
            {
                return this._spj;
            }
            set
            {
                this._spj = value;
            }
        }

        /// <summary>
        /// HIGH, NHIGH and Chk13High share _high; GetProperty matches names exactly and
        /// case-sensitively, so only these spellings reach the field.
        /// </summary>
        public string HIGH
        {
            get
            {
                return this._high;
            }
            set
            {
                this._high = value;
            }
        }

        /// <summary>
        /// 新三板最高价
        /// </summary>
        public string NHIGH
        {
            get
            {
                return this._high;
            }
            set
            {
                this._high = value;
            }
        }
        /// <summary>
        /// 最高价
        /// </summary>
        public string Chk13High
        {
            get
            {
                return this._high;
            }
            set
            {
                this._high = value;
            }
        }


        /// <summary>
        /// LOW, NLOW and Chk14Low share _low.
        /// </summary>
        public string LOW
        {
            get
            {
                return this._low;
            }
            set
            {
                this._low = value;
            }
        }

        /// <summary>
        /// 新三板最低价
        /// </summary>
        public string NLOW
        {
            get
            {
                return this._low;
            }
            set
            {
                this._low = value;
            }
        }

        /// <summary>
        /// 最低价
        /// </summary>
        public string Chk14Low
        {
            get
            {
                return this._low;
            }
            set
            {
                this._low = value;
            }
        }

        /// <summary>
        /// PCHG1, ZD and Chk15Zd share _zd.
        /// </summary>
        public string PCHG1
        {
            get
            {
                return this._zd;
            }
            set
            {
                this._zd = value;
            }
        }
        public string ZD
        {
            get
            {
                return this._zd;
            }
            set
            {
                this._zd = value;
            }
        }
        /// <summary>
        /// 涨跌
        /// </summary>
        public string Chk15Zd
        {
            get
            {
                return this._zd;
            }
            set
            {
                this._zd = value;
            }
        }

        /// <summary>
        /// CHG, ZDF and Chk16Zdf share _zdf; the value is stored as given, with no scaling to or
        /// from percent.
        /// </summary>
        public string CHG
        {
            get
            {
                return this._zdf;
            }
            set
            {
                this._zdf = value;
            }
        }
        public string ZDF
        {
            get
            {
                return this._zdf;
            }
            set
            {
                this._zdf = value;
            }
        }
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public string Chk16Zdf
        {
            get
            {
                return this._zdf;
            }
            set
            {
                this._zdf = value;
            }
        }
        /// <summary>
        /// LCLOSE, LWCLOSE, LMCLOSE, QSPJ and Chk17QSpj share _qspj, so weekly and monthly previous
        /// closes cannot be held apart in one instance.
        /// </summary>
        public string LCLOSE
        {
            get
            {
                return this._qspj;
            }
            set
            {
                this._qspj = value;
            }
        }
        /// <summary>
        /// 周线前收盘价
        /// </summary>
        public string LWCLOSE
        {
            get
            {
                return this._qspj;
            }
            set
            {
                this._qspj = value;
            }
        }
        /// <summary>
        /// 月线前收盘价
        /// </summary>
        public string LMCLOSE
        {
            get
            {
                return this._qspj;
            }
            set
            {
                this._qspj = value;
            }
        }
        public string QSPJ
        {
            get
            {
                return this._qspj;
            }
            set
            {
                this._qspj = value;
            }
        }
        /// <summary>
        /// 前收盘价
        /// </summary>
        public string Chk17QSpj
        {
            get
            {
                return this._qspj;
            }
            set
            {
                this._qspj = value;
            }
        }
       
        /// <summary>
        /// DRCJJJ, DZCJJJ, DYCJJJ, DNCJJJ and Chk18kJJ share _drcjjj, so the daily, weekly, monthly
        /// and yearly averages overwrite one another in a single instance.
        /// </summary>
        public string DRCJJJ
        {
            get
            {
                return this._drcjjj;
            }
            set
            {
                this._drcjjj = value;
            }
        }
        /// <summary>
        /// 周线均价
        /// </summary>
        public string DZCJJJ
        {
            get
            {
                return this._drcjjj;
            }
            set
            {
                this._drcjjj = value;
            }
        }
        /// <summary>
        /// 月线均价
        /// </summary>
        public string DYCJJJ
        {
            get
            {
                return this._drcjjj;
            }
            set
            {
                this._drcjjj = value;
            }
        }
        /// <summary>
        /// 年线均价
        /// </summary>
        public string DNCJJJ
        {
            get
            {
                return this._drcjjj;
            }
            set
            {
                this._drcjjj = value;
            }
        }
        /// <summary>
        /// 均价
        /// </summary>
        public string Chk18kJJ
        {
            get
            {
                return this._drcjjj;
            }
            set
            {
                this._drcjjj = value;
            }
        }
        /// <summary>
        /// TVOL and Chk19TVol share _tvol.
        /// </summary>
        public string TVOL
        {
            get
            {
                return this._tvol;
            }
            set
            {
                this._tvol = value;
            }
        }
        /// <summary>
        /// 成交量
        /// </summary>
        public string Chk19TVol
        {
            get
            {
                return this._tvol;
            }
            set
            {
                this._tvol = value;
            }
        }

        /// <summary>
        /// TVAL and Chk20ValCny share _tvalcny.
        /// </summary>
        public string TVAL
        {
            get
            {
                return this._tvalcny;
            }
            set
            {
                this._tvalcny = value;
            }
        }
        /// <summary>
        /// 成交金额
        /// </summary>
        public string Chk20ValCny
        {
            get
            {
                return this._tvalcny;
            }
            set
            {
                this._tvalcny = value;
            }
        }

        /// <summary>
        /// TURNRATE, NHSL and Chk21TurnRate share _turnrate.
        /// </summary>
        public string TURNRATE
        {
            get
            {
                return this._turnrate;
            }
            set
            {
                this._turnrate = value;
            }
        }
        /// <summary>
        /// 新三板换手率
        /// </summary>
        public string NHSL
        {
            get
            {
                return this._turnrate;
            }
            set
            {
                this._turnrate = value;
            }
        }
        /// <summary>
        /// 换手率
        /// </summary>
        public string Chk21TurnRate
        {
            get
            {
                return this._turnrate;
            }
            set
            {
                this._turnrate = value;
            }
        }

        /// <summary>
        /// QJPE, DEC_SLVPE and Chk22PE share _pe; QJPETTM, PE9 and Chk32TTM further down use the
        /// separate _pettm field.
        /// </summary>
        public string QJPE
        {
            get
            {
                return this._pe;
            }
            set
            {
                this._pe = value;
            }
        }
        public string DEC_SLVPE
        {
            get
            {
                return this._pe;
            }
            set
            {
                this._pe = value;
            }
        }
        /// <summary>
        /// PE市盈率
        /// </summary>
        public string Chk22PE
        {
            get
            {
                return this._pe;
            }
            set
            {
                this._pe = value;
            }
        }
        /// <summary>
        /// QJPB, DEC_SJLPB and Chk23PB share _pb.
        /// </summary>
        public string QJPB
        {
            get
            {
                return this._pb;
            }
            set
            {
                this._pb = value;
            }
        }
        public string DEC_SJLPB
        {
            get
            {
                return this._pb;
            }
            set
            {
                this._pb = value;
            }
        }
        /// <summary>
        /// PB市净率
        /// </summary>
        public string Chk23PB
        {
            get
            {
                return this._pb;
            }
            set
            {
                this._pb = value;
            }
        }
        /// <summary>
        /// QJPS, DEC_SXLPS and Chk24PS share _ps.
        /// </summary>
        public string QJPS
        {
            get
            {
                return this._ps;
            }
            set
            {
                this._ps = value;
            }
        }
        public string DEC_SXLPS
        {
            get
            {
                return this._ps;
            }
            set
            {
                this._ps = value;
            }
        }
        /// <summary>
        /// PS市销率
        /// </summary>
        public string Chk24PS
        {
            get
            {
                return this._ps;
            }
            set
            {
                this._ps = value;
            }
        }
        /// <summary>
        /// ZSZ and Chk25Zsz share _zsz.
        /// </summary>
        public string ZSZ
        {
            get
            {
                return this._zsz;
            }
            set
            {
                this._zsz = value;
            }
        }
        /// <summary>
        /// 总市值(元)
        /// </summary>
        public string Chk25Zsz
        {
            get
            {
                return this._zsz;
            }
            set
            {
                this._zsz = value;
            }
        }
        /// <summary>
        /// QJAGSZ, AGSZBHXS and Chk26AGCirMarketValue share _agszbhxs.
        /// </summary>
        public string QJAGSZ
        {
            get
            {
                return this._agszbhxs;
            }
            set
            {
                this._agszbhxs = value;
            }
        }
        public string AGSZBHXS
        {
            get
            {
                return this._agszbhxs;
            }
            set
            {
                this._agszbhxs = value;
            }
        }
        /// <summary>
        /// A股流通市值(元)
        /// </summary>
        public string Chk26AGCirMarketValue
        {
            get
            {
                return this._agszbhxs;
            }
            set
            {
                this._agszbhxs = value;
            }
        }
        /// <summary>
        /// QJBGSZ, BGSZBHXSZRM and Chk27BGCirMarketValue share _bgszbhxszrm.
        /// </summary>
        public string QJBGSZ
        {
            get
            {
                return this._bgszbhxszrm;
            }
            set
            {
                this._bgszbhxszrm = value;
            }
        }
        public string BGSZBHXSZRM
        {
            get
            {
                return this._bgszbhxszrm;
            }
            set
            {
                this._bgszbhxszrm = value;
            }
        }
        /// <summary>
        /// B股流通市值(元)
        /// </summary>
        public string Chk27BGCirMarketValue
        {
            get
            {
                return this._bgszbhxszrm;
            }
            set
            {
                this._bgszbhxszrm = value;
            }
        }
        /// <summary>
        /// QJZGB, ZGB and Chk28TotalShare share _ishare.
        /// </summary>
        public string QJZGB
        {
            get
            {
                return this._ishare;
            }
            set
            {
                this._ishare = value;
            }
        }
        public string ZGB
        {
            get
            {
                return this._ishare;
            }
            set
            {
                this._ishare = value;
            }
        }
        /// <summary>
        /// 总股本(股)
        /// </summary>
        public string Chk28TotalShare
        {
            get
            {
                return this._ishare;
            }
            set
            {
                this._ishare = value;
            }
        }
        /// <summary>
        /// QJAGLTGB, LTAG and Chk29AGCirMarketShare share _ltag.
        /// </summary>
        public string QJAGLTGB
        {
            get
            {
                return this._ltag;
            }
            set
            {
                this._ltag = value;
            }
        }
        public string LTAG
        {
            get
            {
                return this._ltag;
            }
            set
            {
                this._ltag = value;
            }
        }
        /// <summary>
        /// A股流通股本(股)
        /// </summary>
        public string Chk29AGCirMarketShare
        {
            get
            {
                return this._ltag;
            }
            set
            {
                this._ltag = value;
            }
        }
        /// <summary>
        /// QJBGLTGB, LTBG and Chk30BGCirMarketShare share _ltbg.
        /// </summary>
        public string QJBGLTGB
        {
            get
            {
                return this._ltbg;
            }
            set
            {
                this._ltbg = value;
            }
        }
        public string LTBG
        {
            get
            {
                return this._ltbg;
            }
            set
            {
                this._ltbg = value;
            }
        }
        /// <summary>
        /// B股流通股本(股)
        /// </summary>
        public string Chk30BGCirMarketShare
        {
            get
            {
                return this._ltbg;
            }
            set
            {
                this._ltbg = value;
            }
        }
        /// <summary>
        /// QJPCF, DEC_SXLPCFJYXJL and Chk31PCF share _pcfjyxjl.
        /// </summary>
        public string QJPCF
        {
            get
            {
                return this._pcfjyxjl;
            }
            set
            {
                this._pcfjyxjl = value;
            }
        }
        public string DEC_SXLPCFJYXJL
        {
            get
            {
                return this._pcfjyxjl;
            }
            set
            {
                this._pcfjyxjl = value;
            }
        }
        /// <summary>
        /// PCF市现率
        /// </summary>
        public string Chk31PCF
        {
            get
            {
                return this._pcfjyxjl;
            }
            set
            {
                this._pcfjyxjl = value;
            }
        }

        /// <summary>
        /// QJPETTM, PE9 and Chk32TTM share _pettm, kept apart from the _pe group so both kinds of
        /// PE can be present at once.
        /// </summary>
        public string QJPETTM
        {
            get
            {
                return this._pettm;
            }
            set
            {
                this._pettm = value;
            }
        }

        public string PE9
        {
            get
            {
                return this._pettm;
            }
            set
            {
                this._pettm = value;
            }
        }
        /// <summary>
        /// 市盈率TTM
        /// </summary>
        public string Chk32TTM
        {
            get
            {
                return this._pettm;
            }
            set
            {
                this._pettm = value;
            }
        }

        /// <summary>
        /// Resets MarketType to Stock and empties all 22 measure fields so an instance can be
        /// reused; StockCode, StockNm, TDate and Str_Date keep their values.
        /// </summary>
        public override void Clear()
        {
            this.MarketType = MarketType.Stock;

            this._open = "";
            this._spj = "";
            this._high = "";
            this._low = "";
            this._zd = "";
            this._zdf = "";
            this._qspj = "";
            this._drcjjj = "";
            this._tvol = "";
            this._tvalcny = "";
            this._turnrate = "";
            this._pe = "";
            this._pb = "";
            this._ps = "";
            this._zsz = "";
            this._agszbhxs = "";
            this._bgszbhxszrm = "";
            this._ishare = "";
            this._ltag = "";
            this._ltbg = "";
            this._pcfjyxjl = "";
            this._pettm = "";
        }

        /// <summary>
        /// Column identifiers, each spelled exactly like the Chk property that exposes the same
        /// field, so a name taken from here resolves by reflection to that property.
        /// </summary>
        private const string ColChk11Open = "Chk11Open";
        private const string ColChk12Spj = "Chk12Spj";
        private const string ColChk13High = "Chk13High";
        private const string ColChk14Low = "Chk14Low";
        private const string ColChk15Zd = "Chk15Zd";
        private const string ColChk16Zdf = "Chk16Zdf";
        private const string ColChk17QSpj = "Chk17QSpj";
        private const string ColChk18kJJ = "Chk18kJJ";
        private const string ColChk19TVol = "Chk19TVol";
        private const string ColChk20ValCny = "Chk20ValCny";
        private const string ColChk21TurnRate = "Chk21TurnRate";
        private const string ColChk22PE = "Chk22PE";
        private const string ColChk23PB = "Chk23PB";
        private const string ColChk24PS = "Chk24PS";
        private const string ColChk25Zsz = "Chk25Zsz";
        private const string ColChk26AGCirMarketValue = "Chk26AGCirMarketValue";
        private const string ColChk27BGCirMarketValue = "Chk27BGCirMarketValue";
        private const string ColChk28TotalShare = "Chk28TotalShare";
        private const string ColChk29AGCirMarketShare = "Chk29AGCirMarketShare";
        private const string ColChk30BGCirMarketShare = "Chk30BGCirMarketShare";
        private const string ColChk31PCF = "Chk31PCF";
        private const string ColChk32TTM = "Chk32TTM";
        /// <summary>
        /// Display captions paired one to one with the identifiers above; priced, counted and
        /// percent columns carry their unit in parentheses, the ratio columns carry none.
        /// </summary>
        private const string ColChk11OpenNm = "开盘价(元)";
        private const string ColChk12SpjNm = "收盘价(元)";
        private const string ColChk13HighNm = "最高价(元)";
        private const string ColChk14LowNm = "最低价(元)";
        private const string ColChk15ZdNm = "涨跌(元)";
        private const string ColChk16ZdfNm = "涨跌幅(%)";
        private const string ColChk17QSpjNm = "前收盘价(元)";
        private const string ColChk18kJJNm = "均价(元)";
        private const string ColChk19TVolNm = "成交量(股)";
        private const string ColChk20ValCnyNm = "成交金额(元)";
        private const string ColChk21TurnRateNm = "换手率(%)";
        private const string ColChk22PENm = "PE市盈率";
        private const string ColChk23PBNm = "PB市净率";
        private const string ColChk24PSNm = "PS市销率";
        private const string ColChk25ZszNm = "总市值(元)";
        private const string ColChk26AGCirMarketValueNm = "A股流通市值(元)";
        private const string ColChk27BGCirMarketValueNm = "B股流通市值(元)";
        private const string ColChk28TotalShareNm = "总股本(股)";
        private const string ColChk29AGCirMarketShareNm = "A股流通股本(股)";
        private const string ColChk30BGCirMarketShareNm = "B股流通股本(股)";
        private const string ColChk31PCFNm = "PCF市现率";
        private const string ColChk32TTMNm = "市盈率TTM";

        /// <summary>
        /// Key:证券代码、成员名称
        /// Val:成员值
        /// </summary>
        /// <param name="sequenceSearchConditionData"></param>
        /// <param name="dsStockInfo"></param>
        /// <param name="dicFieldIds"></param>
        /// <param name="dicFieldNms"></param>
        /// <returns></returns>
        public static SortedDictionary<string, List<object[]>> ConvertStockDataByOutputType(SequenceSearchConditionData sequenceSearchConditionData, DataSet dsStockInfo, SortedDictionary<string, string> dicFieldIds, SortedDictionary<string, string> dicFieldNms)
        {
            // Sheet key for the StockOneByOne branch, taken from element 0 of each flattened value
            // array.
            string key = "";
            // Filled by Utility.GetDictionaryFromDataSet through ref and handed on unchanged to
            // the ItemTime converter; the other branches do not read it.
            IDictionary<object, string> dicTime = new Dictionary<object, string>();

            Stopwatch ss3 = new Stopwatch();
            ss3.Start();
            // Flattens the DataSet into arrays keyed by an id string. This call sits before the
            // try, so an exception here reaches the caller instead of being logged and turned into
            // null.
            IDictionary<string, object[]> dicStockInfoData = Utility.GetDictionaryFromDataSet(sequenceSearchConditionData, dsStockInfo, dicFieldIds, dicFieldNms, ref dicTime);
            ss3.Stop();



            // A SortedDictionary, so the sheets come back ordered by key rather than by the order
            // securities appear in the data.
            SortedDictionary<string, List<object[]>> dicStockData = new SortedDictionary<string, List<object[]>>();

            object[] arrStockInfo = null;
            List<DateTime> lstDateTime = null;
            List<string[]> lstTitles = null;
            List<object[]> lstObject = null;

            try
            {
                //以成员时间为分类输出
                lstDateTime = Utility.GetListDateTime(dicStockInfoData);
                // Titles are built once from the distinct dates and copied to the head of every
                // sheet; the same title arrays are added by reference, so all sheets share them.
                lstTitles = GetTitles(sequenceSearchConditionData, lstDateTime);   // 获取表头;
                // An OutputType not handled below leaves the result as an empty dictionary, not
                // null.
                switch (sequenceSearchConditionData.OutputType)
                {
                    case OutputType.StockOneByOne:
                        //一只证券一只证券输出
                        foreach (string id in dicStockInfoData.Keys)
                        {
                            arrStockInfo = dicStockInfoData[id];
                            // Convert.ToString turns a null element 0 into an empty string, so
                            // such rows all fall into one sheet keyed by "".
                            key = Convert.ToString(arrStockInfo[0]);
                            // The first row of a security creates its sheet, headed by the title
                            // rows; later rows of that security are appended below in dictionary
                            // enumeration order.
                            if (!dicStockData.ContainsKey(key))
                            {
                                lstObject = new List<object[]>();
                                lstObject.AddRange(lstTitles.ToArray());
                                dicStockData[key] = lstObject;
                            }
                            lstObject = dicStockData[key];
                            lstObject.Add(arrStockInfo);
                            dicStockData[key] = lstObject;
                        }
                        break;

                    case OutputType.Order:
                        //顺序输出
                        lstObject = new List<object[]>();
                        // All securities go into one sheet named Sheet1, titles first, then every
                        // array in dictionary enumeration order with no regrouping.
                        lstObject.AddRange(lstTitles.ToArray());
                        foreach (string id in dicStockInfoData.Keys)
                        {
                            arrStockInfo = dicStockInfoData[id];
                            lstObject.Add(arrStockInfo);
                        }
                        if (!dicStockData.ContainsKey("Sheet1")) dicStockData.Add("Sheet1", lstObject);
                        break;
                    case OutputType.ItemTime:
                        //指标时间

                        lstObject = new List<object[]>();
                        lstObject.AddRange(lstTitles.ToArray());

                        // Utility builds the item-by-time rows from the flattened arrays, the
                        // field names, dicTime and the distinct dates; only their place after the
                        // titles is decided here.
                        lstObject.AddRange(Utility.ConvertStockDataToOutputStringItemTime(sequenceSearchConditionData, dicStockInfoData, dicFieldNms, dicTime, lstDateTime));
                        if (!dicStockData.ContainsKey("Sheet1")) dicStockData.Add("Sheet1", lstObject);
                        break;
                    case OutputType.TimeItem:
                        //时间指标
                        lstObject = new List<object[]>();
                        lstObject.AddRange(lstTitles.ToArray());
                        // Unlike the ItemTime branch, this one hands Utility the condition's
                        // LstTotalSecurityCds instead of dicTime.
                        lstObject.AddRange(Utility.ConvertStockDataToOutputStringTimeItem(sequenceSearchConditionData, dicStockInfoData, dicFieldNms, sequenceSearchConditionData.LstTotalSecurityCds, lstDateTime));
                        if (!dicStockData.ContainsKey("Sheet1")) dicStockData.Add("Sheet1", lstObject);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Message and stack trace go under the same category, then null is returned, so
                // callers must tell a failure (null) from an empty result.
                LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                return null;
            }
            finally
            {
                arrStockInfo = null;
                lstDateTime = null;
                lstTitles = null;
                lstObject = null;

                // Runs on both the normal and the null-returning path. Clearing removes only the
                // dictionary entries; the value arrays already placed in dicStockData stay
                // referenced there, so the sheets are not emptied.
                dicStockInfoData.Clear();
                dicStockInfoData = null;
            }


            return dicStockData;
        }


        /// <summary>
        /// Merges the tables named in lstFields into one table joined on security code and the
        /// value at column ordinal 1, then converts it with the DataTable overload. The first
        /// listed table that exists is copied whole and fixes the row set; later tables only add
        /// columns. Returns an empty list when the DataSet is null or has no tables, when none of
        /// the named tables exist, or when the merged table has no rows.
        /// </summary>
        public static List<StockInfoData> FormateStockInfo(SequenceSearchConditionData sequenceSearchConditionData, DataSet dsStockInfo, List<string> lstFields)
        {
            if (dsStockInfo != null && dsStockInfo.Tables.Count > 0)
            { 
                DataTable dt = null;
                DataRow dr = null;
                List<string> lstColumn = new List<string>();
                DataTable dtStockItem = null;
                IDictionary<string, object> dicStockValue = null;
                string id = "";
                for (int i = 0; i < lstFields.Count; i++)
                {
                    // Field names missing from the DataSet are skipped silently, so lstFields may
                    // ask for more tables than were returned.
                    if (!dsStockInfo.Tables.Contains(lstFields[i])) continue;
                    dtStockItem = dsStockInfo.Tables[lstFields[i]];

                    if (dt == null)
                    {
                        // Copy keeps schema and rows, so the base table's rows decide which code
                        // and key pairs reach the output; rows present only in later tables are
                        // dropped.
                        dt = dtStockItem.Copy();
                        foreach (DataColumn dcBase in dt.Columns) lstColumn.Add(dcBase.ColumnName);
                    }
                    else
                    {
                        foreach (DataColumn dc in dtStockItem.Columns)
                        {
                            // Key and date columns come from the base table only and are never
                            // added a second time.
                            if (dc.ColumnName == DataConst.SECUCODE || dc.ColumnName == DataConst.TRADEDAY || dc.ColumnName == DataConst.TDAY || dc.ColumnName == DataConst.CHANGEDATE) continue;
                            // A column already taken from an earlier table keeps that table's
                            // values; the first table listing a column wins.
                            if (lstColumn.Contains(dc.ColumnName)) continue;

                            // The new column takes the source column's DataType so values copy
                            // without conversion; base rows with no match keep the column's
                            // default, DBNull.
                            dt.Columns.Add(new DataColumn(dc.ColumnName, dc.DataType));
                            lstColumn.Add(dc.ColumnName);

                            // Lookup of this column's values by join key, built once per added
                            // column rather than once per row.
                            dicStockValue = GetDictionary(dtStockItem, dc.ColumnName);
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                dr = dt.Rows[j];
                                // Join key is SECUCODE, an underscore, then whatever sits at
                                // ordinal 1, the same rule GetDictionary uses; e.g. code A with X
                                // at ordinal 1 gives "A_X". It only matches when ordinal 1 holds
                                // the same kind of value in every table.
                                id = Convert.ToString(dr[DataConst.SECUCODE]) +"_"+ Convert.ToString(dr[1]);
                                if (dicStockValue.ContainsKey(id))
                                { 
                                    // Rows whose key is absent from the later table are left
                                    // untouched rather than blanked.
                                    dr[dc.ColumnName] = dicStockValue[id];
                                }
                            }
                        }
                    }
                }

                if (dt != null && dt.Rows.Count > 0)
                { 
                    // Conversion into StockInfoData happens in the DataTable overload, which
                    // returns null if a row fails to convert.
                    return FormateStockInfo(sequenceSearchConditionData, dt, lstFields);
                }
            }

            // Reached for a null DataSet, an empty one, or a merge that produced no rows.
            return new List<StockInfoData>();
        }

        /// <summary>
        /// Maps each row's join key, SECUCODE plus underscore plus the value at ordinal 1, to that
        /// row's value in columnName. When two rows share a key the later row overwrites the
        /// earlier, so the last duplicate wins.
        /// </summary>
        private static IDictionary<string, object> GetDictionary(DataTable dt, string columnName)
        { 
            IDictionary<string, object> dicStockValue = new Dictionary<string, object>();
            string id = "";
            foreach (DataRow dr in dt.Rows)
            {
                id = Convert.ToString(dr[DataConst.SECUCODE]) + "_" + Convert.ToString(dr[1]);

                // The placeholder written for a new key is replaced on the next line, so it never
                // reaches the caller.
                if (!dicStockValue.ContainsKey(id)) dicStockValue[id]=new object();
                dicStockValue[id] = dr[columnName];
            }
            return dicStockValue;
        }

        /// <summary>
        /// Builds one StockInfoData per row: code from SECUCODE, date from the first of TRADEDAY,
        /// TDAY or CHANGEDATE present, name looked up in the condition, and every other column
        /// written into the property of the same name after formatting with NullFormat. A null or
        /// empty table gives an empty list; any exception is logged and null is returned.
        /// </summary>
        public static List<StockInfoData> FormateStockInfo(SequenceSearchConditionData sequenceSearchConditionData, DataTable dtStockInfo, List<string> lstFields)
        {
            Stopwatch ss = new Stopwatch();
            ss.Start();
            // Caches the PropertyInfo per column name, including null for columns with no matching
            // property, so each column is resolved by reflection once per call rather than once
            // per row.
            IDictionary<string, PropertyInfo> dicPropertyInfo = new Dictionary<string, PropertyInfo>();

            // This check runs before the try, so nothing is logged for an empty input.
            if (dtStockInfo == null || dtStockInfo.Rows.Count == 0) return new List<StockInfoData>();

            List<StockInfoData> lstStockInfo = new List<StockInfoData>();
            try
            {
                #region 转换
                StockInfoData stockInfoData = null;
                PropertyInfo pInfo = null;
                string field = "";
                foreach (DataRow dr in dtStockInfo.Rows)
                {
                    stockInfoData = new StockInfoData();
                    // DBNull.ToString gives an empty string, so a row with no code gets StockCode
                    // "" and no name; a table without a SECUCODE column throws here and the call
                    // returns null.
                    stockInfoData.StockCode = dr[DataConst.SECUCODE].ToString();
                    // Date columns are tried in this fixed order and only the first present one is
                    // used; with none present TDate stays DateTime.MinValue.
                    if (dtStockInfo.Columns.Contains(DataConst.TRADEDAY))
                        stockInfoData.TDate = DBDataConverter.ConvertToDateTime(dr[DataConst.TRADEDAY]);
                    else if (dtStockInfo.Columns.Contains(DataConst.TDAY))
                        stockInfoData.TDate = DBDataConverter.ConvertToDateTime(dr[DataConst.TDAY]);
                    else if (dtStockInfo.Columns.Contains(DataConst.CHANGEDATE))
                        stockInfoData.TDate = DBDataConverter.ConvertToDateTime(dr[DataConst.CHANGEDATE]);

                    // LstSearchSecurityCds and LstSearchSecurityNms are read as parallel lists:
                    // the name at the index of the first matching code is taken, and a code not in
                    // the list leaves StockNm empty.
                    for (int i = 0; i < sequenceSearchConditionData.LstSearchSecurityCds.Count; i++)
                    {
                        if (stockInfoData.StockCode.Equals(sequenceSearchConditionData.LstSearchSecurityCds[i])) 
                        {
                            stockInfoData.StockNm = sequenceSearchConditionData.LstSearchSecurityNms[i];
                            break;
                        }
                    }
                    // Str_Date is set once here from TDate and the condition's DateFormat.
                    stockInfoData.Str_Date = Utility.FormatDateValue(stockInfoData.TDate, sequenceSearchConditionData.DateFormat);

                    foreach (DataColumn dc in dtStockInfo.Columns)
                    {
                        field = dc.ColumnName;
                        // Key and date columns were consumed above and are not treated as
                        // measures.
                        if (field == DataConst.SECUCODE || field == DataConst.TRADEDAY || field ==DataConst.TDAY || field == DataConst.CHANGEDATE) continue;
                        if (dicPropertyInfo.ContainsKey(field))
                        { 
                            pInfo=dicPropertyInfo[field];
                        }else
                        {
                            // GetProperty matches the exact public property name, so a column
                            // called WOPEN fills the same field as OPEN; a column naming no
                            // property yields null and is skipped on every row.
                            pInfo = stockInfoData.GetType().GetProperty(field);
                            dicPropertyInfo.Add(field, pInfo);
                        }

                        // Each measure goes through Utility.FormatDoubleValue with NullFormat
                        // before being stored in its string property; an exception from either
                        // step sends the whole call to the catch.
                        if (pInfo != null) pInfo.SetValue(stockInfoData, Utility.FormatDoubleValue(dr[field], sequenceSearchConditionData.NullFormat), null);
                    }
                    lstStockInfo.Add(stockInfoData);
                }
                #endregion
                ss.Stop();
                return lstStockInfo;
            }
            catch (Exception ex)
            {
                LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);


                // Null, not a partial list, is returned after logging, so records converted before
                // the failure are discarded.
                return null;
            }
        }

        /// <summary>
        /// 获取表头
        /// </summary>
        /// <param name="sequenceSearchConditionData"></param>
        /// <returns></returns>
        private static List<string[]> GetTitles(SequenceSearchConditionData sequenceSearchConditionData, List<DateTime> lstDateTime)
        {
            // Passes a new StockInfoData, with MarketType Stock and every measure empty, to the
            // three-argument GetTitles overload together with the distinct dates.
            return GetTitles(sequenceSearchConditionData, new StockInfoData(), lstDateTime);
        }



        #region 查询结果输出
        /// <summary>
        /// 行情序列按不同输出方式转换证券数据
        /// </summary>
        /// <param name="sequenceSearchConditionData"></param>
        /// <param name="lstStockInfoData"></param>
        /// <param name="dicFieldNms"></param>
        /// <returns></returns>
        public static Dictionary<string, string[][]> ConvertStockDataByOutputType(SequenceSearchConditionData sequenceSearchConditionData, List<StockInfoData> lstStockInfoData, SortedDictionary<string, string> dicFieldNms)
        {
            // Keys are sheet names: security codes for StockOneByOne, "Sheet1" otherwise; each
            // value is that sheet's rows with the titles first. StockOneByOne sheets are added in
            // LstTotalSecurityCds order.
            Dictionary<string, string[][]> dicStockData = new Dictionary<string, string[][]>();
            List<string[]> lstStockFieldValue = new List<string[]>();
            // Distinct trade dates in the order they first appear in lstStockInfoData, not sorted;
            // the titles and both grid converters use this same list.
            List<DateTime> lstDateTime = GetListDateTime(lstStockInfoData);
            List<StockInfoData> lstStockValue = new List<StockInfoData>();

            try
            {
                //获取表头
                List<string[]> lstTitles = GetTitles(sequenceSearchConditionData,lstDateTime);

                // Any other OutputType returns an empty dictionary.
                switch (sequenceSearchConditionData.OutputType)
                {
                    case OutputType.StockOneByOne:
                        //一只一只证券输出
                        for (int i = 0; i < sequenceSearchConditionData.LstTotalSecurityCds.Count; i++)
                        {
                            lstStockFieldValue = new List<string[]>();
                            // Each requested code gets its own sheet even when no record matches,
                            // in which case the sheet holds only the title rows.
                            string stockCode = sequenceSearchConditionData.LstTotalSecurityCds[i];
                            // Substring(0, 6) throws on a code shorter than six characters, which
                            // ends the call in the catch with a null result.
                            string strStockCode = stockCode.Substring(0,6);
                            lstStockValue = new List<StockInfoData>();
                            foreach (StockInfoData stockInfoData in lstStockInfoData)
                            {
                                // Matching is exact string equality on StockCode; records whose
                                // code is not in LstTotalSecurityCds appear on no sheet.
                                if (stockInfoData.StockCode == stockCode)
                                {
                                    stockInfoData.StockCode = stockCode;
                                    lstStockValue.Add(stockInfoData);
                                }
                            }

                            // The SortStockInfoData comparer alone decides the row order within
                            // the sheet.
                            lstStockValue.Sort(new SortStockInfoData());
                            lstStockFieldValue.AddRange(lstTitles.ToArray());
                            lstStockFieldValue.AddRange(ConvertStockDataToOutputStringStockOneByOne(sequenceSearchConditionData, lstStockValue, dicFieldNms));

                            // A code listed twice in LstTotalSecurityCds keeps only its first
                            // sheet.
                            if (!dicStockData.ContainsKey(stockCode))
                            {
                                dicStockData.Add(stockCode, lstStockFieldValue.ToArray());
                            }
                        }
                        break;
                    case OutputType.Order:
                        
                        //顺序输出
                        List<StockInfoData> lstStockInfoValue = new List<StockInfoData> ();
                        // Per-code sorted groups are concatenated in LstTotalSecurityCds order, so
                        // a code listed twice has its records twice; the single sheet is then
                        // rendered with the same row converter as StockOneByOne.
                        for (int i = 0; i < sequenceSearchConditionData.LstTotalSecurityCds.Count; i++)
                        {
                            string stockCode = sequenceSearchConditionData.LstTotalSecurityCds[i];
                            string strStockCode = stockCode.Substring(0,6);
                            lstStockValue = new List<StockInfoData>();
                            foreach (StockInfoData stockInfoData in lstStockInfoData)
                            {
                                if (stockInfoData.StockCode == stockCode)
                                {
                                    stockInfoData.StockCode = stockCode;
                                    lstStockValue.Add(stockInfoData);
                                }
                            }

                            lstStockValue.Sort(new SortStockInfoData());
                            lstStockInfoValue.AddRange(lstStockValue.ToArray());
                        }
                        lstStockFieldValue.AddRange(lstTitles.ToArray());
                        // One row per record: code, name, formatted date, then the requested
                        // fields.
                        lstStockFieldValue.AddRange(ConvertStockDataToOutputStringStockOneByOne(sequenceSearchConditionData, lstStockInfoValue, dicFieldNms));
  
                        if (!dicStockData.ContainsKey("Sheet1"))
                        {
                            dicStockData.Add("Sheet1", lstStockFieldValue.ToArray());
                        }
                        break;
                    case OutputType.ItemTime:
                        //指标时间
                        lstStockFieldValue.AddRange(lstTitles.ToArray());
                        // One row per security holding, for each field, one cell per date.
                        lstStockFieldValue.AddRange(ConvertStockDataToOutputStringItemTime(sequenceSearchConditionData, lstStockInfoData, dicFieldNms, lstDateTime));

                        if (!dicStockData.ContainsKey("Sheet1"))
                        {
                            dicStockData.Add("Sheet1", lstStockFieldValue.ToArray());
                        }
                        break;
                    case OutputType.TimeItem:
                        //时间指标
                        lstStockFieldValue.AddRange(lstTitles.ToArray());
                        // One row per date holding, for each security, a block of field cells.
                        lstStockFieldValue.AddRange(ConvertStockDataToOutputStringTimeItem(sequenceSearchConditionData, lstStockInfoData, dicFieldNms, lstDateTime));

                        if (!dicStockData.ContainsKey("Sheet1"))
                        {
                            dicStockData.Add("Sheet1", lstStockFieldValue.ToArray());
                        }
                        break;
                }

                return dicStockData;
            }
            catch (Exception ex)
            {
                // Any failure, including a short code in Substring, is logged and gives null
                // rather than the sheets built so far.
                LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);

                return null;
            }
        }

        /// <summary>
        /// 转换按一只证券一只证券输出的证券数据
        /// </summary>
        /// <param name="sequenceSearchConditionData"></param>
        /// <param name="lstStockInfoData"></param>
        /// <param name="dicFieldNms"></param>
        /// <returns></returns>
        private static List<string[]> ConvertStockDataToOutputStringStockOneByOne(SequenceSearchConditionData sequenceSearchConditionData, List<StockInfoData> lstStockInfoData, SortedDictionary<string, string> dicFieldNms)
        {
            List<string[]> lstValue = new List<string[]>();
            // One buffer is reused for every record; ToArray below snapshots it, so clearing it at
            // the top of the loop does not alter rows already added.
            List<string> ltValueTemp = new List<string>();
            PropertyInfo pp = null;
            string strValue = "";
            DateTime dtDateTime = sequenceSearchConditionData.DtStart;
            foreach (StockInfoData stockInfoData in lstStockInfoData)
            {
                ltValueTemp.Clear();
                ltValueTemp.Add(stockInfoData.StockCode);
                ltValueTemp.Add(stockInfoData.StockNm);
                ltValueTemp.Add(Utility.FormatDateValue(stockInfoData.TDate, sequenceSearchConditionData.DateFormat));
                // Fields are emitted in dicFieldNms key order, since it is a SortedDictionary, and
                // its values must be property names of this class to produce a cell.
                foreach (string name in dicFieldNms.Values)
                {
                    pp = stockInfoData.GetType().GetProperty(name);

                    // A field name with no matching property adds no cell, so such a row is
                    // shorter than one in which every name resolves.
                    if (pp != null) {
                        strValue = pp.GetValue(stockInfoData, null).ToString();
                        // Only an exact empty string is replaced with the null text from
                        // Utility.FormatPercentNullValue; any other value is written as stored.
                        if ("" == strValue) strValue = Utility.FormatPercentNullValue(strValue, sequenceSearchConditionData.NullFormat);
                        ltValueTemp.Add(strValue);
                    }
                }

                // The row is snapshotted here; the next record clears the shared buffer.
                lstValue.Add(ltValueTemp.ToArray());
            }

            return lstValue;
        }

        /// <summary>
        /// 转换按指标时间输出的证券数据
        /// </summary>
        /// <param name="sequenceSearchConditionData"></param>
        /// <param name="lstStockInfoData"></param>
        /// <param name="dicFieldNms"></param>
        /// <param name="lstDateTime"></param>
        /// <returns></returns>
        private static List<string[]> ConvertStockDataToOutputStringItemTime(SequenceSearchConditionData sequenceSearchConditionData, List<StockInfoData> lstStockInfoData, SortedDictionary<string, string> dicFieldNms, List<DateTime> lstDateTime)
        {
            List<string[]> lstValue = new List<string[]>();
            List<string> ltValueTemp = new List<string>();

            List<StockInfoData> lstValueTemp = new List<StockInfoData>();
            PropertyInfo pp = null;
            string strValue = "";

            // Fresh instance used only to test whether a field name is a property when a security
            // has no records to test against.
            StockInfoData stockInfoDataTemp = new StockInfoData();

            // The date cursor starts from Utility.MoveToNextDateTime after DateTime.MinValue and
            // is reset the same way for every field.
            DateTime dtDateTime = Utility.MoveToNextDateTime(lstDateTime, DateTime.MinValue);
            for (int i = 0; i < sequenceSearchConditionData.LstTotalSecurityCds.Count; i++)
            {
                ltValueTemp.Clear();
                // Row per requested security; code and name are taken from the parallel
                // LstTotalSecurityCds and LstTotalSecurityNms at the same index, so the name list
                // must be at least as long.
                string stockCode = sequenceSearchConditionData.LstTotalSecurityCds[i];
                // Substring(0, 6) throws on a code shorter than six characters, which propagates
                // to the caller's catch.
                string strStockCode = stockCode.Substring(0,6);
                lstValueTemp = new List<StockInfoData>();
                foreach (StockInfoData stockInfoData in lstStockInfoData)
                {
                    if (stockInfoData.StockCode == stockCode)
                    {
                        stockInfoData.StockCode = stockCode;
                        lstValueTemp.Add(stockInfoData);
                    }
                }
                ltValueTemp.Add(sequenceSearchConditionData.LstTotalSecurityCds[i]);
                ltValueTemp.Add(sequenceSearchConditionData.LstTotalSecurityNms[i]);

                // With no dates at all the row holds only code and name and no field cells are
                // produced.
                if (lstDateTime.Count == 0)
                {
                    lstValue.Add(ltValueTemp.ToArray());
                    continue;
                }

                // The walk below only moves the cursor forward, so it relies on this sort ordering
                // the records the way the cursor advances through lstDateTime.
                lstValueTemp.Sort(new SortStockInfoData());
                foreach (string name in dicFieldNms.Values)
                {
                    // Each field restarts the cursor, so every field covers the full date range in
                    // turn and the row is a run of field blocks.
                    dtDateTime = Utility.MoveToNextDateTime(lstDateTime, DateTime.MinValue);

                    foreach (StockInfoData stockInfoData in lstValueTemp)
                    {
                        pp = stockInfoData.GetType().GetProperty(name);
                        // A name that is not a property stops the record walk; pp stays null, the
                        // padding below is skipped and the field adds no cells for this security.
                        if (pp == null) break;
                        /*标的数据在查询范围之前或者之后*/
                        while (stockInfoData.TDate.CompareTo(dtDateTime) > 0)
                        {
                            // Each date the cursor passes before reaching this record's date gets
                            // one null cell; e.g. a first record dated one step after the cursor
                            // produces one null before its value.
                            ltValueTemp.Add(Utility.AddNullValue(sequenceSearchConditionData.NullFormat));
                            dtDateTime = Utility.MoveToNextDateTime(lstDateTime, dtDateTime);
                        }
                        // A value is written only when the record date equals the cursor; a later
                        // record with the same date finds the cursor already past it and adds
                        // nothing, so duplicates yield one cell.
                        if (stockInfoData.TDate.Equals(dtDateTime))
                        {
                            strValue = pp.GetValue(stockInfoData, null).ToString();
                            if ("" == strValue) strValue = Utility.FormatPercentNullValue(strValue, sequenceSearchConditionData.NullFormat);
                            ltValueTemp.Add(strValue);
                            dtDateTime = Utility.MoveToNextDateTime(lstDateTime, dtDateTime);
                        }
                    }
                    // After the records, the remaining dates are padded with null cells; a
                    // security with no records enters here too and, when the field exists, gets a
                    // null for every date.
                    if (pp != null || lstValueTemp == null || lstValueTemp.Count == 0)
                    {
                        stockInfoDataTemp = new StockInfoData();
                        pp = stockInfoDataTemp.GetType().GetProperty(name);
                        if (pp == null) continue;

                        if (lstDateTime.Count > 0)
                        {
                            // Padding stops once the cursor compares after the final element of
                            // lstDateTime.
                            while (dtDateTime.CompareTo(lstDateTime[lstDateTime.Count-1]) <= 0)
                            {
                                ltValueTemp.Add(Utility.AddNullValue(sequenceSearchConditionData.NullFormat));
                                dtDateTime = Utility.MoveToNextDateTime(lstDateTime, dtDateTime);
                            }
                        }
                    }
                }
                
                // One array per security, whatever its length after skipped fields.
                lstValue.Add(ltValueTemp.ToArray());
            }

            return lstValue;
        }


        /// <summary>
        /// 转换按证券代码时间输出的证券数据
        /// </summary>
        /// <param name="sequenceSearchConditionData"></param>
        /// <param name="lstStockInfoData"></param>
        /// <param name="dicFieldNms"></param>
        /// <param name="lstDateTime"></param>
        /// <returns></returns>
        private static List<string[]> ConvertStockDataToOutputStringTimeItem(SequenceSearchConditionData sequenceSearchConditionData, List<StockInfoData> lstStockInfoData, SortedDictionary<string, string> dicFieldNms, List<DateTime> lstDateTime)
        {
            List<string[]> lstValue = new List<string[]>();
            List<string> ltValueTemp = new List<string>();
            string strValue = "";

            List<StockInfoData> lstValueTemp = new List<StockInfoData>();
            PropertyInfo pp = null;

            // Used only to test whether a field name is a property when a security has no record
            // for the date.
            StockInfoData curStockInfoData = new StockInfoData();
            // One row per distinct date in lstDateTime order, starting with the date formatted by
            // DateFormat.
            foreach (DateTime dtDateTime in lstDateTime)
            {
                ltValueTemp.Clear();
                ltValueTemp.Add(Utility.FormatDateValue(dtDateTime, sequenceSearchConditionData.DateFormat));

                // Every requested security is scanned against all records for each date, so the
                // cost grows with dates times securities times records.
                for (int i = 0; i < sequenceSearchConditionData.LstTotalSecurityCds.Count; i++)
                {
                    string stockCode = sequenceSearchConditionData.LstTotalSecurityCds[i];
                    lstValueTemp = new List<StockInfoData>();
                    foreach (StockInfoData stockInfoData in lstStockInfoData)
                    {
                        // Only records with the exact code and an equal TDate are gathered for
                        // this block.
                        if (stockInfoData.StockCode == stockCode && stockInfoData.TDate.Equals(dtDateTime))
                        {
                            stockInfoData.StockCode = stockCode;
                            lstValueTemp.Add(stockInfoData);
                        }
                    }
                    lstValueTemp.Sort(new SortStockInfoData());

                    foreach (string name in dicFieldNms.Values)
                    {
                        // No record for this security and date: each existing field gets one null
                        // cell, keeping the security's block as wide as when data is present.
                        if(lstValueTemp==null||lstValueTemp.Count==0)
                        {
                            pp = curStockInfoData.GetType().GetProperty(name);
                            if (pp == null) continue;
                            ltValueTemp.Add(Utility.AddNullValue(sequenceSearchConditionData.NullFormat));
                        }
                        else
                        {
                        // Only the first record after sorting is used because of the break below,
                        // so duplicates for the same code and date are ignored; a missing property
                        // adds no cell.
                        foreach (StockInfoData stockInfoData in lstValueTemp)
                        {
                            pp = stockInfoData.GetType().GetProperty(name);
                            if (pp != null)
                            {
                                strValue = pp.GetValue(stockInfoData, null).ToString();
                                if ("" == strValue) strValue = Utility.FormatPercentNullValue(strValue, sequenceSearchConditionData.NullFormat);

                                ltValueTemp.Add(strValue);
                            }
                            break;
                        }
                        }

                    }

                }
                // The row for this date is snapshotted; the shared buffer is cleared for the next
                // date.
                lstValue.Add(ltValueTemp.ToArray());
            }
            return lstValue;
        }

        /// <summary>
        /// Widens the caller's bounds in place: dtEndDate is raised to any later TDate and
        /// dtStartDate lowered to any earlier one. The incoming values act as seeds, so an empty
        /// list, or seeds already wider than the data, leaves them unchanged.
        /// </summary>
        private static void GetMinMaxDateTime(List<StockInfoData> lstStockInfoData, ref DateTime dtStartDate, ref DateTime dtEndDate)
        {
            foreach (StockInfoData stockInfoData in lstStockInfoData)
            {
                if (stockInfoData.TDate.CompareTo(dtEndDate) > 0)
                {
                    dtEndDate = stockInfoData.TDate;
                }
                if (stockInfoData.TDate.CompareTo(dtStartDate) < 0)
                {
                    dtStartDate = stockInfoData.TDate;
                }
            }
        }

        /// <summary>
        /// Collects each distinct TDate once, unsorted and in first-seen order; an empty input
        /// gives an empty list.
        /// </summary>
        private static List<DateTime> GetListDateTime(List<StockInfoData> lstStockInfoData)
        {
            List<DateTime> lstStockDate = new List<DateTime>();
            foreach (StockInfoData stockInfoData in lstStockInfoData)
            {
                // List.Contains is a linear scan, making this quadratic in the record count, and
                // it compares exact DateTime values, so the same day with different times counts
                // twice.
                if (!lstStockDate.Contains(stockInfoData.TDate))
                {
                    lstStockDate.Add(stockInfoData.TDate);
                }
            }

            return lstStockDate;
        }


        #endregion
    }
}
