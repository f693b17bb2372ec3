using System;
using DevExpress.XtraEditors;
using LanraVel;
using System.Windows.Forms;
using System.ComponentModel;

namespace WellaNia.XtraEditors
{
    /// <summary>
    /// ParentClass ComboBoxEdit
    /// </summary>
    [Description("ComboxEdit")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("TelvoLia.BaseControl")]
    public class EMComboBoxEdit : ComboBoxEdit, IEMComponenet
    {
        /// <summary>
        /// Stays null until set; nothing in this class reads it.
        /// </summary>
        private String iEMName;

        /// <summary>
        /// Initializes a new instance of the <see cref="EMComboBoxEdit"/> class.
        /// </summary>
        public EMComboBoxEdit()
        {

        }

        /// <summary>
        /// The view is ignored; applying a view leaves this editor unchanged.
        /// </summary>
        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        /// <summary>
        /// Returns null for any url, including null.
        /// </summary>
        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }

        /// <summary>
        /// Gets or sets the WellaNia name.
        /// </summary>
        /// <value>The EM componen name.</value>
        public string EMName
        {
            get { return iEMName; }
            set { iEMName = value; }
        }

        /// <summary>
        /// Not called by the constructor, so flicker-free painting is on only after a caller
        /// invokes this. UserPaint hands all painting to the control.
        /// </summary>
        public void DoubleBufferOpen()
        {
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
    }
}
