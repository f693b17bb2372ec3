/*
 * Subclasses the DevExpress DataNavigator so it can be handled as an IEMComponenet with an EMName.
 * Its interface members change nothing, and buffered painting is off until DoubleBufferOpen is
 * called.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using LanraVel;
using System.Windows.Forms;

namespace WellaNia.XtraEditors
{
    /// <summary>
    /// EMDataNavigator类扩展
    /// </summary>
    [ToolboxItem(true)]
    [Description("DataNavigator")]
    [EmToolBoxTabName("TelvoLia.Data")]
    public class EMDataNavigator : DataNavigator, IEMComponenet
    {
        private String iEMName;

        public EMDataNavigator()
        {
        }

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        /// <summary>
        /// Returns null whatever url is given, so no behavior object is ever obtained from this
        /// control.
        /// </summary>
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
            // All three flags are set together, because double buffering only takes hold when user
            // painting and painting within WM_PAINT are also on.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
