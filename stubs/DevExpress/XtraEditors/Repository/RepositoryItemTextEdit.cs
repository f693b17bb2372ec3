// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a TextEdit: mask, length, password char, casing, null prompt.</summary>
    public class RepositoryItemTextEdit : RepositoryItem
    {
        readonly MaskProperties mask = new MaskProperties();
        int maxLength; char passwordChar; bool useSystemPasswordChar; CharacterCasing characterCasing = CharacterCasing.Normal;
        string nullValuePrompt = string.Empty;

        public RepositoryItemTextEdit() { mask.Changed += delegate { OnPropertiesChanged(); }; AllowNullInput = DefaultBoolean.Default; ValidateOnEnterKey = false; }

        public override string EditorTypeName { get { return "TextEdit"; } }
        public MaskProperties Mask { get { return mask; } }
        public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get { return useSystemPasswordChar; } set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get { return characterCasing; } set { characterCasing = value; OnPropertiesChanged(); } }
        public string NullValuePrompt { get { return nullValuePrompt; } set { nullValuePrompt = value ?? string.Empty; OnPropertiesChanged(); } }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public bool HideSelection { get; set; } = true;
        public Controls.EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            base.Assign(item);
            var t = item as RepositoryItemTextEdit;
            if (t != null)
            {
                mask.Assign(t.mask); maxLength = t.maxLength; passwordChar = t.passwordChar; useSystemPasswordChar = t.useSystemPasswordChar;
                characterCasing = t.characterCasing; nullValuePrompt = t.nullValuePrompt; NullValuePromptShowForEmptyValue = t.NullValuePromptShowForEmptyValue;
                AllowNullInput = t.AllowNullInput; ValidateOnEnterKey = t.ValidateOnEnterKey;
            }
            EndUpdate();
        }

        protected override BaseEdit CreateEditorCore() { return new TextEdit(); }

        /// <summary>With UseMaskAsDisplayFormat (or no DisplayFormat) a numeric/date mask formats the shown text.</summary>
        protected override string FormatValue(FormatInfo format, object editValue)
        {
            if (mask.MaskType != MaskType.None && mask.MaskType != MaskType.RegEx && mask.MaskType != MaskType.Regular && mask.MaskType != MaskType.Simple
                && (mask.UseMaskAsDisplayFormat || format == null || format.IsEmpty))
                return mask.Format(editValue);
            return base.FormatValue(format, editValue);
        }

        /// <summary>The text to edit a value with (EditFormat, else the mask's format).</summary>
        public virtual string GetEditText(object editValue)
        {
            if (IsNullValue(editValue)) return string.Empty;
            if (!EditFormat.IsEmpty) return EditFormat.GetDisplayText(editValue);
            if (mask.MaskType == MaskType.Numeric || mask.MaskType == MaskType.DateTime || mask.MaskType == MaskType.DateTimeAdvancingCaret) return mask.Format(editValue);
            return Convert.ToString(editValue);
        }

        /// <summary>Typed text to edit value: a decimal/DateTime under numeric/date masks, else the text.</summary>
        protected override object ParseTextCore(string text)
        {
            return mask.MaskType == MaskType.None ? text : mask.Parse(text);
        }
    }
}
