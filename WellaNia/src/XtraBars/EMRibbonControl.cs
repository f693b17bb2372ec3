/*
 * Extends the ribbon control with an EMName string via IEMComponenet and a method that turns on
 * double-buffered painting, and marks the class for the designer toolbox.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("RibbonControl"), ToolboxItem(true)]
    public class EMRibbonControl : RibbonControl, IEMComponenet
    {
        public EMRibbonControl()
        {
           
        }
        /// <summary>
        /// EMName storage; defaults to null.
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
        /// Sets UserPaint, AllPaintingInWmPaint and DoubleBuffer together through the protected
        /// SetStyle, so drawing goes through an off-screen buffer and the separate background erase
        /// is skipped; nothing in this class clears the flags again.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
