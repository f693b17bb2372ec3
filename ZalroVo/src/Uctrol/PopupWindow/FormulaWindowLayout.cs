using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 运算窗口的布局：左列说明、右列输入控件，底部“确定 / 选项 / 取消”
    /// </summary>
    internal static class FormulaWindowLayout
    {
        public static void Build(ExtendXtraFrom form, string title, object[][] rows, out SimpleButton confirm, out SimpleButton option, out SimpleButton cancel)
        {
            form.SuspendLayout();
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.KeyPreview = true;
            int y = 14;
            foreach (object[] row in rows)
            {
                Label label = new Label();
                label.Text = (string)row[0];
                label.Location = new Point(12, y + 3);
                label.Size = new Size(110, 20);
                form.Controls.Add(label);
                Control input = (Control)row[1];
                input.Location = new Point(128, y);
                if (input.Width < 60 || input.Width > 200) input.Width = 180;
                form.Controls.Add(input);
                y += 30;
            }
            confirm = NewButton(form, "确定", 68, y + 8);
            option = NewButton(form, "选项", 148, y + 8);
            cancel = NewButton(form, "取消", 228, y + 8);
            form.ClientSize = new Size(320, y + 46);
            form.ResumeLayout(false);
        }

        private static SimpleButton NewButton(Form form, string text, int x, int y)
        {
            SimpleButton button = new SimpleButton();
            button.Text = text;
            button.Location = new Point(x, y);
            button.Size = new Size(72, 26);
            form.Controls.Add(button);
            return button;
        }

        public static NumericUpDown Number(decimal min, decimal max, decimal value, int decimals)
        {
            NumericUpDown n = new NumericUpDown();
            n.Minimum = min;
            n.Maximum = max;
            n.DecimalPlaces = decimals;
            n.Value = value;
            return n;
        }

        public static ComboBox Choice(int selected, params string[] items)
        {
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Items.AddRange(items);
            c.SelectedIndex = selected;
            return c;
        }

        public static CheckBox Check(string text, bool value)
        {
            CheckBox c = new CheckBox();
            c.Text = text;
            c.Checked = value;
            return c;
        }
    }
}
