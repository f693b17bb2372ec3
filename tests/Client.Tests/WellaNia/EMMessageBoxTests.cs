using System.Linq;
using System.Windows.Forms;
using WellaNia.XtraMessageBox;
using Xunit;

namespace Client.Tests.WellaNia
{
    [Collection("WinForms")]
    public class EMMessageBoxTests
    {
        // Presses the button with the given text on the modal dialog from a timer inside its loop; records the dialog's buttons.
        static DialogResult Answer(string press, System.Func<DialogResult> show, out string[] buttons)
        {
            string[] seen = null;
            DialogResult result;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms)
                    {
                        if (!(box is EMMessageBoxDialog) || !box.Visible) continue;
                        timer.Stop();
                        var all = Buttons(box).ToArray();
                        seen = all.Where(b => b.Visible).Select(b => b.Text).ToArray();
                        all.First(b => b.Text == press).PerformClick();
                        return;
                    }
                };
                timer.Start();
                result = show();
            }
            buttons = seen;
            return result;
        }

        static System.Collections.Generic.IEnumerable<Button> Buttons(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (child is Button b) yield return b;
                foreach (var x in Buttons(child)) yield return x;
            }
        }

        [Fact]
        public void ShowDisplaysTheDialogAndReturnsTheButtonPressed()
        {
            var r = Answer("&Yes", () => EMMessageBox.Show("删除所选板块?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question), out var buttons);
            Assert.Equal(DialogResult.Yes, r);
            Assert.Equal(new[] { "&No", "&Yes" }, buttons.OrderBy(b => b));
        }

        [Fact]
        public void NullTextShowsAnEmptyOkBox()
        {
            var r = Answer("&OK", () => EMMessageBox.Show(null), out var buttons);
            Assert.Equal(DialogResult.OK, r);
            Assert.Equal(new[] { "&OK" }, buttons);
        }

        [Fact]
        public void EnterPressesTheDefaultButtonAndEscapeOnlyCancelsWhereThereIsCancel()
        {
            using (var box = new EMMessageBoxDialog("保存修改?", "提示", ExtendMessageBoxButton.OKCancel))
            {
                Assert.Equal(DialogResult.OK, ((Button)box.AcceptButton).DialogResult);
                Assert.Equal(DialogResult.Cancel, ((Button)box.CancelButton).DialogResult);
            }
            using (var box = new EMMessageBoxDialog("删除?", "提示", ExtendMessageBoxButton.YesNo))
            {
                Assert.Equal(DialogResult.Yes, ((Button)box.AcceptButton).DialogResult);
                Assert.Null(box.CancelButton);
            }
            // The default button gets the focus, so Enter presses it.
            using (var box = new EMMessageBoxDialog("删除?", "提示", ExtendMessageBoxButton.YesNoCancel))
                Assert.Equal("&Yes", box.ActiveControl.Text);
            using (var box = new EMMessageBoxDialog("删除?", "提示", ExtendMessageBoxButton.YesNo, ExtendedMessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                Assert.Equal("&No", box.ActiveControl.Text);
        }

        [Fact]
        public void SizeFollowsCaptionAndMessageLength()
        {
            // No caption collapses the header, and a message under 52 characters narrows the box.
            using (var box = new EMMessageBoxDialog("短消息"))
                Assert.Equal(new System.Drawing.Size(435, 176), box.Size);
            // Over 260 characters adds 60, over 380 another 80.
            using (var box = new EMMessageBoxDialog(new string('字', 300), "提示"))
                Assert.Equal(new System.Drawing.Size(470, 300), box.Size);
            using (var box = new EMMessageBoxDialog(new string('字', 400), "提示"))
                Assert.Equal(new System.Drawing.Size(470, 380), box.Size);
        }
    }
}
