/*
 * A modal dialog that collects the parameters for a comparison query: industry levels, a start and
 * end year, enterprise scales, value types and a year-on-year flag. The constructor seeds the
 * result dictionaries so they match the checkboxes' initial states. A caller may narrow the year
 * range with SetMaxAndMinDate or copy another instance's choices with SetValue before showing the
 * form. On OK, btnOK_Click rebuilds the dictionaries from the checkboxes, rejects any empty group
 * and sets DialogResult.OK. The two spinners' change handlers and the date setters cooperate to
 * keep the start year no later than the end year.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using CyriTo;
using SelraDex;

using DorsaTec;
using EvvaTra;


namespace EvvaTra
{
    public partial class SetContrastParameter : EMBaseForm
    {
         
        /// <summary>
        /// Backing fields for the date properties; they change only through those setters.
        /// </summary>
        private int _startDate;
        private int _endDate;
        /// <summary>
        /// The designer file's Dispose clears this dictionary and _valueDatas, so a caller still
        /// holding the reference sees them empty after the form is disposed.
        /// </summary>
        private Dictionary<string, string> _levelDatas = new Dictionary<string, string>();
        private Dictionary<string, string> _valueDatas = new Dictionary<string, string>();
        private Dictionary<string, string> _industryScaleDatas = new Dictionary<string, string>();
        private bool _isContrast;
        /// <summary>
        /// Resolved when the instance is created; used only to show the validation messages in
        /// btnOK_Click.
        /// </summary>
        IApp _app = ServiceHelper.GetService<IApp>();
        public int StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                // The end spinner is raised before the start spinner is set. Otherwise
                // spStartDate_EditValueChanging would cancel a start above the current end. For
                // example, with end 2005, StartDate = 2008 moves the end to 2008 and then the
                // start. Only the spinner moves; _endDate keeps its value.
                if (spEndDate.Value < value)
                {
                    spEndDate.Value = value;
                }
                spStartDate.Value = value;
            }
        }
        public int EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                // This mirrors StartDate: the start is lowered first, so
                // spEndDate_EditValueChanging does not cancel a 4-digit end below the start. For
                // example, with start 2010, EndDate = 2006 sets both spinners to 2006.
                if (spStartDate.Value > value)
                {
                    spStartDate.Value = value;
                }
                spEndDate.Value = value;
            }
        }
        public Dictionary<string, string> LevelDatas
        {
            get { return _levelDatas; }
            set { _levelDatas = value; }
        }
        public Dictionary<string, string> ValueDatas
        {
            get { return _valueDatas; }
            set { _valueDatas = value; }
        }

        public Dictionary<string, string> IndustryScaleDatas
        {
            get { return _industryScaleDatas; }
            set { _industryScaleDatas = value; }
        }
        public bool IsContrast
        {
            get { return _isContrast; }
            set { _isContrast = value; }
        }
        public SetContrastParameter()
        {
            InitializeComponent();
            InitDefaultData();
        }
        /// <summary>
        /// Gives both spinners the same bounds and replaces the designer's ranges (start 2000–9999,
        /// end 2000–2100). For example, (2005, 2015) limits both spinners to those years.
        /// </summary>
        public void SetMaxAndMinDate(int startDate, int endDate)
        {
            spStartDate.Properties.MinValue = startDate;
            spStartDate.Properties.MaxValue = endDate;

            spEndDate.Properties.MinValue = startDate;
            spEndDate.Properties.MaxValue = endDate;
        }
        /// <summary>
        /// The defaults match the designer's initial check states: all four levels, only the
        /// average value (tag "3") and only the all-industry scale (tag "000"). The properties are
        /// therefore valid even if OK is never pressed.
        /// </summary>
        private void InitDefaultData()
        {

            LevelDatas = new Dictionary<string, string>();
            ValueDatas = new Dictionary<string, string>();
            _industryScaleDatas = new Dictionary<string, string>();

            LevelDatas.Add("一级", "一级");
            LevelDatas.Add("二级", "二级");
            LevelDatas.Add("三级", "三级");
            LevelDatas.Add("四级", "四级");

            ValueDatas.Add("平均值", "3");

            _industryScaleDatas.Add("全行业", "000");

        }
        /// <summary>
        /// Each group is cleared and refilled in the order levels, scales, values. If a group comes
        /// out empty, the method shows a message and returns without closing, and the groups
        /// already processed keep their new contents.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        { 
            IsContrast = chConstrast.Checked;
            _levelDatas.Clear();
            if (chLevel1.Checked)
            {
                // For levels, the trimmed caption is both key and value; the other groups use the
                // Tag as the value.
                _levelDatas.Add(chLevel1.Text.Trim(), chLevel1.Text.Trim());

            }

            if (chLevel2.Checked)
            {
                _levelDatas.Add(chLevel2.Text.Trim(), chLevel2.Text.Trim());

            }
            if (chLevel3.Checked)
            {
                _levelDatas.Add(chLevel3.Text.Trim(), chLevel3.Text.Trim());

            }
            if (chLevel4.Checked)
            {
                _levelDatas.Add(chLevel4.Text.Trim(), chLevel4.Text.Trim());

            }
            if (_levelDatas.Count==0)
            {
                _app.ShowMessageBox("提示",  "行业选择不能为空!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return ;
            }
 

            #region"1"
            _industryScaleDatas.Clear();
            if (chIndustry1.Checked)
            {
                _industryScaleDatas.Add(chIndustry1.Text.Trim(), chIndustry1.Tag.ToString().Trim());

            }
            if (chIndustry2.Checked)
            {
                _industryScaleDatas.Add(chIndustry2.Text.Trim(), chIndustry2.Tag.ToString().Trim());

            }

            if (chIndustry3.Checked)
            {
                _industryScaleDatas.Add(chIndustry3.Text.Trim(), chIndustry3.Tag.ToString().Trim());

            }
            if (chIndustry4.Checked)
            {
                _industryScaleDatas.Add(chIndustry4.Text.Trim(), chIndustry4.Tag.ToString().Trim());

            }
            if (_industryScaleDatas.Count == 0)
            {
                _app.ShowMessageBox("提示",  "企业选择不能为空!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return ;
            }
            _valueDatas.Clear();
            if (chValue1.Checked)
            {
                _valueDatas.Add(chValue1.Text.Trim(), chValue1.Tag.ToString().Trim());

            }
            if (chValue2.Checked)
            {
                _valueDatas.Add(chValue2.Text.Trim(), chValue2.Tag.ToString().Trim());

            }

            if (chValue3.Checked)
            {
                _valueDatas.Add(chValue3.Text.Trim(), chValue3.Tag.ToString().Trim());

            }
            if (chValue4.Checked)
            {
                _valueDatas.Add(chValue4.Text.Trim(), chValue4.Tag.ToString().Trim());

            }
            if (chValue5.Checked)
            {
                _valueDatas.Add(chValue5.Text.Trim(), chValue5.Tag.ToString().Trim());

            }
            if (_valueDatas.Count == 0)
            {
                _app.ShowMessageBox("提示",  "值类型选择不能为空!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            #endregion

            // These go through the property setters, so the spinners are written again along with
            // the backing fields. int.Parse requires the spinner text to be numeric.
            StartDate = int.Parse(spStartDate.Text);
            EndDate = int.Parse(spEndDate.Text);
            DialogResult = DialogResult.OK;
            Close();
        }
 

        /// <summary>
        /// Closes without touching any property, so the caller's earlier results stay as they were.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void spStartDate_Click(object sender, EventArgs e)
        {
            
        }

        private void spStartDate_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// Two rules apply. A complete 4-digit value below the start is cancelled, while partial
        /// input such as "20" passes because its length is not 4. Any value whose text is longer
        /// than the start's is also cancelled: with start 2010, "20101" is rejected. A value that
        /// fails to parse is allowed through.
        /// </summary>
        private void spEndDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                if (int.Parse(e.NewValue.ToString()) < spStartDate.Value
                   && e.NewValue.ToString().Length == 4)
                {
                    e.Cancel = true;
                }
                if (e.NewValue.ToString().Length > spStartDate.Value.ToString().Length)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Cancels a start later than the current end. Unlike the end handler, a value that fails
        /// to parse is also cancelled.
        /// </summary>
        private void spStartDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                if (int.Parse(e.NewValue.ToString()) > spEndDate.Value)
                {
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Copies dates through the setters first so the ordering rules apply. It then copies only
        /// the end maximum and the start minimum, and then the checkbox states. The dictionaries
        /// are not copied; they are rebuilt on the next OK.
        /// </summary>
        public void SetValue(SetContrastParameter setContrastParameter)
        {
            
            StartDate = setContrastParameter.StartDate;
            EndDate = setContrastParameter.EndDate;
            spEndDate.Properties.MaxValue = setContrastParameter.spEndDate.Properties.MaxValue;
            spStartDate.Properties.MinValue = setContrastParameter.spStartDate.Properties.MinValue;
            chConstrast.Checked = setContrastParameter.chConstrast.Checked;

            chIndustry1.Checked = setContrastParameter.chIndustry1.Checked;
            chIndustry2.Checked = setContrastParameter.chIndustry2.Checked;
            chIndustry3.Checked = setContrastParameter.chIndustry3.Checked;
            chIndustry4.Checked = setContrastParameter.chIndustry4.Checked;

            chValue1.Checked = setContrastParameter.chValue1.Checked;
            chValue2.Checked = setContrastParameter.chValue2.Checked;
            chValue3.Checked = setContrastParameter.chValue3.Checked;
            chValue4.Checked = setContrastParameter.chValue4.Checked;
            chValue5.Checked = setContrastParameter.chValue5.Checked;


            chLevel1.Checked = setContrastParameter.chLevel1.Checked;
            chLevel2.Checked = setContrastParameter.chLevel2.Checked;
            chLevel3.Checked = setContrastParameter.chLevel3.Checked;
            chLevel4.Checked = setContrastParameter.chLevel4.Checked;


        }

        /// <summary>
        /// After a value is committed, an end below the start is raised to equal the start, which
        /// catches values the changing handler let through.
        /// </summary>
        private void spEndDate_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (spEndDate.Value<spStartDate.Value)
                {
                    spEndDate.Value = spStartDate.Value;
                }
            }
            catch (Exception)
            {
                
            }
        }
    }
}
