/*
 * Lays out a grid and a chart inside one panel, with a splitter between them, and exposes both
 * children through read-only properties so callers work with them directly. The panel itself holds
 * no data and has no event handling. Dispose releases the splitter, then the chart, then the grid,
 * before the designer container and the base control.
 */
using System;
using System.Windows.Forms;


namespace WeltaTia.Component
{
    /// <summary>
    /// Content panel with a grid that fills the space above a splitter and a chart docked at the
    /// bottom.
    /// </summary>
    public class ContentArea : UserControl
    {
        public GridInContentArea Grid_InContentArea
        {
            get
            {
                return gridInContentArea;
            }
        }
        public ChartInContentArea ChartInContentArea
        {
            get
            {
                return chartInContentArea;
            }
        }
        public ContentArea()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Kept as a no-op so callers can treat this panel like others that load in stages.
        /// </summary>
        public void DelayLoad()
        {
        }

        /// <summary>
        /// The fill-docked grid is added first and the bottom-docked controls after it. WinForms
        /// docks from the last-added control to the first, so the chart takes the bottom strip, the
        /// splitter sits on its top edge, and the grid fills what is left. Changing the Add order
        /// would change these positions. Bottom docking stretches the chart's width, so only its
        /// 200-pixel height sets where the split starts.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitterControl = new DevExpress.XtraEditors.SplitterControl();
            this.gridInContentArea = new WeltaTia.Component.GridInContentArea();
            this.chartInContentArea = new WeltaTia.Component.ChartInContentArea();
            this.SuspendLayout();
            this.gridInContentArea.SuspendLayout();
            this.chartInContentArea.SuspendLayout();
            // 
            // gridInContentArea
            // 
            this.gridInContentArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridInContentArea.Location = new System.Drawing.Point(0, 0);
            // 
            // splitterControl
            // 
            this.splitterControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            // 
            // chartInContentArea
            // 
            this.chartInContentArea.Size = new System.Drawing.Size(this.Width, 200);
            this.chartInContentArea.Dock = System.Windows.Forms.DockStyle.Bottom;

            // 
            // ContentArea
            // 
            this.Controls.Add(this.gridInContentArea);
            this.Controls.Add(this.splitterControl);
            this.Controls.Add(this.chartInContentArea);
            this.Size = new System.Drawing.Size(465, 350);
            this.gridInContentArea.ResumeLayout(false);
            this.chartInContentArea.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Disposal errors are logged and swallowed so that base.Dispose still runs.
                if (splitterControl != null)
                {
                    splitterControl.Dispose();
                    splitterControl = null;
                }
                // Each field is set to null after disposal, so a second Dispose call skips it.
                if (chartInContentArea != null)
                {
                    chartInContentArea.Dispose();
                    chartInContentArea = null;
                }
                if (gridInContentArea != null)
                {
                    gridInContentArea.Dispose();
                    gridInContentArea = null;
                }
            }
            catch (Exception exp)
            {
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", exp.Message + Environment.NewLine + exp.StackTrace, LanraVel.LogScope.Function);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitterControl splitterControl;
        private ChartInContentArea chartInContentArea;
        private GridInContentArea gridInContentArea;
        #endregion
    }
}
