/*
 * Subclasses the DevExpress GalleryControl to add an EMName, IEMComponenet members that change
 * nothing, and a public way to turn on double-buffered painting. The constructor does not enable
 * buffering, so a caller must invoke DoubleBufferOpen itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using LanraVel;

namespace WellaNia.XtraBars {
    /// <summary>
    /// EMGalleryControl类扩展
    /// </summary>
    [ToolboxItem(true)]
    [Description("GalleryControl")]
    [EmToolBoxTabName("TelvoLia.NavigationAndLauOut")]
    public class EMGalleryControl : GalleryControl, IEMComponenet {
        private String iEMName;

        public EMGalleryControl()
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
            // DoubleBuffer only takes effect when UserPaint and AllPaintingInWmPaint are also set;
            // together they paint off-screen and skip the separate background erase.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
