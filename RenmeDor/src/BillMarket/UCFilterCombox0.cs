using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor.BillMarket
{
    /// <summary>
    /// 转贴现/回购报价的筛选面板：期限（BillMarketHelper.BillTerm 的区间）、承兑行类型、票据类型；
    /// 历史页（BlnShowDateControl）多一列成交时间，并显示起止日期。
    /// </summary>
    public class UCFilterCombox0 : UCFilterComboxBase
    {
        private ComboBox cmbTerm, cmbBank, cmbBillType;

        public UCFilterCombox0()
        {
            cmbTerm = AddCombox("期限");
            foreach (string term in BillMarketHelper.BillTerm.Split('|'))
            {
                cmbTerm.Items.Add(term.Replace('，', '-'));
            }
            cmbTerm.Items.RemoveAt(cmbTerm.Items.Count - 1);
            cmbTerm.Items.RemoveAt(1); // BillTerm 自带的“全部”：选项序号与 BillTerm 的区间序号一致
            cmbTerm.SelectedIndex = 0;
            cmbBank = AddCombox("承兑行类型");
            cmbBillType = AddCombox("票据类型");
        }

        protected override void FillChoices(DataTable dt)
        {
            FillDistinct(cmbBank, dt, Col(5));
            FillDistinct(cmbBillType, dt, Col(6));
        }

        protected override void ApplyFilter(DataTable dt)
        {
            KeepValue(dt, Col(5), cmbBank);
            KeepValue(dt, Col(6), cmbBillType);
            if (cmbTerm.SelectedIndex > 0 && dt.Columns.Contains(Col(2)))
            {
                string[] bounds = BillMarketHelper.BillTerm.Split('|')[cmbTerm.SelectedIndex].Replace("天", "").Split('，');
                double low, high = 0;
                bool hasLow = double.TryParse(bounds[0], out low);
                bool hasHigh = bounds.Length > 1 && double.TryParse(bounds[1], out high);
                foreach (DataRow row in dt.Select())
                {
                    double days;
                    if (!double.TryParse(row[Col(2)].ToString(), out days) || (hasLow && days <= low) || (hasHigh && days > high))
                    {
                        row.Delete();
                    }
                }
                dt.AcceptChanges();
            }
        }
    }
}
