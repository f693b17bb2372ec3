/*
 * Keeps the click areas of three selection commands in a header: select all, select none and
 * invert selection. It forwards each command to the handlers subscribed to its event. The three
 * rectangles are fixed in the constructor and can be replaced through their properties. Each Do
 * method raises its matching event and does nothing when no handler is attached.
 */
using System.Drawing;
using DevExpress.XtraBars;

namespace RaltaZa
{
    //设订阅源管理右侧头部
    public class ManageBookingHeader:ManageBookingNodeBase
    {
        private Rectangle allSelect;        //全选
        private Rectangle allNotSelect;     //全不选
        private Rectangle reverseSelect;    //反选

        public ManageBookingHeader(Rectangle frameRectangle, ImgHelper imgHelper)
            : base(frameRectangle, imgHelper)
        {
            //全选
            this.allSelect = new Rectangle(105,12,29,15);
            //全不选
            this.allNotSelect = new Rectangle(137,12,42,15);
            //反选
            this.reverseSelect = new Rectangle(182,12,29,15);
        }
        #region 属性
        /// <summary>
        /// 全选按钮
        /// </summary>
        public Rectangle AllSelect
        {
            get
            {
                return allSelect;
            }
            set
            {
                allSelect = value;
            }
        }
        /// <summary>
        /// 全不选按钮
        /// </summary>
        public Rectangle AllNotSelect
        {
            get
            {
                return allNotSelect;
            }
            set
            {
                allNotSelect = value;
            }
        }
        /// <summary>
        /// 反选按钮
        /// </summary>
        public Rectangle ReverseSelect
        {
            get
            {
                return reverseSelect;
            }
            set
            {
                reverseSelect = value;
            }
        }
        #endregion
        /// <summary>
        /// This adds nothing to the base version. The constructor sets the command rectangles once,
        /// and this method does not recompute them.
        /// </summary>
        protected override void UpdateLocation()
        {
           base.UpdateLocation();
        }
        #region 订阅源管理右侧头部工具命令

        public event AllSelectDelegate allSelectEvent;

        public void DoAllSelect()
        {
            // The null check stops the raise from throwing when no subscriber is attached.
            // DoAllNotSelect and DoReverseSelect follow the same pattern.
            if (allSelectEvent != null)
            {
                allSelectEvent();
            }
        }



        public event AllNotSelectDelegate allNotSelectEvent;

        public void DoAllNotSelect()
        {
            if (allNotSelectEvent != null)
            {
                allNotSelectEvent();
            }
        }

        public event ReverseSelectDelegate reverseSelectEvent;

        public void DoReverseSelect()
        {
            if (reverseSelectEvent != null)
            {
                reverseSelectEvent();
            }
        }
        #endregion
    }
}
