using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Security.Permissions;

namespace WellaNia.XtraMessageBox
{
    /// <summary>
    /// Members take the default values 0 to 6 in declaration order, so inserting or reordering
    /// changes the stored numbers.
    /// </summary>
    public enum ExtendMessageBoxButton : int
    {
        /// <summary>
        /// 显示【确定】按钮。
        /// </summary>
        OK,
        /// <summary>
        /// 显示【确定】及【取消】按钮。
        /// </summary>
        OKCancel,
        /// <summary>
        /// 显示【终止】、【重试】及【忽略】按钮。
        /// </summary>
        AbortRetryIgnore,
        /// <summary>
        /// 显示【是】、【否】及【取消】按钮。
        /// </summary>
        YesNoCancel,
        /// <summary>
        /// 显示【是】及【否】按钮。
        /// </summary>
        YesNo,
        /// <summary>
        /// 显示【重试】及【取消】按钮。
        /// </summary>
        RetryCancel,
        /// <summary>
        /// 显示【确定】、【取消】及【忽略】按钮。
        /// </summary>
        OkCancelIngore
    }
    
    // 枚举定义:扩展消息对话框图标类型
    public enum ExtendedMessageBoxIcon : int
    {
        /// <summary>
        /// 不显示任何图标
        /// </summary>
        None = 0,
        /// <summary>
        /// 显示【x】图标
        /// </summary>
        Hand = 0x10,
        /// <summary>
        /// 显示【x】图标
        /// </summary>
        Stop = 0x10,
        /// <summary>
        /// 显示【x】图标
        /// </summary>
        Error = 0x10,
        /// <summary>
        /// 显示【?】图标
        /// </summary>
        Question = 0x20,
        /// <summary>
        /// 显示【!】图标
        /// </summary>
        Exclamation = 0x30,
        /// <summary>
        /// 显示【i】图标
        /// </summary>
        Information = 0x40,
        /// <summary>
        /// 显示【!】图标
        /// </summary>
        Warning = 0x30,
        /// <summary>
        /// 显示【i】图标
        /// </summary>
        Asterisk = 0x40,
        /// <summary>
        /// 显示盾牌图标
        /// </summary>
        Shield = 0x50,
        /// <summary>
        /// 显示Application标志图标
        /// </summary>
        Application = 0x60,
        /// <summary>
        /// 显示Window标志图标
        /// </summary>
        WinLogo = 0x70
    }
}
