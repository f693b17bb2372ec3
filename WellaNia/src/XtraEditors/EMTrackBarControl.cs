/*
 * Subclasses the track bar so it appears on the base control toolbox tab, carries an EMName label
 * via IEMComponenet and can be switched to double-buffered painting.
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
    [Description("TrackBarControl")]
    public class EMTrackBarControl : TrackBarControl, IEMComponenet
    {
        public EMTrackBarControl()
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
        /// Exposes the protected SetStyle to callers; the three flags are set as a group because
        /// double buffering relies on user painting with all drawing done in WM_PAINT.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }


    }
}
