/*
 * Keeps one shared wait dialog behind a lazily created singleton, and shows, hides, retitles or
 * replaces it by passing delegates to the dialog's DoInvoke. All state is static, so every caller
 * works on the same dialog, its two delegates and one chained close handler. Instance must be read
 * before SetVisible or Close, since those use the dialog without a null check. SetCaption shows
 * the dialog before writing text, and a dialog close hides it again and forwards to CloseDialog
 * subscribers.
 */
using System;
using System.Windows.Forms;

namespace GaldaLix.ComponentUI.Assist
{
    /// <summary>
    /// 对话框显示等待
    /// </summary>
    public class DialogShow
    {
        /// <summary>
        /// Volatile so the unlocked first read in Instance sees a fully published reference.
        /// </summary>
        private static volatile DialogShow _instance = null;
        private static readonly object Lockhelper = new object();

        private static VisibleHandle _visibleHandle;
        private static CaptionHandle _captionHandle;
        private static DevWaitDialog _waitDialog;
        /// <summary>
        /// Holds the subscribers added through the CloseDialog event; they survive dialog
        /// replacement in SetCaption(title, caption), because only the dialog's own subscription is
        /// swapped.
        /// </summary>
        private static EventHandler _closeDialog;

        private DialogShow()
        {

        }

        public static DialogShow Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (Lockhelper)
                    {
                        // Checked again inside the lock so two threads that both passed the first
                        // check create only one dialog.
                        if (_instance == null)
                        {
                            _instance = new DialogShow();

                            _waitDialog = new DevWaitDialog();
                           
                            _visibleHandle = _waitDialog.SetVisible;
                            _captionHandle = _waitDialog.SetCaption;
                            // The new dialog starts hidden and appears on the first SetCaption or
                            // SetVisible.
                            _waitDialog.DoInvoke(_visibleHandle, false);
                            _waitDialog.CloseDialog += _waitDialog_CloseDialog;
                        }
                    }
                }

                return _instance;
            }
        }

        public void DialogFormBanding(NativeWindow xf)
        {

        }

        private static void _waitDialog_CloseDialog(object sender, EventArgs e)
        {
            _waitDialog.DoInvoke(_visibleHandle, false);
            if (_closeDialog != null) _closeDialog(sender, e);
        }

        /// <summary>
        /// 设置弹出窗体提示内容
        /// </summary>
        /// <param name="caption">提示内容</param>
        public void SetCaption(string caption)
        {
            if (_waitDialog != null)
            {
                _waitDialog.DoInvoke(_visibleHandle, true);
                _waitDialog.DoInvoke(_captionHandle, caption);
            }
        }

        /// <summary>
        /// 设置等待窗体的提示内容
        /// </summary>
        /// <param name="title">窗体提示</param>
        /// <param name="caption">加载内容</param>
        public void SetCaption(string title, string caption)
        {
            if (!string.IsNullOrEmpty(title))
            {
                if (_waitDialog != null)
                {
                    // Detached first because the handler acts on the current static dialog, so a
                    // later close of the old one would otherwise hide the new one and fire
                    // subscribers.
                    _waitDialog.CloseDialog -= _waitDialog_CloseDialog;
                    _waitDialog.DoInvoke(_visibleHandle, false);
                }
                _waitDialog = new DevWaitDialog(title);

                _visibleHandle = _waitDialog.SetVisible;
                _captionHandle = _waitDialog.SetCaption;
                _waitDialog.DoInvoke(_visibleHandle, false);
                _waitDialog.CloseDialog += _waitDialog_CloseDialog;

                // An empty caption falls back to a default text, and this call also makes the new
                // dialog visible.
                this.SetCaption(string.IsNullOrEmpty(caption) ? "初始化中..." : caption);
            }
        }

        public static void SetVisible()
        {
            _waitDialog.DoInvoke(_visibleHandle, true);
        }

        public void Close()
        {
            _waitDialog.DoInvoke(_visibleHandle, false);
        }

        public event EventHandler CloseDialog
        {
            add { _closeDialog += value; }
            remove { _closeDialog -= value; }
        }
    }
}
