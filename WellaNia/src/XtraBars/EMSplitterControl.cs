/*
 * Subclasses the DevExpress SplitterControl so it can act as an IEMComponenet with an EMName.
 * Unlike the controls that leave it to the caller, it enables double-buffered painting in its
 * constructor, so each instance starts buffered without any further call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LanraVel;

namespace WellaNia.XtraBars {
    /// <summary>
    /// 分隔控件
    /// </summary>
    [ToolboxItem(true)]
    [Description("SplitterControl")]
    [EmToolBoxTabName("TelvoLia.NavigationAndLauOut")]
    public class EMSplitterControl : SplitterControl, IEMComponenet {
        private string iEMName;

        /// <summary>
        /// Initializes a new instance of the <see cref="EMSplitterControl"/> class.
        /// </summary>
        public EMSplitterControl()
        {
            // Runs after the base constructor has finished, so the styles apply from the start,
            // before any painting happens.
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
            // The three flags together draw into an off-screen buffer and suppress background
            // erasing, which cuts flicker while the splitter is dragged.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
