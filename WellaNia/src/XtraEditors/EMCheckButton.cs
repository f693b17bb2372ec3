/*
 * Subclasses the DevExpress CheckButton to add an EMName and IEMComponenet members that change
 * nothing. Neither constructor enables double buffering; that happens only when DoubleBufferOpen
 * is called.
 */
using System;
using DevExpress.XtraEditors;
using LanraVel;
using System.Windows.Forms;
using System.ComponentModel;

namespace WellaNia.XtraEditors
{
    /// <summary>
    /// EMCheckButton类扩展
    /// </summary>
    [ToolboxItem(true)]
    [EmToolBoxTabName("TelvoLia.BaseControl")]
    [Description("CheckButton")]
    public class EMCheckButton : CheckButton, IEMComponenet {
        private String iEMName;

        public EMCheckButton()
        {
        }

        /// <summary>
        /// Passes the flag unchanged to CheckButton's Boolean constructor, and does nothing else
        /// with it.
        /// </summary>
        public EMCheckButton(Boolean check)
            : base(check)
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
            // DoubleBuffer needs UserPaint and AllPaintingInWmPaint set with it to take effect, so
            // all three are passed as one combined value.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
