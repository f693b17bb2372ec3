/*
 * Wraps the extended memo editor for the base control toolbox tab, adding an EMName label via
 * IEMComponenet and a method to enable double-buffered painting.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraEditors
{
    [EmToolBoxTabName("EMExpress.BaseControl")]
    [Description("MemoExEdit")]
    [ToolboxItem(true)]
    public class EMMemoExEdit : MemoExEdit, IEMComponenet
    {
        public EMMemoExEdit()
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
        /// Combines the three style flags in one call, since double buffering is meant to be paired
        /// with user painting and all painting in WM_PAINT; it is not applied automatically on
        /// construction.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
