/*
 * Subclasses the checked combo box editor for the toolbox's base control tab, adding an EMName
 * string through IEMComponenet and a method to enable double-buffered painting after construction.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LanraVel;

namespace WellaNia.XtraEditors
{

    [EmToolBoxTabName("EMExpress.BaseControl")]
    [Description("CheckBox"), ToolboxItem(true)]
    public class EMCheckedComboBoxEdit : CheckedComboBoxEdit, IEMComponenet
    {
        public EMCheckedComboBoxEdit()
        {
        }
        /// <summary>
        /// Holds EMName; null until assigned, with no checks.
        /// </summary>
        string _emName;
        #region IEMComponenet 成员

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
            throw new NotImplementedException();
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            throw new NotImplementedException();
        }

        public string EMName
        {
            get { return _emName; }
            set { _emName = value; }
        }
        #endregion

        /// <summary>
        /// Calls the protected SetStyle on behalf of outside code; the editor starts with the base
        /// class styles, so the buffered painting applies only once a caller invokes this.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
