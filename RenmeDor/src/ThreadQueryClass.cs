/*
 * A user control base holds a run flag and an optional query delegate. ResumeThread sets the flag
 * and registers the instance as ImmediatelyServer.CurrentQuery, SuspendThread clears the flag, and
 * QueryData calls the delegate.
 */
using System.Windows.Forms;
using CyriTo;

namespace RenmeDor
{
    public class ThreadQueryClass : DevExpress.XtraEditors.XtraUserControl
    {
        public TimeType TimeTypeQuery;
        public bool isThreadContinueWork = true;
        private bool _isRunnig = true;
        public bool IsRunnig
        {
            get { return _isRunnig; }
            set { _isRunnig = value; }
        }
        public void SuspendThread()
        {
            IsRunnig = false;
        }
        public void ResumeThread()
        {
            IsRunnig = true;
            ImmediatelyServer.CurrentQuery = this;
        }

        public delegate void QueryDataDelegate();
        public QueryDataDelegate QueryDataCommand;
        /// <summary>
        /// The method is virtual so subclasses can replace it. The base version does nothing when
        /// no delegate is assigned.
        /// </summary>
        public virtual void QueryData()
        {
            if (QueryDataCommand != null)
            {
                QueryDataCommand();
            }
        }
    }
}
