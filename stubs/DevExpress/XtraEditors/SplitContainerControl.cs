// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A WinForms SplitContainer. Horizontal = panels side by side; SplitterPosition is the size of the fixed
    /// panel (Panel1 unless FixedPanel is Panel2); PanelVisibility shows one or both panels; Collapsed hides
    /// CollapsePanel.
    /// </summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        int splitterPosition = 100;
        SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        SplitPanelVisibility panelVisibility = SplitPanelVisibility.Both;
        SplitCollapsePanel collapsePanel = SplitCollapsePanel.None;
        bool collapsed, applying, initializing;
        BorderStyles borderStyle = BorderStyles.Default;

        public SplitContainerControl()
        {
            Orientation = Orientation.Vertical;
            SplitterWidth = 5;
            appearance.Changed += delegate
            {
                if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty) ColorHelper.SetBackColor(this, appearance.BackColor);
                if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty) ForeColor = appearance.ForeColor;
            };
            SplitterMoved += OnSplitterMovedByUser;
        }

        public event EventHandler SplitGroupPanelCollapsed;
        public event EventHandler SplitterPositionChanged;

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public bool ShowCaption { get; set; }
        public bool AlwaysScrollActiveControlIntoView { get; set; }
        public new BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.None; } }
        [Browsable(true)] public override string Text { get { return base.Text; } set { base.Text = value; } }

        /// <summary>True: Panel1 left of Panel2; false: Panel1 above Panel2.</summary>
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; ApplyPosition(); }
        }

        public new SplitFixedPanel FixedPanel
        {
            get { return fixedPanel; }
            set { fixedPanel = value; base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; ApplyPosition(); }
        }

        /// <summary>Size of the fixed panel (Panel2 when FixedPanel is Panel2, else Panel1).</summary>
        public int SplitterPosition
        {
            get { return splitterPosition; }
            set { splitterPosition = value; ApplyPosition(); var h = SplitterPositionChanged; if (h != null) h(this, EventArgs.Empty); }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return panelVisibility; }
            set
            {
                panelVisibility = value;
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
                if (value == SplitPanelVisibility.Both) ApplyCollapsed();
            }
        }

        public SplitCollapsePanel CollapsePanel { get { return collapsePanel; } set { collapsePanel = value; ApplyCollapsed(); } }

        public bool Collapsed
        {
            get { return collapsed; }
            set { if (collapsed == value) return; collapsed = value; ApplyCollapsed(); var h = SplitGroupPanelCollapsed; if (h != null) h(this, EventArgs.Empty); }
        }

        public bool IsPanelCollapsed { get { return Panel1Collapsed || Panel2Collapsed; } }

        void ApplyCollapsed()
        {
            if (panelVisibility != SplitPanelVisibility.Both) return;
            Panel1Collapsed = collapsed && collapsePanel == SplitCollapsePanel.Panel1;
            Panel2Collapsed = collapsed && collapsePanel == SplitCollapsePanel.Panel2;
        }

        int Extent { get { return Horizontal ? Width : Height; } }

        void ApplyPosition()
        {
            if (applying || initializing) return;
            int extent = Extent;
            if (extent <= SplitterWidth + 2) return;
            int distance = fixedPanel == SplitFixedPanel.Panel2 ? extent - SplitterWidth - splitterPosition : splitterPosition;
            distance = Math.Max(Panel1MinSize, Math.Min(extent - SplitterWidth - Panel2MinSize, distance));
            if (distance < 0) return;
            applying = true;
            try { if (SplitterDistance != distance) SplitterDistance = distance; }
            catch (ArgumentException) { }
            catch (InvalidOperationException) { }
            finally { applying = false; }
        }

        void OnSplitterMovedByUser(object sender, SplitterEventArgs e)
        {
            if (applying) return;
            splitterPosition = fixedPanel == SplitFixedPanel.Panel2 ? Extent - SplitterWidth - SplitterDistance : SplitterDistance;
            var h = SplitterPositionChanged; if (h != null) h(this, EventArgs.Empty);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (fixedPanel != SplitFixedPanel.None) ApplyPosition();
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); ApplyPosition(); }

        /// <summary>
        /// The panels lay their children out again only after the designer has set the size and SplitterPosition, and
        /// take their anchored children's distances to their edges then (as the designer placed them).
        /// </summary>
        public void BeginInit() { initializing = true; Panel1.SuspendLayout(); Panel2.SuspendLayout(); }
        public void EndInit() { initializing = false; ApplyPosition(); Panel1.ResumeLayout(false); Panel2.ResumeLayout(false); }
    }
}
