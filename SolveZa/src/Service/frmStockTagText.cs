using System;
using System.Windows.Forms;
using DalsaVexDataCore;
using LorreNor;

namespace SolveZa.Service
{
    /// <summary>
    /// 文本标记窗口：输入一段文字作为股票的文本标记（S10）；确定保存，文字为空时删除标记
    /// </summary>
    public class frmStockTagText : Form
    {
        private readonly TextBox _txtContent;
        private int _code;

        public frmStockTagText()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 150);
            _txtContent = new TextBox { Multiline = true, MaxLength = 100, Left = 10, Top = 10, Width = 300, Height = 95 };
            Button ok = new Button { Text = "确定", Left = 150, Top = 115, Width = 75, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "取消", Left = 235, Top = 115, Width = 75, DialogResult = DialogResult.Cancel };
            ok.Click += OkClick;
            Controls.AddRange(new Control[] { _txtContent, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>所标记的证券</summary>
        public void SetCode(int code)
        {
            _code = code;
        }

        /// <summary>已有的标记文字</summary>
        public void SetTagContent(string content)
        {
            _txtContent.Text = content ?? string.Empty;
        }

        private void OkClick(object sender, EventArgs e)
        {
            DataCenterCore dc = DataCenterCore.CreateInstance();
            string text = _txtContent.Text.Trim();
            if (text.Length == 0)
            {
                dc.DeletStockTag(_code);
            }
            else
            {
                dc.SetStockTag(_code, StockTag.S10, text);
            }
        }
    }
}
