/*
 * Exposes the layout converter as a toolbox component that also carries an EMName label through
 * IEMComponenet. Instances can be built alone or inside a container; the two interface methods are
 * explicit, so they are not visible on a plain EMLayoutConverter reference.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraLayout.Converter;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("LayoutConverter"), ToolboxItem(true)]
    public class EMLayoutConverter : LayoutConverter, IEMComponenet
    {
        public EMLayoutConverter()
        { }
        /// <summary>
        /// Forwards the container argument to the matching base constructor.
        /// </summary>
        public EMLayoutConverter(IContainer icontainer)
            : base(icontainer)
        { }
        /// <summary>
        /// Backing field for EMName, null until assigned.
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
    }
}
