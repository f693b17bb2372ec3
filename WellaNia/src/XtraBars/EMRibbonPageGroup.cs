/*
 * Wraps a ribbon page group as a toolbox component that pairs the group with an EMName string. A
 * group can be created empty or with its caption, both forwarded to the base class with no extra
 * setup.
 */
using System;
using DevExpress.XtraBars.Ribbon;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("EMRibbonPageGroup"), ToolboxItem(true)]
    public class EMRibbonPageGroup:RibbonPageGroup,IEMComponenet
    {
         public EMRibbonPageGroup()
        { }
        /// <summary>
        /// Forwards the caption to the base group constructor.
        /// </summary>
        public EMRibbonPageGroup(string text)
            : base(text)
        { }
        /// <summary>
        /// Stores EMName; null until set, no validation.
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
