/*
 * Subclasses the ribbon application menu as a toolbox component and attaches an EMName string via
 * IEMComponenet. The interface methods are implemented explicitly, so code must hold an
 * IEMComponenet reference to reach them, while EMName stays public.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using LanraVel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("XtraTabControl")]
    public class EMApplicationMenu : ApplicationMenu, IEMComponenet
    {
        public EMApplicationMenu() { }
        /// <summary>
        /// Passes the container through to the base class overload.
        /// </summary>
        public EMApplicationMenu(IContainer iContainer) : base(iContainer) { }
        /// <summary>
        /// Backing field for EMName; starts null and accepts any value.
        /// </summary>
        string _emName;
        #region IEMComponenet Members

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
    }
}
