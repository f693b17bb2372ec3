/*
 * Keeps one shared wait dialog with a caption and offers show, hide and caption calls, each of
 * which passes the static visible or caption delegate to the dialog's DoInvoke. Reading Instance
 * creates the object and a hidden dialog. SetCaption with a title discards that dialog and builds
 * a new one from the title, then rebinds both delegates and the close handler. Closing the wait
 * dialog hides it and forwards the event to handlers added through CloseDialog.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace GaldaLix.ComponentUI.Assist
{
    /// <summary>
    /// 通知窗体显示方法
    /// </summary>
    public class DialogShow
	{
        private static VisibleHandle _visibleHandle;
        private static CaptionHandle _captionHandle;
        private static DevWaitDialog _waitDialog;       //加载等待Dialog
        private static EventHandler _closeDialog;

        #region 初始化
        /// <summary>
		/// 重载无参数构造，初始化对象
		/// </summary>
		private DialogShow()
        {
		}

        /// <summary>
        /// 单件实例
        /// </summary>
        private static volatile DialogShow _instance = null;
        private static readonly object Lockhelper = new object();
        public static DialogShow Instance
        {
            get
            {
                // 双重锁定 只初始化一次 但是实例使用频繁时提高██
                if (_instance == null)
                {
                    // The inner null test lets only the first thread that gets the lock create the
                    // dialog and its delegates.
                    lock (Lockhelper)
                    {
                        if (_instance == null)
                        {
                            _instance = new DialogShow();

                            _waitDialog = new DevWaitDialog();
                            _visibleHandle = new VisibleHandle(_waitDialog.SetVisible);
                            _captionHandle = new CaptionHandle(_waitDialog.SetCaption);
                            _waitDialog.DoInvoke(_visibleHandle, new object[] { false });

                            // This handler is registered once per dialog; SetCaption(title,
                            // caption) removes it from the old dialog before it subscribes the new
                            // one.
                            _waitDialog.CloseDialog += new EventHandler(_waitDialog_CloseDialog);
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 绑定显示的窗体
        /// </summary>
        /// <param name="xf"></param>
        public void DialogFormBanding(NativeWindow xf)
        {
            if (xf != null)
            {
            }
        }

        /// <summary>
        /// 等待窗体关闭事件回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void _waitDialog_CloseDialog(object sender, EventArgs e)
        {
            _waitDialog.DoInvoke(_visibleHandle, new object[] { false });

            if (_closeDialog != null)
            {
                _closeDialog.Invoke(sender, e);
            }
        }

        /// <summary>
        /// 设置显示属性
        /// </summary>
        /// <param name="caption"></param>
        public void SetCaption(string caption)
        {
            //这个不是线程安全的方法，所以可能会加异常，请自行加容错方案    
            if (_waitDialog != null)
            {
                // Unlike the two-argument overload, this always shows the dialog and then sets its
                // text.
                _waitDialog.DoInvoke(_visibleHandle, new object[] { true });
                _waitDialog.DoInvoke(_captionHandle, new object[] { caption });
            }
        }

        /// <summary>
        /// 传入标题很到关闭显示窗口
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="caption">没有传-默认为初始化...</param>
        public void SetCaption(string title, string caption)
        {
            // A null or empty title changes nothing, not even the caption.
            if (!string.IsNullOrEmpty(title))
            {
                // Replaces the shared dialog; the old one is unsubscribed and hidden first.
                if (_waitDialog != null)
                {
                    _waitDialog.CloseDialog -= new EventHandler(_waitDialog_CloseDialog);
                    _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
                }
                _waitDialog = new DevWaitDialog(title);
                // The delegates must be rebuilt because the old ones still target the replaced
                // dialog's methods. Example: SetCaption("Import", null) builds a dialog from
                // "Import" and shows it with the text 初始化中....
                _visibleHandle = new VisibleHandle(_waitDialog.SetVisible);
                _captionHandle = new CaptionHandle(_waitDialog.SetCaption);
                _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
                _waitDialog.CloseDialog += new EventHandler(_waitDialog_CloseDialog);
                SetCaption(string.IsNullOrEmpty(caption) ? "初始化中..." : caption);
            }
        }

        /// <summary>
        /// 设置可见
        /// </summary>
        public static void SetVisible()
        {
            // Instance, or a titled SetCaption, must have run first, because _waitDialog is only
            // assigned there.
            _waitDialog.DoInvoke(_visibleHandle, new object[] { true });
        }

        /// <summary>
        /// 手动关闭提示窗口
        /// </summary>
        public void Close()
        {
            _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
        }

        /// <summary>
        /// 关闭等待框回调方法
        /// </summary>
        public event EventHandler CloseDialog
        {
            add
            {
                _closeDialog += value;
            }
            remove
            {
                _closeDialog -= value;
            }
        }
        #endregion
    }
}
