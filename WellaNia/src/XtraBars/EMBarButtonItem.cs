/*
 * A DevExpress bar button item that carries an EMName label and a write-only CanPermission switch
 * mapped onto Enabled; its constructors pass straight to BarButtonItem, and its IEMComponenet
 * members do nothing.
 */
using DevExpress.XtraBars;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [Description("EMBarButtonItem")]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    public partial class EMBarButtonItem : BarButtonItem, IEMComponenet
    {
        private string _EMName;
        public EMBarButtonItem()
        {

        }

        public EMBarButtonItem(BarManager barManager, string caption) :
            base(barManager, caption) { }

        public EMBarButtonItem(BarManager barManager, string caption,
            int imageIndex) : base(barManager, caption, imageIndex) { }

        public EMBarButtonItem(BarManager barManager, string caption, int
            imageIndex, BarShortcut barShortCut) :
            base(barManager, caption, imageIndex, barShortCut) { }

        /// <summary>
        /// Applying any view leaves the item unchanged.
        /// </summary>
        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            // Returns null for every url, so callers receive no behavior object.
            return null;
        }

        public string EMName
        {
            get
            {
                return _EMName;
            }
            set
            {
                _EMName = value;
            }
        }

        /// <summary>
        /// Has no getter: setting false disables the item, and the value cannot be read back
        /// through this property.
        /// </summary>
        public bool CanPermission
        {
            set { this.Enabled = value; }
        }
    }
}
