/*
 * Holds one quote-export request: the market, paired lists of security codes and names, 23 bool
 * flags choosing columns, the price-adjustment type and base, the period and date range, and the
 * null, date, file and output formats. SecurityInfo.GetTitles reads OutputType, DateFormat and the
 * total code and name lists, and SecurityInfo.GetSigleTitles walks the bool properties by
 * reflection. Clear returns every value to its field default and empties the lists in place.
 */
using System;
using System.Collections.Generic;
using BraraTo.Common;

namespace BraraTo.Data
{
    public class SequenceSearchConditionData
    {
        /// <summary>
        /// 市场类别
        /// </summary>
        public MarketType MarketType
        {
            get { return _marketType; }
            set { _marketType = value; }
        }

        /// <summary>
        /// 成份股
        /// </summary>
        public List<string> LstTotalSecurityCds
        {
            // Paired by index with LstTotalSecurityNms. The TimeItem header reads the name at each
            // code's index, so both lists must be kept in the same order and at matching length.
            get { return _lstTotalSecurityCds; }
            // The setter replaces the list object. Clear calls Clear on whatever list is assigned,
            // so assigning null here makes Clear throw a NullReferenceException.
            set { _lstTotalSecurityCds = value; }
        }
        public List<string> LstTotalSecurityNms
        {
            get { return _lstTotalSecurityNms; }
            set { _lstTotalSecurityNms = value; }
        }


        /// <summary>
        /// 选择的股票代码
        /// </summary>
        public List<string> LstSearchSecurityCds
        {
            // Paired by index with LstSearchSecurityNms, like the total lists; Clear empties both
            // in place.
            get { return _lstSearchSecurityCds; }
            set { _lstSearchSecurityCds = value; }
        }

        /// <summary>
        /// 选择的股票简称
        /// </summary>
        public List<string> LstSearchSecurityNms
        {
            get { return _lstSearchSecurityNms; }
            set { _lstSearchSecurityNms = value; }
        }

        /// <summary>
        /// 1.全选
        /// </summary>
        public bool ChkAll
        {
            // Because this flag is a bool property, GetSigleTitles also visits it and looks for a
            // field named ColChkAllNm.
            get { return _chkAll; }
            set { _chkAll = value; }
        }

        /// <summary>
        /// 2.今开
        /// </summary>
        public bool Chk11Open
        {
            // Property names carry a number and differ from their backing fields: Chk11Open, for
            // example, stores into _chkOpen. GetSigleTitles matches on the property name while
            // Clear resets the fields, so a rename on either side must keep the two in step.
            get { return _chkOpen; }
            set { _chkOpen = value; }
        }
        /// <summary>
        /// 3.昨收价
        /// </summary>
        public bool Chk12Spj
        {
            get { return _chkSpj; }
            set { _chkSpj = value; }
        }
        /// <summary>
        /// 4.最高
        /// </summary>
        public bool Chk13High
        {
            get { return _chkHigh; }
            set { _chkHigh = value; }
        }
        /// <summary>
        /// 5.最低
        /// </summary>
        public bool Chk14Low
        {
            get { return _chkLow; }
            set { _chkLow = value; }
        }
        /// <summary>
        /// 6.涨跌
        /// </summary>
        public bool Chk15Zd
        {
            get { return _chkZd; }
            set { _chkZd = value; }
        }
        /// <summary>
        /// 7.涨跌幅
        /// </summary>
        public bool Chk16Zdf
        {
            get { return _chkZdf; }
            set { _chkZdf = value; }
        }
        /// <summary>
        /// 8.最新价
        /// </summary>
        public bool Chk17QSpj
        {
            get { return _chkQSpj; }
            set { _chkQSpj = value; }
        }
        /// <summary>
        /// 9.开均价
        /// </summary>
        public bool Chk18kJJ
        {
            get { return _chkkJJ; }
            set { _chkkJJ = value; }
        }
        /// <summary>
        /// 10.成交量
        /// </summary>
        public bool Chk19TVol
        {
            get { return _chkTVol; }
            set { _chkTVol = value; }
        }
        /// <summary>
        /// 11.成交额
        /// </summary>
        public bool Chk20ValCny
        {
            get { return _chkValCny; }
            set { _chkValCny = value; }
        }
        /// <summary>
        /// 12.换手率
        /// </summary>
        public bool Chk21TurnRate
        {
            get { return _chkTurnRate; }
            set { _chkTurnRate = value; }
        }
        /// <summary>
        /// 13.PE
        /// </summary>
        public bool Chk22PE
        {
            get { return _chkPE; }
            set { _chkPE = value; }
        }
        /// <summary>
        /// 14.PB
        /// </summary>
        public bool Chk23PB
        {
            get { return _chkPB; }
            set { _chkPB = value; }
        }
        /// <summary>
        /// 15.PS
        /// </summary>
        public bool Chk24PS
        {
            get { return _chkPS; }
            set { _chkPS = value; }
        }
        /// <summary>
        /// 16.振幅
        /// </summary>
        public bool Chk25Zsz
        {
            get { return _chkZsz; }
            set { _chkZsz = value; }
        }
        /// <summary>
        /// 17.A股流通市值
        /// </summary>
        public bool Chk26AGCirMarketValue
        {
            get { return _chkAGCirMarketValue; }
            set { _chkAGCirMarketValue = value; }
        }
        /// <summary>
        /// 18.B股流通市值
        /// </summary>
        public bool Chk27BGCirMarketValue
        {
            get { return _chkBGCirMarketValue; }
            set { _chkBGCirMarketValue = value; }
        }
        /// <summary>
        /// 19.总股本
        /// </summary>
        public bool Chk28TotalShare
        {
            get { return _chkTotalShare; }
            set { _chkTotalShare = value; }
        }
        /// <summary>
        /// 20.A股流通股本
        /// </summary>
        public bool Chk29AGCirMarketShare
        {
            get { return _chkAGCirMarketShare; }
            set { _chkAGCirMarketShare = value; }
        }
        /// <summary>
        /// 21.B股流通股本
        /// </summary>
        public bool Chk30BGCirMarketShare
        {
            get { return _chkBGCirMarketShare; }
            set { _chkBGCirMarketShare = value; }
        }
        /// <summary>
        /// 22.PCF
        /// </summary>
        public bool Chk31PCF
        {
            get { return _chkPCF; }
            set { _chkPCF = value; }
        }
        /// <summary>
        /// 23.TTM
        /// </summary>
        public bool Chk32TTM
        {
            // Any further bool property added here is picked up by GetSigleTitles without other
            // changes, but it needs its own reset line in Clear.
            get { return _chkTTM; }
            set { _chkTTM = value; }
        }
        
        
        
        /// <summary>
        /// 复权类别
        /// </summary>
        public ComplexRightType ComplexRightType
        {
            get { return _complexRightType; }
            set { _complexRightType = value; }
        }

        /// <summary>
        /// 复权基准
        /// </summary>
        public ComplexRightBase ComplexRightBase
        {
            get { return _complexRightBase; }
            set { _complexRightBase = value; }
        }

        /// <summary>
        /// 选择期间
        /// </summary>
        public int SelectCalcPeriodIndex
        {
            // This class does not tie these indexes to DtStart, DtEnd or CalcPeriod; each is set
            // and reset on its own.
            get { return _selectCalcPeriodIndex; }
            set { _selectCalcPeriodIndex = value; }
        }

        /// <summary>
        /// 开始日期的Index
        /// </summary>
        public int SelectStartIndex
        {
            get { return _selectStartIndex; }
            set { _selectStartIndex = value; }
        }

        /// <summary>
        /// 起始日期
        /// </summary>
        public DateTime DtStart
        {
            // Until set, DtStart is DateTime.MinValue and DtEnd is DateTime.MaxValue, so the range
            // spans every representable date.
            get { return _dtStart; }
            set { _dtStart = value; }
        }

        /// <summary>
        /// 结束日期的Index
        /// </summary>
        public int SelectEndIndex
        {
            get { return _selectEndIndex; }
            set { _selectEndIndex = value; }
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime DtEnd
        {
            get { return _dtEnd; }
            set { _dtEnd = value; }
        }

        /// <summary>
        /// 行情频度
        /// </summary>
        public CalculatePeriod CalcPeriod
        {
            get { return _calcPeriod; }
            set { _calcPeriod = value; }
        }

        /// <summary>
        /// 空值的格式
        /// </summary>
        public NullFormat NullFormat
        {
            get { return _nullFormat; }
            set { _nullFormat = value; }
        }

        /// <summary>
        /// 日期的格式类型
        /// </summary>
        public DateFormat DateFormat
        {
            // Passed to Utility.FormatDateValue when the ItemTime header formats each date.
            get { return _dateFormat; }
            set { _dateFormat = value; }
        }

        /// <summary>
        /// 文件类型
        /// </summary>
        public FileType FileType
        {
            get { return _fileType; }
            set { _fileType = value; }
        }


        /// <summary>
        /// 输出形式
        /// </summary>
        public OutputType OutputType
        {
            // Chooses the header layout in SecurityInfo.GetTitles. StockOneByOne (the default) and
            // Order give one row, ItemTime gives two and TimeItem gives three; any other value
            // gives none.
            get { return _outputType; }
            set { _outputType = value; }
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void Clear()
        {
            // Every assignment here mirrors a field initializer below, so a cleared object matches
            // a new one except that the list objects are reused, not replaced.
            _marketType = MarketType.Stock;
            // Empties the current list instances rather than allocating new ones, so any reference
            // a caller kept to them is emptied as well.
            _lstTotalSecurityCds.Clear();
            _lstTotalSecurityNms.Clear();
            _lstSearchSecurityCds.Clear();
            _lstSearchSecurityNms.Clear();

            // All 23 flags go back to false, so after Clear GetSigleTitles finds no set flag and
            // returns an empty array.
            _chkAll = false;
            _chkOpen = false;
            _chkSpj = false;
            _chkHigh = false;
            _chkLow = false;
            _chkZd = false;
            _chkZdf = false;
            _chkQSpj = false;
            _chkkJJ = false;
            _chkTVol = false;
            _chkValCny = false;
            _chkTurnRate = false;
            _chkPE = false;
            _chkPB = false;
            _chkPS = false;
            _chkZsz = false;

            _chkAGCirMarketValue = false;
            _chkBGCirMarketValue = false;
            _chkTotalShare = false;
            _chkAGCirMarketShare = false;
            _chkBGCirMarketShare = false;
            _chkPCF = false;
            _chkTTM = false;
            
            _complexRightType = ComplexRightType.After;
            _complexRightBase = ComplexRightBase.MarketInDay;
            _selectCalcPeriodIndex = 0;
            _selectStartIndex = 0;
            _selectEndIndex = 0;
            _dtStart = DateTime.MinValue;
            _dtEnd = DateTime.MaxValue;
            _calcPeriod = CalculatePeriod.Day;
            _nullFormat = NullFormat.None;
            _dateFormat = DateFormat.YYYY_MM_DD;
            _fileType = FileType.EXCEL;
            _outputType = OutputType.StockOneByOne;
        }


        MarketType _marketType = MarketType.Stock;
        /// <summary>
        /// The code and name lists start empty rather than null, so Clear and readers can use them
        /// without a check until a setter assigns something else.
        /// </summary>
        List<string> _lstTotalSecurityCds = new List<string>();//成份股
        List<string> _lstTotalSecurityNms = new List<string>();//成份股
        List<string> _lstSearchSecurityCds = new List<string>(); //选择的代码
        List<string> _lstSearchSecurityNms = new List<string>(); //选择的简称

        /// <summary>
        /// 选择项
        /// </summary>
        bool _chkAll = false;
        bool _chkOpen = false;
        bool _chkSpj = false;
        bool _chkHigh = false;
        bool _chkLow = false;
        bool _chkZd = false;
        bool _chkZdf = false;
        bool _chkQSpj = false;
        bool _chkkJJ = false;
        bool _chkTVol = false;
        bool _chkValCny = false;
        bool _chkTurnRate = false;
        bool _chkPE = false;
        bool _chkPB = false;
        bool _chkPS = false;
        bool _chkZsz = false;
        bool _chkAGCirMarketValue = false;
        bool _chkBGCirMarketValue = false;
        bool _chkTotalShare = false;
        bool _chkAGCirMarketShare = false;
        bool _chkBGCirMarketShare = false;
        bool _chkPCF = false;
        bool _chkTTM = false;

        /// <summary>
        /// These initializers repeat the values Clear assigns, so a change to one default must be
        /// made in both places.
        /// </summary>
        ComplexRightType _complexRightType = ComplexRightType.After;
        ComplexRightBase _complexRightBase = ComplexRightBase.MarketInDay;
        int _selectStartIndex = 0;
        int _selectEndIndex = 0;
        int _selectCalcPeriodIndex = 0;
        DateTime _dtStart = DateTime.MinValue;
        DateTime _dtEnd = DateTime.MaxValue;
        CalculatePeriod _calcPeriod = CalculatePeriod.Day;
        NullFormat _nullFormat = NullFormat.None;
        DateFormat _dateFormat = DateFormat.YYYY_MM_DD;
        FileType _fileType = FileType.EXCEL;
        OutputType _outputType = OutputType.StockOneByOne;
    }
}
