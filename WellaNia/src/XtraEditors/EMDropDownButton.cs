/*
 * Subclasses the drop-down button for the base control toolbox tab, adding an EMName string via
 * IEMComponenet and an opt-in method for double-buffered painting.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LanraVel;

namespace WellaNia.XtraEditors
{

    [EmToolBoxTabName("EMExpress.BaseControl")]
    [Description("DropDownButton"), ToolboxItem(true)]
    public class EMDropDownButton : DropDownButton, IEMComponenet
    {
        public EMDropDownButton()
        {
        }
        /// <summary>
        /// EMName backing field, null by default.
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
        /// Sets the three painting styles together because double buffering is meant to run with
        /// user painting and drawing done only in WM_PAINT; calling it again simply reapplies the
        /// same true values.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
