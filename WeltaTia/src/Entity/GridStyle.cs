/*
 * Lists the six grid layouts, S1 and S2 then M1 to M4, and stores the chosen layout together with
 * the chosen layout menu item.
 */
using System;

namespace WeltaTia.Entity
{
    /// <summary>
    /// 格子布局
    /// </summary>
    public enum EnumGridStyle
    {
        S1 =0,

        S2 =1,

        M1 =2,

        M2 =3,

        M3 =4,

        M4 =5
    }

    [Serializable]
    public class GridStyle
    {
        #region 属性

        private EnumGridStyle _CurrentGridStyle;
        /// <summary>
        /// 当前选择风格
        /// </summary>
        public EnumGridStyle CurrentGridStyle
        {
            get { return _CurrentGridStyle; }
            set { _CurrentGridStyle = value; }
        }

        /// <summary>
        /// Kept separately from CurrentGridStyle; nothing in this class keeps the two in step.
        /// </summary>
        private EnumStyleMenu _StyleMenuSelected;
        /// <summary>
        /// 布局菜单选中项
        /// </summary>
        public EnumStyleMenu StyleMenuSelected
        {
            get { return _StyleMenuSelected; }
            set { _StyleMenuSelected = value; }
        }

        #endregion



        /// <summary>
        /// CurrentGridStyle is left unset, so it holds the enum default 0, which is S1.
        /// </summary>
        public GridStyle()
        {
            _StyleMenuSelected = EnumStyleMenu.Style1 ;
        }
    }
}
