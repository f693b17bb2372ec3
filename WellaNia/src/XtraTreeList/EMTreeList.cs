/*
 * Subclasses the tree list for the data tab of the toolbox, adding an EMName string through public
 * IEMComponenet members and a method to enable double-buffered painting.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using LanraVel;

namespace WellaNia.XtraTreeList
{
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.Data")]
    [Description("TreeList")]
    public class EMTreeList : TreeList, IEMComponenet
    {
        public EMTreeList() { }
        /// <summary>
        /// Forwards its argument to the base constructor unchanged; the value is not inspected
        /// here.
        /// </summary>
        public EMTreeList(object ignore) : base(ignore) { }
        /// <summary>
        /// Backing field for EMName; null until set.
        /// </summary>
        string _emName;

        public void GetString()
        {
            throw new NotImplementedException();
        }

        #region IEMComponenet Members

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
        #endregion

        /// <summary>
        /// Wraps the protected SetStyle so outside code can turn on off-screen drawing; until
        /// called, the tree list keeps the base class styles.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
