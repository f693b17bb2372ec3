using System.Data;

namespace RenmeDor.BillMarket
{
    /// <summary>
    /// Shibor 报价的筛选面板：报价机构、报价类型、期限；历史页多一列成交时间，并显示起止日期。
    /// </summary>
    public class UCFilterCombox2 : UCFilterComboxBase
    {
        private System.Windows.Forms.ComboBox cmbOrg, cmbType, cmbTerm;

        public UCFilterCombox2()
        {
            cmbOrg = AddCombox("报价机构");
            cmbType = AddCombox("报价类型");
            cmbTerm = AddCombox("期限");
        }

        protected override void FillChoices(DataTable dt)
        {
            FillDistinct(cmbOrg, dt, Col(1));
            FillDistinct(cmbType, dt, Col(2));
            FillDistinct(cmbTerm, dt, Col(3));
        }

        protected override void ApplyFilter(DataTable dt)
        {
            KeepValue(dt, Col(1), cmbOrg);
            KeepValue(dt, Col(2), cmbType);
            KeepValue(dt, Col(3), cmbTerm);
        }
    }
}
