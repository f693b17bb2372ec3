using System;
using System.Windows.Forms;
using CyriTo;

namespace RenmeDor
{
    /// <summary>
    /// 可转债条款页：承载 ConvertibleBondAnalysisProvision（条款进度、回售/赎回/修正/利率条款、余额提醒）。
    /// 选中“债股走势对照”时画转债与其正股的分时走势；转债取自 URL 参数 bondCode（如 EM://ConvertibleBondProvisionMain?bondCode=240903），
    /// 没有时取条款进度表选中行的债券，再没有时取 240903。
    /// </summary>
    public class ConvertibleBondProvisionMain : ControlBase
    {
        private readonly ConvertibleBondAnalysisProvision provision;

        public ConvertibleBondProvisionMain()
        {
            provision = new ConvertibleBondAnalysisProvision { Dock = DockStyle.Fill };
            provision.TabControlSelectedQuotationPage += new ConvertibleBondAnalysisProvision.TabControlSelectedQuotationPageHandler(provision_TabControlSelectedQuotationPage);
            this.Controls.Add(provision);
        }

        private void provision_TabControlSelectedQuotationPage(EMTabPageChangedEventArgs e)
        {
            int bondCode;
            string code = Parameters != null && Parameters["bondCode"] != null ? Parameters["bondCode"].ToString() : SelectedBond();
            if (!int.TryParse(code.Split('.')[0], out bondCode))
            {
                bondCode = 240903;
            }
            provision.SetQuoteTrendCode(0, bondCode);
        }

        /// <summary>条款进度表选中行的债券代码（无则为空）</summary>
        private string SelectedBond()
        {
            UCGridTableView progress = provision.Controls.Find("ucGridProvisionProgress", true).Length > 0 ? provision.Controls.Find("ucGridProvisionProgress", true)[0] as UCGridTableView : null;
            if (progress == null || progress.GridView == null || progress.GridView.FocusedRowHandle < 0)
            {
                return string.Empty;
            }
            object value = progress.GridView.GetRowCellValue(progress.GridView.FocusedRowHandle, "Column0");
            return value == null ? string.Empty : value.ToString();
        }
    }
}
