/*
 * A dialog for entering one forecast value for each security in gv_Souce, shown as one grid row
 * per security. On load the grid is filled from gv_Souce, and each row picks up any value already
 * stored in the static hsSecuPS table. Selecting a row loads its value into the spin box. The
 * confirm button or Enter then writes the spin box value back to both the grid cell and hsSecuPS.
 * EPSorBPS only changes caption text, and the close buttons and Escape just close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 基础数据采集 输入型1
    /// </summary>
    public class PE_PB_BandsForm_Input : Form
    {
        /// <summary>
        /// Keys are security codes and values are the names shown. The caller must set it before
        /// the form loads.
        /// </summary>
        public Hashtable gv_Souce;
        /// <summary>
        /// Static, so the entered values outlive this dialog and are shared by every instance. Keys
        /// are security codes.
        /// </summary>
        public static Hashtable hsSecuPS = new Hashtable();
        /// <summary>
        /// Prefix for the group caption and the spin box label, read in the Load handler, so it
        /// must be set before the form is shown.
        /// </summary>
        public string EPSorBPS = "EPS";

        private DataGridView gv_Input;
        private Button btnOK;
        private Button button2;
        private GroupBox groupBox1;
        private NumericUpDown num_Value;
        private Label label3;
        private Label lblSecuInfo;
        private DataGridViewTextBoxColumn SecuCode;
        private DataGridViewTextBoxColumn SecuName;
        /// <summary>
        /// Third grid column, holding the value for each row; FocusedRowEvent reads it back.
        /// </summary>
        private DataGridViewTextBoxColumn PS;
        private Button btnAddInGridView;
        private IContainer components = null;

        public PE_PB_BandsForm_Input()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only closes the form. Values already confirmed stay in hsSecuPS, so closing does not
        /// undo them.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void PE_PB_BandsForm_Input_Load(object sender, EventArgs e)
        {
            this.groupBox1.Text = EPSorBPS + "预测值";
            this.label3.Text = EPSorBPS + ";";

            // Clearing first keeps a second load from adding the rows twice.
            this.gv_Input.Rows.Clear();
            //保存eps值
            foreach (string SecuCode in this.gv_Souce.Keys)
            {
                // The third cell takes the stored value for this code, or null if none has been
                // entered yet.
                this.gv_Input.Rows.Add(SecuCode, this.gv_Souce[SecuCode].ToString(), hsSecuPS[SecuCode]);
            }
            // Needs gv_Souce to hold at least one entry, because row 0 is selected and loaded into
            // the spin box.
            gv_Input.Rows[0].Selected = true;
            this.gv_Input.EditMode = DataGridViewEditMode.EditOnEnter;
            this.gv_Input.Rows[0].Selected = true;
            FocusedRowEvent(this.gv_Input.Rows[0]);
        }

        private void gv_Input_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Any click follows the current row, so the label and spin box track the selection.
            this.FocusedRowEvent(this.gv_Input.CurrentRow);
        }

        private void btnAddInGridView_Click(object sender, EventArgs e)
        {
            // The value goes to the current row, the one FocusedRowEvent last loaded.
            string SecuCode = this.gv_Input.CurrentRow.Cells[0].Value.ToString();
            // The table keeps the value as a string while the grid cell gets the decimal.
            // FocusedRowEvent reads the cell back through Convert.ToDecimal.
            hsSecuPS[SecuCode] = this.num_Value.Value.ToString();
            this.gv_Input.CurrentRow.Cells[2].Value = this.num_Value.Value;
        }

        private void FocusedRowEvent(DataGridViewRow gr)
        {
            // Shows code and name as "A1[X]" for code A1 and name X. A row with no stored value
            // has a null third cell, which Convert.ToDecimal turns into 0.
            this.lblSecuInfo.Text = string.Format("{0}[{1}]",gr.Cells[0].Value.ToString(),gr.Cells[1].Value.ToString());
            // Loads the selected row's value into the spin box so that it can be edited.
            this.num_Value.Value = Convert.ToDecimal(gr.Cells[2].Value);
        }

        private void num_Value_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the spin box commits the value just like the confirm button.
                this.btnAddInGridView_Click(sender, e);
            }
        }

        /// <summary>
        /// Closes without a separate save, because each value is written to hsSecuPS when it is
        /// confirmed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void num_Value_ValueChanged(object sender, EventArgs e)
        {
            string Str = num_Value.Value.ToString();
            if (Str.Substring(Str.IndexOf('.') + 1).Length > 4)
            {
                 // Truncate rather than round to four decimals, e.g. 1.23456 becomes 1.2345.
                 // Setting Value raises ValueChanged again, but the second pass has only four
                 // decimals and stops.
                 num_Value.Value = Convert.ToDecimal(Str.Substring(0, Str.IndexOf('.') + 5));
             }
           
        }

        /// <summary>
        /// Runs before the focused control gets the key, so Escape closes the form from any
        /// control.
        /// </summary>
        protected  override bool ProcessCmdKey(ref   Message msg, Keys keyData)  
        {  
                 
            // Win32 message codes for an ordinary key press and a system key press.
            const   int  WM_KEYDOWN  =   256 ;  
             const   int  WM_SYSKEYDOWN  =   260 ;
             
            if   (msg.Msg  ==  WM_KEYDOWN  ||msg.Msg==WM_SYSKEYDOWN)  
            {  
                switch (keyData)  
                {
                case Keys.Escape:
                      this.Close();
                    break;
                } 
            }  
      
            // Returning false lets every key, Escape included, go on to normal processing.
            return   false ;  
        }  

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The PS column is read-only, so values change only through the spin box. Its four decimal
        /// places match the truncation done in num_Value_ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle psCellStyle = new DataGridViewCellStyle();
            this.gv_Input = new DataGridView();
            this.SecuCode = new DataGridViewTextBoxColumn();
            this.SecuName = new DataGridViewTextBoxColumn();
            this.PS = new DataGridViewTextBoxColumn();
            this.btnOK = new Button();
            this.button2 = new Button();
            this.groupBox1 = new GroupBox();
            this.btnAddInGridView = new Button();
            this.num_Value = new NumericUpDown();
            this.label3 = new Label();
            this.lblSecuInfo = new Label();
            ((ISupportInitialize)(this.gv_Input)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.num_Value)).BeginInit();
            this.SuspendLayout();
            // 
            // gv_Input
            // 
            this.gv_Input.AllowDrop = true;
            this.gv_Input.AllowUserToAddRows = false;
            this.gv_Input.AllowUserToDeleteRows = false;
            this.gv_Input.AllowUserToOrderColumns = true;
            this.gv_Input.AllowUserToResizeRows = false;
            this.gv_Input.BackgroundColor = Color.FromArgb(224, 224, 224);
            this.gv_Input.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.gv_Input.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_Input.Columns.AddRange(new DataGridViewColumn[] {
            this.SecuCode,
            this.SecuName,
            this.PS});
            this.gv_Input.Location = new Point(6, 20);
            this.gv_Input.MultiSelect = false;
            this.gv_Input.Name = "gv_Input";
            this.gv_Input.RowHeadersVisible = false;
            this.gv_Input.RowTemplate.Height = 23;
            this.gv_Input.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gv_Input.Size = new Size(378, 231);
            this.gv_Input.TabIndex = 0;
            this.gv_Input.CellClick += new DataGridViewCellEventHandler(this.gv_Input_CellClick);
            // 
            // SecuCode
            // 
            this.SecuCode.HeaderText = "股票代码";
            this.SecuCode.Name = "SecuCode";
            this.SecuCode.ReadOnly = true;
            this.SecuCode.Width = 110;
            // 
            // SecuName
            // 
            this.SecuName.HeaderText = "股票简称";
            this.SecuName.Name = "SecuName";
            this.SecuName.ReadOnly = true;
            this.SecuName.Width = 110;
            // 
            // PS
            // 
            psCellStyle.BackColor = Color.White;
            this.PS.DefaultCellStyle = psCellStyle;
            this.PS.HeaderText = "EPS/BPS";
            this.PS.Name = "PS";
            this.PS.ReadOnly = true;
            this.PS.Width = 150;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(230, 307);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "输入完成";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(318, 307);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAddInGridView);
            this.groupBox1.Controls.Add(this.num_Value);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lblSecuInfo);
            this.groupBox1.Controls.Add(this.gv_Input);
            this.groupBox1.Location = new Point(9, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(387, 295);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "EPS预测值";
            // 
            // btnAddInGridView
            // 
            this.btnAddInGridView.Location = new Point(320, 260);
            this.btnAddInGridView.Name = "btnAddInGridView";
            this.btnAddInGridView.Size = new Size(59, 23);
            this.btnAddInGridView.TabIndex = 5;
            this.btnAddInGridView.Text = "确定";
            this.btnAddInGridView.UseVisualStyleBackColor = true;
            this.btnAddInGridView.Click += new EventHandler(this.btnAddInGridView_Click);
            // 
            // num_Value
            // 
            this.num_Value.DecimalPlaces = 4;
            this.num_Value.Location = new Point(253, 261);
            this.num_Value.Name = "num_Value";
            this.num_Value.Size = new Size(61, 21);
            this.num_Value.TabIndex = 4;
            this.num_Value.ValueChanged += new EventHandler(this.num_Value_ValueChanged);
            this.num_Value.KeyDown += new KeyEventHandler(this.num_Value_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(218, 265);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "EPS:";
            // 
            // lblSecuInfo
            // 
            this.lblSecuInfo.AutoSize = true;
            this.lblSecuInfo.Location = new Point(15, 263);
            this.lblSecuInfo.Name = "lblSecuInfo";
            this.lblSecuInfo.Size = new Size(11, 12);
            this.lblSecuInfo.TabIndex = 2;
            this.lblSecuInfo.Text = "*";
            // 
            // PE_PB_BandsForm_Input
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(403, 336);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnOK);
            this.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PE_PB_BandsForm_Input";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "输入框";
            this.Load += new EventHandler(this.PE_PB_BandsForm_Input_Load);
            ((ISupportInitialize)(this.gv_Input)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.num_Value)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
