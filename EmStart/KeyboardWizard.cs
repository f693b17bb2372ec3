using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using PriroVel;

namespace EmStart
{
    /// <summary>
    /// 键盘精灵：主窗口中(焦点不在输入框时)敲字母或数字，右下角的输入框接着输入并弹出证券检索(PriroVel)；
    /// 选中的证券先交给当前模块(ControlBase.SecuAsstCallBack)，模块不处理时由行情模块打开该证券的分时页。
    /// 终端设置里关掉键盘精灵(IsShowSecuAsst)时不弹出。
    /// </summary>
    internal class KeyboardWizard : ISecurityCallBack
    {
        private readonly ControlBaseForm form;
        private readonly TextBox box = new WizardBox { Width = 160, Visible = false, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };

        private KeyboardWizard(ControlBaseForm form)
        {
            this.form = form;
            box.Location = new Point(form.ClientSize.Width - box.Width - 4, form.ClientSize.Height - box.Height - 26);
            form.Controls.Add(box);
            box.BringToFront();
            form.KeyPreview = true;
            form.KeyPress += new KeyPressEventHandler(Form_KeyPress);
            box.TextChanged += delegate { SecuAsstAPI.Show(box, form, this); };
            box.KeyDown += new KeyEventHandler(Box_KeyDown);
        }

        public static void Attach(ControlBaseForm form)
        {
            new KeyboardWizard(form);
        }

        private void Form_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (box.Focused || !form.IsShowSecuAsst || !char.IsLetterOrDigit(e.KeyChar) || Editing(form))
            {
                return;
            }
            box.Visible = true;
            box.Focus();
            box.Text = e.KeyChar.ToString();
            box.SelectionStart = box.Text.Length;
            e.Handled = true;
        }

        private void Box_KeyDown(object sender, KeyEventArgs e)
        {
            SecuAsstAPI.KeyDownEvent(box, e);
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter)
            {
                Close();
            }
        }

        /// <summary>焦点在可输入的控件上(文本框、下拉框)</summary>
        private static bool Editing(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child.ContainsFocus)
                {
                    return child.Focused ? child is TextBoxBase || child is ComboBox || child is UpDownBase : Editing(child);
                }
            }
            return false;
        }

        private void Close()
        {
            box.Visible = false;
            box.Text = string.Empty;
        }

        /// <summary>输入框的按键不作为模块的全局快捷键(退格不后退)</summary>
        private class WizardBox : TextBox
        {
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                return false;
            }
        }

        public void SecurityCallBack(Security security)
        {
            Close();
            ControlBase module = form.SelectedModule as ControlBase;
            if (module == null || !module.SecuAsstCallBack(security))
            {
                AlnoRa.SecurityManager.ProcessSecurityChanged(security);
            }
        }
    }
}
