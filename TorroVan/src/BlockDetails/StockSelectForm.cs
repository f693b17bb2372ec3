/*
 * Wraps an ImportByManualCtl in a docked, non-maximizable dialog and republishes the control's
 * selection state as form properties. IsMultiSelect passes through in both directions. The stock
 * type, ID, name and internal code are read-only views of the control's current values, so each
 * read reflects whatever the control holds at that moment.
 */
namespace TorroVan.BlockDetails
{
    using CyriTo;
    using System;
    using System.ComponentModel;

    public class StockSelectForm : EMBaseForm
    {
        private IContainer components = null;
        /// <summary>
        /// The field has the same name as its type, so the type is written with its full namespace
        /// here and inside InitializeComponent.
        /// </summary>
        private TorroVan.BlockDetails.ImportByManualCtl ImportByManualCtl;

        public StockSelectForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // A failure while disposing the child control is logged rather than thrown, so the
            // components container and the base form are still disposed afterwards.
            try
            {
                if (this.ImportByManualCtl != null)
                {
                    this.ImportByManualCtl.Dispose();
                }
            }
            catch (Exception exception)
            {
                LanraVel.LogWriter.Write("板块管理", "销毁资源发生错误：" + exception.Message + "\r\n" + exception.StackTrace, LanraVel.LogScope.emError);
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ImportByManualCtl = new TorroVan.BlockDetails.ImportByManualCtl();
            base.SuspendLayout();
            this.ImportByManualCtl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImportByManualCtl.Location = new System.Drawing.Point(0, 0);
            this.ImportByManualCtl.Name = "ImportByManualCtl";
            this.ImportByManualCtl.TabIndex = 0;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(500, 360);
            base.Controls.Add(this.ImportByManualCtl);
            base.Name = "StockSelectForm";
            this.Text = "选择股票";
            base.ShowInTaskbar = false;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public ImportByManualCtl ImportByManualControl
        {
            get
            {
                return this.ImportByManualCtl;
            }
        }

        /// <summary>
        /// No copy is kept on the form. Setting this before or after the dialog is shown changes
        /// the control's own flag directly.
        /// </summary>
        [Description("是否能够多选")]
        public bool IsMultiSelect
        {
            get
            {
                return this.ImportByManualControl.IsMultiSelect;
            }
            set
            {
                this.ImportByManualControl.IsMultiSelect = value;
            }
        }

        [Description("证券类型")]
        public string StockType
        {
            get
            {
                return this.ImportByManualControl.StockType;
            }
        }

        [Description("债券ID")]
        public string StockId
        {
            get
            {
                return this.ImportByManualControl.StockId;
            }
        }

        [Description("证券名称")]
        public string StockName
        {
            get
            {
                return this.ImportByManualControl.StockName;
            }
        }

        [Description("证券内码")]
        public string StockPublishCode
        {
            get
            {
                return this.ImportByManualControl.StockPublishCode;
            }
        }
    }
}
