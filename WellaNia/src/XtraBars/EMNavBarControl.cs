/*
 * Subclasses the navigation bar control for the toolbox, adding an EMName string via IEMComponenet
 * and a public switch for double-buffered painting.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("NavBarControl"), ToolboxItem(true)]
    public class EMNavBarControl : NavBarControl, IEMComponenet
    {
        public EMNavBarControl()
        {
        }
        /// <summary>
        /// Backing field for EMName; no validation.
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
        /// SetStyle is protected on Control, so this public method lets outside code turn these
        /// styles on; the constructor does not call it, so painting keeps the base class styles
        /// until someone does. DoubleBuffer is meant to be combined with UserPaint and
        /// AllPaintingInWmPaint, which is why all three flags are set in one call.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
