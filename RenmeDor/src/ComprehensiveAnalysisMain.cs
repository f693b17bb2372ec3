/*
 * Hosts three bond-analysis controls for fixed, floating and option-embedded bonds on tab pages,
 * and keeps the visible tab in step with the bond being analysed. Each analysis control raises
 * BondTypeChanged, and all three handlers route to one method. That method picks the tab for the
 * bond's coupon kind and passes the bond to that tab's control. Only the fixed-bond control sits
 * on its page at construction; the other two are attached the first time their tab is selected,
 * through a handler that Load wires up along with a help link.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenraBex;
using DevExpress.XtraTab;
using CyriTo;

namespace RenmeDor
{
    public partial class ComprehensiveAnalysisMain : ControlBase
    {
        public ComprehensiveAnalysisMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 根据当前债券类型选择tabpage
        /// </summary>
        /// <param name="bondInfo"></param>
        private void SelectTabPageFromBondChanged(BondPrimaryInfo bondInfo)
        {
            if (bondInfo != null)
            {
                // A null bond, or a coupon kind other than the four listed, leaves the selected
                // tab and every analysis control unchanged.
                switch (bondInfo.BondType)
                {
                    case CouponKind.Fixed:
                        {
                            tabControlBond.SelectedTabPage = tabPageFixedBond;
                            analysisFixedBond.ModifyCurrentBondInfo(bondInfo);
                        }
                        break;
                    case CouponKind.Float:
                        {
                            tabControlBond.SelectedTabPage = tabPageFloatingBond;
                            analysisFloatingBond.ModifyCurrentBondInfo(bondInfo);
                        }
                        break;
                    // Both exercise kinds share the option-embedded tab, so a FloatExercise bond
                    // goes to tabPageIncludingBond and not to the floating tab.
                    case CouponKind.FixedExercise:
                    case CouponKind.FloatExercise:
                        {
                            tabControlBond.SelectedTabPage = tabPageIncludingBond;
                            analysisIncludingBond.ModifyCurrentBondInfo(bondInfo);
                        }
                        break;
                }
            }
        }

        private void ComprehensiveAnalysisMain_Load(object sender, EventArgs e)
        {
            LinkLabel lblhelper = new LinkLabel();
            lblhelper.Text = "使用帮助";
            lblhelper.AutoSize = false;
            lblhelper.Size = new Size(60, 17);
            // Placed 60 pixels from the right edge and anchored top-right so it stays in that
            // corner on resize; BringToFront keeps it above the fill-docked tab control.
            lblhelper.Location = new Point(this.Width - 60, 2);
            lblhelper.BackColor = Color.FromArgb(227, 229, 232);
            lblhelper.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblhelper.Click += new EventHandler(linkLabel_Click);
            this.Controls.Add(lblhelper);
            lblhelper.BringToFront();

            this.tabControlBond.TabPageSelectionChanged += new EMTabPageChangedHandler(tabControlBond_TabPageSelectionChanged);
            
        }



        private void linkLabel_Click(object sender, EventArgs e)
        {
            string path = @"http://docs.example/Help/综合分析使用帮助.pdf";
            CommonHelper.ShowHelpFile(path);
        }

        /// <summary>
        /// 固息债改变了当前bond行情的响应
        /// </summary>
        /// <param name="bondInfo"></param>
        private void analysisFixedBond_BondTypeChanged(BondPrimaryInfo bondInfo)
        {
            this.SelectTabPageFromBondChanged(bondInfo);
        }

        private void analysisFloatingBond_BondTypeChanged(BondPrimaryInfo bondInfo)
        {
            this.SelectTabPageFromBondChanged(bondInfo);
        }

        private void analysisIncludingBond_BondTypeChanged(BondPrimaryInfo bondInfo)
        {
            this.SelectTabPageFromBondChanged(bondInfo);
        }

        void tabControlBond_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // TabIndex 1 and 2 are the values the designer gives the floating and option-embedded
            // pages. The Controls.Count check stops an analysis control being added twice.
            if (e.TabPage.TabIndex == 1)
            {
                if (tabPageFloatingBond.Controls.Count == 0)
                {
                    tabPageFloatingBond.Controls.Add(analysisFloatingBond);
                }
            }
            if (e.TabPage.TabIndex == 2)
            {
                if (tabPageIncludingBond.Controls.Count == 0)
                {
                    tabPageIncludingBond.Controls.Add(analysisIncludingBond);
                }
            }
        }

    }
}
