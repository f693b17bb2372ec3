/*
 * Subclasses the DevExpress LayoutControlGroup so a layout group can act as an IEMComponenet with
 * an EMName string. Unlike the control wrappers, it has no DoubleBufferOpen. Its interface methods
 * ignore their arguments, and ChangeBehavior returns null.
 */
using System.ComponentModel;
using DevExpress.XtraLayout;
using LanraVel;

namespace WellaNia.XtraBars
{
    [Description("LayoutControlGroup")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    public class EMLayoutControlGroup:LayoutControlGroup,IEMComponenet
    {
        private string emName;
        #region 构造器
        public EMLayoutControlGroup()
            :base()
        { 
        }
        /// <summary>
        /// Hands the given LayoutGroup to the base constructor unchanged; no check is made on it
        /// here.
        /// </summary>
        public EMLayoutControlGroup(LayoutGroup layoutgroup)
            :base(layoutgroup)
        {
        
        }
        #endregion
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
    }
}
