/*
 * Keeps one shared wait dialog that sits inside a parent form and whose visibility follows a
 * second, bound form. Reading Instance creates the object, the hidden dialog and the two delegates
 * that every later show, hide and caption call passes to the dialog's DoInvoke. XtraFormParent
 * then records the bound form, hooks its VisibleChanged and Closed events and adds the dialog as a
 * child control of the parent. The caption setters show text only while the bound form is visible
 * and hide the dialog otherwise. Closing the wait dialog hides it and forwards the event to
 * handlers added through CloseDialog.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace GaldaLix.ComponentUI.Assist
{
    /// <summary>
    /// 表单打开时的通知窗体显示方法
    /// </summary>
    public class DialogFormShow
    {
        private static VisibleHandle _visibleHandle;                    //提示窗体显示状态
        private static CaptionHandle _captionHandle;                    //提示窗体标题
        private static DevWaitDialog _waitDialog;                        //等待窗体        
        /// <summary>
        /// The form whose visibility decides whether captions are shown; it is null until
        /// XtraFormParent runs and becomes null again after that form closes.
        /// </summary>
        private static XtraForm _xfVisiableForm;     //可视化窗体句柄        
        /// <summary>
        /// Handlers added through the CloseDialog event; the field is static, so all of them run
        /// for any close of the shared dialog.
        /// </summary>
        private static EventHandler _closeDialog;                       //关闭窗体 方法事件
        private static volatile DialogFormShow _instance = null;                        //实例对象
        private static readonly object Lockhelper = new object();                       //锁对象
        #region 初始化
        /// <summary>
        /// 重载无参数构造，初始化对象
        /// </summary>
        private DialogFormShow()
        {
        }

        /// <summary>
        /// 单件实例
        /// </summary>
        /// 
        public static DialogFormShow Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The second null check inside the lock means only the first of several racing
                    // threads builds the dialog and wires its events.
                    lock (Lockhelper)
                    {
                        if (_instance == null)
                        {
                            _instance = new DialogFormShow();

                            _waitDialog = new DevWaitDialog();
                            _visibleHandle = new VisibleHandle(_waitDialog.SetVisible);
                            _captionHandle = new CaptionHandle(_waitDialog.SetCaption);
                            // The dialog starts hidden and appears only when a caption is set.
                            _waitDialog.DoInvoke(_visibleHandle, new object[] { false });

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
        /// 主体窗体最大化时触发，子窗体最小化时，提示窗体也应该最小化
        /// </summary>
        /// <param name="xf"></param>
        public static void XtraFormParent(Form xf, XtraForm xfVisiable)
        {
            // _waitDialog exists only after Instance has been read, so before that this call
            // records and binds nothing.
            if (_waitDialog != null)
            {
                _xfVisiableForm = xfVisiable;
                EventsBanding(xf, xfVisiable);
            }
        }

        /// <summary>
        /// 事件-绑定Parent窗体
        /// </summary>
        /// <param name="xf"></param>
        /// <param name="xfVisiable"></param>
        public static void EventsBanding(Form xf, XtraForm xfVisiable)
        {
            if (xf != null)
            {
                if (xfVisiable != null)
                {
                    // Removing the handler before adding it keeps one subscription per form when
                    // the same form is bound more than once, because both delegates refer to the
                    // same static method.
                    xfVisiable.VisibleChanged -= new EventHandler(xfVisiable_VisibleChanged);
                    xfVisiable.VisibleChanged += new EventHandler(xfVisiable_VisibleChanged);

                    xfVisiable.Closed -= new EventHandler(xfVisiable_Closed);
                    xfVisiable.Closed += new EventHandler(xfVisiable_Closed);
                }

                // A Form must stop being top-level before it can be added to another control's
                // Controls collection. Unlike XtraFormParent, this method does not check
                // _waitDialog, so Instance must be read first.
                _waitDialog.TopLevel = false;
                xf.Controls.Add(_waitDialog);
            }
        }

        /// <summary>
        /// 窗体关闭后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void xfVisiable_Closed(object sender, EventArgs e)
        {
            XtraForm closedForm = sender as XtraForm;
            if (closedForm != null)
            {
                // Unsubscribes from the form that closed, which may differ from the stored form if
                // another form was bound later.
                closedForm.VisibleChanged -= new EventHandler(xfVisiable_VisibleChanged);
                closedForm.Closed -= new EventHandler(xfVisiable_Closed);

                // The stored form is cleared only when it is the one that closed, and both
                // SetCaption overloads then do nothing until another form is bound.
                if (_xfVisiableForm == closedForm)
                {
                    _xfVisiableForm = null;
                }
            }
        }

        /// <summary>
        /// 关闭和显示窗体触发此事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void xfVisiable_VisibleChanged(object sender, EventArgs e)
        {
            // Any visibility change of the bound form, shown or hidden, leaves the wait dialog
            // hidden; the next SetCaption call shows it again.
            _waitDialog.DoInvoke(_visibleHandle, new object[] { false });

            if (!_waitDialog.IsDisposed)
            {
                if (!((XtraForm)sender).Visible)
                {
                    _waitDialog.DoInvoke(_visibleHandle, new object[] { false });
                }
            }
        }

        /// <summary>
        /// 等待窗体关闭事件回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void _waitDialog_CloseDialog(object sender, EventArgs e)
        {
            // The dialog is hidden before subscribers run, and they receive the dialog's own
            // sender and arguments.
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
            if (_waitDialog != null && _xfVisiableForm != null)
            {
                // Example: if the bound form is visible, the dialog is shown with the new caption;
                // if it is hidden, the dialog is hidden and its caption is left unchanged.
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

        /// <summary>
        /// 设置提示窗体标题 通过窗体的句柄来进行内存补偿 解决异常出现
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="modHashCode"></param>
        public void SetCaption(string caption, int modHashCode)
        {
            //这个不是线程安全的方法，所以可能会加异常，请自行加容错方案    
            if (_waitDialog != null && _xfVisiableForm != null)
            {
                // Only a caller that passes the hash code of the currently bound form may update
                // the dialog, so a form that is no longer bound cannot change the caption or the
                // visibility.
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
        /// 手动关闭提示窗口
        /// </summary>
        public void Close()
        {
            // Hides the dialog without disposing it, so a later caption call can show the same
            // dialog again.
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
