using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 消息框按钮；各模块用到的几种写法同义
    /// </summary>
    public enum MessageBoxButtonType
    {
        OK,
        Ok,
        Cancel,
        OKCancel,
        OK_Cancel,
        OkCancel,
        YESNO,
        YesNo,
        Yes,
    }

    /// <summary>
    /// 消息框样式(图标)；各模块用到的几种写法同义
    /// </summary>
    public enum MessageBoxFormType
    {
        None,
        Modal,
        Info,
        INFO,
        info,
        Information,
        InformationInfo,
        InformationMessageBox,
        InformationTip,
        Prompt,
        OKButton,
        SuccessInfo,
        SuccessOk,
        SuccessOkOnly,
        SyncReport,
        FileExport,
        Warning,
        WarningInfo,
        WarningInformation,
        WarningOK,
        WarningOk,
        InformationWarning,
        HandleWarning,
        Exclamation,
        Alert,
        Question,
        QuestionInfo,
        QueryHandle,
        ConfirDel,
        ConfirmInformation,
        ConfirmOK,
        ConfirmationInformation,
        Error,
        ERROR,
        error,
        ErrMsgBox,
        ErrorInformation,
        Stop,
        StopError,
    }

    /// <summary>
    /// 框架消息框：确定/是 返回OK，取消/否 返回Cancel
    /// </summary>
    public class EMMessageBoxForm : Form
    {
        private readonly Label textLabel = new Label();
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();

        public EMMessageBoxForm(string title, string text, MessageBoxButtonType buttonType, MessageBoxFormType formType)
        {
            this.Text = string.IsNullOrEmpty(title) ? "提示" : title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(340, 130);

            PictureBox icon = new PictureBox();
            icon.Image = GetIcon(formType).ToBitmap();
            icon.Location = new Point(16, 20);
            icon.Size = new Size(32, 32);
            this.Controls.Add(icon);

            textLabel.Text = text;
            textLabel.Location = new Point(60, 16);
            textLabel.Size = new Size(266, 64);
            this.Controls.Add(textLabel);

            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 40;
            this.Controls.Add(buttonPanel);

            bool yesNo = buttonType == MessageBoxButtonType.YESNO || buttonType == MessageBoxButtonType.YesNo || buttonType == MessageBoxButtonType.Yes;
            bool twoButtons = yesNo || buttonType == MessageBoxButtonType.OKCancel || buttonType == MessageBoxButtonType.OK_Cancel || buttonType == MessageBoxButtonType.OkCancel;
            if (twoButtons)
            {
                this.CancelButton = AddButton(yesNo ? "否" : "取消", DialogResult.Cancel);
            }
            this.AcceptButton = AddButton(yesNo ? "是" : "确定", DialogResult.OK);
            if (!twoButtons)
            {
                this.CancelButton = (IButtonControl)this.AcceptButton;
            }
        }

        private Button AddButton(string text, DialogResult result)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            button.Size = new Size(75, 25);
            buttonPanel.Controls.Add(button);
            return button;
        }

        private static Icon GetIcon(MessageBoxFormType formType)
        {
            switch (formType)
            {
                case MessageBoxFormType.Warning:
                case MessageBoxFormType.WarningInfo:
                case MessageBoxFormType.WarningInformation:
                case MessageBoxFormType.WarningOK:
                case MessageBoxFormType.WarningOk:
                case MessageBoxFormType.InformationWarning:
                case MessageBoxFormType.HandleWarning:
                case MessageBoxFormType.Exclamation:
                case MessageBoxFormType.Alert:
                    return SystemIcons.Warning;
                case MessageBoxFormType.Question:
                case MessageBoxFormType.QuestionInfo:
                case MessageBoxFormType.QueryHandle:
                case MessageBoxFormType.ConfirDel:
                case MessageBoxFormType.ConfirmInformation:
                case MessageBoxFormType.ConfirmOK:
                case MessageBoxFormType.ConfirmationInformation:
                    return SystemIcons.Question;
                case MessageBoxFormType.Error:
                case MessageBoxFormType.ERROR:
                case MessageBoxFormType.error:
                case MessageBoxFormType.ErrMsgBox:
                case MessageBoxFormType.ErrorInformation:
                case MessageBoxFormType.Stop:
                case MessageBoxFormType.StopError:
                    return SystemIcons.Error;
                default:
                    return SystemIcons.Information;
            }
        }

        /// <summary>模态显示并返回结果</summary>
        public static DialogResult Show(IWin32Window owner, string title, string text, MessageBoxButtonType buttonType, MessageBoxFormType formType)
        {
            using (EMMessageBoxForm form = new EMMessageBoxForm(title, text, buttonType, formType))
            {
                return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
            }
        }
    }
}
