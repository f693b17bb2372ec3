using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using RenreLin.Utils;

namespace TalvaTix
{
    /// <summary>
    /// 选择要保存快照的工作表：列出当前工作簿的工作表，确定后 SelectedIndices 为所选工作表的序号（从1开始）
    /// </summary>
    public class WorksheetSelector : Form
    {
        private readonly CheckedListBox sheetList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public WorksheetSelector()
        {
            Text = "选择工作表";
            Size = new Size(300, 360);
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "确定" };
            ok.Click += delegate
            {
                if (sheetList.CheckedIndices.Count == 0)
                {
                    MessageBox.Show(this, "请至少选择一个工作表", Text);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(sheetList);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Excel.Workbook book = ExcelGlobals.CurrentWorkbook;
            if (book != null)
            {
                for (int i = 1; i <= book.Worksheets.Count; i++)
                {
                    sheetList.Items.Add(((Excel.Worksheet)book.Worksheets[i]).Name);
                }
            }
        }

        /// <summary>所选工作表的序号（从1开始，与 Worksheet.Index 一致）</summary>
        public List<int> SelectedIndices
        {
            get
            {
                List<int> list = new List<int>();
                foreach (int i in sheetList.CheckedIndices)
                {
                    list.Add(i + 1);
                }
                return list;
            }
        }
    }
}
