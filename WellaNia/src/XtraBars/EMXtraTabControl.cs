/*
 * Subclasses the DevExpress XtraTabControl to add an EMName and IEMComponenet members that change
 * nothing. Its constructor turns on double-buffered painting, so each instance is buffered from
 * creation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTab;
using LanraVel;

namespace WellaNia.XtraBars {
    /// <summary>
    /// EMXtraTabControl类扩展
    /// </summary>
    [Description("XtraTabControl")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("TelvoLia.NavigationAndLauOut")]
    public class EMXtraTabControl : XtraTabControl, IEMComponenet {
        private String iEMName;

        public EMXtraTabControl()
        {
            // Runs after the base constructor, so buffering is on before the control is first
            // shown.
            DoubleBufferOpen();
        }

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(String url)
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
            // Setting all three styles at once makes drawing happen off-screen and skips the
            // separate erase step, which reduces flicker.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
