using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor
{
    /// <summary>
    /// 不同曲线叠加：同一日期最多五条曲线（从曲线树的曲线中选），每条一种颜色。
    /// 保存后 TermStructureCodeList/ColorList/ModelList 为选中的曲线。
    /// </summary>
    public class TermStructureCurve : Form
    {
        private static readonly Color[] Colors = { Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple };
        private readonly TermStructureMain _parent;
        private readonly List<ComboBox> _curves = new List<ComboBox>();

        public IList<string> TermStructureCodeList;
        public List<Color> TermStructureColorList;
        public List<TermStructureModel> TermStructureModelList;
        public bool IsSavedSuccess;

        private class CurveItem
        {
            public string Code;
            public string Name;
            public override string ToString() { return Name; }
        }

        public TermStructureCurve(TermStructureMain parent)
        {
            _parent = parent;
            this.Text = "不同曲线叠加";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, 215);
            this.Load += new EventHandler(TermStructureCurve_Load);
        }

        private void TermStructureCurve_Load(object sender, EventArgs e)
        {
            List<CurveItem> items = new List<CurveItem>();
            items.Add(new CurveItem { Code = string.Empty, Name = string.Empty });
            if (_parent.TreeSource != null)
            {
                foreach (DataRow row in _parent.TreeSource.Rows)
                {
                    if (row["Code"].ToString().Length > 0)
                    {
                        items.Add(new CurveItem { Code = row["Code"].ToString(), Name = row["Name"].ToString() });
                    }
                }
            }
            for (int i = 0; i < 5; i++)
            {
                Panel color = new Panel { Location = new Point(12, 14 + i * 32), Size = new Size(30, 18), BackColor = Colors[i] };
                ComboBox curve = new ComboBox { Location = new Point(52, 12 + i * 32), Size = new Size(255, 22), DropDownStyle = ComboBoxStyle.DropDownList };
                curve.Items.AddRange(items.ToArray());
                curve.SelectedIndex = 0;
                if (TermStructureModelList != null && i < TermStructureModelList.Count)
                {
                    int index = items.FindIndex(it => it.Code == TermStructureModelList[i].BondCode);
                    if (index > 0) curve.SelectedIndex = index;
                }
                _curves.Add(curve);
                this.Controls.AddRange(new Control[] { color, curve });
            }
            Button ok = new Button { Text = "确定", Location = new Point(150, 178), Size = new Size(75, 25) };
            Button cancel = new Button { Text = "取消", Location = new Point(232, 178), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            this.Controls.AddRange(new Control[] { ok, cancel });
            this.CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            List<string> codes = new List<string>();
            List<Color> colors = new List<Color>();
            List<TermStructureModel> models = new List<TermStructureModel>();
            for (int i = 0; i < _curves.Count; i++)
            {
                CurveItem item = _curves[i].SelectedItem as CurveItem;
                if (item == null || item.Code.Length == 0)
                {
                    continue;
                }
                if (codes.Contains(item.Code))
                {
                    _parent.App.ShowMessageBox("提示", "曲线" + item.Name + "重复!", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.Information);
                    return;
                }
                codes.Add(item.Code);
                colors.Add(Colors[i]);
                TermStructureModel model = new TermStructureModel();
                model.BondCode = item.Code;
                model.BondName = item.Name;
                model.DisplayColor = Colors[i];
                model.IsSuperimposedCurve = true;
                models.Add(model);
            }
            if (codes.Count == 0)
            {
                _parent.App.ShowMessageBox("提示", "请至少选择一条曲线!", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.Information);
                return;
            }
            TermStructureCodeList = codes;
            TermStructureColorList = colors;
            TermStructureModelList = models;
            IsSavedSuccess = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
