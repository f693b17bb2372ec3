/*
 * Wraps the time editor for the base control toolbox tab, attaching an EMName string through
 * IEMComponenet and a method that turns on double-buffered painting. Both interface methods are
 * explicit, so callers reach them only through an IEMComponenet reference.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using LanraVel;

namespace WellaNia.XtraEditors
{
    [EmToolBoxTabName("EMExpress.BaseControl")]
    [Description("TimeEdit")]
    [ToolboxItem(true)]
    public class EMTimeEdit : TimeEdit, IEMComponenet
    {
        public EMTimeEdit()
        {
        }
        /// <summary>
        /// Holds EMName; any string, including null, is stored unchanged.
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
        /// Sets UserPaint, AllPaintingInWmPaint and DoubleBuffer together so drawing happens
        /// off-screen inside WM_PAINT; no method here clears them again.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
