/*
 * Subclasses the editor popup container control as a toolbox component with an EMName string and
 * an opt-in double-buffering method; it offers only a parameterless constructor, unlike the bar
 * popup container wrapper.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using LanraVel;

namespace WellaNia.XtraEditors
{
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.BaseControl")]
    [Description("PopupContainerControl")]
    public class EMPopupContainerControl : PopupContainerControl, IEMComponenet
    {
        public EMPopupContainerControl()
        { }

        /// <summary>
        /// Backing field for EMName, null by default.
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
        /// Lets outside code set the protected paint styles; only this container's surface changes,
        /// and controls hosted in it keep their own styles.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
