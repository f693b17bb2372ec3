/*
 * Subclasses the DevExpress ColorEdit to carry an EMName and act as an IEMComponenet whose members
 * do nothing or return null. Double buffering stays off until a caller uses DoubleBufferOpen.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using LanraVel;

namespace WellaNia.XtraEditors
{
    /// <summary>
    /// EMColorEdit类扩展
    /// </summary>
    [ToolboxItem(true)]
    [EmToolBoxTabName("TelvoLia.BaseControl")]
    [Description("ColorEdit")]
    public class EMColorEdit : ColorEdit, IEMComponenet {
        /// <summary>
        /// Backing field for EMName; it starts null and is stored without checks.
        /// </summary>
        private String iEMName;

        public EMColorEdit()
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
            // Combines the three style flags so painting goes through an off-screen buffer with no
            // separate background erase.
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
