/*
 * Makes a ribbon page available as a toolbox component with an EMName label for IEMComponenet. The
 * text constructor hands the caption straight to the base page, and the explicit interface methods
 * are reachable only via an IEMComponenet reference.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraBars.Ribbon;
using LanraVel;

namespace WellaNia.XtraBars
{
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("EMRibbonPage"), ToolboxItem(true)]
    public class EMRibbonPage : RibbonPage, IEMComponenet
    {
        public EMRibbonPage()
        { }
        /// <summary>
        /// Caption text goes to the base constructor as is; null or empty text is not checked here.
        /// </summary>
        public EMRibbonPage(string text)
            : base(text)
        { }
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
    }
}
