using System;
using System.Windows.Forms;

namespace RaltaZa
{
    /// <summary>
    /// 对话框用的皮肤按钮：可作窗体的AcceptButton/CancelButton，单击时把DialogResult交给所在窗体
    /// </summary>
    public class RSSButton : RSSAlternativeButton, IButtonControl
    {
        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            if (CanSelect)
                OnClick(EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            if (form != null && DialogResult != DialogResult.None)
                form.DialogResult = DialogResult;
            base.OnClick(e);
        }
    }
}
