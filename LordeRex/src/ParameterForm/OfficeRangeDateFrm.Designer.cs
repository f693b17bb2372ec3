using System;
using System.Collections.Generic;

namespace LordeRex.ParameterForm
{
    partial class OfficeRangeDateFrm
    {
        ///<summary>
        ///Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components = null;

        ///<summary>
        ///Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        ///<summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.cbList = new WellaNia.XtraEditors.EMComboBoxEdit();
            this.chMulti = new System.Windows.Forms.CheckBox();
            this.emPanelControl2 = new System.Windows.Forms.Panel();
            this.cbEnd = new System.Windows.Forms.NumericUpDown();
            this.label1 = new WellaNia.XtraEditors.EMLabelControl();
            this.cbStart = new System.Windows.Forms.NumericUpDown();
            this.label2 = new WellaNia.XtraEditors.EMLabelControl();
            this.label3 = new WellaNia.XtraEditors.EMLabelControl();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblText = new WellaNia.XtraEditors.EMLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cbList.Properties)).BeginInit();
            this.emPanelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbStart)).BeginInit();
            this.pnlRight.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbList
            // 
            this.cbList.EMName = null;
            this.cbList.Location = new System.Drawing.Point(9, 8);
            this.cbList.Name = "cbList";
            this.cbList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbList.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cbList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbList.Size = new System.Drawing.Size(120, 20);
            this.cbList.TabIndex = 0;
            this.cbList.SelectedIndexChanged += new System.EventHandler(this.cbList_SelectedIndexChanged);
            // 
            // chMulti
            // 
            this.chMulti.AutoSize = true;
            this.chMulti.Enabled = false;
            this.chMulti.Font = new System.Drawing.Font("宋体", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chMulti.Location = new System.Drawing.Point(10, 32);
            this.chMulti.Name = "chMulti";
            this.chMulti.Size = new System.Drawing.Size(96, 16);
            this.chMulti.TabIndex = 17;
            this.chMulti.Text = "选择时间范围";
            this.chMulti.UseVisualStyleBackColor = true;
            this.chMulti.Visible = false;
            this.chMulti.CheckedChanged += new System.EventHandler(this.chMulti_CheckedChanged);
            // 
            // emPanelControl2
            // 
            this.emPanelControl2.Controls.Add(this.cbEnd);
            this.emPanelControl2.Controls.Add(this.label1);
            this.emPanelControl2.Controls.Add(this.cbStart);
            this.emPanelControl2.Controls.Add(this.label2);
            this.emPanelControl2.Controls.Add(this.label3);
            this.emPanelControl2.Enabled = false;
            this.emPanelControl2.Location = new System.Drawing.Point(5, 49);
            this.emPanelControl2.Name = "emPanelControl2";
            this.emPanelControl2.Size = new System.Drawing.Size(187, 30);
            this.emPanelControl2.TabIndex = 19;
            this.emPanelControl2.Visible = false;
            // 
            // cbEnd
            // 
            this.cbEnd.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbEnd.Location = new System.Drawing.Point(115, 3);
            this.cbEnd.Maximum = new decimal(new int[] {
            2013,
            0,
            0,
            0});
            this.cbEnd.Minimum = new decimal(new int[] {
            1990,
            0,
            0,
            0});
            this.cbEnd.Name = "cbEnd";
            this.cbEnd.Size = new System.Drawing.Size(51, 21);
            this.cbEnd.TabIndex = 23;
            this.cbEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cbEnd.Value = new decimal(new int[] {
            2013,
            0,
            0,
            0});
            this.cbEnd.ValueChanged += new System.EventHandler(this.cbEnd_ValueChanged);
            // 
            // label1
            // 
            this.label1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.label1.EMName = null;
            this.label1.Location = new System.Drawing.Point(6, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "范围";
            // 
            // cbStart
            // 
            this.cbStart.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbStart.Location = new System.Drawing.Point(33, 3);
            this.cbStart.Maximum = new decimal(new int[] {
            2013,
            0,
            0,
            0});
            this.cbStart.Minimum = new decimal(new int[] {
            1990,
            0,
            0,
            0});
            this.cbStart.Name = "cbStart";
            this.cbStart.Size = new System.Drawing.Size(51, 21);
            this.cbStart.TabIndex = 22;
            this.cbStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cbStart.Value = new decimal(new int[] {
            2013,
            0,
            0,
            0});
            this.cbStart.ValueChanged += new System.EventHandler(this.cbStart_ValueChanged);
            // 
            // label2
            // 
            this.label2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.label2.EMName = null;
            this.label2.Location = new System.Drawing.Point(88, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "年到";
            // 
            // label3
            // 
            this.label3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.label3.EMName = null;
            this.label3.Location = new System.Drawing.Point(171, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(12, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "年";
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.cbList);
            this.pnlRight.Controls.Add(this.emPanelControl2);
            this.pnlRight.Controls.Add(this.chMulti);
            this.pnlRight.Location = new System.Drawing.Point(81, 5);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(6);
            this.pnlRight.Size = new System.Drawing.Size(194, 79);
            this.pnlRight.TabIndex = 21;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblText);
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(70, 34);
            this.panel1.TabIndex = 20;
            // 
            // lblText
            // 
            this.lblText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblText.EMName = null;
            this.lblText.Location = new System.Drawing.Point(6, 10);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(28, 13);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "单位:";
            // 
            // OfficeRangeDateFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "OfficeRangeDateFrm";
            this.Size = new System.Drawing.Size(219, 39);
            this.Load += new System.EventHandler(this.DropDownParamFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbList.Properties)).EndInit();
            this.emPanelControl2.ResumeLayout(false);
            this.emPanelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbStart)).EndInit();
            this.pnlRight.ResumeLayout(false);
            this.pnlRight.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public OfficeRangeDateFrm()
        {
            InitializeComponent();
            this.cbStart.Maximum = DateTime.Now.Year;
            this.cbEnd.Maximum = DateTime.Now.Year;

            this.ChengedEvent += new EventHandler(DropDownParamFrm_ChengedEvent);

            this.cbList.MouseUp += new System.Windows.Forms.MouseEventHandler(cbList_MouseUp);
            this.cbList.KeyDown += new System.Windows.Forms.KeyEventHandler(cbList_KeyDown);
        }
      
        void cbList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (this.cbList.IsPopupOpen && e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                this.SetOkButtonFocus();
            }
        }

        void cbList_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.cbList.IsPopupOpen)
            {
                this.cbList.Focus();
            }
            else
            {
                this.SetOkButtonFocus();
            }
        }

        private void DropDownParamFrm_ChengedEvent(object sender, EventArgs e)
        {
            if (this.chMulti.Checked)
            {
                this.DataType.DefaultValue = this.cbStart.Value.ToString() + "-" + this.cbEnd.Value.ToString();
            }
            else if (this.cbList.SelectedItem != null)
            {
                if (this.cbList.SelectedItem is LordeRex.Entity.DropDownItem)
                {
                    this.DataType.DefaultValue = ((LordeRex.Entity.DropDownItem)this.cbList.SelectedItem).Value;
                }
            }
        }

        public List<LordeRex.Entity.DropDownItem> DropDownItemList
        {
            get { return _DropDownItemList; }
            set { _DropDownItemList = value; }
        }

        public override void InitializeData(LanraVel.ObjectParamter _objParam, List<LordeRex.Entity.DropDownItem> list)
        {
            if (this.DataType != null && _objParam != null)
            {
                this.DataType = _objParam;
            }
            this.DropDownItemList = list;
        }

        private void DropDownParamFrm_Load(object sender, EventArgs e)
        {
            if (this.DropDownItemList != null)
            {
                InitializeData();
            }
        }

        private void chMulti_CheckedChanged(object sender, EventArgs e)
        {
            this.emPanelControl2.Enabled = this.chMulti.Checked;
            this.cbEnd.Update();
            this.cbStart.Update();
            this.cbList.Enabled = !this.chMulti.Checked;
            if(_chengedEvent != null)
            {
                this._chengedEvent(sender, e);
            }
        }

        private void InitializeData()
        {            
            try
            {
                this.cbList.Properties.Items.AddRange(this.DropDownItemList);
              
                object defaultValue = this.DataType.DefaultValue;
                this.cbList.SelectedIndex = 0;

                if (defaultValue != null)
                {
                    string para = defaultValue.ToString();
                    if (para.IndexOf("-") != -1)
                    {
                        string[] arr = para.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                        this.chMulti.Checked = true;
                        this.cbStart.Value = Convert.ToInt32(arr[0]);
                        this.cbEnd.Value = Convert.ToInt32(arr[1]);
                    }
                    else
                    {
                        foreach (Entity.DropDownItem item in this.cbList.Properties.Items)
                        {
                            if (item.Value.ToString() == para.ToString()) 
                            {
                                this.cbList.SelectedItem = item;
                                break;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("***客户端***\r\n", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Local);
            }

        }

        public void SetDropDownTitle(string text)
        {
            this.lblText.Text = text;
        }

        public void SetEmptyDataType()
        {
            if(this.DataType == null)
            {
                this.DataType = new LanraVel.ObjectParamter();
            }
            this.DataType.DefaultValue = " ";
        }

        private void InitializeCbListItemSelect()
        {
            this.cbList.SelectedIndex = 0;
            for (int i = 0; i < this.DropDownItemList.Count; i++)
            {
                if (this.DataType.DefaultValue.ToString() == this.DropDownItemList[i].Value)
                {
                    this.cbList.SelectedItem = this.DropDownItemList[i];
                }
            }
            try
            {
                if (this.cbList.SelectedIndex == -1)
                {
                    this.cbList.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                //清除自定义选项后 编辑框选项为空 出错 此处捕获可能出现的异常
            }
        }

        private void cbEnd_ValueChanged(object sender, EventArgs e)
        {
            if (this._chengedEvent != null)
            {
                this._chengedEvent(sender, e);
            }
        }

        private void cbStart_ValueChanged(object sender, EventArgs e)
        {
            if (this._chengedEvent != null)
            {
                this._chengedEvent(sender, e);
            }

        }

        private void cbList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._chengedEvent != null)
            {
                this._chengedEvent(sender, e);
            }
        }

        private WellaNia.XtraEditors.EMComboBoxEdit cbList;
        private System.Windows.Forms.Panel emPanelControl2;
        private System.Windows.Forms.CheckBox chMulti;
        private WellaNia.XtraEditors.EMLabelControl label1;
        private WellaNia.XtraEditors.EMLabelControl label2;
        private WellaNia.XtraEditors.EMLabelControl label3;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel panel1;
        private WellaNia.XtraEditors.EMLabelControl lblText;
        private System.Windows.Forms.NumericUpDown cbStart;
        private System.Windows.Forms.NumericUpDown cbEnd;
        private List<Entity.DropDownItem> _DropDownItemList;
    }
}
