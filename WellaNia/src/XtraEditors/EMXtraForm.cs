/*
 * Subclasses the skinned form to carry an EMName string through IEMComponenet and let callers
 * enable double buffering; it has no toolbox or description attributes.
 */
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using LanraVel;

namespace WellaNia.XtraEditors
{
    public class EMXtraForm : XtraForm, IEMComponenet
    {
        public EMXtraForm()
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
        /// Affects only the form's own painting; child controls keep their styles, and nothing here
        /// resets the flags.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
