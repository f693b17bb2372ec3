// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraLayout
{
    /// <summary>A panel placing the controls of its Root group's items (see LayoutGroup.Arrange).</summary>
    public class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        LayoutControlGroup root;
        readonly AppearanceObject appearance = new AppearanceObject();
        int updateCount;

        public LayoutControl() { Root = new LayoutControlGroup(); }

        public LayoutControlGroup Root
        {
            get { return root; }
            set { if (root != null) root.OwnerControl = null; root = value ?? new LayoutControlGroup(); root.OwnerControl = this; PerformLayout(); }
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public bool AllowCustomizationMenu { get; set; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; PerformLayout(); } }
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (updateCount == 0 && root != null) root.Arrange(DisplayRectangle);
        }

        public void BeginInit() { updateCount++; }
        public void EndInit() { if (--updateCount <= 0) { updateCount = 0; PerformLayout(); } }
    }
}
