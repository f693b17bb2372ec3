using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Client.Tests.GalraNix;
using Client.Tests.TorroVan;
using GaldaLix.ComponentUI.Forms;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Manager;
using Xunit;

namespace Client.Tests.GaldaLix
{
    /// <summary>
    /// The add-in's own login window (LoginForm; nothing in the first commit opens it: the add-in signs in through EmStart):
    /// an empty password is refused, the typed password is coded by AppGlobal.Encode, and the window waits for the
    /// current user's login steps and closes when the login is finished.
    /// </summary>
    [Collection("WinForms")]
    public class LoginFormTests
    {
        [Fact]
        public void LoginWindowRefusesAnEmptyPasswordAndClosesWhenTheLoginFinishes()
        {
            OfficeAddinApp.Use();
            OfficeUserInfo user = UserManager.CurrentUser;
            UserManager.CurrentUser = new OfficeUserInfo();
            LoginForm form = LoginForm.Instance;
            try
            {
                form.Show();
                Dialogs.Field<TextBox>(form, "txtUserName").Text = "demo";
                Button login = Dialogs.Field<Button>(form, "btnLogin");
                Assert.Equal(new[] { "用户名或密码为空" }, Dialogs.Answer(() => login.PerformClick()));

                Dialogs.Field<TextBox>(form, "txtPassword").Text = " demo123 ";
                OfficeUserInfo typed = (OfficeUserInfo)typeof(LoginForm).GetMethod("InstanceCurrentUser", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                Assert.Equal(Singleton<AppGlobal>.Instance.Encode("demo123"), typed.UserPwd);
                login.PerformClick();
                Assert.Equal(Messages.em_LoginStep.验证配置信息.ToString(), UserManager.CurrentUser.Message);
                Assert.False(form.IsDisposed);

                UserManager.CurrentUser.LoginState = em_LoginState.LoginOn;
                UserManager.CurrentUser.Message = Messages.em_LoginStep.登录完成.ToString();
                DateTime until = DateTime.Now.AddSeconds(30);
                while (!form.IsDisposed && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.True(form.IsDisposed);
            }
            finally
            {
                form.Dispose();
                UserManager.CurrentUser = user;
            }
        }
    }
}
