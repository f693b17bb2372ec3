// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A row of record buttons (first, previous, next, last, append, remove) with a "record i of n" text.
    /// Subclasses say how many records there are and which is current, and do the actions.
    /// </summary>
    public abstract class NavigatorBase : Control
    {
        static readonly NavigatorButtonType[] Kinds = { NavigatorButtonType.First, NavigatorButtonType.Prev, NavigatorButtonType.Next, NavigatorButtonType.Last, NavigatorButtonType.Append, NavigatorButtonType.Remove };
        static readonly string[] Glyphs = { "|<", "<", ">", ">|", "+", "-" };
        readonly List<Button> buttons = new List<Button>();
        readonly Label text = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };

        protected NavigatorBase()
        {
            TextStringFormat = "Record {0} of {1}";
            for (int i = 0; i < Kinds.Length; i++)
            {
                var kind = Kinds[i];
                var b = new Button { Text = Glyphs[i], Width = 22, FlatStyle = FlatStyle.Flat, TabStop = false, Tag = kind };
                b.FlatAppearance.BorderSize = 0;
                b.Click += delegate { PerformClick(kind); };
                buttons.Add(b); Controls.Add(b);
            }
            Controls.Add(text);
            Height = 22;
        }

        public event NavigatorButtonClickEventHandler ButtonClick;

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public string TextStringFormat { get; set; }
        public bool ShowToolTips { get; set; }
        public NavigatorButtonsTextLocation TextLocation { get; set; } = NavigatorButtonsTextLocation.Center;

        protected virtual int RecordCount { get { return 0; } }
        protected virtual int CurrentRecordIndex { get { return -1; } }
        protected abstract void DoAction(NavigatorButtonType type);

        /// <summary>Acts as if the button of that kind was clicked (ButtonClick may cancel with Handled).</summary>
        public void PerformClick(NavigatorButtonType type)
        {
            var e = new NavigatorButtonClickEventArgs(type);
            var h = ButtonClick; if (h != null) h(this, e);
            if (!e.Handled) DoAction(type);
            UpdateState();
        }

        /// <summary>Refreshes the text and which buttons are enabled.</summary>
        public void UpdateState()
        {
            int n = RecordCount, i = CurrentRecordIndex;
            text.Text = n > 0 ? string.Format(TextStringFormat, i + 1, n) : string.Empty;
            foreach (var b in buttons)
            {
                var k = (NavigatorButtonType)b.Tag;
                b.Enabled = k == NavigatorButtonType.Append || (n > 0 && ((k == NavigatorButtonType.First || k == NavigatorButtonType.Prev) ? i > 0 : (k == NavigatorButtonType.Next || k == NavigatorButtonType.Last) ? i < n - 1 : true));
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = 0;
            for (int i = 0; i < buttons.Count; i++)
            {
                if (i == 2) { text.Bounds = new Rectangle(x, 0, 110, Height); x += 110; }
                buttons[i].Bounds = new Rectangle(x, 0, 22, Height); x += 22;
            }
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); UpdateState(); }
    }
}
