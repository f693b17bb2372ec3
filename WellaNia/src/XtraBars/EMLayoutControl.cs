/*
 * Extends the layout control with an EMName string for IEMComponenet and marks it for the designer
 * toolbox. Here the interface methods are public rather than explicit, and only a parameterless
 * constructor exists, so no container-taking overload is offered.
 */
using System;
using DevExpress.XtraLayout;
using LanraVel;
using DevExpress.XtraEditors;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("EMLayoutControl"), ToolboxItem(true)]
    public class EMLayoutControl : DevExpress.XtraLayout.LayoutControl, IEMComponenet
    {
        /// <summary>
        /// Stores EMName exactly as set; null by default.
        /// </summary>
        string _emName;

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

        public EMLayoutControl()
        {
        }

    }
}
