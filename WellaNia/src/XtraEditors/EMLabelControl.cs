/*
 * Subclasses the DevExpress LabelControl to add an EMName and IEMComponenet members that change
 * nothing. Its constructor leaves painting as the base class sets it; double buffering starts only
 * once DoubleBufferOpen is called.
 */
using System;
using DevExpress.XtraEditors;
using LanraVel;
using System.Windows.Forms;
using System.ComponentModel;

namespace WellaNia.XtraEditors
{
    /// <summary>
    /// EMLabelControl类扩展
    /// </summary>
    [ToolboxItem(true)]
    [EmToolBoxTabName("TelvoLia.BaseControl")]
    [Description("LabelControl")]
    public class EMLabelControl : LabelControl, IEMComponenet {
        private String iEMName;

        public EMLabelControl()
        {

        }

        /// <summary>
        /// Explicit implementation with an empty body, reachable only through an IEMComponenet
        /// reference, so a view has no effect on the label.
        /// </summary>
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
            // DoubleBuffer depends on UserPaint and AllPaintingInWmPaint being on, so the three
            // are enabled together.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
