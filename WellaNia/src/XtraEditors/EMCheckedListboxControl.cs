/*
 * Wraps the checked list box control for the toolbox, giving it an EMName label via IEMComponenet
 * and a double-buffering switch. Its DoubleBufferOpen sits inside the interface region but is an
 * ordinary public method.
 */
using System;
using DevExpress.XtraEditors;
using LanraVel;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace WellaNia.XtraEditors
{
    [EmToolBoxTabName("EMExpress.BaseControl")]
    [Description("CheckedListboxControl")]
    [ToolboxItem(true)]
    public class EMCheckedListboxControl:CheckedListBoxControl,IEMComponenet
    {
        public EMCheckedListboxControl() { }
        /// <summary>
        /// Backing field for EMName.
        /// </summary>
        string _emName;
        #region IEMComponenet Members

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

        /// <summary>
        /// Uses fully qualified ControlStyles names because this file does not import
        /// System.Windows.Forms; the effect is the same as in the other wrappers, with all three
        /// flags set to true at once.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
        #endregion
    }
}
