using System;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using GalraNix.Helper;

namespace SolveZa.FormulaUI
{
    /// <summary>
    /// 打开加密公式前输入密码：输入的密码加密后与公式保存的密码（SecretText，已加密）相同才返回 OK
    /// </summary>
    public class FrmCheckPassword : EMBaseForm
    {
        private readonly TextBox _txtPassword;
        private readonly Label _lblError;

        /// <summary>公式保存的（加密后的）密码</summary>
        public string SecretText { get; set; }

        public FrmCheckPassword()
        {
            Text = "输入密码";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(260, 110);
            Label lbl = new Label { Text = "该公式已加密，请输入密码：", Location = new Point(12, 12), AutoSize = true };
            _txtPassword = new TextBox { Location = new Point(12, 36), Width = 236, UseSystemPasswordChar = true };
            _lblError = new Label { Location = new Point(12, 62), AutoSize = true, ForeColor = Color.Red };
            Button btnOk = new Button { Text = "确定", Location = new Point(92, 78), Width = 75 };
            Button btnCancel = new Button { Text = "取消", Location = new Point(173, 78), Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += BtnOkClick;
            Controls.AddRange(new Control[] { lbl, _txtPassword, _lblError, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>密码是否正确</summary>
        public bool CheckPassword(string password)
        {
            return !string.IsNullOrEmpty(password) && string.Equals(AESHelper.Encrypt(password.Trim()), SecretText);
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            if (CheckPassword(_txtPassword.Text))
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            _lblError.Text = "密码错误";
            _txtPassword.SelectAll();
            _txtPassword.Focus();
        }
    }
}
