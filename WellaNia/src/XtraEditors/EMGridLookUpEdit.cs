/*
 * Extends the grid lookup editor with an EMName string and a double-buffering switch. It carries
 * no toolbox or description attributes, and its interface members are public, so they can be
 * called directly on the class.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LanraVel;

namespace WellaNia.XtraEditors
{
    public class EMGridLookUpEdit:GridLookUpEdit,IEMComponenet
    {
        /// <summary>
        /// Backing field for EMName.
        /// </summary>
        string _emName;
        #region IEMComponenet 成员

        public void ApplyViewToComponenet(IEMView view)
        {
            throw new NotImplementedException();
        }

        public object ChangeBehavior(string url)
        {
            throw new NotImplementedException();
        }

        public string EMName
        {
            get
            {
                return _emName;
            }
            set
            {
                _emName = value;
            }
        }

        /// <summary>
        /// Exposes the protected SetStyle; nothing calls it at construction, so the base class
        /// styles stay in place until a caller asks.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        #endregion

        public EMGridLookUpEdit()
        {
        }
    }
}
