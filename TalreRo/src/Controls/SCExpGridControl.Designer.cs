namespace TalreRo.Controls
{
    partial class SCExpGridControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
            if (this._explain != null)
            this._explain.Dispose();

            if (this._gridControl != null)
            this._gridControl.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                TalreRo.SpecialCommon.CommonService.Log(ex);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCExpGridControl));
            this._explain = new TalreRo.Controls.SCExplain();
            this._gridControl = new TalreRo.Controls.SCGridGontrol();
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _explain
            // 
            this._explain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._explain.EMName = null;
            this._explain.Location = new System.Drawing.Point(0, 400);
            this._explain.MainForm = null;
            this._explain.Name = "_explain";
            this._explain.ShowInfo = null;
            this._explain.Size = new System.Drawing.Size(648, 18);
            this._explain.TabIndex = 0;
            this._explain.Title = null;
            this._explain.XmlHeight = 0;
            this._explain.XmlWidth = 0;
            this._explain.XmlX = 0;
            this._explain.XmlY = 0;
            // 
            // _gridControl
            // 
            this._gridControl.BlnFirst = true;
            this._gridControl.BlnOverCaption = false;
            this._gridControl.Block = true;
            this._gridControl.BlockColumnName = "SECURITYCODE";
            this._gridControl.DataSourceName = null;
            this._gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gridControl.EMName = null;
            this._gridControl.FilterRespond = true;
            this._gridControl.GridColumns = null;
            this._gridControl.IntAverage = 0;
            this._gridControl.Location = new System.Drawing.Point(0, 0);
            this._gridControl.MainForm = null;
            this._gridControl.Name = "_gridControl";
            this._gridControl.NativeRespond = false;
            this._gridControl.NeedToGroup = false;
            this._gridControl.NeedToSendMsg = false;
            this._gridControl.NeedToSendNativeMsg = true;
            this._gridControl.SerialName = null;
            this._gridControl.Size = new System.Drawing.Size(648, 400);
            this._gridControl.StatisticsEngName = null;
            this._gridControl.StrAverName = null;
            this._gridControl.TabIndex = 1;
            this._gridControl.TogetherBandCaption = null;
            this._gridControl.TogetherName = null;
            this._gridControl.UniqueID = 0;
            // 
            // SCExpGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._gridControl);
            this.Controls.Add(this._explain);
            this.Name = "SCExpGridControl";
            this.Size = new System.Drawing.Size(648, 418);
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SCExplain _explain;
        private SCGridGontrol _gridControl;
    }
}
