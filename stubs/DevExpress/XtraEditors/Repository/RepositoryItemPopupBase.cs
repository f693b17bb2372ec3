// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of the editors with a drop-down (combo, date, popup container...): size and popup events.</summary>
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase() { PopupSizeable = true; CloseOnOuterMouseClick = true; ShowDropDown = Controls.ShowDropDown.SingleClick; ActionButtonIndex = 0; }

        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event CancelEventHandler QueryCloseUp;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;

        public override string EditorTypeName { get { return "PopupBaseEdit"; } }
        public bool PopupSizeable { get; set; }
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public bool ShowPopupCloseButton { get; set; }
        public bool ShowPopupShadow { get; set; }
        public bool CloseOnOuterMouseClick { get; set; }
        public bool CloseOnLostFocus { get; set; }
        public ResizeMode PopupResizeMode { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
        public int ActionButtonIndex { get; set; }
        public DevExpress.Utils.DefaultBoolean ImmediatePopup { get; set; }

        protected override EditorButton CreateDefaultButton() { return new EditorButton(ButtonPredefines.Combo); }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            base.Assign(item);
            var p = item as RepositoryItemPopupBase;
            if (p != null)
            {
                PopupSizeable = p.PopupSizeable; PopupFormSize = p.PopupFormSize; PopupFormMinSize = p.PopupFormMinSize;
                ShowPopupCloseButton = p.ShowPopupCloseButton; CloseOnOuterMouseClick = p.CloseOnOuterMouseClick; ShowDropDown = p.ShowDropDown;
            }
            EndUpdate();
        }

        internal void RaiseQueryPopUp(object sender, CancelEventArgs e) { var h = QueryPopUp; if (h != null) h(sender, e); }
        internal void RaisePopup(object sender, EventArgs e) { var h = Popup; if (h != null) h(sender, e); }
        internal void RaiseQueryCloseUp(object sender, CancelEventArgs e) { var h = QueryCloseUp; if (h != null) h(sender, e); }
        internal void RaiseCloseUp(object sender, CloseUpEventArgs e) { var h = CloseUp; if (h != null) h(sender, e); }
        internal void RaiseClosed(object sender, ClosedEventArgs e) { var h = Closed; if (h != null) h(sender, e); }
    }
}
