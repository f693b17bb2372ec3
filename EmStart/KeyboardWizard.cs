using System;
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
        private readonly TextBox box = new TextBox { Width = 160, Visible = false, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
        /// <summary>输入框弹出前有焦点的控件</summary>
        private Control returnFocus;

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
            box.LostFocus += new EventHandler(Box_LostFocus);
        }

        public static void Attach(ControlBaseForm form)
        {
            new KeyboardWizard(form);
        }

        private void Form_KeyPress(object sender, KeyPressEventArgs e)
        {
            Control focused = FocusedControl(form);
            if (box.Focused || !form.IsShowSecuAsst || !char.IsLetterOrDigit(e.KeyChar)
                || focused is TextBoxBase || focused is ComboBox || focused is UpDownBase || focused is DateTimePicker)
            {
                return;
            }
            returnFocus = focused;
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

        /// <summary>点到别处时关闭(焦点到了精灵窗口不算)</summary>
        private void Box_LostFocus(object sender, EventArgs e)
        {
            if (!SecuAsstAPI.Form.ContainsFocus)
            {
                Close();
            }
        }

        /// <summary>有焦点的控件(焦点在可输入的控件上时不弹出：文本框、下拉框、数字框、日期框)；没有时null</summary>
        private static Control FocusedControl(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child.ContainsFocus)
                {
                    return child.Focused ? child : FocusedControl(child);
                }
            }
            return null;
        }

        private void Close()
        {
            // 隐藏的输入框在mono下仍留着焦点(之后的按键进了看不见的输入框)：焦点还给弹出前的控件
            if (box.Focused)
            {
                (returnFocus ?? form).Focus();
            }
            box.Visible = false;
            box.Text = string.Empty;
        }

        public void SecurityCallBack(Security security)
        {
            Close();
            ControlBase module = form.SelectedModule as ControlBase;
            if (module == null || !module.SecuAsstCallBack(security))
            {
                AlnoRa.SecurityManager.ProcessSecurityChanged(security);
            }
            // 模块换了视图时焦点可能落在已移走的旧视图上(mono)，按键便不再到主窗口：交给当前页
            if (FocusedControl(form) == null)
            {
                form.SelectedModule.Focus();
            }
        }
    }
}
