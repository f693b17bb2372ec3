namespace LordeRex.ParameterForm
{
	/// <summary>
	/// DropDownParamFrm 的摘要说明。
	/// </summary>
    partial class DropDownParamFrm
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;


        #region 代码

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.emPanelControl1 = new System.Windows.Forms.Panel();
            this.lblText = new WellaNia.XtraEditors.EMLabelControl();
            this.cbList = new WellaNia.XtraEditors.EMComboBoxEdit();
            this.emPanelControl1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( ( this.cbList.Properties ) ) ).BeginInit();
            this.SuspendLayout();
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Controls.Add( this.cbList );
            this.emPanelControl1.Controls.Add( this.lblText );
            this.emPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl1.Location = new System.Drawing.Point( 0, 0 );
            this.emPanelControl1.Name = "emPanelControl1";
            this.emPanelControl1.Size = new System.Drawing.Size( 450, 40 );
            this.emPanelControl1.TabIndex = 1;
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblText.EMName = null;
            this.lblText.Location = new System.Drawing.Point( 48, 12 );
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size( 24, 14 );
            this.lblText.TabIndex = 0;
            this.lblText.Text = "单位";
            // 
            // cbList
            // 
            this.cbList.EMName = null;
            this.cbList.Location = new System.Drawing.Point( 189, 9 );
            this.cbList.Name = "cbList";
            this.cbList.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.cbList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbList.Size = new System.Drawing.Size( 199, 21 );
            this.cbList.TabIndex = 0;
            // 
            // DropDownParamFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.emPanelControl1 );
            this.DoubleBuffered = true;
            this.Name = "DropDownParamFrm";
            this.Size = new System.Drawing.Size( 450, 40 );
            this.Load += new System.EventHandler( this.DropDownParamFrm_Load );
            this.emPanelControl1.ResumeLayout( false );
            this.emPanelControl1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( ( this.cbList.Properties ) ) ).EndInit();
            this.ResumeLayout( false );

		}
		#endregion
        private System.Windows.Forms.Panel emPanelControl1;
        private WellaNia.XtraEditors.EMLabelControl lblText;
        private WellaNia.XtraEditors.EMComboBoxEdit cbList;

        #endregion

    }
}
