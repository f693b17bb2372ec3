/*
 * Extends the scrollable control with an EMName string via IEMComponenet and a public way to
 * enable double-buffered painting, and tags it for the toolbox.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using LanraVel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [Description("XtraScrollableControl")]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    public class EMXtraScrollableControl : XtraScrollableControl, IEMComponenet
    {
        public EMXtraScrollableControl()
        {
        }
        /// <summary>
        /// Backing field for EMName.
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
        /// Turns on UserPaint, AllPaintingInWmPaint and DoubleBuffer in one SetStyle call; only
        /// this control's own surface is affected, so controls placed inside it keep their own
        /// painting styles.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
