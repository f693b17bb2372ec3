/*
 * A user control that pairs a grid filling the area with an explanation strip docked below it.
 * Filter, service, native-message, first-request, main-form and unique-ID members forward to the
 * grid. The grid's completion callback is re-raised as this control's own Completed event. Layout
 * coordinates stay on this control, and sequence numbers are pushed down to child controls.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TalreRo.SpecialEntity;
using TalreRo.SpecialCommon;
using TalreRo.BaseControls;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.Controls
{
    public partial class SCExpGridControl : WellaNia.XtraEditors.EMUserControl, IMainForm, IRecFilter, ISendService, ISendNative, IRecNative, IFirstReQuest,IPosition,ISpecailRequestId
    {
        public SCExpGridControl()
        {
            InitializeComponent();
            // The subscription has to follow InitializeComponent, because _gridControl only exists
            // once that call has run.
            GridControl.Completed += GridControlCompleted;
        }

        /// <summary>
        /// Passes every argument through unchanged, and does nothing when no one has subscribed. It
        /// returns null whatever the subscribers return, so a table built by a handler never goes
        /// back to the grid.
        /// </summary>
        System.Data.DataTable GridControlCompleted(object sender, System.Data.DataTable source, string sourcename, string statictcsname, bool isgroup, bool BlnSendNative)
        {
            if (Completed != null)
                Completed(sender, source, sourcename, statictcsname, isgroup, BlnSendNative);
            return null;
        }

        /// <summary>
        /// Every forwarding member below goes through this property, so swapping the grid field
        /// changes all their targets at once.
        /// </summary>
        public IGridControl GridControl
        {
            get
            {
                return this._gridControl;
            }
        }

        public SCExplain Explain
        {
            get
            {
                return this._explain;
            }
        }

        #region IMainForm 成员

        /// <summary>
        /// The value is stored on the grid rather than on this control. The explanation strip's
        /// MainForm is not set by this property.
        /// </summary>
        public TalreRo.BaseControls.IForm MainForm
        {
            get
            {
                return this.GridControl.MainForm;
            }
            set
            {
                this.GridControl.MainForm = value;
            }
        }

        #endregion

        #region IRecFilter 成员

        public object ReceiveFilter(object obj)
        {
            return GridControl.ReceiveFilter(obj);
        }

        /// <summary>
        /// The isFirst flag is handed to the grid as is, so first-request handling is entirely up
        /// to the grid.
        /// </summary>
        public object ReceiveFilter(object obj, bool isFirst)
        {
            return GridControl.ReceiveFilter(obj, isFirst);
        }

        public event BindCompleted Completed;
        #endregion

        #region ISendService 成员

        public object SendServices()
        {
            return GridControl.SendServices();
        }

        public object SendServices(List<FilterMode> code)
        {
            return GridControl.SendServices(code);
        }

        #endregion

        #region ISendNative 成员

        public void SendNative(object sender, object o)
        {
            GridControl.SendNative(sender, o);
        }

        #endregion

        #region IRecNative 成员

        public object ReceiveNative(object sender, object obj, List<FilterMode> code)
        {
            return GridControl.ReceiveNative(sender, obj, code);
        }

        #endregion

        #region IFirstReQuest 成员

        public bool BlnFirst
        {
            get
            {
                return GridControl.BlnFirst;
            }
            set
            {
                GridControl.BlnFirst = value;
            }
        }

        #endregion

        #region IPosition 成员

        public int UniqueID
        {
            get
            {
                return this.GridControl.UniqueID;
            }
            set
            {
                this.GridControl.UniqueID = value;
            }
        }

        private double _xmlX;
        /// <summary>
        /// XmlX, XmlY, XmlWidth and XmlHeight are held only in this control's fields. They are
        /// never copied to the grid or to the explanation strip.
        /// </summary>
        public double XmlX
        {
            get
            {
                return this._xmlX;
            }
            set
            {
                this._xmlX = value;
            }
        }

        private double _xmlY;
        public double XmlY
        {
            get
            {
                return this._xmlY;
            }
            set
            {
                this._xmlY = value;
            }
        }

        private double _xmlWidth;
        public double XmlWidth
        {
            get
            {
                return this._xmlWidth;
            }
            set
            {
                this._xmlWidth = value;
            }
        }

        private double _xmlHeight;
        public double XmlHeight
        {
            get
            {
                return this._xmlHeight;
            }
            set
            {
                this._xmlHeight = value;
            }
        }

        #endregion

        #region ISpecailRequestId 成员

        /// <summary>
        /// The getter always returns 0, whatever value was last assigned.
        /// </summary>
        public int SquenceNumber
        {
            get
            {
                return 0;
            }
            set
            {
                // Only direct children in Controls are visited; controls nested deeper do not
                // receive the value.
                foreach (Control ctrl in this.Controls)
                {
                    // The as cast gives null for children that don't implement the interface, so
                    // those children are skipped.
                    ISpecailRequestId isrId = ctrl as ISpecailRequestId;
                    if (null != isrId)
                        isrId.SquenceNumber = value;
                }
            }
        }

        #endregion
    }
}
