/*
 * Lets the user pick a date range, a frequency, trading or calendar days, sort order, display
 * format and fill direction, and writes the resulting dates into the worksheet at the cell given
 * by ExcelHelper.CreateActivateSingleCell. On submit, GetSelectedData reads the radio buttons and
 * chooses one of three sources: a direct trading-day query for daily trading days, the cached
 * TradeDayList thinned by GetStep for other trading-day frequencies, or calculation.GetDate for
 * calendar days. FillRange then writes the array using the format from GetDataFormat. The
 * trading-day cache is a static field, so every instance of the form shares it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GaldaLix;
using GaldaLix.OfficeData;
using GaldaLix.OfficeData.DatabaseBLL;
using GalraNix.Helper;
using Microsoft.Office.Interop.Excel;
using RenreLin.Utils;
using System.Data;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 交易日筛选窗体类
    /// 可用于单元格日期插入选择
    /// </summary>
    public partial class InsertCodeDate : Form
    {
        /// <summary>
        /// Used both to turn query tables into arrays and to generate calendar-day sequences.
        /// </summary>
        CommonCalculation calculation = new CommonCalculation("ReportSelf");

        /// <summary>
        /// 交易日序列
        /// </summary>
        private static List<int> dayList;

        public InsertCodeDate()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the picker control only exists once the
            // designer code has created it.
            dateRangePicker.Init();
        }

        private void sbCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void sbSubmit_Click(object sender, EventArgs e)
        {
            object[,] selectedData = this.GetSelectedData();

            // When no array comes back, the form stays open and nothing is written.
            if (selectedData != null)
            {
                Range singleCell = ExcelHelper.CreateActivateSingleCell();
                int rowCount = selectedData.GetLength(0);
                int colCount = selectedData.GetLength(1);
                // An empty array writes nothing, but the form still closes below.
                if (rowCount > 0 && colCount > 0)
                {
                    string dataFormat = this.GetDataFormat();
                    ExcelHelper.FillRange(singleCell, selectedData, dataFormat, true);
                }
                this.Close();
            }
        }

        /// <summary>
        /// 交易日序列
        /// </summary>
        public List<int> TradeDayList
        {
            get
            {
                // Loaded once, on first use or when the list is empty, and covering 1990-01-01 up
                // to the load moment. Days after that moment are not added while the list is
                // non-empty.
                if (dayList == null || 0 == dayList.Count)
                {
                    dayList = null;
                    DataTable dt = IndicatorBLL.GetTradingDayByTag(new DateTime(1990, 1, 1), DateTime.Now, true);
                    dayList = new List<int>(dt.Rows.Count);

                    DateTime date;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Rows whose first column does not parse as a date are skipped. Each date
                        // is stored as an int, e.g. 2012-02-18 becomes 20120218.
                        if (DateTime.TryParse(dt.Rows[i][0].ToString(), out date))
                            dayList.Add(int.Parse(date.ToString("yyyyMMdd")));
                    }
                }

                return dayList;
            }
        }

        /// <summary>
        /// 获取选中的时间数据
        /// </summary>
        private object[,] GetSelectedData()
        {
            object[,] selectedData = null;

            bool bulkFilling = this.rdbFilledAtBelow.Checked;
            bool tradingDay = this.rdbTradeDate.Checked;
            int dataInterval = this.GetDataInterval();
            bool ascending = this.rdbAscend.Checked;

            DateTime startTime = this.dateRangePicker.StartValue;
            DateTime endTime = this.dateRangePicker.EndValue;

            // The calendar branch passes bulkFilling and the interval code straight to GetDate.
            // The trading branches depend on the interval.
            if (tradingDay)
            {
                // Daily trading days come straight from the range query. Only when filling to the
                // right is the array passed through ConvertArrayFormal.
                if (0 == dataInterval)
                {
                    selectedData = calculation.ConvertDataTableToArray(
                           IndicatorBLL.GetTradingDayByTag(startTime, endTime, ascending));
                    if (!bulkFilling)
                    {
                        selectedData = calculation.ConvertArrayFormal(selectedData);
                    }
                }
                else
                {
                    // Non-daily trading days are picked from the full cached list by step. The
                    // fill direction is handed over with it.
                    selectedData = GalraNix.Helper.CommonCalculation.GetTargetTradeDayList(this.TradeDayList, 
                        startTime, endTime, this.GetStep(), ascending, bulkFilling);
                }
            }
            else
                selectedData = calculation.GetDate(startTime, endTime, ascending, bulkFilling, dataInterval);

            return selectedData;
        }

        /// <summary>
        /// 获取筛选区中日期间隔方式
        /// </summary>
        private int GetDataInterval()
        {
            // Codes run from 0 (day) to 5 (year) in radio-button order. If none is checked the
            // result is 0, which also selects the direct-query path above.
            int dataInterval = 0;
            if (this.rdbDay.Checked)
                dataInterval = 0;
            else if (this.rdbWeek.Checked)
                dataInterval = 1;
            else if (this.rdbMonth.Checked)
                dataInterval = 2;
            else if (this.rdbQuarter.Checked)
                dataInterval = 3;
            else if (this.rdbHalfYear.Checked)
                dataInterval = 4;
            else if (this.rdbYear.Checked)
                dataInterval = 5;
            return dataInterval;
        }

        /// <summary>
        /// 获取筛选区中日期间隔步长
        /// </summary>
        private CommonCalculation.em_Step GetStep()
        {
            // Follows the same button order as GetDataInterval. It is used only for non-daily
            // trading days.
            CommonCalculation.em_Step step = CommonCalculation.em_Step.Day;
            if (this.rdbWeek.Checked)
                step = CommonCalculation.em_Step.Week;
            else if (this.rdbMonth.Checked)
                step = CommonCalculation.em_Step.Month;
            else if (this.rdbQuarter.Checked)
                step = CommonCalculation.em_Step.Quarter;
            else if (this.rdbHalfYear.Checked)
                step = CommonCalculation.em_Step.HalfYear;
            else if (this.rdbYear.Checked)
                step = CommonCalculation.em_Step.Year;
            return step;
        }

        /// <summary>
        /// 获取日期显示格式
        /// </summary>
        private string GetDataFormat()
        {
            // These are lowercase Excel number-format codes. The hyphen form is the default when
            // no button is checked.
            string format = "yyyy-mm-dd";
            if (this.rdbYYYYMMDD.Checked)
                format = "yyyymmdd";
            else if (this.rdbYYYYMMDDwithComma.Checked)
                format = "yyyy-mm-dd";
            else if (this.rdbYYYYMMDDwithSlash.Checked)
                format = "yyyy/mm/dd";
            return format;
        }

        /// <summary>
        /// 处理键盘按下时的事件,用于Escape取消窗口
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const int WM_KEYDOWN = 0x0100;
            const int WM_SYSKEYDOWN = 0x0104;

            // Only key-down and system-key-down messages are examined, and only Escape acts on
            // them. The method returns false for every key, so each key is reported as unhandled
            // and goes on to normal processing.
            if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        this.Close();
                        break;
                }
            }
            return false;
        }
    }
}
