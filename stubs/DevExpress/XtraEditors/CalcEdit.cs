// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A number editor whose drop-down is a small calculator (digits, + - * /, =, C); "=" takes the result.</summary>
    public class CalcEdit : PopupBaseEdit
    {
        public CalcEdit() { SetEditValueSilent(0m); }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCalcEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCalcEdit Properties { get { return (RepositoryItemCalcEdit)base.Properties; } }
        public override string EditorTypeName { get { return "CalcEdit"; } }

        public decimal Value
        {
            get { try { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture); } catch (FormatException) { return 0m; } }
            set { EditValue = value; }
        }

        decimal accumulator; char pending; bool fresh = true;
        TextBox display;

        protected override Control CreatePopupControl()
        {
            var panel = new TableLayoutPanel { ColumnCount = 4, RowCount = 5, Size = new Size(160, 150), BackColor = SystemColors.Control };
            display = new TextBox { ReadOnly = true, TextAlign = HorizontalAlignment.Right, Dock = DockStyle.Fill };
            panel.Controls.Add(display, 0, 0); panel.SetColumnSpan(display, 4);
            string keys = "789/456*123-0C=+";
            for (int i = 0; i < keys.Length; i++)
            {
                char k = keys[i];
                var b = new Button { Text = k.ToString(), Dock = DockStyle.Fill, Margin = new Padding(1) };
                b.Click += delegate { Press(k); };
                panel.Controls.Add(b, i % 4, 1 + i / 4);
            }
            return panel;
        }

        protected override void OnPopupShowing(Control popup) { accumulator = 0; pending = '\0'; fresh = true; display.Text = Value.ToString(CultureInfo.CurrentCulture); }

        decimal Shown { get { decimal d; return decimal.TryParse(display.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? d : 0m; } }

        void Press(char k)
        {
            if (char.IsDigit(k)) { display.Text = fresh || display.Text == "0" ? k.ToString() : display.Text + k; fresh = false; return; }
            if (k == 'C') { display.Text = "0"; accumulator = 0; pending = '\0'; fresh = true; return; }
            decimal v = Shown;
            if (pending != '\0')
            {
                switch (pending)
                {
                    case '+': v = accumulator + v; break;
                    case '-': v = accumulator - v; break;
                    case '*': v = accumulator * v; break;
                    case '/': v = v == 0 ? 0 : accumulator / v; break;
                }
                display.Text = Math.Round(v, Properties.Precision).ToString(CultureInfo.CurrentCulture);
            }
            accumulator = v; fresh = true;
            if (k == '=') { pending = '\0'; ClosePopup(); } else pending = k;
        }

        protected override object GetPopupEditValue() { return display == null ? EditValue : Shown; }
    }
}
