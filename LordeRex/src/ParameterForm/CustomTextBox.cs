/*
 * Restricts a WinForms text box to text that matches a regular expression rebuilt from its sign,
 * alphabet and decimal-place settings, and can show the value with thousands separators. The
 * property setters call AssemblePermitExpression and AssembleDisplayFormat, which store their
 * results in permitExpression and displayFormat. WndProc and PastePermitedString read
 * permitExpression to drop typed or pasted characters. The Text setter and OnLeave read
 * displayFormat to reformat the value. Each check matches both the single character and the whole
 * text the edit would produce, with commas removed so that formatted text still passes.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Forms;

namespace LordeRex.ParameterForm
{
    public class CustomTextBox : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Windows message numbers that WndProc intercepts: a translated character keystroke and a
        /// clipboard paste.
        /// </summary>
        protected const int WM_CHAR = 0x102;
        protected const int WM_PASTE = 0x0302;
        private System.ComponentModel.IContainer components;
        protected uint digitAfterDecimalPoint = 0;
        /// <summary>
        /// Keeps this digits-only pattern until a setter that calls AssemblePermitExpression runs.
        /// A null or empty value turns off all input filtering in WndProc and PastePermitedString.
        /// </summary>
        protected string permitExpression = "^[0-9]*$";
        /// <summary>
        /// Composite format string for string.Format, such as {0:N2}. An empty value means the Text
        /// setter stores text unchanged.
        /// </summary>
        protected string displayFormat = "";
        protected bool canMinusSign = true;
        protected bool willBeNumberFormatted = false;
        protected bool canAlphabet = false;

        public CustomTextBox()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// 负号设定
        /// </summary>
        public bool CanMinusSign
        {
            set
            {
                this.canMinusSign = value;
                this.AssemblePermitExpression();
            }
            get { return this.canMinusSign; }
        }
        /// <summary>
        /// 小数位数设定
        /// </summary>
        public uint DigitAfterDecimalPoint
        {
            set
            {
                this.digitAfterDecimalPoint = value;
                this.AssemblePermitExpression();
                this.AssembleDisplayFormat();
            }
            get { return this.digitAfterDecimalPoint; }
        }
        /// <summary>
        /// 是否千分位格式化标志
        /// </summary>
        public bool WillBeNumberFormatted
        {
            set
            {
                this.willBeNumberFormatted = value;
                this.AssembleDisplayFormat();
            }
            get { return this.willBeNumberFormatted; }
        }
        /// <summary>
        /// 能否输入字母
        /// </summary>
        public bool CanAlphabet
        {
            set { this.canAlphabet = value;this.AssemblePermitExpression(); }
            get { return this.canAlphabet; }
        }
        /// <summary>
        /// 允许输入表达式组装
        /// </summary>
        protected void AssemblePermitExpression()
        {
            System.Text.StringBuilder workExpression = new System.Text.StringBuilder();

            // Only one prefix is chosen, tested in this order, so canMinusSign is checked before
            // canAlphabet. Example: with canMinusSign true and two decimal places the result is
            // ^-?[0-9]*\.?[0-9]{0,2}$, which accepts -12.34 and rejects 12.345.
            if (this.canMinusSign)
                workExpression.Append("^-?[0-9]*");
            else if (this.canAlphabet)
                workExpression.Append(@"^[0-9a-zA-Z\s]*");
            else
                workExpression.Append("^[0-9]*");

            // With zero decimal places no dot is allowed, so 12. fails the pattern.
            if (0 < this.digitAfterDecimalPoint)
            {
                workExpression.Append(@"\.?[0-9]{0,");
                workExpression.Append(this.digitAfterDecimalPoint.ToString());
                workExpression.Append("}$");
            }
            else
                workExpression.Append("$");

            this.permitExpression = workExpression.ToString();
        }
        /// <summary>
        /// 显示格式组装
        /// </summary>
        protected void AssembleDisplayFormat()
        {
            // N followed by the decimal count adds group separators and fixes the number of
            // decimals. With two decimals, 1234.5 shows as 1,234.50 under a culture that groups
            // with commas.
            if (this.willBeNumberFormatted)
            {
                StringBuilder tmpFormat = new StringBuilder();

                tmpFormat.Append("{0:N");
                tmpFormat.Append(this.digitAfterDecimalPoint.ToString());
                tmpFormat.Append("}");

                this.displayFormat = tmpFormat.ToString();
            }
            else
                this.displayFormat = "";
        }
        /// <summary>
        /// 文本属性重写
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            // Every assignment to Text goes through FormatingWrite, so code that sets a number
            // sees it reformatted.
            set { this.FormatingWrite(value); }
        }
        /// <summary>
        /// 显示文本格式化
        /// </summary>
        /// <param name="text">原始文本</param>
        protected void FormatingWrite(string text)
        {
            // When a format is set, non-empty text must parse as a decimal, because decimal.Parse
            // throws FormatException otherwise. OnLeave therefore checks with TryParse before
            // calling this.
            if ((null != displayFormat) && 0 < displayFormat.Length
                && (null != text) && 0 < text.Length)
                base.Text = string.Format(displayFormat, decimal.Parse(text));
            else
                base.Text = text;
        }
        /// <summary>
        /// 消息处理重写
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_CHAR:
                    if ((null != permitExpression) && 0 < permitExpression.Length)
                    {
                        // WParam carries the character code of the keystroke.
                        char inputChar = (char)m.WParam.ToInt32();

                        // Control characters such as Backspace pass through unchecked so that
                        // editing keeps working.
                        if (!char.IsControl(inputChar))
                        {
                            // Returning without calling base.WndProc discards the keystroke. The
                            // lone character is tested first, which rejects letters and symbols
                            // the pattern never allows anywhere.
                            if (!Regex.IsMatch(inputChar.ToString(), this.permitExpression))
                                return;

                            // Builds the text as it would look after the character replaces the
                            // current selection. Example: text 12.34 with the caret at the end and
                            // input 5 gives 12.345, which fails a two-decimal pattern, so the key
                            // is dropped.
                            System.Text.StringBuilder checkText = new System.Text.StringBuilder();

                            checkText.Append(this.Text.Substring(0, this.SelectionStart));
                            checkText.Append(inputChar);
                            checkText.Append(this.Text.Substring(this.SelectionStart + this.SelectionLength));

                            // Commas are stripped because the N display format inserts them, and
                            // the pattern would otherwise reject every formatted value.
                            if (!Regex.IsMatch(checkText.Replace(",", "").ToString(), this.permitExpression))
                                return;
                        }
                    }
                    break;
                case WM_PASTE:
                    // The paste is handled entirely here. base.WndProc is skipped so that the
                    // unfiltered clipboard text never reaches the box.
                    this.PastePermitedString();
                    return;
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// 粘贴允许的字符串
        /// </summary>
        protected void PastePermitedString()
        {
            // Only text data is used; other clipboard formats give null and nothing is pasted.
            string pasteString = Clipboard.GetDataObject().GetData(DataFormats.Text) as string;

            if (null == pasteString)
                return;

            if ((null == this.permitExpression) || (0 == this.permitExpression.Length))
            {
                this.SelectedText = pasteString; return;
            }

            // Characters are kept one by one, and each is checked against the text that would
            // result with the characters kept so far. Example: with pattern
            // ^-?[0-9]*\.?[0-9]{0,2}$, an empty box and clipboard text 1a2.345, the a fails on its
            // own and the 5 would make 12.345, so 12.34 is inserted.
            System.Text.StringBuilder resultString = new System.Text.StringBuilder();
            foreach (char c in pasteString)
                if (Regex.IsMatch(c.ToString(), this.permitExpression))
                {
                    System.Text.StringBuilder checkText = new System.Text.StringBuilder();
                    checkText.Append(this.Text.Substring(0, this.SelectionStart));
                    // 追加去除非法字符的粘贴结果以进行验证检查
                    checkText.Append(resultString);
                    checkText.Append(c);
                    checkText.Append(this.Text.Substring(this.SelectionStart + this.SelectionLength));

                    if (Regex.IsMatch(checkText.Replace(",", "").ToString(), this.permitExpression))
                        resultString.Append(c);
                }

            // SelectedText replaces the current selection with the filtered string, or inserts it
            // at the caret if nothing is selected.
            this.SelectedText = resultString.ToString();
        }
        /// <summary>
        /// 失去焦点处理重写
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            // Leaving reformats what the user typed; text that decimal.Parse rejects, such as
            // "-" or ".", is left as it is while a display format is set.
            decimal parsedValue;
            if (string.IsNullOrEmpty(this.displayFormat) || decimal.TryParse(this.Text, out parsedValue))
                this.FormatingWrite(this.Text);

            // base.OnLeave runs after the reformatting, so Leave handlers see the formatted text.
            base.OnLeave(e);
        }
    }
}
