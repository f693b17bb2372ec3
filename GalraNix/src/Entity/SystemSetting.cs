/*
 * Serializable pair of display settings, an EmptyOption of type Globals.EmptyType and an
 * AutoAdjustCellWidth flag, each a plain field behind a pass-through property.
 */
using System;

namespace GalraNix.Entity
{
    [Serializable]
    public class SystemSetting
    {
        private GalraNix.Globals.EmptyType emptyOption;

        public GalraNix.Globals.EmptyType EmptyOption
        {
            get { return emptyOption; }
            set { emptyOption = value; }
        }
        private bool autoAdjustCellWidth;

        public bool AutoAdjustCellWidth
        {
            get { return autoAdjustCellWidth; }
            set { autoAdjustCellWidth = value; }
        }
    }
}
