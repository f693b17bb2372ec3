/*
 * Holds two serializable settings, an EmptyType option and a flag for automatically adjusting cell
 * width, each a plain property over its own field.
 */
using GalraNix.Globals;
using System;


namespace GalraNix.Entity
{
    /// <summary>
    /// 系统设置类
    /// </summary>
    [Serializable]
    public class SystemSetting
    {
        private EmptyType emptyOption;
        public EmptyType EmptyOption
        {
            get { return emptyOption; }
            set { emptyOption = value; }
        }

        private Boolean autoAdjustCellWidth;

        public Boolean AutoAdjustCellWidth
        {
            get { return autoAdjustCellWidth; }
            set { autoAdjustCellWidth = value; }
        }
    }// !class
}
