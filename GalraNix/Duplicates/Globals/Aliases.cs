/*
 * Defines three event-argument classes for UI events. CommonEventArgs pairs an original EventArgs
 * with an arbitrary object. CollapsingEventArgs and WinformCollapsingEventArgs extend
 * CancelEventArgs with a collapse state and a panel width, so a handler can set Cancel to stop the
 * collapse. The two collapsing classes differ only in the state's type: a ContractionState value
 * in one, a bool in the other.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace GalraNix.Globals
{
    /// <summary>
    /// 事件RowChanging，Changing使用的参数类型
    /// </summary>
    public class CommonEventArgs : EventArgs
    {
        private object obj;
        private EventArgs eventArgs;

        /// <summary>
        /// Both arguments are stored exactly as given through the property setters; neither is
        /// checked for null.
        /// </summary>
        public CommonEventArgs(EventArgs e, object o)
        {
            this.EventArgs = e;
            this.Obj = o;

        }
        public object Obj
        {
            set { obj = value; }
            get { return obj; }
        }
        public EventArgs EventArgs
        {
            set { eventArgs = value; }
            get { return eventArgs; }

        }
    }

    /// <summary>
    /// 折叠窗口事件使用的参数类型
    /// </summary>
    public class CollapsingEventArgs : CancelEventArgs
    {
        private ContractionState controlState;
        private int panelWidth;

        /// <summary>
        /// Cancel starts as false from CancelEventArgs, because the constructor sets only the state
        /// and the width.
        /// </summary>
        public CollapsingEventArgs(ContractionState conState, int width)
        {
            this.ControlState = conState;
            this.PanelWidth = width;
        }

        #region 属性

        public ContractionState ControlState
        {
            get { return controlState; }
            set { controlState = value; }
        }

        public int PanelWidth
        {
            get { return panelWidth; }
            set { panelWidth = value; }
        }

        #endregion
    }
    /// <summary>
    /// 折叠窗口事件使用的参数类型 WinForm 对应于 ContractionState
    /// </summary>
    public class WinformCollapsingEventArgs : CancelEventArgs
    {
        private bool controlState;
        private int panelWidth;

        /// <summary>
        /// ControlState is a bool here where CollapsingEventArgs uses ContractionState; both
        /// properties stay writable, so a handler can change them before the raiser reads them
        /// back.
        /// </summary>
        public WinformCollapsingEventArgs(bool conState, int width)
        {
            this.ControlState = conState;
            this.PanelWidth = width;
        }

        #region 属性

        public bool ControlState
        {
            get { return controlState; }
            set { controlState = value; }
        }

        public int PanelWidth
        {
            get { return panelWidth; }
            set { panelWidth = value; }
        }

        #endregion
    }
}
