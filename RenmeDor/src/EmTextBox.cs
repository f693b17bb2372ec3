/*
 * Wraps a text editor that accepts only non-negative numbers while the user types. In the default
 * double mode, every edit must parse as a double, and leaving the box rewrites the text with four
 * decimals. ShowIntValue swaps in handlers that require an integer and leave the text as typed,
 * and ShowDoubleValue switches back. Both switches clear the current text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using LanraVel;

namespace RenmeDor
{
    public partial class EmTextBox : DevExpress.XtraEditors.XtraUserControl
    {
        public EmTextBox()
        {
            InitializeComponent();
        }

        #region 事件响应

        private void textEdit1_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // An empty edit is always allowed, so the box can be cleared.
            if (e.NewValue == null || string.IsNullOrEmpty(e.NewValue.ToString()))
            {
                return;
            }

            // Any minus sign is refused, so negative numbers cannot be typed.
            if (e.NewValue.ToString().Contains("-"))
            {
                ((CancelEventArgs)e).Cancel = true;
            }
            else
            {
                double valueInput;
                // A rejected edit keeps the old text, moves the caret to its end and keeps focus
                // in the editor. For example, typing a letter after 12 leaves 12 with the caret
                // after the 2.
                if (!double.TryParse(e.NewValue.ToString(), out valueInput))
                {
                    ((CancelEventArgs)e).Cancel = true;

                    textEdit1.SelectAll();
                    textEdit1.SelectionStart = textEdit1.Text.Length;
                    textEdit1.Focus();
                }
            }
        }
        private void SetValue(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.Value))
            {
                return;
            }

            // If parsing fails, value stays 0; for example, 3.5 becomes 3.5000, while unparsable
            // text becomes 0.0000.
            double value = 0;
            double.TryParse(this.Value, out value);
            this.Value = value.ToString("f4");
        }

        private void textEdit1_EditValueChanging2(object sender, ChangingEventArgs e)
        {
            if (e.NewValue == null || string.IsNullOrEmpty(e.NewValue.ToString()))
            {
                return;
            }

            if (e.NewValue.ToString().Contains("-"))
            {
                ((CancelEventArgs)e).Cancel = true;
            }
            else
            {
                // Uses the same rules as the double handler, except the text must parse as an int,
                // so a decimal point is refused.
                int valueInput;
                if (!int.TryParse(e.NewValue.ToString(), out valueInput))
                {
                    ((CancelEventArgs)e).Cancel = true;

                    textEdit1.SelectAll();
                    textEdit1.SelectionStart = textEdit1.Text.Length;
                    textEdit1.Focus();
                }
            }
        }
        private void SetValue2(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.Value))
            {
                return;
            }
        }

        public string Value
        {
            get
            {
                return this.textEdit1.Text;
            }
            set
            {
                this.textEdit1.Text = value;
            }
        }
        /// <summary>
        /// The double handlers are detached first so the two validators never run together.
        /// </summary>
        public void ShowIntValue()
        {
            textEdit1.EditValueChanging -= new ChangingEventHandler(textEdit1_EditValueChanging);
            this.textEdit1.Leave -= new EventHandler(SetValue);

            this.Value = string.Empty;
            textEdit1.EditValueChanging += new ChangingEventHandler(textEdit1_EditValueChanging2);
            this.textEdit1.Leave += new EventHandler(SetValue2);
        }
        public void ShowDoubleValue()
        {
            // Every handler is removed first, and removing one that is not attached does nothing,
            // so repeated calls never attach a handler twice.
            textEdit1.EditValueChanging -= new ChangingEventHandler(textEdit1_EditValueChanging2);
            this.textEdit1.Leave -= new EventHandler(SetValue2);
            textEdit1.EditValueChanging -= new ChangingEventHandler(textEdit1_EditValueChanging);
            this.textEdit1.Leave -= new EventHandler(SetValue);

            this.Value = string.Empty;
            textEdit1.EditValueChanging += new ChangingEventHandler(textEdit1_EditValueChanging);
            this.textEdit1.Leave += new EventHandler(SetValue);
        }

        #endregion

        /// <summary>
        /// Disposal errors are written to the log and are not rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.textEdit1 != null)
                    this.textEdit1.Dispose();
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception err)
            {
                LogWriter.Write("债券", "初始化错误：" + err.Message + "\r\n" + err.StackTrace, LogScope.Error);
            }
        }
    }
}
