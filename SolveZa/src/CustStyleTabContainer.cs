/*
 * Builds a two-part tab bar and keeps it laid out. On the left are four picture tabs, each with a
 * common and a selected image taken from Dc. On the right is a block of four text buttons. Both
 * parts are HTabContainerNew instances registered in Charts. OnSizeChanged pins the right block to
 * the right edge at its full column width, lets the left part fill the rest, and gives both a
 * height of 18. The bool constructor either reuses the containers of a freshly built parameterless
 * instance or builds a left container with no tabs beside the same right block.
 */
using SolveZa.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using SolveZa.CommonControls;
using SolveZa;

namespace SolveZa
{
    internal class CustStyleTabContainer : QuoteControlBase
    {
        /// <summary>
        /// Holds the four picture tabs. Its width is whatever the right block leaves over after a
        /// resize.
        /// </summary>
        public HTabContainerNew HLeftTabContainer; // 左侧的左右移动的TabContainer
        public HTabContainerNew HRightButtonContainer; // 右侧固定的TabContainer

        /// <summary>
        /// Builds the full bar. Each picture tab pairs the common and selected images with the same
        /// index, 0 to 3.
        /// </summary>
        public CustStyleTabContainer()
        {
            HLeftTabContainer = new HTabContainerNew();
            HLeftTabContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            HLeftTabContainer.HasMoreButton = false;

            HButtonItemTabContainer custTabContainerItem1 = new HButtonItemTabContainer();
            custTabContainerItem1.DrawBackSpliterLine = false;
            custTabContainerItem1.IsPicTab = true;
            custTabContainerItem1.TabImageCommon = Dc.CustTabCommomImage0;
            custTabContainerItem1.TabImageSelected = Dc.CustTabSelectedImage0;
            custTabContainerItem1.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;
            // The Name strings "1" to "4" are the only value, apart from the images, that tells
            // the four picture tabs apart.
            custTabContainerItem1.Name = "1";

            HButtonItemTabContainer custTabContainerItem2 = new HButtonItemTabContainer();
            custTabContainerItem2.DrawBackSpliterLine = false;
            custTabContainerItem2.IsPicTab = true;
            custTabContainerItem2.TabImageCommon = Dc.CustTabCommomImage1;
            custTabContainerItem2.TabImageSelected = Dc.CustTabSelectedImage1;
            custTabContainerItem2.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;
            custTabContainerItem2.Name = "2";

            HButtonItemTabContainer custTabContainerItem3 = new HButtonItemTabContainer();
            custTabContainerItem3.DrawBackSpliterLine = false;
            custTabContainerItem3.IsPicTab = true;
            custTabContainerItem3.TabImageCommon = Dc.CustTabCommomImage2;
            custTabContainerItem3.TabImageSelected = Dc.CustTabSelectedImage2;
            custTabContainerItem3.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;
            custTabContainerItem3.Name = "3";

            HButtonItemTabContainer custTabContainerItem4 = new HButtonItemTabContainer();
            custTabContainerItem4.DrawBackSpliterLine = false;
            custTabContainerItem4.IsPicTab = true;
            custTabContainerItem4.TabImageCommon = Dc.CustTabCommomImage3;
            custTabContainerItem4.TabImageSelected = Dc.CustTabSelectedImage3;
            custTabContainerItem4.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;
            custTabContainerItem4.Name = "4";

            List<HButtonItemContainerBase> tabButton = new List<HButtonItemContainerBase>()
            {
                custTabContainerItem1,custTabContainerItem2,custTabContainerItem3,custTabContainerItem4
            };
            // Unlike the right block, this item array is built without a capacity argument. Both
            // arrays hold exactly four items.
            HLeftTabContainer.SetTabCaption(tabButton.ToArray());
            // Each picture tab gets a fixed width of 30, against 80 for each button in the right
            // block.
            HLeftTabContainer.TabItemWidth = 30;

            HRightButtonContainer = new HTabContainerNew();
            HLeftTabContainer.HasMoreButton = false;

            // Only tbc1 turns on its leading separator line and only tbc4 turns off its trailing
            // one. The other separator flags keep whatever defaults HButtonItemContainer has.
            HButtonItemContainer tbc1 = new HButtonItemContainer();
            tbc1.DrawForeSpliterLine = true;
            tbc1.Text = "设置指标";
            tbc1.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;

            HButtonItemContainer tbc2 = new HButtonItemContainer();
            tbc2.Text = "设置自选";
            tbc2.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;

            HButtonItemContainer tbc3 = new HButtonItemContainer();
            tbc3.Text = "到价提示";
            tbc3.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;
            HButtonItemContainer tbc4 = new HButtonItemContainer();
            tbc4.DrawBackSpliterLine = false;
            tbc4.Text = "导出";
            tbc4.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;

            List<HButtonItemContainerBase> rightTabButton = new List<HButtonItemContainerBase>(4) { 
                tbc1,tbc2,tbc3,tbc4
            };

            // OnSizeChanged sizes the right block from GetAllColumnWith, so the items and
            // TabItemWidth set here decide how much room the left tabs get.
            HRightButtonContainer.SetTabCaption(rightTabButton.ToArray());
            HRightButtonContainer.TabItemWidth = 80;

            // Adding both containers to Charts is what places them in this control. OnSizeChanged
            // only assigns their rectangles.
            this.Charts.Add(HLeftTabContainer);
            this.Charts.Add(HRightButtonContainer);
        }

        /// <summary>
        /// A true flag builds the same tab bar as the parameterless constructor. A false flag builds only the right button
        /// block, with the price alert button disabled.
        /// </summary>
        public CustStyleTabContainer(bool left)
        {
            if (left)
            {
                // The temporary instance only supplies ready-built containers. Its fields are
                // copied, and they are added to this control's own Charts because the assignment
                // alone does not register them here.
                CustStyleTabContainer built = new CustStyleTabContainer();
                HLeftTabContainer = built.HLeftTabContainer;
                HRightButtonContainer = built.HRightButtonContainer;
                this.Charts.Add(HLeftTabContainer);
                this.Charts.Add(HRightButtonContainer);
            }
            else  //目前没有用到
            {
                // In this branch SetTabCaption is never called on the left container, so it holds
                // no tabs and only occupies the space beside the buttons.
                HLeftTabContainer = new HTabContainerNew();
                HLeftTabContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
                HLeftTabContainer.HasMoreButton = false;

                HRightButtonContainer = new HTabContainerNew();
                HLeftTabContainer.HasMoreButton = false;

                HButtonItemContainer tbc1 = new HButtonItemContainer();
                tbc1.DrawForeSpliterLine = true;
                tbc1.Text = "设置指标";
                tbc1.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;

                HButtonItemContainer tbc2 = new HButtonItemContainer();
                tbc2.Text = "设置自选";
                tbc2.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;

                HButtonItemContainer tbc3 = new HButtonItemContainer();
                tbc3.Text = "到价提示";
                tbc3.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;
                // Besides Enable being false, the text colour is set to gray so the price alert
                // button also looks unavailable.
                tbc3.Enable = false;
                tbc3.NormalTextColor = System.Drawing.Color.Gray;

                HButtonItemContainer tbc4 = new HButtonItemContainer();
                tbc4.DrawBackSpliterLine = false;
                tbc4.Text = "导出";
                tbc4.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_CERTAINSTYLE;

                List<HButtonItemContainerBase> rightTabButton = new List<HButtonItemContainerBase>(4) { 
                tbc1,tbc2,tbc3,tbc4
            };

                HRightButtonContainer.SetTabCaption(rightTabButton.ToArray());
                HRightButtonContainer.TabItemWidth = 80;

                this.Charts.Add(HLeftTabContainer);
                this.Charts.Add(HRightButtonContainer);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            // A zero width skips layout. Both constructors assign the two containers together, so
            // checking HLeftTabContainer for null also covers HRightButtonContainer.
            if (ClientRectangle.Width != 0 && HLeftTabContainer != null)
            {
                // Example: take Left 0 and Width 500, with GetAllColumnWith returning 320. The
                // right block then starts at 500 - 320 - 2 = 178 and is 322 wide. The left block
                // spans 0 to 178, so the two meet without overlap.
                HRightButtonContainer.ClientRectangle = new Rectangle(ClientRectangle.Right - HRightButtonContainer.GetAllColumnWith() - 2, ClientRectangle.Top,
                                        HRightButtonContainer.GetAllColumnWith() + 2, 18);
                HLeftTabContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width - HRightButtonContainer.GetAllColumnWith() - 2, 18);
            }
            // The base handler runs only after both child rectangles have been updated.
            base.OnSizeChanged(e);
        }
    }
}
