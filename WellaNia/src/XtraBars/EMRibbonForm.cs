/*
 * Subclasses the ribbon form to carry an EMName string through IEMComponenet and to let callers
 * enable double buffering. Unlike the toolbox wrappers, it carries no toolbox or description
 * attributes.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using LanraVel;

namespace WellaNia.XtraBars
{
    public class EMRibbonForm : RibbonForm , IEMComponenet
    {
        public EMRibbonForm()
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
        /// Exposes the protected SetStyle for the form itself; it changes the form's own painting
        /// only, not that of its child controls.
        /// </summary>
        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
