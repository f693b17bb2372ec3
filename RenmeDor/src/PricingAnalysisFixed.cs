using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZenraBex;

namespace RenmeDor
{
    /// <summary>
    /// 定价分析（固息债页）：输入债券代码，查询基本资料与现金流。代码在债券缓存中属于
    /// 另一息票类别时通过 BondTypeChanged 交给主窗体切到对应页。浮息、含权页由此派生。
    /// </summary>
    public class PricingAnalysisFixed : UserControl
    {
        public delegate void BondTypeChangedHandler(BondPrimaryInfo bondInfo);

        public event BondTypeChangedHandler BondTypeChanged;

        protected TextBox textBondCode;
        protected Button buttonQuery;
        protected UCGridTableView ucGridBaseInfo;
        protected UCGridTableView ucGridCashFlow;
        protected BondPrimaryInfo m_CurrentBondInfo;

        /// <summary>本页的息票类别</summary>
        protected virtual bool IsOwnKind(CouponKind kind)
        {
            return kind == CouponKind.Fixed;
        }

        /// <summary>现金流表头</summary>
        protected virtual string CashFlowHeader
        {
            get { return PricingAnalysisHelper.CashFlowHeader_GuXi; }
        }

        /// <summary>初始时分析的券</summary>
        protected virtual string DefaultBondCode
        {
            get { return "240901.IB"; }
        }

        public PricingAnalysisFixed()
        {
            Panel top = new Panel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.Add(new Label { Text = "债券代码", Location = new Point(8, 9), AutoSize = true });
            textBondCode = new TextBox { Location = new Point(70, 6), Size = new Size(120, 22) };
            buttonQuery = new Button { Text = "分析", Location = new Point(198, 5), Size = new Size(60, 24) };
            buttonQuery.Click += new EventHandler(buttonQuery_Click);
            top.Controls.Add(textBondCode);
            top.Controls.Add(buttonQuery);
            ucGridBaseInfo = new UCGridTableView { Dock = DockStyle.Top, Height = 80 };
            ucGridBaseInfo.CreateGridControl(GridShowStyle.GridView, "emCode|债券代码,bondName|债券简称,bondType|债券类型,couponRate|票面利率(%),dueDate|到期日");
            ucGridCashFlow = new UCGridTableView { Dock = DockStyle.Fill };
            ucGridCashFlow.CreateGridControl(GridShowStyle.GridView, CashFlowHeader);
            this.Controls.Add(ucGridCashFlow);
            this.Controls.Add(ucGridBaseInfo);
            this.Controls.Add(top);
        }

        /// <summary>首次打开：分析默认券。</summary>
        public void InitData()
        {
            textBondCode.Text = DefaultBondCode;
            Query();
        }

        /// <summary>主窗体切到本页后分析给定的券。</summary>
        public void ModifyCurrentBondInfo(BondPrimaryInfo bondInfo)
        {
            m_CurrentBondInfo = bondInfo;
            textBondCode.Text = bondInfo.BondCode;
            Query();
        }

        private void buttonQuery_Click(object sender, EventArgs e)
        {
            string code = textBondCode.Text.Trim();
            BondPrimaryInfo info = null;
            if (code.Length == 0 || CacheBondInfo.CacheBondPrimaryList == null || !CacheBondInfo.CacheBondPrimaryList.TryGetValue(code, out info))
            {
                MessageBox.Show(this, "债券信息不包含此债券：" + code, "提示");
                return;
            }
            if (!IsOwnKind(info.BondType))
            {
                if (BondTypeChanged != null)
                {
                    BondTypeChanged(info);
                }
                return;
            }
            ModifyCurrentBondInfo(info);
        }

        protected void Query()
        {
            string code = textBondCode.Text.Trim();
            PricingAnalysisHelper.QueryBondBaseInfo(BindBaseInfo, code, "emCode,bondName,bondType,couponRate,dueDate");
            PricingAnalysisHelper.QueryCashFlowData(BindCashFlow, code, null, CashFlowHeader == PricingAnalysisHelper.CashFlowHeader_FuXi);
        }

        private void BindBaseInfo(DataTable dt)
        {
            ucGridBaseInfo.GridRefreshDataSource(dt);
        }

        private void BindCashFlow(DataTable dt)
        {
            ucGridCashFlow.GridRefreshDataSource(dt);
        }
    }
}
