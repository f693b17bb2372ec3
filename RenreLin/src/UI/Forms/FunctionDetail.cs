using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalraNix.Entity;
using LanraVel;
using RenreLin.Utils;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 函数详细信息(首次提交缺少此窗体，按 FunctionSearch 与 TalvaTix 的调用写成)：
    /// 显示所选指标函数的说明与参数，参数值可改，由 FunExpressAndDpuc 拼出 =函数(参数,...) 写入当前单元格
    /// </summary>
    public class FunctionDetail : Form
    {
        private static FunctionDetail instance;

        private readonly Label lblName = new Label();
        private readonly TextBox txtDesc = new TextBox();
        private readonly DataGridView gvParameter = new DataGridView();
        private readonly TextBox txtExpress = new TextBox();
        private readonly Button btnInsert = new Button();
        private List<ObjectParamter> parameters = new List<ObjectParamter>();

        public static FunctionDetail Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new FunctionDetail();
                }
                return instance;
            }
        }

        /// <summary>
        /// 当前绑定的指标函数(未选择时为 null)
        /// </summary>
        public IndicatorFunc CurrentIndicator { get; private set; }

        public FunctionDetail()
        {
            this.Text = "函数详细信息";
            this.Size = new Size(480, 420);
            this.StartPosition = FormStartPosition.CenterScreen;
            lblName.SetBounds(10, 10, 450, 20);
            txtDesc.SetBounds(10, 34, 450, 60);
            txtDesc.Multiline = true;
            txtDesc.ReadOnly = true;
            gvParameter.SetBounds(10, 100, 450, 180);
            gvParameter.AllowUserToAddRows = false;
            gvParameter.RowHeadersVisible = false;
            gvParameter.Columns.Add("Description", "参数");
            gvParameter.Columns.Add("DefaultValue", "值");
            gvParameter.Columns[0].ReadOnly = true;
            gvParameter.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gvParameter.CellEndEdit += new DataGridViewCellEventHandler(gvParameter_CellEndEdit);
            txtExpress.SetBounds(10, 290, 450, 20);
            txtExpress.ReadOnly = true;
            btnInsert.SetBounds(380, 320, 80, 26);
            btnInsert.Text = "插入函数";
            btnInsert.Click += new EventHandler(btnInsert_Click);
            this.Controls.AddRange(new Control[] { lblName, txtDesc, gvParameter, txtExpress, btnInsert });
        }

        /// <summary>
        /// 绑定指标函数及其参数
        /// </summary>
        public void BindParamAndFunction(IndicatorFunc indicator)
        {
            CurrentIndicator = indicator;
            lblName.Text = string.Format("{0}  {1}", indicator.FuncEngName, indicator.FuncChiName);
            txtDesc.Text = indicator.FuncDESC;
            parameters = FunExpressAndDpuc.GetFunctionParameter(indicator, indicator.FuncParameter);
            gvParameter.Rows.Clear();
            foreach (ObjectParamter parameter in parameters)
            {
                if (parameter.IsHide) continue;
                int row = gvParameter.Rows.Add(parameter.Description, parameter.DefaultValue);
                gvParameter.Rows[row].Tag = parameter;
            }
            txtExpress.Text = FunExpressAndDpuc.GetFunctionExcpress(indicator.FuncEngName, parameters);
        }

        private void gvParameter_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ObjectParamter parameter = gvParameter.Rows[e.RowIndex].Tag as ObjectParamter;
            if (parameter == null || CurrentIndicator == null) return;
            parameter.DefaultValue = gvParameter.Rows[e.RowIndex].Cells[1].Value ?? string.Empty;
            txtExpress.Text = FunExpressAndDpuc.GetFunctionExcpress(CurrentIndicator.FuncEngName, parameters);
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Range range = ExcelGlobals.CurrentRange;
            if (range == null || CurrentIndicator == null)
            {
                MessageBox.Show("请先选择单元格和函数");
                return;
            }
            range.Formula = txtExpress.Text;
            this.Close();
        }
    }
}
