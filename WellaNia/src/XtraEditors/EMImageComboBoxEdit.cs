/*
 * Subclasses the image combo box editor so it shows in the toolbox with a description, carries an
 * EMName string for IEMComponenet and can switch to double-buffered painting. The interface
 * methods are explicit, so a plain EMImageComboBoxEdit reference shows only EMName and
 * DoubleBufferOpen beyond the base members.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using LanraVel;

namespace WellaNia.XtraEditors
{
    [Description("ImageComboBoxEdit")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.BaseControl")]
    public class EMImageComboBoxEdit : ImageComboBoxEdit, IEMComponenet
    {
        public EMImageComboBoxEdit()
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
        /// Public entry to the protected SetStyle; the flags are only ever set to true here.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
