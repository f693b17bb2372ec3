/*
 * Extends the DevExpress XtraUserControl with an EMName string and empty IEMComponenet members, as
 * a base for user controls. Unlike the other wrappers, it carries no toolbox, description or
 * tab-name attributes. DoubleBufferOpen enables flicker-reducing paint styles when called.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LanraVel;

namespace WellaNia.XtraEditors
{
    public class EMUserControl :
        XtraUserControl,
        IEMComponenet
    {
        private string emName;
        #region IEMComponenet 成员

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }

        public string EMName
        {
            get
            {
                return emName;
            }
            set
            {
                emName = value;
            }
        }
        #endregion
        public EMUserControl()
        {

        }
        /// <summary>
        /// Derived user controls must call this themselves, because the empty constructor does not
        /// set these styles.
        /// </summary>
        public void DoubleBufferOpen()
        {
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint | 
                ControlStyles.DoubleBuffer, true);
        }
    }
}
