/*
 * Event data for collapsing or expanding a panel, carrying a state value and the panel width. Both
 * classes derive from CancelEventArgs, so a handler can set Cancel to stop the change.
 * CollapsingEventArgs holds a ContractionState, while the WinForms variant stores the state as a
 * bool.
 */
using System.ComponentModel;

namespace GalraNix.Globals
{
    /// <summary>
    /// CollapsingEventArgs 的摘要说明。
    /// </summary>
    public class CollapsingEventArgs : CancelEventArgs
    {
        private ContractionState controlState;
        private int panelWidth;

        /// <summary>
        /// Cancel is not set here, so it starts false, as the parameterless CancelEventArgs
        /// constructor leaves it.
        /// </summary>
        public CollapsingEventArgs(ContractionState conState, int width)
        {
            ControlState = conState;
            PanelWidth = width;
        }
        public ContractionState ControlState
        {
            get
            {
                return controlState;
            }
            set
            {
                controlState = value;
            }
        }

        public int PanelWidth
        {
            get
            {
                return panelWidth;
            }
            set
            {
                panelWidth = value;
            }
        }
    }

    /// <summary>
    /// Winform使用的版本
    /// </summary>
    public class WinformCollapsingEventArgs : CancelEventArgs
    {
        private bool controlState;
        private int panelWidth;

        public WinformCollapsingEventArgs(bool conState, int width)
        {
            ControlState = conState;
            PanelWidth = width;
        }
        public bool ControlState
        {
            get
            {
                return controlState;
            }
            set
            {
                controlState = value;
            }
        }

        public int PanelWidth
        {
            get
            {
                return panelWidth;
            }
            set
            {
                panelWidth = value;
            }
        }
    }

    /// <summary>
    /// Handlers receive only the event arguments; there is no sender parameter, so the raising
    /// control is not passed along.
    /// </summary>
    public delegate void WinformCollapsingHandler(WinformCollapsingEventArgs collArgs);
}
