using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.BaseControls.Items.InvestmentMarket
{
    /// <summary>
    /// 理财产品发行市场查询栏: date range (issue date, or maturity date after ControlsChange), cycle (周/月/季) and
    /// the measure (发行规模/发行数量) of the pie and bar charts of the investment-market panel.
    /// </summary>
    public class SCSerchBar : UserControl
    {
        public LabelControl label;
        public DateEdit StartDate;
        public DateEdit EndDate;
        public ComboBoxEdit CycleBox;
        public ComboBoxEdit SelctionBox;
        private LabelControl _toLabel;

        /// <summary>
        /// "pie" or "bar": which chart the next GetBarFilterMode is for.
        /// </summary>
        public string flag = "pie";

        public SCSerchBar()
        {
            label = new LabelControl { Text = "发行日期", Location = new Point(6, 6), AutoSize = true };
            StartDate = new DateEdit { Location = new Point(70, 3), Width = 100 };
            _toLabel = new LabelControl { Text = "至", Location = new Point(176, 6), AutoSize = true };
            EndDate = new DateEdit { Location = new Point(194, 3), Width = 100 };
            CycleBox = new ComboBoxEdit { Location = new Point(306, 3), Width = 60 };
            CycleBox.Properties.Items.AddRange(new object[] { "周", "月", "季" });
            SelctionBox = new ComboBoxEdit { Location = new Point(376, 3), Width = 90 };
            SelctionBox.Properties.Items.AddRange(new object[] { "发行规模", "发行数量" });
            DateTime today = DorsaTec.DataQuery.ServerSysTime.Date;
            StartDate.DateTime = today.AddYears(-1);
            EndDate.DateTime = today;
            CycleBox.SelectedIndex = 1;
            SelctionBox.SelectedIndex = 0;
            Height = 28;
            Controls.AddRange(new Control[] { label, StartDate, _toLabel, EndDate, CycleBox, SelctionBox });
        }

        /// <summary>
        /// Switches the bar to the maturity-date range (收益到期日).
        /// </summary>
        public void ControlsChange()
        {
            label.Text = "收益到期日";
        }

        /// <summary>
        /// Date range and cycle filters, plus the statistic to run as a "statisticsEngName" entry (taken out again
        /// by the panel): maturity-date bar ...5, pie ...3/...4 and bar ...1/...2 by the measure chosen.
        /// </summary>
        public List<FilterMode> GetBarFilterMode()
        {
            var list = new List<FilterMode>
            {
                new FilterMode("DAT_XSKAISHIDATE", FILTER.DAYUDENGYU, StartDate.DateTime.ToString("yyyy-MM-dd")),
                new FilterMode("DAT_XSJIESHUDATE", FILTER.XIAOYUDENGYU, EndDate.DateTime.ToString("yyyy-MM-dd")),
                new FilterMode("STR_TIMETYPE", FILTER.DENGYU, CycleBox.SelectedIndex == 0 ? "周" : CycleBox.SelectedIndex == 1 ? "月" : "季")
            };
            string statistic;
            if (label.Text == "收益到期日") statistic = "FSPE_FAXINGSHICHANGINFO5";
            else if (flag == "bar") statistic = SelctionBox.SelectedIndex != 0 ? "FSPE_FAXINGSHICHANGINFO2" : "FSPE_FAXINGSHICHANGINFO1";
            else statistic = SelctionBox.SelectedIndex != 0 ? "FSPE_FAXINGSHICHANGINFO4" : "FSPE_FAXINGSHICHANGINFO3";
            list.Add(new FilterMode("statisticsEngName", FILTER.DENGYU, statistic));
            return list;
        }
    }
}
