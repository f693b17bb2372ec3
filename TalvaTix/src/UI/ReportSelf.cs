using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalraNix.Globals;
using RenreLin.Utils;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalvaTix
{
    /// <summary>
    /// 自助报表任务窗格：输入证券代码、勾选行情指标，从活动单元格起生成实时行情报表（每格为 EM_RealtimeQuot 公式）
    /// </summary>
    [ComVisible(true), ProgId("RenreLin.UI.UserControls.ReportSelf")]
    public class ReportSelf : UserControl
    {
        private readonly TextBox codes = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 120, ScrollBars = ScrollBars.Vertical };
        private readonly CheckedListBox fields = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly Button create = new Button { Text = "生成报表", Dock = DockStyle.Bottom };

        public ReportSelf()
        {
            foreach (string name in new[] { "Now", "PreClose", "Open", "High", "Low", "Differ", "DifferRange", "Volume", "Amount", "Time" })
            {
                fields.Items.Add(name, name == "Now" || name == "DifferRange");
            }
            create.Click += delegate { CreateReport(); };
            Controls.Add(fields);
            Controls.Add(new Label { Text = "行情指标", Dock = DockStyle.Top, Height = 20 });
            Controls.Add(codes);
            Controls.Add(new Label { Text = "证券代码（每行或逗号分隔）", Dock = DockStyle.Top, Height = 20 });
            Controls.Add(create);
        }

        private void CreateReport()
        {
            string[] list = codes.Text.Split(new[] { ',', '，', '\r', '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string[] chosen = fields.CheckedItems.Cast<string>().ToArray();
            Excel.Range start = ExcelGlobals.Application == null ? null : ExcelGlobals.Application.ActiveCell;
            if (start == null || list.Length == 0 || chosen.Length == 0)
            {
                MessageBox.Show(this, "请输入证券代码并至少勾选一个指标", "自助报表");
                return;
            }
            object[,] table = new object[list.Length + 1, chosen.Length + 1];
            table[0, 0] = "代码";
            for (int j = 0; j < chosen.Length; j++) table[0, j + 1] = chosen[j];
            string codeColumn = start.get_Address(false, false, Excel.XlReferenceStyle.xlA1).TrimEnd("0123456789".ToCharArray());
            for (int i = 0; i < list.Length; i++)
            {
                table[i + 1, 0] = list[i];
                for (int j = 0; j < chosen.Length; j++)
                {
                    table[i + 1, j + 1] = string.Format("=EM_RealtimeQuot(${0}{1},\"{2}\")", codeColumn, start.Row + i + 1, chosen[j]);
                }
            }
            Excel.Range target = start.get_Resize(list.Length + 1, chosen.Length + 1);
            target.Formula = table;
        }
    }
}
