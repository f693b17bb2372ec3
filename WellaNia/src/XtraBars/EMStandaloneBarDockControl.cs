/*
 * Subclasses the DevExpress StandaloneBarDockControl, adding an EMName and IEMComponenet members
 * that return null or do nothing. The constructor switches on double-buffered painting, so every
 * instance is buffered from creation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using LanraVel;

namespace WellaNia.XtraBars {
    /// <summary>
    /// EMStandaloneBarDockControl类扩展
    /// </summary>
    [Description("StandaloneBarDockControl")]
    [EmToolBoxTabName("TelvoLia.NavigationAndLauOut")]
    [ToolboxItem(true)]
    public class EMStandaloneBarDockControl : StandaloneBarDockControl, IEMComponenet {
        private String iEMName;

        public EMStandaloneBarDockControl()
        {
            // Enables buffering once the base constructor has completed; calling DoubleBufferOpen
            // again later only sets the same flags again.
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
            // UserPaint and AllPaintingInWmPaint are required companions of DoubleBuffer; without
            // them the buffer style has no effect.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
