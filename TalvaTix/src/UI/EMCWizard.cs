using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RenreLin.Utils;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalvaTix
{
    /// <summary>
    /// 函数向导任务窗格：列出金融工作表函数（IxtaLio.JalraDex），填好参数后把公式写入活动单元格
    /// </summary>
    [ComVisible(true), ProgId("RenreLin.UI.UserControls.EMCWizard")]
    public class EMCWizard : UserControl
    {
        private readonly ListBox functions = new ListBox { Dock = DockStyle.Top, Height = 220 };
        private readonly DataGridView parameters = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };
        private readonly Button insert = new Button { Text = "插入公式", Dock = DockStyle.Bottom };

        public EMCWizard()
        {
            parameters.Columns.Add("name", "参数");
            parameters.Columns.Add("value", "值（数值、文本或单元格）");
            parameters.Columns[0].ReadOnly = true;
            parameters.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (MethodInfo m in typeof(IxtaLio.JalraDex).GetMethods(BindingFlags.Public | BindingFlags.Static).OrderBy(x => x.Name))
            {
                functions.Items.Add(m.Name);
            }
            functions.SelectedIndexChanged += delegate { ShowParameters(); };
            insert.Click += delegate { InsertFormula(); };
            Controls.Add(parameters);
            Controls.Add(functions);
            Controls.Add(insert);
        }

        private MethodInfo Selected
        {
            get { return functions.SelectedItem == null ? null : typeof(IxtaLio.JalraDex).GetMethod((string)functions.SelectedItem); }
        }

        private void ShowParameters()
        {
            parameters.Rows.Clear();
            MethodInfo m = Selected;
            if (m == null) return;
            foreach (ParameterInfo p in m.GetParameters())
            {
                parameters.Rows.Add(p.Name, "");
            }
        }

        /// <summary>
        /// 公式为 =函数(值1,值2,...)，末尾未填的参数省略；写入活动单元格
        /// </summary>
        private void InsertFormula()
        {
            MethodInfo m = Selected;
            Excel.Range cell = ExcelGlobals.Application == null ? null : ExcelGlobals.Application.ActiveCell;
            if (m == null || cell == null) return;
            string[] values = parameters.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value).Trim()).ToArray();
            int used = values.Length;
            while (used > 0 && values[used - 1].Length == 0) used--;
            cell.Formula = "=" + m.Name + "(" + string.Join(",", values.Take(used)) + ")";
        }
    }
}
