// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a ButtonEdit: its buttons, whether text can be typed, and the button events.</summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        readonly EditorButtonCollection buttons = new EditorButtonCollection();
        TextEditStyles textEditStyle = TextEditStyles.Standard;
        BorderStyles buttonsStyle = BorderStyles.Default;

        public RepositoryItemButtonEdit()
        {
            var b = CreateDefaultButton();
            if (b != null) buttons.SetDefaultButton(b);
            buttons.CollectionChanged += delegate { OnPropertiesChanged(); };
        }

        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        public override string EditorTypeName { get { return "ButtonEdit"; } }
        public EditorButtonCollection Buttons { get { return buttons; } }
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get { return buttonsStyle; } set { buttonsStyle = value; OnPropertiesChanged(); } }
        public bool ShowButtons { get; set; } = true;

        protected virtual EditorButton CreateDefaultButton() { return new EditorButton(ButtonPredefines.Ellipsis); }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            base.Assign(item);
            var b = item as RepositoryItemButtonEdit;
            if (b != null) { buttons.Assign(b.buttons); textEditStyle = b.textEditStyle; buttonsStyle = b.buttonsStyle; ShowButtons = b.ShowButtons; }
            EndUpdate();
        }

        protected override BaseEdit CreateEditorCore() { return new ButtonEdit(); }

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { var h = ButtonClick; if (h != null) h(sender, e); }
        internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) { var h = ButtonPressed; if (h != null) h(sender, e); }
    }
}
