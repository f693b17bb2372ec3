// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A link: the text shown underlined in LinkColor; a click raises OpenLink and, unless handled, opens the link.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit()
        {
            MaskBox.Cursor = Cursors.Hand;
            MaskBox.Click += delegate { if (Properties.SingleClick) ShowBrowser(); };
            MaskBox.DoubleClick += delegate { if (!Properties.SingleClick) ShowBrowser(); };
            OnPropertiesChanged();
        }

        public event OpenLinkEventHandler OpenLink;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemHyperLinkEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemHyperLinkEdit Properties { get { return (RepositoryItemHyperLinkEdit)base.Properties; } }
        public override string EditorTypeName { get { return "HyperLinkEdit"; } }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (MaskBox == null) return;
            MaskBox.ForeColor = Properties.LinkColor;
            MaskBox.Font = new Font(Font, FontStyle.Underline);
        }

        protected override string GetEditText() { return DisplayText; }
        public override string DisplayText { get { return Properties.Caption.Length > 0 ? Properties.Caption : base.DisplayText; } }

        /// <summary>Raises OpenLink; unless a handler set Handled, starts the link with the shell.</summary>
        public void ShowBrowser()
        {
            var e = new OpenLinkEventArgs(EditValue);
            Properties.RaiseOpenLink(this, e);
            var h = OpenLink; if (h != null) h(this, e);
            if (e.Handled || e.EditValue == null) return;
            try { Process.Start(Convert.ToString(e.EditValue)); }
            catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException || ex is System.IO.FileNotFoundException) { }
        }
    }
}
