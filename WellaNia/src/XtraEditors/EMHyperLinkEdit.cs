/*
 * Wraps the hyperlink editor as a toolbox component on the base control tab, holding an EMName
 * label through IEMComponenet and offering double-buffered painting on request.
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
    [Description("HyperLinkEdit"), ToolboxItem(true)]
    public class EMHyperLinkEdit : HyperLinkEdit, IEMComponenet
    {
        public EMHyperLinkEdit()
        {
        }
        /// <summary>
        /// Backing field for EMName; null until set.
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
        /// Turns on UserPaint, AllPaintingInWmPaint and DoubleBuffer at once; with
        /// AllPaintingInWmPaint the background erase message is ignored, and DoubleBuffer routes
        /// drawing through an off-screen buffer to cut flicker.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
