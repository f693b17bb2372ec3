/*
 * Extends the text editor with an EMName label for IEMComponenet and a public double-buffering
 * switch, and marks it for the base control toolbox tab with a descriptive text.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using LanraVel;
using System.Windows.Forms;

namespace WellaNia.XtraEditors
{
    [EmToolBoxTabName("EMExpress.BaseControl")]
    [Description("Provides the text editing feature."), ToolboxItem(true)]
    public class EMTextEdit : TextEdit, IEMComponenet
    {
        public EMTextEdit()
        {
        }
        /// <summary>
        /// Backing field for EMName; starts null.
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
        /// Wraps the protected SetStyle; the editor paints with the base class styles until a
        /// caller invokes this, and repeated calls change nothing further.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
