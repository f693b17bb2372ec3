using System;
using System.Collections.Generic;
using LanraVel;
using LordeRex.Entity;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace LordeRex.ParameterForm
{
    partial class MathMethodParamUC
    {
        private List<DropDownItem> _DropDownItemList;

        /// <summary>  
        /// Required designer variable.  
        /// </summary>  
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        private ComboBoxEdit cbMethod;
        private System.Windows.Forms.Label lblFirst;

        /// <summary>  
        /// Clean up any resources being used.  
        /// </summary>  
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>  
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>  
        /// Required method for Designer support - do not modify  
        /// the contents of this method with the code editor.  
        /// </summary>  
        private void InitializeComponent()
        {
            this.cbMethod = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblFirst = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cbMethod.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbMethod
            // 
            this.cbMethod.Location = new System.Drawing.Point(189, 9);
            this.cbMethod.Name = "cbMethod";
            this.cbMethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbMethod.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbMethod.Size = new System.Drawing.Size(205, 21);
            this.cbMethod.TabIndex = 4;
            // 
            // lblFirst
            // 
            this.lblFirst.Location = new System.Drawing.Point(48, 11);
            this.lblFirst.Name = "lblFirst";
            this.lblFirst.Size = new System.Drawing.Size(84, 14);
            this.lblFirst.TabIndex = 3;
            this.lblFirst.Text = "收益率计算方法";
            // 
            // MathMethodParamUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbMethod);
            this.Controls.Add(this.lblFirst);
            this.Name = "MathMethodParamUC";
            this.Size = new System.Drawing.Size(407, 37);
            ((System.ComponentModel.ISupportInitialize)(this.cbMethod.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public MathMethodParamUC()
        {
            InitializeComponent();
            ChengedEvent += new EventHandler(MathMethodParamUC_ChengedEvent);
            this.Load += new EventHandler(MathMethodParamUC_Load);
            this.cbMethod.SelectedIndexChanged += new System.EventHandler(this.cbMethod_SelectedIndexChanged);

            this.cbMethod.MouseUp += new System.Windows.Forms.MouseEventHandler(cbMethod_MouseUp);
            this.cbMethod.KeyDown += new System.Windows.Forms.KeyEventHandler(cbMethod_KeyDown);
        }

        void cbMethod_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (this.cbMethod.IsPopupOpen && e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                this.SetOkButtonFocus();
            }
        }

        void cbMethod_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.cbMethod.IsPopupOpen)
            {
                this.cbMethod.Focus();
            }
            else
            {
                this.SetOkButtonFocus();
            }
        }

        private void MathMethodParamUC_Load(object sender, EventArgs e)
        {
            this.InitializeData();
        }

        private void InitializeData()
        {
            try
            {
                this.cbMethod.Properties.Items.AddRange(this.DropDownItemList);
            }
            catch (Exception ex)
            {
                LogWriter.Write("***客户端***\r\n", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Local);
            }
        }

        public List<DropDownItem> DropDownItemList
        {
            get { return _DropDownItemList; }
            set { _DropDownItemList = value; }
        }

        public override void InitializeData(ObjectParamter _objParam, List<DropDownItem> list, string caption)
        {
            if (this.DataType != null && _objParam != null)
            {
                this.DataType = _objParam;
            }
            this.DropDownItemList = new List<DropDownItem>();
            this.DropDownItemList = list;
            if (caption != null)
            {
                this.lblFirst.Text = caption;
            }
        }

        private void MathMethodParamUC_ChengedEvent(object sender, EventArgs e)
        {
            if (this.DataType != null)
            {
                try
                {
                    this.DataType.DefaultValue = (cbMethod.SelectedItem as DropDownItem).Value;
                }
                catch (Exception ex)
                {
                    LanraVel.LogWriter.Write("***客户端***\r\n", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Local);
                }
            }
        }

        private void cbMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._chengedEvent != null)
            {
                this._chengedEvent(sender, e);
            }
        }
    }
}
