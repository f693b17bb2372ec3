using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GaldaLix.ComponentUI.UserControls;
using GalraNix.Helper;
using LanraVel;
using Microsoft.Office.Interop.Excel;
using RenreLin.Functions.IndicatorCls;
using RenreLin.UI.Forms;
using em_Type = RenreLin.Functions.IndicatorCls.em_Type;
using RenreLin.Utils;

namespace TalvaTix
{
    /// <summary>
    /// PE/PB Bands：选择证券（证券池或文件导入），设定通道参数与EPS/BPS取值方式（自定义值经手工输入），
    /// 经 ClsPEPBBands 查询通道数据，每只证券写入一个新工作表
    /// </summary>
    public class PE_PB_BandsForm : Form
    {
        private static PE_PB_BandsForm _instance;

        public static PE_PB_BandsForm InstancePEPBBandsForm()
        {
            if (_instance == null || _instance.IsDisposed)
            {
                _instance = new PE_PB_BandsForm();
            }
            return _instance;
        }

        private readonly SecuritiesPool spSecuPool = new SecuritiesPool { Dock = DockStyle.Fill, LoadSecuType = SecuAsstLoadType.沪深股票, ModuleSectorCategorys = SectorCategorys.scStcok };
        private readonly ComboBox ddlType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
        private readonly ComboBox ddlYCFS = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
        private readonly CheckBox ckAutoAdapt = new CheckBox { Text = "自动确定倍数", Width = 140 };
        private readonly NumericUpDown numMinMultiple = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000, Value = 8, Width = 140 };
        private readonly NumericUpDown numInterval = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000, Value = 4, Width = 140 };
        private readonly NumericUpDown numBands = new NumericUpDown { Minimum = 2, Maximum = 10, Value = 5, Width = 140 };
        private readonly DateTimePicker dtStart = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 140 };
        private readonly DateTimePicker dtEnd = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 140 };
        private readonly Button btnInput = new Button { Text = "手工输入", Width = 140 };

        private PE_PB_BandsForm()
        {
            Text = "PE/PB Bands";
            ClientSize = new Size(560, 380);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            dtEnd.Value = DateTime.Today;
            dtStart.Value = DateTime.Today.AddYears(-3);
            ddlType.Items.AddRange(new object[] { em_Type.PEBands.ToString(), em_Type.PBBands.ToString() });
            ddlType.SelectedIndexChanged += delegate { FillYCFS(); };
            ddlType.SelectedIndex = 0;
            ddlYCFS.SelectedIndexChanged += delegate { btnInput.Enabled = IsCustom; };
            ckAutoAdapt.CheckedChanged += delegate { numMinMultiple.Enabled = numInterval.Enabled = !ckAutoAdapt.Checked; };
            btnInput.Click += delegate { InputPS(); };

            GroupBox secuBox = new GroupBox { Text = "证券选择", Location = new System.Drawing.Point(8, 8), Size = new Size(260, 330) };
            secuBox.Controls.Add(spSecuPool);
            Button import = new Button { Text = "文件导入", Location = new System.Drawing.Point(8, 346), Width = 90 };
            import.Click += delegate { ImportSecus(); };
            spSecuPool.HideInsertButton();
            spSecuPool.HideOpenPanelBtn();

            TableLayoutPanel settings = new TableLayoutPanel { Location = new System.Drawing.Point(280, 14), Size = new Size(272, 320), ColumnCount = 2, RowCount = 9 };
            for (int i = 0; i < settings.RowCount; i++) settings.RowStyles.Add(new RowStyle(SizeType.Absolute, 34));
            AddRow(settings, "通道类型", ddlType);
            AddRow(settings, "EPS/BPS取值", ddlYCFS);
            AddRow(settings, "", btnInput);
            AddRow(settings, "", ckAutoAdapt);
            AddRow(settings, "最小倍数", numMinMultiple);
            AddRow(settings, "倍数间隔", numInterval);
            AddRow(settings, "通道条数", numBands);
            AddRow(settings, "起始日期", dtStart);
            AddRow(settings, "终止日期", dtEnd);

            Button ok = new Button { Text = "确定", Location = new System.Drawing.Point(390, 346), Width = 75 };
            Button cancel = new Button { Text = "取消", Location = new System.Drawing.Point(474, 346), Width = 75 };
            ok.Click += delegate { InsertBands(); };
            cancel.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { secuBox, import, settings, ok, cancel });
            CancelButton = cancel;
        }

        private static void AddRow(TableLayoutPanel panel, string caption, Control control)
        {
            panel.Controls.Add(new System.Windows.Forms.Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.Add(control);
        }

        private bool IsPE
        {
            get { return (string)ddlType.SelectedItem == em_Type.PEBands.ToString(); }
        }

        private bool IsCustom
        {
            get { return ddlYCFS.SelectedItem != null && ddlYCFS.SelectedItem.ToString().EndsWith("自定义值"); }
        }

        /// <summary>PE通道取EPS的方式，PB通道取BPS的方式</summary>
        private void FillYCFS()
        {
            ddlYCFS.Items.Clear();
            foreach (string name in Enum.GetNames(typeof(RenreLin.Functions.IndicatorCls.em_PS_YCFS)))
            {
                if (name.StartsWith(IsPE ? "EPS" : "BPS"))
                    ddlYCFS.Items.Add(name);
            }
            ddlYCFS.SelectedIndex = 1; // 历史值
        }

        /// <summary>证券池中的证券（带市场代码 → 简称）</summary>
        private Hashtable Securities
        {
            get { return spSecuPool.SecuInfoContainMarket; }
        }

        private void ImportSecus()
        {
            PE_PBBandsForm_Import.IsUpload = false;
            int max;
            using (PE_PBBandsForm_Import form = new PE_PBBandsForm_Import())
            {
                form.ShowDialog(this);
                max = form.MaxSecuCodeCount;
            }
            if (!PE_PBBandsForm_Import.IsUpload)
                return;
            foreach (Security security in PE_PBBandsForm_Import.SecuInfoList.Take(max))
                spSecuPool.SecurityCallBack(security);
        }

        /// <summary>自定义EPS/BPS：输入框按证券代码保存在 PE_PB_BandsForm_Input.hsSecuPS</summary>
        private void InputPS()
        {
            if (Securities.Count == 0)
            {
                MessageBox.Show(this, "请先选择证券", Text);
                return;
            }
            foreach (string code in Securities.Keys)
            {
                if (PE_PB_BandsForm_Input.hsSecuPS[code] == null)
                    PE_PB_BandsForm_Input.hsSecuPS[code] = "0";
            }
            using (PE_PB_BandsForm_Input form = new PE_PB_BandsForm_Input())
            {
                form.gv_Souce = Securities;
                form.EPSorBPS = IsPE ? "EPS" : "BPS";
                form.ShowDialog(this);
            }
        }

        private void InsertBands()
        {
            List<string> codes = Securities.Keys.Cast<string>().OrderBy(c => c).ToList();
            if (codes.Count == 0)
            {
                MessageBox.Show(this, "请选择证券", Text);
                return;
            }
            if (dtStart.Value.Date >= dtEnd.Value.Date)
            {
                MessageBox.Show(this, "起始日期必须早于终止日期", Text);
                return;
            }
            if (IsCustom)
            {
                string missing = codes.FirstOrDefault(c => Convert.ToDouble(PE_PB_BandsForm_Input.hsSecuPS[c] ?? "0", CultureInfo.InvariantCulture) == 0);
                if (missing != null)
                {
                    MessageBox.Show(this, string.Format("请输入{0}的{1}自定义值", missing, IsPE ? "EPS" : "BPS"), Text);
                    return;
                }
            }
            string custom = IsCustom ? string.Join("|", codes.Select(c => c + ":" + PE_PB_BandsForm_Input.hsSecuPS[c])) : "";
            string express = string.Format(CultureInfo.InvariantCulture, "PEPBBANDS({0},{1},{2},{3},{4},{5},{6},{7:yyyy-MM-dd},{8:yyyy-MM-dd},0,0,{9})",
                string.Join("|", codes), ddlType.SelectedItem, ckAutoAdapt.Checked, numMinMultiple.Value, numInterval.Value, numBands.Value,
                ddlYCFS.SelectedItem, dtStart.Value, dtEnd.Value, custom);
            Hashtable bands;
            try
            {
                bands = new ClsPEPBBands(express).GetValue(express) as Hashtable;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                MessageBox.Show(this, "查询估值通道数据失败", Text);
                return;
            }
            foreach (string code in codes)
            {
                DataTable table = bands[code] as DataTable;
                if (table == null || table.Rows.Count < 2)
                    continue;
                WriteSheet(code, Securities[code] as string, table);
            }
            Close();
        }

        /// <summary>新工作表：A1 证券代码与简称，自 A2 起为通道表（首行为表头与倍数）</summary>
        private void WriteSheet(string code, string name, DataTable table)
        {
            Worksheet sheet = ExcelHelper.CreateNewWorkSheet(code + (IsPE ? " PE" : " PB") + " Bands");
            if (sheet == null)
                return;
            ((Range)sheet.Cells[1, 1]).Value2 = string.Format("{0}[{1}] {2}", code, name, ddlType.SelectedItem);
            object[,] cells = new object[table.Rows.Count, table.Columns.Count];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    double number;
                    string text = table.Rows[i][j].ToString();
                    cells[i, j] = j != 1 && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : (text.Length == 0 ? null : text);
                }
            }
            sheet.get_Range("A2", Type.Missing).get_Resize(table.Rows.Count, table.Columns.Count).Value2 = cells;
        }
    }
}
