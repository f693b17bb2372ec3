/*
 * Subclasses the DevExpress RibbonStatusBar to carry an EMName and act as an IEMComponenet whose
 * members leave it unchanged. Double-buffered painting is not enabled on construction; it comes
 * only from a later call to DoubleBufferOpen.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using LanraVel;

namespace WellaNia.XtraBars {
    /// <summary>
    /// EMRibbonStatusBar类扩展
    /// </summary>
    [ToolboxItem(true)]
    [EmToolBoxTabName("TelvoLia.NavigationAndLauOut")]
    [Description("RibbonStatusBar")]
    public class EMRibbonStatusBar : RibbonStatusBar, IEMComponenet {
        private String iEMName;

        public EMRibbonStatusBar()
        {
        }

        /// <summary>
        /// Hands the ribbon to the base constructor unchanged, and adds nothing else to the setup.
        /// </summary>
        public EMRibbonStatusBar(RibbonControl ribbonControl)
            : base(ribbonControl)
        {
        }

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }

        public string EMName
        {
            get { return iEMName; }
            set { iEMName = value; }
        }

        public void DoubleBufferOpen()
        {
            // Sets all three flags in one call, because double buffering needs user painting and
            // painting within WM_PAINT alongside it to take effect.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
