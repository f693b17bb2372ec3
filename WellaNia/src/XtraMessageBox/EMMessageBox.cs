/*
 * Provides static Show overloads that mirror the MessageBox.Show signatures but display an
 * EMMessageBoxDialog instead. Every overload follows the same sequence: build the dialog from its
 * arguments, animate its window with AnimateWindow, run it modally, read its DialogResult, dispose
 * it and return that result. MessageBoxButtons and MessageBoxIcon arguments reach the dialog as
 * ExtendMessageBoxButton and ExtendedMessageBoxIcon through plain enum casts, which keep the
 * numeric value. Overloads that take an owner differ only in calling ShowDialog(owner). The
 * overloads share nothing between calls except the constants and the native entry point.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data.OleDb;
using System.Runtime.InteropServices;

namespace WellaNia.XtraMessageBox
{
    /// <summary>
    /// EM窗体类
    /// </summary>
    public static class EMMessageBox
    {
        /// <summary>
        /// These are the Win32 AnimateWindow flag bits and are meant to be combined with bitwise
        /// OR; for example, AW_SLIDE | AW_HOR_POSITIVE gives 0x00040001.
        /// </summary>
        public const Int32 AW_HOR_POSITIVE = 0x00000001;
        /// <summary>
        /// Right-to-left counterpart of AW_HOR_POSITIVE. Like the other direction flags, it applies
        /// to roll and slide animations and is ignored with AW_CENTER.
        /// </summary>
        public const Int32 AW_HOR_NEGATIVE = 0x00000002;
        /// <summary>
        /// Animates top to bottom.
        /// </summary>
        public const Int32 AW_VER_POSITIVE = 0x00000004;
        /// <summary>
        /// Animates bottom to top.
        /// </summary>
        public const Int32 AW_VER_NEGATIVE = 0x00000008;
        /// <summary>
        /// Makes the window appear to expand outward from its centre when shown, or to collapse
        /// inward when combined with AW_HIDE. It is the only flag any Show overload passes.
        /// </summary>
        public const Int32 AW_CENTER = 0x00000010;
        /// <summary>
        /// Hides the window instead of showing it; without this bit the call shows the window.
        /// </summary>
        public const Int32 AW_HIDE = 0x00010000;
        /// <summary>
        /// Activates the window as it animates. The Show overloads leave this bit out, and
        /// activation comes from ShowDialog.
        /// </summary>
        public const Int32 AW_ACTIVATE = 0x00020000;
        /// <summary>
        /// Uses a slide instead of the default roll animation; it is ignored when AW_CENTER is
        /// given.
        /// </summary>
        public const Int32 AW_SLIDE = 0x00040000;
        /// <summary>
        /// Binds the native user32 AnimateWindow under another managed name so the wrapper below
        /// can be called AnimateWindow. dwTime is the animation length in milliseconds, and the
        /// result is false when the call fails.
        /// </summary>
        [DllImport("user32", EntryPoint = "AnimateWindow")]
        private static extern bool AnimateWindowUser32(IntPtr hwnd, Int32 dwTime, Int32 dwFlags);
        // mono's user32 has no AnimateWindow: the box then opens without the animation.
        private static bool AnimateWindow(IntPtr hwnd, Int32 dwTime, Int32 dwFlags)
        {
            // Only the two load-failure exceptions are caught, so any other exception still
            // reaches the Show caller. Every Show overload ignores the returned bool, so a failed
            // animation never blocks the dialog.
            try { return AnimateWindowUser32(hwnd, dwTime, dwFlags); }
            catch (EntryPointNotFoundException) { return false; }
            catch (DllNotFoundException) { return false; }
        }

        //
        // 摘要:
        //     显示具有指定文本的消息框。
        //
        // 参数:
        //   text:
        //     要在消息框中显示的文本。
        // 返回结果:
        //     System.Windows.Forms.DialogResult 值之一。
        public static DialogResult Show(string text)
        {
            // ret starts as None and is replaced by the dialog's result once ShowDialog returns.
            DialogResult ret = DialogResult.None;
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text);
            // Reading dialog.Handle forces the form's native window to be created, so
            // AnimateWindow has a real window to work on before the form is shown. 250 is the
            // animation time in milliseconds.
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            // Blocks until the dialog closes. With no owner argument, WinForms uses the currently
            // active window as the owner.
            dialog.ShowDialog();
            // The result is read before Dispose, while the form is still intact.
            ret = dialog.DialogResult;
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed here to release its window and resources.
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     在具有指定父级对象的窗口中显示具有指定文本的消息框。
        //
        // 参数:
        //   owner:
        //     implements System.Windows.Forms.IWin32Window 且表示消息框拥有窗口的窗口对象。
        //
        //   text:
        //     要在消息框中显示的文本。
        // 返回结果:
        //     System.Windows.Forms.DialogResult 值之一。
        //
        // 异常:
        //   System.ComponentModel.Win32Exception:
        //     无法创建不具有所有者窗口的模式对话框。
        public static DialogResult Show(IWin32Window owner, string text)
        {
            DialogResult ret = DialogResult.None;
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            // Makes owner the owning window, which stays disabled until the dialog closes.
            // Everything else matches the text-only overload.
            dialog.ShowDialog(owner);
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     显示指定文本和标题的消息框。
        //
        // 参数:
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        // 返回结果:
        //     System.Windows.Forms.DialogResult 值之一。
        public static DialogResult Show(string text, string caption)
        {
            DialogResult ret = DialogResult.None;
            // The caption is passed to the dialog constructor together with the text; no buttons
            // or icon are specified.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog();
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     在具有指定父级对象的窗口中显示具有指定文本和标题的消息框。
        //
        // 参数:
        //   owner:
        //     implements System.Windows.Forms.IWin32Window 且表示消息框所拥有窗口的窗口对象。
        //
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        // 返回结果:
        //     System.Windows.Forms.DialogResult 值之一。
        //
        // 异常:
        //   System.ComponentModel.Win32Exception:
        //     无法创建不具有所有者窗口的模式对话框。
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            DialogResult ret = DialogResult.None;
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            // Same sequence as the overload above, with the dialog owned by owner.
            dialog.ShowDialog(owner);
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     显示具有指定文本、标题和按钮的消息框。
        //
        // 参数:
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 值之一，它指定显示在消息框上的按钮。
        // 返回结果:
        //     System.Windows.Forms.DialogResult 值之一。
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            DialogResult ret = DialogResult.None;
            // The cast keeps the numeric value. For example, MessageBoxButtons.YesNo is 4, so the
            // dialog receives the ExtendMessageBoxButton member whose value is 4.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog();
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     在具有指定父级对象的窗口中显示具有指定文本、标题和按钮的消息框。
        //
        // 参数:
        //   owner:
        //     implements System.Windows.Forms.IWin32Window 且表示消息框所拥有窗口的窗口对象。
        //
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 值之一，它指定显示在消息框上的按钮。
        // 返回结果:
        //     System.Windows.Forms.DialogResult 值之一。
        //
        // 异常:
        //   System.ComponentModel.Win32Exception:
        //     无法创建不具有所有者窗口的模式对话框。
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            DialogResult ret = DialogResult.None;
            // The buttons are converted by value in the same way, then the dialog runs with owner
            // as its owner.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog(owner);
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     显示具有指定文本、标题、按钮和图标的消息框。
        //
        // 参数:
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 值之一，它指定显示在消息框上的按钮。
        //
        //   icon:
        //     ExtendedMessageBoxIcon 值之一，它指定在消息框中显示的图标。
        // 返回结果:
        //     System.Windows.Forms.DialogResult 值之一。
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, ExtendedMessageBoxIcon icon)
        {
            DialogResult ret = DialogResult.None;
            // icon already has the ExtendedMessageBoxIcon type, so only buttons needs a cast here.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons, icon);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog();
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     在具有指定父级对象的窗口中显示具有指定文本、标题、按钮和图标的消息框。
        //
        // 参数:
        //   owner:
        //     implements System.Windows.Forms.IWin32Window 且表示消息框所拥有窗口的窗口对象。
        //
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 值之一，它指定显示在消息框上的按钮。
        //
        //   icon:
        //     ExtendedMessageBoxIcon 值之一，它指定在消息框中显示的图标。
        // 返回结果:
        //     System.Windows.Forms.DialogResult 值之一。
        //
        // 异常:
        //   System.ComponentModel.Win32Exception:
        //     无法创建不具有所有者窗口的模式对话框。
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, ExtendedMessageBoxIcon icon)
        {
            DialogResult ret = DialogResult.None;
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons, icon);
            // This overload animates for 200 ms, where every other overload uses 250 ms.
            AnimateWindow(dialog.Handle, 200, AW_CENTER);
            dialog.ShowDialog(owner);
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     显示指定文本、标题、按钮和图标的消息框。
        //
        // 参数:
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 枚举的成员，指定显示在消息框中的按钮。
        //
        //   icon:
        //     System.Windows.Forms.MessageBoxIcon 枚举的成员，指定在消息框中显示的图标。
        //
        // 返回结果:
        //     System.Windows.Forms.DialogResult 枚举的成员之一。
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult ret = DialogResult.None;
            // Both enums are cast by value. For example, MessageBoxIcon.Question, which is 32,
            // reaches the dialog as the ExtendedMessageBoxIcon with value 32. Because overloads
            // exist for both icon types, the compiler picks one from the type of the icon
            // argument.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons, (ExtendedMessageBoxIcon)icon);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog();
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     在具有指定父级对象的窗口中显示具有指定文本、标题、按钮和图标的消息框。
        //
        // 参数:
        //   owner:
        //     实现 System.Windows.Forms.IWin32Window 且消息框将显示其拥有者的窗口。
        //
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 枚举的成员，指定显示在消息框中的按钮。
        //
        //   icon:
        //     System.Windows.Forms.MessageBoxIcon 枚举的成员，指定在消息框中显示的图标。
        //
        // 返回结果:
        //     System.Windows.Forms.DialogResult
        //     枚举的成员之一。System.Windows.Forms.DialogResult.OK 或者 System.Windows.Forms.DialogResult.Yes
        //     应该只用于建议或非危险性动作以及没有后果的动作。对于潜在的重要动作，鼓励使用System.Windows.Forms.DialogResult.Cancel
        //     (例如，System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore,
        //     System.Windows.Forms.MessageBoxButtons.RetryCancel, and System.Windows.Forms.MessageBoxButtons.YesNoCancel).
        //
        // 异常:
        //   System.ComponentModel.Win32Exception:
        //     无法创建不具有所有者窗口的模式对话框。
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult ret = DialogResult.None;
            // Same double cast as the owner-less overload above, with the dialog shown modally
            // against owner.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons, (ExtendedMessageBoxIcon)icon);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog(owner);
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     显示指定文本、标题、按钮、图标和默认按钮的消息框。
        //
        // 参数:
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 值之一，它指定显示在消息框上的按钮。
        //
        //   icon:
        //     ExtendedMessageBoxIcon 值之一，它指定在消息框中显示的图标。
        //
        //   defaultButton:
        //     System.Windows.Forms.MessageBoxDefaultButton 值之一，它指定默认按钮。
        // 返回结果:
        //     System.Windows.Forms.DialogResult 值之一。
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, ExtendedMessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            DialogResult ret = DialogResult.None;
            // defaultButton is passed through unchanged as a MessageBoxDefaultButton; only buttons
            // is cast.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons, icon, defaultButton);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog();
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     在具有指定父级对象的窗口中显示具有指定文本、标题、按钮、图标和默认按钮的消息框。
        //
        // 参数:
        //   owner:
        //     实现 System.Windows.Forms.IWin32Window 且消息框将显示其拥有者的窗口。
        //
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 值之一，它指定显示在消息框上的按钮。
        //
        //   icon:
        //     ExtendedMessageBoxIcon 值之一，它指定在消息框中显示的图标。
        //
        //   defaultButton:
        //     System.Windows.Forms.MessageBoxDefaultButton 值之一，它指定默认按钮。
        // 返回结果:
        //     System.Windows.Forms.DialogResult
        //     枚举的成员之一。System.Windows.Forms.DialogResult.OK 或者 System.Windows.Forms.DialogResult.Yes
        //     应该只用于建议或非危险性动作以及没有后果的动作。对于潜在的重要动作，鼓励使用System.Windows.Forms.DialogResult.Cancel
        //     (例如，System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore,
        //     System.Windows.Forms.MessageBoxButtons.RetryCancel, and System.Windows.Forms.MessageBoxButtons.YesNoCancel).
        //
        // 异常:
        //   System.ComponentModel.Win32Exception:
        //     无法创建不具有所有者窗口的模式对话框。
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, ExtendedMessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            DialogResult ret = DialogResult.None;
            // Identical to the overload above apart from the owner passed to ShowDialog.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons, icon, defaultButton);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog(owner);
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     显示指定文本、标题、按钮、图标和默认按钮的消息框。
        //
        // 参数:
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 枚举的成员，指定显示在消息框中的按钮。
        //
        //   icon:
        //     System.Windows.Forms.MessageBoxIcon 枚举的成员，指定在消息框中显示的图标。
        //
        //   defaultButton:
        //     System.Windows.Forms.MessageBoxDefaultButton 枚举的成员，指定默认按钮。
        //
        // 返回结果:
        //     System.Windows.Forms.DialogResult 枚举的成员之一。
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            DialogResult ret = DialogResult.None;
            // Here both buttons and icon are cast by value, while defaultButton goes through as it
            // is.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons, (ExtendedMessageBoxIcon)icon, defaultButton);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog();
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        //
        // 摘要:
        //     在具有指定父级对象的窗口中显示具有指定文本、标题、按钮和图标及默认按钮的消息框。
        //
        // 参数:
        //   owner:
        //     implements System.Windows.Forms.IWin32Window 且表示消息框所拥有窗口的窗口对象。
        //
        //   text:
        //     要在消息框中显示的文本。
        //
        //   caption:
        //     要在消息框的标题栏中显示的标题。
        //
        //   buttons:
        //     System.Windows.Forms.MessageBoxButtons 枚举的成员，指定显示在消息框中的按钮。
        //
        //   icon:
        //     System.Windows.Forms.MessageBoxIcon 枚举的成员，指定在消息框中显示的图标。
        //
        //   defaultButton:
        //     System.Windows.Forms.MessageBoxDefaultButton 枚举的成员，指定默认按钮。
        //
        // 返回结果:
        //     System.Windows.Forms.DialogResult 枚举的成员之一。
        //
        // 异常:
        //   System.ComponentModel.Win32Exception:
        //     无法创建不具有所有者窗口的模式对话框。
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            DialogResult ret = DialogResult.None;
            // Same conversions as the overload above; the owner only affects the ShowDialog call.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, (ExtendMessageBoxButton)buttons, (ExtendedMessageBoxIcon)icon, defaultButton);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog(owner);
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        /// <summary>
        /// Takes ExtendMessageBoxButton directly, so an argument of that type selects this
        /// overload; an enum value is not implicitly converted to a different enum type.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, ExtendMessageBoxButton buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            DialogResult ret = DialogResult.None;
            // buttons reaches the dialog without a cast; only the MessageBoxIcon is converted.
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, buttons, (ExtendedMessageBoxIcon)icon, defaultButton);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog(owner);
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
        /// <summary>
        /// The owner-less counterpart of the overload above. The dialog runs with whatever window
        /// is active as its owner.
        /// </summary>
        public static DialogResult Show(string text, string caption, ExtendMessageBoxButton buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            DialogResult ret = DialogResult.None;
            EMMessageBoxDialog dialog = new EMMessageBoxDialog(text, caption, buttons, (ExtendedMessageBoxIcon)icon, defaultButton);
            AnimateWindow(dialog.Handle, 250, AW_CENTER);
            dialog.ShowDialog();
            ret = dialog.DialogResult;
            dialog.Dispose();
            return ret;
        }
    }
}
