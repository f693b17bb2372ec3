using System;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using DalsaVexDataCore;
using DalsaVexDataIO;

namespace SolveZa.FormulaUI
{
    /// <summary>
    /// 插入函数：列出公式函数（名称、说明、写法），确定后 FunctionResult 为所选函数的写法
    /// </summary>
    public class FrmImportFunctions : EMBaseForm
    {
        private readonly ListBox _lstFunctions;
        private readonly TextBox _txtUsage;

        /// <summary>所选函数的写法（如 "MA(X,N)"）</summary>
        public string FunctionResult { get; private set; }

        public FrmImportFunctions()
        {
            Text = "插入函数";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 260);
            _lstFunctions = new ListBox { Location = new Point(12, 12), Size = new Size(150, 200) };
            _txtUsage = new TextBox { Location = new Point(172, 12), Size = new Size(236, 200), Multiline = true, ReadOnly = true };
            Button btnOk = new Button { Text = "确定", Location = new Point(252, 224), Width = 75 };
            Button btnCancel = new Button { Text = "取消", Location = new Point(333, 224), Width = 75, DialogResult = DialogResult.Cancel };
            foreach (FormulaDict.FormulaFunction function in DataCenterCore.CreateInstance().FormulaFunctionsDictionary.Values)
            {
                _lstFunctions.Items.Add(function.Name);
            }
            _lstFunctions.SelectedIndexChanged += (s, e) =>
            {
                FormulaDict.FormulaFunction f = Selected();
                _txtUsage.Text = f == null ? string.Empty : f.Description + "\r\n" + f.Usage.Replace("#", "\r\n");
            };
            _lstFunctions.DoubleClick += BtnOkClick;
            btnOk.Click += BtnOkClick;
            Controls.AddRange(new Control[] { _lstFunctions, _txtUsage, btnOk, btnCancel });
            CancelButton = btnCancel;
        }

        private FormulaDict.FormulaFunction Selected()
        {
            FormulaDict.FormulaFunction f;
            return _lstFunctions.SelectedItem != null && DataCenterCore.CreateInstance().FormulaFunctionsDictionary.TryGetValue(_lstFunctions.SelectedItem.ToString(), out f) ? f : null;
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            FormulaDict.FormulaFunction f = Selected();
            if (f == null)
            {
                return;
            }
            // 写法取第一种，去掉“：”后的说明
            string usage = f.Usage.Split('#')[0];
            int colon = usage.IndexOf('：');
            FunctionResult = colon > 0 ? usage.Substring(0, colon) : usage;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
