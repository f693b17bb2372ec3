/*
 * A parameter control for picking a report year and a quarter-end date, stored together as one
 * date string such as "2015-6-30" in DataType.DefaultValue. InitializeData must run before Load,
 * because it sets DataType and builds the two item lists that Load searches when it preselects
 * items from the stored value. Load attaches the SelectedIndexChanged handlers only after that
 * preselection. From then on, changing either box rebuilds the stored string and raises
 * _chengedEvent. The mouse and key handlers only decide whether focus stays on a combo box or
 * moves via SetOkButtonFocus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanraVel;
using LordeRex.Entity;

namespace LordeRex.ParameterForm.Office
{
    public partial class OfficeSingleReportDataParaFrm : BaseUserControl
    {
        /// <summary>
        /// Quarter items whose Value is a "-month-day" suffix ("-3-31", "-6-30", "-9-30",
        /// "-12-31"), appended directly to a year to form the stored date.
        /// </summary>
        private List<DropDownItem> reportQuartor;
        /// <summary>
        /// Year items, newest first, whose Value is the bare four-digit year that Load compares
        /// against.
        /// </summary>
        private List<DropDownItem> reportYear;

        /// <summary>
        /// The SelectedIndexChanged handlers are not attached here; Load attaches them after it
        /// preselects items.
        /// </summary>
        public OfficeSingleReportDataParaFrm()
        {
            InitializeComponent();
            // 添加报告期Load事件
            this.Load += new EventHandler(SingleReportDataParaFrm_Load);
            //添加鼠标和键盘事件
            this.cobox_year.MouseUp += new MouseEventHandler(cobox_year_MouseUp);
            this.cobox_year.KeyDown += new KeyEventHandler(cobox_year_KeyDown);
            this.cobox_quarterly.MouseUp += new MouseEventHandler(cobox_quarterly_MouseUp);
            this.cobox_quarterly.KeyDown += new KeyEventHandler(cobox_quarterly_KeyDown);
        }
        /// <summary>
        /// Return is acted on only while the drop-down is open; otherwise the key is left to the
        /// editor.
        /// </summary>
        private void cobox_quarterly_KeyDown(object sender, KeyEventArgs e)
        {
            if (cobox_quarterly.IsPopupOpen && e.KeyCode == Keys.Return)
            {
                SetOkButtonFocus();
            }
        }

        /// <summary>
        /// With the drop-down open, focus stays on the combo; when it is closed, focus goes to
        /// SetOkButtonFocus.
        /// </summary>
        private void cobox_quarterly_MouseUp(object sender, MouseEventArgs e)
        {
            if (cobox_quarterly.IsPopupOpen)
            {
                this.cobox_quarterly.Focus();
            }
            else
            {
                SetOkButtonFocus();
            }
        }

        private void cobox_year_KeyDown(object sender, KeyEventArgs e)
        {
            if (cobox_year.IsPopupOpen && e.KeyCode == Keys.Return)
            {
                SetOkButtonFocus();
            }
        }

        private void cobox_year_MouseUp(object sender, MouseEventArgs e)
        {
            if (cobox_year.IsPopupOpen)
            {
                this.cobox_year.Focus();
            }
            else
            {
                SetOkButtonFocus();
            }
        }

        /// <summary>
        /// Nothing is stored until both boxes have a selected item. Year
        /// "2015" plus quarter "-6-30" stores "2015-6-30", which Load reads back with
        /// DateTime.TryParse.
        /// </summary>
        private void cobox_quarterly_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownItem yearItem = cobox_year.SelectedItem as DropDownItem;
            DropDownItem quarterItem = cobox_quarterly.SelectedItem as DropDownItem;
            if (yearItem == null || quarterItem == null) return;
            string year = yearItem.Value;
            string quarterly = quarterItem.Value;
            DataType.DefaultValue = year + quarterly;
            if (_chengedEvent != null) _chengedEvent(sender, e);
        }

        private void cobox_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same computation as the quarter handler, so changing either box rebuilds the whole
            // string, e.g. year "2020" with quarter "-12-31" gives "2020-12-31".
            DropDownItem yearItem = cobox_year.SelectedItem as DropDownItem;
            DropDownItem quarterItem = cobox_quarterly.SelectedItem as DropDownItem;
            if (yearItem == null || quarterItem == null) return;
            string year = yearItem.Value;
            string quarterly = quarterItem.Value;
            DataType.DefaultValue = year + quarterly;
            // Raised only after DefaultValue is written, so listeners read the new value.
            if (_chengedEvent != null) _chengedEvent(sender, e);
        }

        void SingleReportDataParaFrm_Load(object sender, EventArgs e)
        {
            //根据DefaultValue中的值进行显示默认Item
            string defaultValue = DataType.DefaultValue.ToString();
            DateTime date;
            string year = string.Empty;
            string endday = string.Empty;
            // A parsable date keeps only year, month and day, with no leading zeros, so
            // "2015-06-30" becomes year "2015" and "-6-30", matching the item Value exactly.
            if (DateTime.TryParse(defaultValue, out date))
            {
                year = date.Year.ToString();
                endday = string.Format("-{0}-{1}", date.Month, date.Day);
            }
            else if (defaultValue != null && defaultValue.Length == 9)
            {
                year = defaultValue.Substring(0, 4);
                endday = defaultValue.Substring(5, 4);
                switch (endday)
                {
                    case "第四季度":
                        endday = "-12-31";
                        break;
                    case "第一季度":
                        endday = "-3-31";
                        break;
                    case "第二季度":
                        endday = "-6-30";
                        break;
                    case "第三季度":
                        endday = "-9-30";
                        break;
                    // Any unrecognised name falls back to the fourth quarter's end.
                    default:
                        endday = "-12-31";
                        break;
                }

            }
            // If neither form matched, nothing is preselected. A year outside the list also leaves
            // its box empty, and the handlers store nothing until both boxes have a selection.
            if (year != string.Empty && endday != string.Empty)
            {
                foreach (DropDownItem temp in reportYear)
                {
                    if (temp.Value == year)
                    {
                        cobox_year.SelectedItem = temp;
                        break;
                    }
                }
                foreach (DropDownItem temp in reportQuartor)
                {
                    if (temp.Value == endday)
                    {
                        cobox_quarterly.SelectedItem = temp;
                        break;
                    }
                }
            }
            //滞后赋值
            cobox_year.SelectedIndexChanged += new EventHandler(cobox_year_SelectedIndexChanged);
            // Attaching here keeps the preselection above from rewriting DefaultValue or raising
            // _chengedEvent.
            cobox_quarterly.SelectedIndexChanged += new EventHandler(cobox_quarterly_SelectedIndexChanged);
        }

        /// <summary>
        /// 初始化界面数据  年份(1990～现在年份）和季度（-3-31，-6-30,-9-30,-12-31）
        /// </summary>
        /// <param name="_objParam"></param>
        public override void InitializeData(ObjectParamter _objParam)
        {
            // Load reads DataType.DefaultValue, so this must be set before the control loads.
            DataType = _objParam;
            //初始化年份
            reportYear = new List<DropDownItem>();
            int minYear = 1990;
            int thisYear = DateTime.Now.Year;
            // Counts down from the current year to 1990, so the list has (thisYear − 1990 + 1)
            // items and the newest year comes first.
            for (int i = thisYear; i >= minYear; i--)
            {
                DropDownItem item = new DropDownItem();
                item.Name = i.ToString() + "年";
                item.Value = i.ToString();
                reportYear.Add(item);
            }
            // AddRange appends to whatever items the editor already holds.
            cobox_year.Properties.Items.AddRange(reportYear.ToArray());

            //初始化季度
            reportQuartor = new List<DropDownItem>();
            //第一季度
            DropDownItem firstQuarter = new DropDownItem();
            firstQuarter.Name = "第一季度";
            firstQuarter.Value = "-3-31";
            reportQuartor.Add(firstQuarter);
            //第二季度
            DropDownItem secondQuarter = new DropDownItem();
            secondQuarter.Name = "第二季度";
            secondQuarter.Value = "-6-30";
            reportQuartor.Add(secondQuarter);
            //第三季度
            DropDownItem thirdQuarter = new DropDownItem();
            thirdQuarter.Name = "第三季度";
            thirdQuarter.Value = "-9-30";
            reportQuartor.Add(thirdQuarter);
            //第四季度
            DropDownItem fourthQuarter = new DropDownItem();
            fourthQuarter.Name = "第四季度";
            fourthQuarter.Value = "-12-31";
            reportQuartor.Add(fourthQuarter);

            // Quarters are listed in calendar order. Load matches them by Value, so the suffix
            // strings must stay identical to what the handlers concatenate.
            cobox_quarterly.Properties.Items.AddRange(reportQuartor.ToArray());
        }

        /// <summary>
        /// Changes only the year label's text; the quarter label is untouched.
        /// </summary>
        public void SetTitle(string text)
        {
            lb_year.Text = text;
        }
    }
}
