using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;

namespace LorreLio.PopWindows
{
    /// <summary>
    /// 基金指标设置(主菜单 EM://FundIndicator)：勾选要显示的指标，确定时记下选择(下次打开时恢复)，
    /// 恢复默认则按指标表的默认勾选
    /// </summary>
    public class IndicatorSettingForm : EMBaseForm
    {
        private readonly IndicatorTree tree = new IndicatorTree();
        private readonly Button btnOK = new Button();
        private readonly Button btnDefault = new Button();
        private readonly Button btnCancel = new Button();
        private List<string> selectedIndicators = new List<string>();
        private List<string> selectedCharts = new List<string>();

        public IndicatorSettingForm()
            : base(false)
        {
            this.Text = "指标设置";
            this.ClientSize = new Size(325, 505);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            tree.Location = new Point(0, 0);
            btnDefault.Text = "恢复默认";
            btnDefault.Location = new Point(10, 474);
            btnDefault.Size = new Size(75, 23);
            btnDefault.Click += delegate { tree.RevertTree(); };
            btnOK.Text = "确定";
            btnOK.Location = new Point(160, 474);
            btnOK.Size = new Size(75, 23);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Click += delegate { this.Close(); };
            btnCancel.Location = new Point(241, 474);
            btnCancel.Size = new Size(75, 23);
            this.CancelButton = btnCancel;
            this.Controls.Add(tree);
            this.Controls.Add(btnDefault);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
        }

        /// <summary>
        /// 选中的数值指标(编号)
        /// </summary>
        public List<string> SelectedIndicators
        {
            get { return selectedIndicators; }
        }

        /// <summary>
        /// 选中的图形指标(编号)
        /// </summary>
        public List<string> SelectedCharts
        {
            get { return selectedCharts; }
        }

        /// <summary>
        /// 至少选一个指标；记下选择后关闭
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SortedList<int, List<string>> byRoot;
            if (!tree.TryGetSelectedIndicators(out selectedIndicators, out selectedCharts) || !tree.TryGetSelectedIndicators(out byRoot))
            {
                Models.Commons.Show("请至少选择一个指标");
                return;
            }
            LocalDataRetriver.SaveUserSlectedData(byRoot);
            this.DialogResult = DialogResult.OK;
            // 主菜单打开的是非模式窗口，DialogResult不会关闭它
            this.Close();
        }
    }
}
