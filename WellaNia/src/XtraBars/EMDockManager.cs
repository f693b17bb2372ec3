/*
 * Subclasses the DevExpress DockManager so a dock manager can act as an IEMComponenet carrying an
 * EMName string. Both constructors pass straight to the base with no extra setup.
 */
using DevExpress.XtraBars.Docking;
using System.ComponentModel;
using System.Drawing.Design;
using LanraVel;
using System.Windows.Forms;

namespace WellaNia.XtraBars
{
    [Description("DockManager")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    public class EMDockManager : DockManager, IEMComponenet
    {
        private string emName;

        public EMDockManager(): base()
        {

        }
        public EMDockManager(System.ComponentModel.IContainer iContainer)
            : base(iContainer)
        { 
        
        }
        #region IEMComponenet 成员

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        /// <summary>
        /// Explicit interface members are reachable only through an IEMComponenet reference. This
        /// one returns null whatever url is given, and ApplyViewToComponenet ignores its view.
        /// </summary>
        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }

        public string EMName
        {
            get { return emName; }
            set { emName = value; }
        }
        #endregion
    }
}
