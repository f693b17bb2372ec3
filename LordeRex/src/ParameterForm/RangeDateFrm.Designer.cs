namespace LordeRex.ParameterForm
{
	/// <summary>
	/// RangeDateFrm 的摘要说明。
	/// </summary>
    partial class RangeDateFrm
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
				#region 代码



        
        #region Windows 窗体设计器生成的代码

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

        #endregion
        private System.Windows.Forms.Panel emPanelControl1;
        private WellaNia.XtraEditors.EMLabelControl lblText;
        private WellaNia.XtraEditors.EMComboBoxEdit cbList;
        private DevExpress.XtraEditors.SpinEdit cbStart;
        private DevExpress.XtraEditors.SpinEdit cbEnd;
        private System.Windows.Forms.Panel emPanelControl2;
        private System.Windows.Forms.CheckBox chMulti;
        private WellaNia.XtraEditors.EMLabelControl label1;
        private WellaNia.XtraEditors.EMLabelControl label2;
        private WellaNia.XtraEditors.EMLabelControl label3;

        #endregion

        private void InitializeComponent()
        {
            this.emPanelControl1 = new System.Windows.Forms.Panel();
            this.lblText = new WellaNia.XtraEditors.EMLabelControl();
            this.cbList = new WellaNia.XtraEditors.EMComboBoxEdit();
            this.cbStart = new DevExpress.XtraEditors.SpinEdit();
            this.cbEnd = new DevExpress.XtraEditors.SpinEdit();
            this.chMulti = new System.Windows.Forms.CheckBox();
            this.emPanelControl2 = new System.Windows.Forms.Panel();
            this.label1 = new WellaNia.XtraEditors.EMLabelControl();
            this.label2 = new WellaNia.XtraEditors.EMLabelControl();
            this.label3 = new WellaNia.XtraEditors.EMLabelControl();
            this.emPanelControl1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( ( this.cbList.Properties ) ) ).BeginInit();
            this.SuspendLayout();
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Controls.Add( this.cbList );
            this.emPanelControl1.Controls.Add( this.lblText );
            this.emPanelControl1.Location = new System.Drawing.Point( 0, 0 );
            this.emPanelControl1.Size = new System.Drawing.Size( 450, 40 );
            // 
            // emPanelControl2
            // 
            this.emPanelControl2.Location = new System.Drawing.Point( 140, 41 );
            this.emPanelControl2.Size = new System.Drawing.Size( 300, 40 );
            // 
            // lblText
            // 
            this.lblText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblText.Location = new System.Drawing.Point( 48, 12 );
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size( 24, 14 );
            this.lblText.TabIndex = 0;
            this.lblText.Text = "单位";
            // 
            // label1
            // 
            this.label1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.label1.Location = new System.Drawing.Point( 20, 6 );
            this.label1.Text = "时间范围";
            this.emPanelControl2.Controls.Add( this.label1 );
            // 
            // label2
            // 
            this.label2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.label2.Location = new System.Drawing.Point( 140, 6 );
            this.label2.Text = "年到";
            this.emPanelControl2.Controls.Add( this.label2 );
            // 
            // label3
            // 
            this.label3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.label3.Location = new System.Drawing.Point( 235, 6 );
            this.label3.Text = "年";
            this.emPanelControl2.Controls.Add( this.label3 );
            // 
            // chMulti
            // 
            this.chMulti.AutoSize = true;
            this.chMulti.Location = new System.Drawing.Point( 48, 48 );
            this.chMulti.Name = "chMulti";
            this.chMulti.Size = new System.Drawing.Size( 96, 16 );
            this.chMulti.TabIndex = 17;
            this.chMulti.Text = "选择时间范围";
            this.chMulti.UseVisualStyleBackColor = true;
            this.Controls.Add( this.chMulti );

            // 
            // cbList
            // 
            this.cbList.EMName = null;
            this.cbList.Location = new System.Drawing.Point( 189, 9 );
            this.cbList.Name = "cbList";
            this.cbList.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.cbList.Size = new System.Drawing.Size( 199, 21 );
            this.cbList.TabIndex = 0;
            // 
            // cbStart
            // 
            this.cbStart.Location = new System.Drawing.Point( 75, 4 );
            this.cbStart.Name = "cbList";
            this.cbStart.Size = new System.Drawing.Size( 60, 21 );
            this.cbStart.TabIndex = 0;
            this.emPanelControl2.Controls.Add( this.cbStart );

            // 
            // cbEnd
            // 
            this.cbEnd.Location = new System.Drawing.Point( 170, 4 );
            this.cbEnd.Name = "cbList";
            this.cbEnd.Size = new System.Drawing.Size( 60, 21 );
            this.cbEnd.TabIndex = 0;
            this.emPanelControl2.Controls.Add( this.cbEnd );

            int minYear = 1990;
            int maxYear = System.DateTime.Now.Year;
            this.cbStart.Properties.MaxValue = maxYear;
            this.cbStart.Properties.MinValue = minYear;
            this.cbStart.Value=maxYear;
            this.cbStart.Properties.Increment = 1;

            this.cbEnd.Properties.MaxValue = maxYear;
            this.cbEnd.Properties.MinValue = minYear;
            this.cbEnd.Value=maxYear;
            this.cbStart.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbEnd.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbEnd.Properties.Increment = 1;
            emPanelControl2.Enabled = false;
            this.cbStart.ValueChanged += new System.EventHandler( this.cbStart_ValueChanged );
            this.cbEnd.ValueChanged += new System.EventHandler( this.cbEnd_ValueChanged );
            this.chMulti.CheckedChanged += new System.EventHandler( this.chMulti_CheckedChanged );
            this.cbList.SelectedIndexChanged += new System.EventHandler( this.cbList_SelectedIndexChanged );
            
            // 
            // DropDownParamFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.emPanelControl1 );
            this.Controls.Add( this.emPanelControl2 );
            this.DoubleBuffered = true;
            this.Name = "DropDownParamFrm";
            this.Size = new System.Drawing.Size( 450, 80 );
            this.Load += new System.EventHandler( this.DropDownParamFrm_Load );
            this.emPanelControl1.ResumeLayout( false );
            this.emPanelControl1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( ( this.cbList.Properties ) ) ).EndInit();
            this.ResumeLayout( false );

        }
	}

}
