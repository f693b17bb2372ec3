/*
 * Wraps the bar popup control container as a toolbox component that carries an EMName label
 * through IEMComponenet and can opt into double-buffered painting after construction.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("PopupControlContainer")]
    public class EMPopupControlContainer : PopupControlContainer, IEMComponenet
    {
        public EMPopupControlContainer()
        { }
        /// <summary>
        /// Forwards the container to the base class overload.
        /// </summary>
        public EMPopupControlContainer(IContainer icontainer)
            : base(icontainer)
        { }
        /// <summary>
        /// Backing field for EMName, null until set.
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
        /// Public wrapper around the protected SetStyle; calling it twice is harmless, since it
        /// only sets the same three flags to true and nothing here sets them back to false.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }

}
