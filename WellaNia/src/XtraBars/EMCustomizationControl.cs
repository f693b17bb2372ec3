/*
 * Wraps the DevExpress bar CustomizationControl as an IEMComponenet that stores an EMName string
 * and can switch to double-buffered painting on request. The attributes list it in the designer
 * toolbox with a description and a tab-name attribute. The explicitly implemented interface
 * methods do nothing, and ChangeBehavior returns null for any url.
 */
using DevExpress.XtraBars.Customization;
using System.ComponentModel;
using System.Drawing.Design;
using LanraVel;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace WellaNia.XtraBars
{
    [Description("CustomizationControl")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    public class EMCustomizationControl : CustomizationControl, IEMComponenet
    {
        private string emName;
        public EMCustomizationControl()
            : base()
        { 
        }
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
            get { return emName; }
            set { emName = value; }
        }
        #endregion
        /// <summary>
        /// The constructor does not call this, so the three paint styles stay off until a caller
        /// invokes it.
        /// </summary>
        public void DoubleBufferOpen()
        {
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint | 
                ControlStyles.DoubleBuffer, true);    
        }
    }
}
