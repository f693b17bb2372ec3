using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 栏目设置：在报表的备选列与显示列之间移动列、调整显示列顺序；确定后写回该报表的列布局（ReportGridConfigAdapter），
    /// 冻结列保持在最前。
    /// </summary>
    public class ReportViewIndexSet : Form
    {
        private readonly ReportGridConfigAdapter _Cfg;
        private readonly ListBox _ListUnselected = new ListBox();
        private readonly ListBox _ListSelected = new ListBox();
        private readonly List<GridColumn> _Unselected = new List<GridColumn>();
        private readonly List<GridColumn> _Selected = new List<GridColumn>();

        public ReportViewIndexSet(string sectorType, string reportType)
        {
            _Cfg = ReportConfigMananger.GetInstance().GetReportConfig(sectorType, reportType);
            if (_Cfg != null)
            {
                _Unselected.AddRange(_Cfg.ColExpand);
                foreach (GridColumn c in _Cfg.ColSelected)
                {
                    if (!c.Frozen)
                    {
                        _Selected.Add(c);
                    }
                }
            }
            this.Text = "栏目设置";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(420, 320);
            _ListUnselected.SetBounds(10, 28, 160, 240);
            _ListSelected.SetBounds(250, 28, 160, 240);
            this.Controls.Add(new Label { Text = "备选栏目", Location = new Point(10, 8), AutoSize = true });
            this.Controls.Add(new Label { Text = "显示栏目", Location = new Point(250, 8), AutoSize = true });
            this.Controls.Add(_ListUnselected);
            this.Controls.Add(_ListSelected);
            AddButton("添加 >>", 60, (s, e) => Move(_Unselected, _ListUnselected, _Selected));
            AddButton("<< 删除", 95, (s, e) => Move(_Selected, _ListSelected, _Unselected));
            AddButton("上移", 150, (s, e) => Shift(-1));
            AddButton("下移", 185, (s, e) => Shift(1));
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(250, 280), Size = new Size(75, 28) };
            ok.Click += (s, e) => Apply();
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(335, 280), Size = new Size(75, 28) };
            this.Controls.Add(ok);
            this.Controls.Add(cancel);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            Fill();
        }

        private void AddButton(string text, int top, EventHandler click)
        {
            Button b = new Button { Text = text, Location = new Point(180, top), Size = new Size(60, 28) };
            b.Click += click;
            this.Controls.Add(b);
        }

        private void Fill()
        {
            _ListUnselected.Items.Clear();
            _ListSelected.Items.Clear();
            foreach (GridColumn c in _Unselected)
            {
                _ListUnselected.Items.Add(c.Caption);
            }
            foreach (GridColumn c in _Selected)
            {
                _ListSelected.Items.Add(c.Caption);
            }
        }

        /// <summary>把列表中选中的列移到另一边末尾</summary>
        private void Move(List<GridColumn> from, ListBox list, List<GridColumn> to)
        {
            int i = list.SelectedIndex;
            if (i < 0 || i >= from.Count)
            {
                return;
            }
            to.Add(from[i]);
            from.RemoveAt(i);
            Fill();
        }

        /// <summary>显示列中选中的列上移（-1）或下移（1）一位</summary>
        private void Shift(int step)
        {
            int i = _ListSelected.SelectedIndex;
            int j = i + step;
            if (i < 0 || j < 0 || j >= _Selected.Count)
            {
                return;
            }
            GridColumn c = _Selected[i];
            _Selected[i] = _Selected[j];
            _Selected[j] = c;
            Fill();
            _ListSelected.SelectedIndex = j;
        }

        private void Apply()
        {
            if (_Cfg != null)
            {
                _Cfg.SetGridColumn(new List<GridColumn>(_Selected), new List<GridColumn>(_Unselected));
            }
        }
    }
}
