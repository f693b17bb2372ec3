using System.Windows.Forms;
using CyriTo;

namespace ZalroVo.Utility
{
    /// <summary>
    /// 经济数据库的提示框（标题默认“EDB-提示”）
    /// </summary>
    public static class CustomEMMessageBox
    {
        private const string DefaultTitle = "EDB-提示";

        public static DialogResult Show(string text, MessageBoxFormType formType)
        {
            return Show(text, DefaultTitle, MessageBoxButtonType.OK, formType);
        }

        public static DialogResult Show(string text, MessageBoxButtonType buttonType, MessageBoxFormType formType)
        {
            return Show(text, DefaultTitle, buttonType, formType);
        }

        public static DialogResult Show(string text, string title, MessageBoxButtonType buttonType, MessageBoxFormType formType)
        {
            return EMMessageBoxForm.Show(null, title, text, buttonType, formType);
        }
    }
}
