using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;

namespace RenmeDor
{
    /// <summary>
    /// 买断式回购多券分析：“添加债券”打开 OutrightRepoMultiBondAdd 逐只录入买断式回购交易，
    /// 录入结果（每券一行：首次/到期交易的净价、全价、收益率，期间买卖）列在表中；“保存并计算”后下方按全部债券
    /// 算出正/逆回购方的首次成交金额、到期还款金额、回购利息、回购利率和总损益。
    /// 回购代码从 AppDir\data\mdata\BondData\OutrightRepoCode.xml 选（与单券分析同一棵代码树），其天数即回购期限。
    /// </summary>
    public class OutrightRepoMultiBondAnalysisMain : ControlBase
    {
        private readonly Panel panelTop;
        private readonly Button buttonAdd;
        private readonly UCGridTableView ucGridBonds;
        private readonly UCGridTableView ucGridResult;
        private readonly ComboBox comboRepoCode;
        private DataTable m_RepoCodes;
        /// <summary>每只债券录入时所选回购代码的天数（按债券代码）。</summary>
        private readonly Dictionary<string, int> m_RepoDays = new Dictionary<string, int>();

        public OutrightRepoMultiBondAnalysisMain()
        {
            panelTop = new Panel { Dock = DockStyle.Top, Height = 34 };
            buttonAdd = new Button { Text = "添加债券", Location = new Point(8, 3), Size = new Size(90, 28) };
            buttonAdd.Click += new EventHandler(buttonAdd_Click);
            panelTop.Controls.Add(buttonAdd);
            panelTop.Controls.Add(new Label { Text = "回购代码", Location = new Point(110, 9), AutoSize = true });
            comboRepoCode = new ComboBox { Location = new Point(170, 6), Size = new Size(150, 22), DropDownStyle = ComboBoxStyle.DropDownList };
            panelTop.Controls.Add(comboRepoCode);
            ucGridBonds = new UCGridTableView { Dock = DockStyle.Fill };
            ucGridBonds.CreateGridControl(GridShowStyle.GridView, "col2|债券代码,col3|债券简称,col4|券面总额(万元),col5|期间利息收入(元),col6|首次交易净价(元),col7|首次应计利息(元),col8|首次交易全价(元),col9|首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),col12|到期交易全价(元),col13|到期交易收益率(%),col14|税费设定,col15|期间卖出,col16|卖出日期,col17|卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元),col20|买入日期,col21|买入净价(元),col22|买入全价(元),col23|买入手续费(元)");
            ucGridResult = new UCGridTableView { Dock = DockStyle.Bottom, Height = 90 };
            ucGridResult.CreateGridControl(GridShowStyle.GridView, "col1|回购方,col2|首次成交金额(元),col3|到期还款金额(元),col4|回购利息(元),col5|期间利息收入(元),col6|期间买卖损益(元),col7|总损益(元),col8|回购利率(%)");
            this.Controls.Add(ucGridBonds);
            this.Controls.Add(ucGridResult);
            this.Controls.Add(panelTop);
        }

        public override void OnLoadIn(object sender, EventArgs e)
        {
            base.OnLoadIn(sender, e);
            if (m_RepoCodes == null)
            {
                DataSet codes = new DataSet();
                codes.ReadXml(App.AppDir + @"\data\mdata\BondData\OutrightRepoCode.xml");
                m_RepoCodes = codes.Tables[0];
                foreach (DataRow row in m_RepoCodes.Rows)
                {
                    if (row["parentCode"].ToString().Length > 0)
                    {
                        comboRepoCode.Items.Add(row["code"].ToString());
                    }
                }
                comboRepoCode.SelectedItem = "OR007.IB";
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            using (OutrightRepoMultiBondAdd form = new OutrightRepoMultiBondAdd(this))
            {
                if (m_RepoCodes != null && comboRepoCode.SelectedItem != null)
                {
                    form.RepoCode = comboRepoCode.SelectedItem.ToString();
                    form.RepoDays = SelectedRepoDays();
                }
                form.ShowDialog(this);
                if (form.ResultFlag && form.OutrightRepoBondDataSource != null)
                {
                    RefreshOutrightRepoMultiBond(form.OutrightRepoBondDataSource);
                    CalculateResult();
                }
            }
        }

        /// <summary>所选回购代码的天数（录入窗口打开期间回购代码不变）。</summary>
        private int SelectedRepoDays()
        {
            return m_RepoCodes == null || comboRepoCode.SelectedItem == null ? 0 : int.Parse(m_RepoCodes.Select("code='" + comboRepoCode.SelectedItem + "'")[0]["days"].ToString());
        }

        /// <summary>
        /// 录入窗口保存后刷新：新录入的各行追加到表中（同一代码的行替换）。
        /// </summary>
        public void RefreshOutrightRepoMultiBond(DataTable source)
        {
            DataTable shown = ucGridBonds.GridControl.DataSource as DataTable;
            if (shown == null)
            {
                shown = source.Clone();
            }
            foreach (DataRow row in source.Rows)
            {
                foreach (DataRow old in shown.Select("col2='" + row["col2"].ToString().Replace("'", "''") + "'"))
                {
                    shown.Rows.Remove(old);
                }
                shown.ImportRow(row);
                m_RepoDays[row["col2"].ToString()] = SelectedRepoDays();
            }
            ucGridBonds.GridRefreshDataSource(shown);
        }

        /// <summary>
        /// 按表中全部债券计算：金额 = 券面总额(万元) × 全价 × 100；正回购方付回购利息，逆回购方另得期间利息收入和期间买卖损益
        /// （卖出全价 − 买入全价，减两次手续费）；回购利率 = Σ(到期还款 + 期间利息收入 − 首次成交) × 365 / 该券回购天数 / Σ首次成交。
        /// </summary>
        private void CalculateResult()
        {
            DataTable shown = ucGridBonds.GridControl.DataSource as DataTable;
            double first = 0, second = 0, income = 0, trading = 0, yearly = 0;
            foreach (DataRow row in shown.Rows)
            {
                // 没有券面总额、两次全价的债券（"--"）不计入
                if (!CommonHelper.JudgeStringValidity(row["col4"], row["col5"], row["col8"], row["col12"]))
                {
                    continue;
                }
                double face = double.Parse(row["col4"].ToString()) * 100d;
                double f = face * double.Parse(row["col8"].ToString()), s = face * double.Parse(row["col12"].ToString()), inc = double.Parse(row["col5"].ToString());
                first += f;
                second += s;
                income += inc;
                int days;
                if (m_RepoDays.TryGetValue(row["col2"].ToString(), out days) && days > 0)
                {
                    yearly += (s + inc - f) * 365d / days;
                }
                if (row["col15"].ToString() == "是" && CommonHelper.JudgeStringValidity(row["col18"], row["col19"], row["col22"], row["col23"]))
                {
                    trading += (double.Parse(row["col18"].ToString()) - double.Parse(row["col22"].ToString())) * face - double.Parse(row["col19"].ToString()) - double.Parse(row["col23"].ToString());
                }
            }
            DataTable result = new DataTable();
            for (int i = 1; i <= 8; i++)
            {
                result.Columns.Add("col" + i);
            }
            string rate = (first > 0 ? yearly / first * 100d : 0d).ToString("f4");
            result.Rows.Add("正回购方", first.ToString("f2"), second.ToString("f2"), (first - second).ToString("f2"), "0.00", "0.00", (first - second).ToString("f2"), rate);
            result.Rows.Add("逆回购方", first.ToString("f2"), second.ToString("f2"), (second - first).ToString("f2"), income.ToString("f2"), trading.ToString("f2"), (second - first + income + trading).ToString("f2"), rate);
            ucGridResult.GridRefreshDataSource(result);
        }
    }
}
