using System.Windows.Forms;
using PriroVel.Data;

namespace PriroVel
{
    /// <summary>
    /// 键盘精灵的入口：输入框内容改变时调用Show，按键时调用KeyDownEvent；选中的证券回调给ISecurityCallBack
    /// </summary>
    public static class SecuAsstAPI
    {
        /// <summary>
        /// 各输入框共用的精灵窗口
        /// </summary>
        private static SecurityAssistantControlNew form;

        /// <summary>
        /// 按输入框当前的内容检索并在输入框下方显示结果；内容为空时关闭
        /// </summary>
        /// <param name="editor">输入框</param>
        /// <param name="parent">输入框所在的容器(精灵窗口属于它的窗体)</param>
        /// <param name="callBack">选中证券后的回调</param>
        /// <param name="blockType">检索范围</param>
        public static void Show(Control editor, Control parent, ISecurityCallBack callBack, SecuAsstBlockType blockType = SecuAsstBlockType.ALL)
        {
            Form owner = (parent ?? editor).FindForm();
            if (form != null && !form.IsDisposed && owner != null && form.Owner != owner)
            {
                // 精灵窗口换了所属窗体再显示时，mono把它放在隐藏的父窗口下而看不见(添加债券对话框里、关掉对话框后的主窗口里)：
                // 换一个窗体就新建一个
                form.Dispose();
            }
            if (form == null || form.IsDisposed)
            {
                form = new SecurityAssistantControlNew();
            }
            form.SetSearch(editor, parent, callBack, blockType);
            form.Filter(editor.Text);
        }

        /// <summary>
        /// 输入框的按键交给精灵(上下选择、回车选中、Esc关闭)；精灵未显示或属于别的输入框时不处理
        /// </summary>
        public static void KeyDownEvent(Control editor, KeyEventArgs e)
        {
            if (form == null || form.IsDisposed || !form.Visible || !form.IsFor(editor))
            {
                return;
            }
            form.EditorKeyDown(e);
        }

        /// <summary>
        /// 共用的精灵窗口(未显示过时为null)
        /// </summary>
        public static SecurityAssistantControlNew Form
        {
            get { return form; }
        }
    }
}
