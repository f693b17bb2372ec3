/*
 * Subclasses the DevExpress ImageCollection so an image collection can act as an IEMComponenet
 * with an EMName string. Each of the three constructors forwards its argument to the matching base
 * constructor. As a component rather than a control, it has no DoubleBufferOpen.
 */
using DevExpress.Utils;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using LanraVel;

namespace WellaNia.XtraEditors
{
    [Description("EMImageCollection")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.BaseControl")]
    public class EMImageCollection : ImageCollection,IEMComponenet
    {
        private string emName;

        public EMImageCollection()
            : base()
        { 
        }
        /// <summary>
        /// allowModifyImage is forwarded to the base unchanged; its meaning lies with
        /// ImageCollection.
        /// </summary>
        public EMImageCollection(bool allowModifyImage)
            : base(allowModifyImage)
        { 
        }
        /// <summary>
        /// Passes the container through to the base constructor with nothing added.
        /// </summary>
        public EMImageCollection(System.ComponentModel.IContainer iContainer)
            : base(iContainer)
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
            set { emName = value; }
            get { return emName; }
        }

        #endregion
    }
}
