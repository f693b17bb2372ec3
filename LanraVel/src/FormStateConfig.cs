/*
 * Stores a window's saved layout: whether to save it, its last size, location and window state,
 * and its start position. The constructor turns saving on, sets the state to Normal and the start
 * position to CenterScreen, and leaves size and location at their zero defaults until assigned.
 * Nothing here reads these values back or applies them to a form.
 */
using System.Windows.Forms;
using System.Drawing;


namespace LanraVel
{
    /// <summary>
    /// 窗口状态配置
    /// </summary>
    public class FormStateConfig
    {
        private bool _isSaveFormState;
        /// <summary>
        /// 是否保存状态(指大小，位置等)
        /// </summary>
        public bool IsSaveFormState
        {
            get { return _isSaveFormState; }
            set { _isSaveFormState = value; }
        }

        //窗口位置启动时的设置
        private Size _lastFormSize;
        /// <summary>
        /// 保存为某种状态时的大小(窗口还原后，窗口的大小)
        /// 仅最小化后有用
        /// </summary>
        //内部的位置设置为记录退出时的位置
        public Size LastFormSize
        {
            get { return _lastFormSize; }
            set { _lastFormSize = value; }
        }

        private FormWindowState _lastFormWindowsState;
        /// <summary>
        /// 上次窗口状态
        /// </summary>
        public FormWindowState LastFormWindowsState
        {
            get { return _lastFormWindowsState; }
            set { _lastFormWindowsState = value; }
        }

        /// <summary>
        /// Size and Point are structs, so until they are set these hold 0 by 0 and (0, 0) rather
        /// than null.
        /// </summary>
        private Point _lastLocation;
        /// <summary>
        /// 保存为某种状态时的位置(窗口退出时的位置,即在window下的起始位置)
        /// 仅最小化后有用
        /// </summary>
        public Point LastLocation
        {
            get { return _lastLocation; }
            set { _lastLocation = value; }
        }

        private FormStartPosition _StartPostion;
        public FormStartPosition StartPostion
        {
            get { return _StartPostion; }
            set { _StartPostion = value; }
        }

        /// <summary>
        /// These defaults hold only until a caller assigns saved values through the setters.
        /// </summary>
        public FormStateConfig()
        {
            _isSaveFormState = true;
            _lastFormWindowsState = FormWindowState.Normal;
            _StartPostion = FormStartPosition.CenterScreen;
        }
    }
}
