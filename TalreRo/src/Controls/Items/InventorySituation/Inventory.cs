using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using EmGraph.EMChart;
using TalreRo.BaseControls;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.Controls.Items.InventorySituation
{
    /// <summary>
    /// 库存情况: two charts side by side - chartControl1 draws the data source DataSourceName, chartControl2 the
    /// data source SecondDataSourceName, both queried with the filters the page's filter bar sends.
    /// </summary>
    public class Inventory : WellaNia.XtraEditors.EMUserControl, IMainForm, IPosition, IRecFilter
    {
        public EMChart chartControl1 = new EMChart();
        public EMChart chartControl2 = new EMChart();

        public Inventory()
        {
            chartControl1.Dock = DockStyle.Left;
            chartControl2.Dock = DockStyle.Fill;
            Controls.Add(chartControl2);
            Controls.Add(chartControl1);
        }

        public string DataSourceName { get; set; }
        public string SecondDataSourceName { get; set; }
        public IForm MainForm { get; set; }
        public double XmlX { get; set; }
        public double XmlY { get; set; }
        public double XmlWidth { get; set; }
        public double XmlHeight { get; set; }

        public event BindCompleted Completed;

        public object ReceiveFilter(object obj)
        {
            return ReceiveFilter(obj, false);
        }

        public object ReceiveFilter(object obj, bool isFirst)
        {
            var filters = obj as List<FilterMode>;
            Draw(chartControl1, DataSourceName, filters);
            Draw(chartControl2, SecondDataSourceName, filters);
            return null;
        }

        private void Draw(EMChart chart, string source, List<FilterMode> filters)
        {
            if (string.IsNullOrEmpty(source)) return;
            DataSet ds = DataHelper.QueryData(source, filters, null, null, null, false, null);
            if (ds == null || ds.Tables.Count == 0) return;
            chart.DrawChart(ds.Tables[0]);
            if (Completed != null) Completed(this, ds.Tables[0], source, null, false, false);
        }
    }
}
