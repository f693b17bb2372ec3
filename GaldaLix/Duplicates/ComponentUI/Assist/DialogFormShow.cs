/*
 * Keeps one process-wide wait dialog that is embedded in a host form and shown or hidden according
 * to a bound form. Reading Instance first creates the DevWaitDialog, binds its SetVisible and
 * SetCaption to delegates and hides it. XtraFormParent and EventsBanding must come after that,
 * because they use the dialog. SetCaption shows the dialog and updates its text only while the
 * bound form is visible; Close, any visibility change of the bound form, or the dialog's own
 * CloseDialog event hides it again. All state is static, so every caller shares one dialog, one
 * bound form and one set of CloseDialog subscribers.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace GaldaLix.ComponentUI.Assist
{
    /// <summary>
    /// 类名：DialogFormShow.cs
    /// 功能描述：窗口等待类(单例模式)，非线程安全。
    ///           调用XtraFormParent方法设置父窗口
    ///           静态初始化EventsBanding(...)方法窗口关闭等方法
    /// </summary>
    public class DialogFormShow
    {
        //延时加载到静态上，避免DevWaitDialog重复加载
        private static volatile DialogFormShow _instance = null;
        /// <summary>
        /// Delegate for the dialog's SetVisible; every show and hide in this class goes through
        /// DoInvoke with it and a single bool argument.
        /// </summary>
        private static VisibleHandle _visibleHandle;            //显示状态
        /// <summary>
        /// Bound to the wait dialog's SetCaption together with _visibleHandle when Instance is first read.
        /// </summary>
        private static CaptionHandle _captionHandle;            //标题问
        /// <summary>
        /// Stays null until Instance is first read, which is why XtraFormParent ignores calls made
        /// before then.
        /// </summary>
        private static DevWaitDialog _waitDialog;               //等待窗口
        /// <summary>
        /// The form whose visibility decides whether SetCaption shows the dialog; cleared when that
        /// form closes.
        /// </summary>
        private static XtraForm _xfVisiableForm;                //父窗口与等待窗口绑定的窗口
        private static readonly object Lockhelper = new object();
        /// <summary>
        /// Backing delegate for the CloseDialog event; it is static, so every handler added through
        /// Instance lands in this one list.
        /// </summary>
        private static EventHandler _closeDialog;               //关闭等待窗口时的事件

        /// <summary>
        /// 构造函数。
        /// </summary>
        private DialogFormShow() 
        {
            
        }

        /// <summary>
        /// 对外属性
        /// </summary>
        public static DialogFormShow Instance
        {
            get
            {
                //没有声明为静态datafield初始化的类型，双重if加锁
                if (_instance == null)
                {
                    lock (Lockhelper)   //写成类锁的方式
                    {
                        // Second check under the lock: another thread may have created the
                        // instance between the outer check and taking the lock, and a second pass
                        // would build a second DevWaitDialog.
                        if (_instance != null)
                        {
                            return _instance;
                        }
                        _instance = new DialogFormShow();
                        _waitDialog = new DevWaitDialog();
                        //设置为不可见状态(避免_visibleHandle是空对象)
                        _visibleHandle = _waitDialog.SetVisible;
                        _captionHandle = _waitDialog.SetCaption;
                        // The dialog starts hidden and stays so until SetCaption shows it.
                        _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
                        // Subscribed only here, once, so the forwarding handler runs once per
                        // dialog close.
                        _waitDialog.CloseDialog += new EventHandler(_waitDialog_CloseDialog);
                    }
                }
                return _instance;
            }
        }
        /// <summary>
        /// 静态初始化。
        /// </summary>
        /// <param name="xf"></param>
        /// <param name="xfVisiable"></param>
        public static void XtraFormParent(Form xf, XtraForm xfVisiable)
        {
            if (_waitDialog != null)
            {
                // Replaces the bound form; a form bound earlier keeps its handlers until it
                // closes, so its visibility changes still hide the dialog.
                _xfVisiableForm = xfVisiable;
                EventsBanding(xf, xfVisiable);
            }
        }

        /// <summary>
        /// 静态初始化。
        /// </summary>
        /// <param name="xf"></param>
        /// <param name="xfVisiable"></param>
        public static void EventsBanding(System.Windows.Forms.Form xf, XtraForm xfVisiable)
        {
            // With a null host form nothing is bound at all, not even the visibility handlers;
            // _waitDialog is used without a check, so Instance must have been read first.
            if (xf != null)
            {
                if (xfVisiable != null)
                {
                    // Removing before adding leaves exactly one subscription even when the same
                    // form is bound again, because removing a handler that isn't attached does
                    // nothing.
                    xfVisiable.VisibleChanged -= new EventHandler(xfVisiable_VisibleChanged);
                    xfVisiable.VisibleChanged += new EventHandler(xfVisiable_VisibleChanged);
                    xfVisiable.Closed -= new EventHandler(xfVisiable_Closed);
                    xfVisiable.Closed += new EventHandler(xfVisiable_Closed);
                }
                // A Form must stop being top-level before WinForms allows it to be added to
                // another control's Controls collection.
                _waitDialog.TopLevel = false;
                // A control has one parent, so binding a later host moves the dialog out of the
                // earlier one.
                xf.Controls.Add(_waitDialog);       //等待窗口作为子窗口嵌入到父窗口
            }
        }

        /// <summary>
        /// 窗口关闭事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void xfVisiable_Closed(object sender, EventArgs e)
        {
            XtraForm closedForm = sender as XtraForm;
            if (closedForm != null)
            {
                // Unsubscribing stops the closed form from calling back into this class.
                closedForm.VisibleChanged -= new EventHandler(xfVisiable_VisibleChanged);
                closedForm.Closed -= new EventHandler(xfVisiable_Closed);
                // Clears the bound form only when it is this one, so closing an older form does
                // not unbind a newer one.
                if (ReferenceEquals(closedForm, _xfVisiableForm))
                    _xfVisiableForm = null;
            }
        }

        /// <summary>
        /// 窗口可见事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void xfVisiable_VisibleChanged(object sender, EventArgs e)
        {
            // Any visibility change of a bound form hides the dialog; it reappears only on the
            // next SetCaption while the bound form is visible.
            _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
            // The sender is cast directly, so this handler must only be attached to XtraForm
            // instances, as EventsBanding does.
            if (!_waitDialog.IsDisposed && !((XtraForm)sender).Visible)
            {
                _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
            }
        }

        /// <summary>
        /// 等待窗口关闭时的响应事件，同时通知业务层。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void _waitDialog_CloseDialog(object sender, EventArgs e)
        {
            // Hides the dialog before notifying, so subscribers see it already hidden; they
            // receive the dialog as sender.
            _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
            if (_closeDialog != null)
            {
                _closeDialog(sender, e);
            }
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="caption">标题</param>
        public void SetCaption(string caption)
        {
            // Nothing happens until a form has been bound through XtraFormParent.
            if (_waitDialog != null && _xfVisiableForm != null)
            {
                if (_xfVisiableForm.Visible)
                {
                    _waitDialog.DoInvoke(_visibleHandle, new object[] { true });
                    _waitDialog.DoInvoke(_captionHandle, new object[] { caption });
                }
                else
                {
                    // A hidden bound form forces the dialog hidden, and the caption is not
                    // updated.
                    _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
                }
            }
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="caption">标题</param>
        /// <param name="modHashCode">控件hash</param>
        public void SetCaption(string caption,int modHashCode)
        {
            if (_waitDialog != null && _xfVisiableForm != null)
            {
                // Acts only when modHashCode equals the bound form's GetHashCode; e.g. with a
                // bound form hashing to 42, a call with 17 leaves the dialog exactly as it was.
                if (_xfVisiableForm.GetHashCode().Equals(modHashCode))
                {
                    if (_xfVisiableForm.Visible)
                    {
                        _waitDialog.DoInvoke(_visibleHandle, new object[] { true });
                        _waitDialog.DoInvoke(_captionHandle, new object[] { caption });
                    }
                    else
                    {
                        _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
                    }
                }
            }
        }

        /// <summary>
        /// 关闭等待窗口
        /// </summary>
        public void Close()
        {
            // Only hides the dialog; the bound form and the dialog remain, so a later SetCaption
            // can show it again.
            _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
        }

        /// <summary>
        /// 公共事件。如果一个业务只对应一个界面（不用非常小心可能会影响别的业务界面），
        /// 一个业务包含多个界面，需要非常小心处理。
        /// </summary>
        public event EventHandler CloseDialog
        {
            add
            {
                // Handlers are added to the static delegate, not to this object.
                _closeDialog += value;
            }
            remove
            {
                _closeDialog -= value;
            }
        }
    }
}
