using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LanraVel;
using PriviVio.Common;
using PriviVio.DAL;
using PriviVio.Model;
using Constant = PriviVio.Common.Constant;

namespace PriviVio
{
    /// <summary>
    /// 指标预测明细：某报告期某指标各机构的预测值(MAC_FORECAST_REPORTDETAIL)，及均值、最大、最小
    /// </summary>
    public class DetailForm : CyriTo.EMBaseForm
    {
        private static readonly string[] DetailFields = new string[] { "STR_JIGOU", "DEC_DATA", Constant.FIELD_DATE, Constant.Key_DataSourceName };
        private static readonly string[] DetailFieldNames = new string[] { "预测机构", "预测值", "预测日期", "来源" };
        private Label lblSummary;
        private DataGridView gridDetail;

        public DetailForm()
        {
            this.Text = "预测明细";
            this.Size = new Size(560, 360);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.lblSummary = new Label();
            this.lblSummary.Dock = DockStyle.Top;
            this.lblSummary.Height = 24;
            this.lblSummary.TextAlign = ContentAlignment.MiddleLeft;
            this.gridDetail = new DataGridView();
            this.gridDetail.Dock = DockStyle.Fill;
            this.gridDetail.ReadOnly = true;
            this.gridDetail.AllowUserToAddRows = false;
            this.gridDetail.RowHeadersVisible = false;
            this.gridDetail.BackgroundColor = Color.White;
            this.gridDetail.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.Controls.Add(this.gridDetail);
            this.Controls.Add(this.lblSummary);
        }

        /// <summary>
        /// 明细数据
        /// </summary>
        public DataTable DetailTable { get; private set; }

        /// <summary>
        /// 摘要：预测家数、均值、最大值、最小值
        /// </summary>
        public string Summary
        {
            get { return this.lblSummary.Text; }
        }

        /// <summary>
        /// 查询并显示报告期 baogaoqi、指标 indexcode 的各机构预测
        /// </summary>
        public void QueryDetailInfo(string baogaoqi, string indexcode)
        {
            if (string.IsNullOrEmpty(baogaoqi) || string.IsNullOrEmpty(indexcode))
            {
                ShellCom.ShowMessageBox("请选择要查看的预测值");
                return;
            }
            this.Text = string.Format("预测明细 {0} {1}", indexcode, baogaoqi);
            try
            {
                DataTransmission dt = new DataTransmission();
                dt.DataSource = Constant.Key_ForecastDetailInfo;
                dt.Fields = DetailFields;
                dt.MaxResult = int.MaxValue;
                dt.Filters = new List<Expression> { Expression.Eq("STR_INDEXCODE", indexcode), Expression.Eq("STR_BAOGAOQI", baogaoqi) };
                dt.Orders = new List<Order> { new Order(Constant.FIELD_DATE, true) };
                DataTable source = MongoRetriverCom.UniqueQuery.Query(new List<DataTransmission> { dt }).Tables[0];
                Bind(source);
            }
            catch (Exception err)
            {
                Logger.Write(err);
                this.lblSummary.Text = "数据获取失败";
            }
            this.Show();
        }

        private void Bind(DataTable source)
        {
            DataTable table = new DataTable(Constant.Key_ForecastDetailInfo);
            foreach (string name in DetailFieldNames) table.Columns.Add(name, typeof(string));
            List<double> values = new List<double>();
            foreach (DataRow dr in source.Rows)
            {
                string value = Constant.Key_EmptyValue;
                if (dr["DEC_DATA"] != DBNull.Value)
                {
                    double d = Convert.ToDouble(dr["DEC_DATA"]);
                    values.Add(d);
                    value = d.ToString("F2");
                }
                string date = dr[Constant.FIELD_DATE] == DBNull.Value ? string.Empty : Convert.ToDateTime(dr[Constant.FIELD_DATE]).ToString("yyyy-MM-dd");
                table.Rows.Add(dr["STR_JIGOU"], value, date, dr[Constant.Key_DataSourceName]);
            }
            this.DetailTable = DataCom.RepalceEmptyValue(table);
            this.gridDetail.DataSource = this.DetailTable;
            if (values.Count == 0)
            {
                this.lblSummary.Text = "暂无机构预测";
                return;
            }
            double sum = 0, max = double.MinValue, min = double.MaxValue;
            foreach (double v in values) { sum += v; max = Math.Max(max, v); min = Math.Min(min, v); }
            this.lblSummary.Text = string.Format("预测家数：{0}  均值：{1:F2}  最大值：{2:F2}  最小值：{3:F2}", values.Count, sum / values.Count, max, min);
        }
    }
}
