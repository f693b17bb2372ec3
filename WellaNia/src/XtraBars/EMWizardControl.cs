/*
 * Subclasses the wizard control for the designer toolbox and attaches an EMName label through
 * IEMComponenet; apart from that string it adds no state and offers only the parameterless
 * constructor.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraWizard;
using LanraVel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [Description("WizardControl")]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    public class EMWizardControl : WizardControl, IEMComponenet
    {
        public EMWizardControl()
        {
        }
        /// <summary>
        /// Backing field for EMName, null by default.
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
