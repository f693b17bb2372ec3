using System.Windows.Forms;
using EMJoin;
using Xunit;

namespace Client.Tests.EMJoin
{
    [Collection("WinForms")]
    public class CEMJoinServiceTests
    {
        [Fact]
        public void CallShowsAModalMessageAndReturnsZeroOnceClosed()
        {
            bool shown = false;
            using (var timer = new Timer { Interval = 200 })
            {
                // The message box is modal: this timer ticks inside its loop and closes it (mono keeps it in OpenForms).
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms)
                    {
                        if (!box.Modal) continue;
                        shown = true;
                        timer.Stop();
                        box.Close();
                        return;
                    }
                };
                timer.Start();
                Assert.Equal(0, CEMJoinService.Call("EM://join?code=600000"));
            }
            Assert.True(shown);
        }
    }
}
