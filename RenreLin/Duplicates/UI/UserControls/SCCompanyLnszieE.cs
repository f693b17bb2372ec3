/*
 * A filter panel built on SCCompanyLnszie. During sub-control layout it copies each item's
 * filter-mode text into the item's caption, keeps the item list in ScItemControl, and refreshes
 * filter data when any item uses a popup control type. Its Paint handler re-flows the visible
 * child controls left to right and wraps to a new row when the next visible control would pass the
 * panel width.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalreRo.BaseControls.Items;
using TalreRo.CustomControls;
using TalreRo.Helper;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity.Enum;
using System.Threading;

namespace RenreLin.UI.UserControls
{
    public partial class SCCompanyLnszieE : SCCompanyLnszie
    {
        //重写参考方法解决查询控件之间错位问题
        private int _loctionX = 0;
        /// <summary>
        /// Placement cursor for the Paint handler; each Paint pass resets it to (0, 5).
        /// </summary>
        private int _loctionY = 0;
        private List<SCItemControl> scItemControl = null;
        public List<SCItemControl> ScItemControl
        {
            get { return scItemControl; }
            set { scItemControl = value; }
        }
        public SCCompanyLnszieE()
        {
            InitializeComponent();
        }

        protected override void InitLayoutSubControl()
        {
            int[] posCounts = new int[RowCount];
            // Set when at least one non-null item uses the SocPopup or EnumPopup control type;
            // null items are skipped.
            bool isExxtTpye = false;
            for (int i = 0; i < items.Count; i++)
            {
                SCItemControl scItemBase = items[i];
                if (scItemBase != null)
                {
                    FilterMode filterMode = scItemBase.FilterModeItem;
                    scItemBase.TextInfo = scItemBase.FilterModeItem.Text;
                    if (filterMode.ControlType == FilterMode.ContnrolModeType.SocPopup || filterMode.ControlType == FilterMode.ContnrolModeType.EnumPopup)
                    {
                        isExxtTpye = true;
                    }
                }
            }

            scItemControl = items;
            // Filter data is refreshed only when a popup item exists, after a 250 ms sleep on the
            // calling thread.
            if (isExxtTpye)
            {
                Thread.Sleep(250);
                RefresdFilterData();
            }
        }

        private void SCCompanyLnszieE_Paint(object sender, PaintEventArgs e)
        {
            ControlCollection controlCollection = Controls;

            if (controlCollection == null) return;

            _loctionX = 0;
            _loctionY = 5;
            // Example: Width 301, visible widths 150, 150, 120, height 20. The first goes to (0,5)
            // and the second to (150,5); 300+120 > 301 wraps, so the third goes to (0,35).
            for (int i = 0; i < controlCollection.Count; i++)
            {
                Control control = controlCollection[i];
                if (control == null || !control.Visible)
                    continue;
                Control controlNext = null;
                // If no later control is visible, controlNext keeps the last control checked; it
                // stays null only for the final index.
                for (int j = i + 1; j < controlCollection.Count; j++)
                {
                    controlNext = controlCollection[j];
                    if (controlNext.Visible)
                        break;
                }

                control.Location = new Point(_loctionX, _loctionY);
                _loctionX += control.Width;

                if (controlNext == null)
                    continue;
                if ((_loctionX + controlNext.Width) > Width)
                {
                    _loctionX = 0;
                    _loctionY = (_loctionY + control.Height) + 10;
                }
            }
        }
    }
}
