/*
 * Builds and hands out the analysis window's controls: the indicator tree, the block tree, a tab
 * page holding an AnalysisMainControl, two tab controls, the group container and the block panel.
 * Each kind has one static slot. Create fills an empty slot and returns the new control, or
 * returns null when the slot is already filled. Get returns the control in the slot, creating one
 * first if it is empty, and then empties the slot. A Create followed by a Get therefore hands over
 * one instance, while two Gets in a row give two new ones.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorroVan.BlockTreeList;
using DevExpress.XtraEditors;
using CyriTo;
using DraviNix;
using PelveNor.BaseControl;
using QuateMex.Util;
using QuateMex.DataService;

namespace PelveNor.StartService
{
    public class AnalysisStartService
    {
        #region AnalysisStartService函数

        /// <summary>
        /// 创建窗口中的控件
        /// </summary>
        public static void CreateControls()
        {

        }

        #endregion

        #region 与加载界面相关
        /// <summary>
        /// 指标树控件 
        /// </summary>
        private static AnalysisTree analysisTree = null;
        /// <summary>
        /// 创建指标树控件
        /// </summary>
        /// <returns></returns>
        public static AnalysisTree CreateAnalysisTree()
        {
            if (analysisTree == null)
            {
                // These field names are the same ones AnalysisTree.BindSysTreeList sets again when
                // it binds.
                analysisTree = new AnalysisTree();
                analysisTree.Dock = DockStyle.Fill;
                analysisTree.EmColumnCaption = "指标树";
                analysisTree.EmDataMember = "Name";
                analysisTree.BorderStyle = BorderStyle.None;
                analysisTree.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                analysisTree.EmFilterFormNoticeText = "输入指标名称:";
                analysisTree.EmIsShowFilterBar = true;
                analysisTree.EmKeyFieldCategory = "Category";
                analysisTree.EmKeyFieldName = "ID";
                analysisTree.EmParentFieldName = "ParentID";
                analysisTree.Name = "AnalysisMainTree";
                analysisTree.TabIndex = 0;
                return analysisTree;
            }
            // A second Create before any Get reaches this line and returns null, not the stored
            // tree.
            return null;
        }
        /// <summary>
        /// 获取指标树控件
        /// </summary>
        /// <returns></returns>
        public static AnalysisTree GetAnalysisTree()
        {
            AnalysisTree result = null;
            if (analysisTree == null)
            {
                result = CreateAnalysisTree();
            }
            else
            {
                result = analysisTree;
            }
            // The slot is emptied in every case, so the caller keeps the returned tree and the
            // next Get builds another.
            analysisTree = null;
            return result;
        }

        /// <summary>
        /// 板块控件 
        /// </summary>
        private static TorroVan.BlockTreeList.BlockTreeList blockTreeList = null;
        
        /// <summary>
        /// 创建板块树控件
        /// </summary>
        /// <returns></returns>
        public static TorroVan.BlockTreeList.BlockTreeList CreateBlockTreeList()
        {
            if (blockTreeList == null)
            {
                blockTreeList = new TorroVan.BlockTreeList.BlockTreeList();
                // Anchored on all four sides at (0,18) with size 281 by 337, so it stretches as
                // its container resizes.
                blockTreeList.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
                blockTreeList.EmColumnCaption = "板块树";
                blockTreeList.EmDataMember = "Name";
                blockTreeList.EmFilterFormNoticeText = "";
                blockTreeList.EmKeyFieldCategory = "Category";
                blockTreeList.EmKeyFieldName = "ID";
                blockTreeList.EmOnlyShowSysBlock = false;
                blockTreeList.EmParentFieldName = "ParentID";
                blockTreeList.Location = new Point(0, 18);
                blockTreeList.Size = new Size(281, 337);
                blockTreeList.EmShowUserBlockRoot = true;
                return blockTreeList;
            }
            return null;
        }
        /// <summary>
        /// 获取板块树控件
        /// </summary>
        /// <returns></returns>
        public static TorroVan.BlockTreeList.BlockTreeList GetBlockTreeList()
        {
            TorroVan.BlockTreeList.BlockTreeList result = null;
            if (blockTreeList == null)
            {
                result = CreateBlockTreeList();
            }
            else
            {
                result = blockTreeList;
            }
            blockTreeList = null;
            return result;
        }

        private static EMTabPage analysisTabPage = null;

        /// <summary>
        /// 创建分析窗口标签页控件
        /// </summary>
        /// <returns></returns>
        public static EMTabPage CreateAnalysisTabPage()
        {
            if (analysisTabPage == null)
            {
                EMTabPage TabPage = new EMTabPage();
                AnalysisMainControl analysisMainControl = new AnalysisMainControl();
                // InitForQueue runs on the new main control before it is docked and added to the
                // page.
                analysisMainControl.InitForQueue();
                analysisMainControl.Dock = DockStyle.Fill;
                TabPage.Controls.Add(analysisMainControl);
                analysisTabPage = TabPage;
                return TabPage;
            }
            return null;

        }
        /// <summary>
        /// 获取分析窗口标签页控件
        /// </summary>
        /// <returns></returns>
        public static EMTabPage GetAnalysisTabPage()
        {
            EMTabPage result = null;
            if (analysisTabPage == null)
            {
                result = CreateAnalysisTabPage();
            }
            else
            {
                result = analysisTabPage;
            }
            analysisTabPage = null;
            return result;
        }

        private static EMTabControl indexTabControl = null;

        /// <summary>
        /// 创建指标树标签切换控件
        /// </summary>
        /// <returns></returns>
        public static EMTabControl CreateIndexTabControl()
        {
            if (indexTabControl == null)
            {
                // The local variable hides the static slot of the same name, so the slot is
                // written through the class name below.
                EMTabControl indexTabControl = new EMTabControl();
                indexTabControl.BeginInit();
                indexTabControl.SuspendLayout();
                indexTabControl.ShowBorder = false;
                indexTabControl.Dock = DockStyle.Fill;
                IApp app = ServiceHelper.GetService<IApp>();
                // Widths follow the IApp service's TreeWidth; each of the three pages is 310 high
                // inside the 330-high control.
                indexTabControl.Size = new Size(app.TreeWidth, 330);
                AnalysisStartService.indexTabControl = indexTabControl;
                EMTabPage tpOrg = new EMTabPage();
                tpOrg.Size = new System.Drawing.Size(app.TreeWidth, 310);
                tpOrg.Text = "待选指标";
                EMTabPage tpChoice = new EMTabPage();
                tpChoice.Size = new System.Drawing.Size(app.TreeWidth, 310);
                tpChoice.Text = "Choice模板";
                // The second of the three pages is created hidden.
                tpChoice.Visible = false;
                EMTabPage tpModule = new EMTabPage();
                tpModule.Size = new System.Drawing.Size(app.TreeWidth, 310);
                tpModule.Text = "我的模版";
                indexTabControl.TabPages.AddRange(new EMTabPage[] { tpOrg, tpChoice, tpModule });
                indexTabControl.ResumeLayout();
                indexTabControl.PerformLayout();
                indexTabControl.EndInit();
                return indexTabControl;
            }
            return null;

        }
        /// <summary>
        /// 获取指标树标签切换控件
        /// </summary>
        /// <returns></returns>
        public static EMTabControl GetIndexTabControl()
        {
            EMTabControl result = null;
            if (indexTabControl == null)
            {
                result = CreateIndexTabControl();
            }
            else
            {
                result = indexTabControl;
            }
            indexTabControl = null;
            return result;
        }
        
        /// <summary>
        /// 分析窗口中标签切换控件
        /// </summary>
        private static EMTabControl analysisTabControl = null;
        
        /// <summary>
        /// 创建分析框中标签切换控件
        /// </summary>
        /// <returns></returns>
        public static EMTabControl CreateAnalysisTabControl()
        {
            if (analysisTabControl == null)
            {
                EMTabControl analysisTabControl = new EMTabControl();
                analysisTabControl.BeginInit();
                analysisTabControl.SuspendLayout();
                analysisTabControl.Dock = DockStyle.Fill;
                analysisTabControl.ShowBorder = false;
                analysisTabControl.HeaderPosition = TabHeaderPosition.Top;
                analysisTabControl.Location = new System.Drawing.Point(2, 2);
                analysisTabControl.Size = new System.Drawing.Size(987, 736);
                analysisTabControl.TabIndex = 1;
                AnalysisStartService.analysisTabControl = analysisTabControl;
                // The control starts with a single "+" page whose CanSelect is false.
                EMTabPage tpPlus = new EMTabPage();
                tpPlus.Name = "tpPlus";
                tpPlus.Text = "+";
                tpPlus.CanSelect = false;
                analysisTabControl.TabPages.AddRange(new EMTabPage[] { tpPlus });
                analysisTabControl.ResumeLayout();
                analysisTabControl.PerformLayout();
                analysisTabControl.EndInit();
                return analysisTabControl;
            }
            return null;

        }
        /// <summary>
        /// 获取分析框中标签切换控件
        /// </summary>
        /// <returns></returns>
        public static EMTabControl GetAnalysisTabControl()
        {
            EMTabControl result = null;
            if (analysisTabControl == null)
            {
                result = CreateAnalysisTabControl();
            }
            else
            {
                result = analysisTabControl;
            }
            analysisTabControl = null;
            return result;
        }

        #endregion

        /// <summary>
        /// 树控件的容器组件
        /// </summary>
        private static DevExpress.XtraEditors.GroupControl groupControl = null;
        
        /// <summary>
        /// 创建树控件的容器组件
        /// </summary>
        /// <returns></returns>
        public static DevExpress.XtraEditors.GroupControl CreateGroupControl()
        {
            if (groupControl == null)
            {
                DevExpress.XtraEditors.GroupControl groupControl = new DevExpress.XtraEditors.GroupControl();
                groupControl.Dock = DockStyle.Left;
                groupControl.Location = new Point(0, 23);
                // If the IApp lookup or its TreeWidth throws, a fixed width of 281 is used; the
                // other creators here have no such fallback.
                try
                {
                    IApp app = ServiceHelper.GetService<IApp>();
                    groupControl.Size = new Size(app.TreeWidth, 713);
                }
                catch
                {
                    groupControl.Size = new Size(281, 713);
                }
                groupControl.AppearanceCaption.ForeColor = Color.FromArgb(93, 92, 109);
                // The caption keeps its font family and size but turns bold.
                groupControl.AppearanceCaption.Font = new Font(groupControl.AppearanceCaption.Font.FontFamily, groupControl.AppearanceCaption.Font.Size, FontStyle.Bold);
                groupControl.Text = "数据浏览器工具栏";
                AnalysisStartService.groupControl = groupControl;
                return groupControl;
            }
            return null;
        }
        /// <summary>
        /// 获取树控件的容器组件
        /// </summary>
        /// <returns></returns>
        public static DevExpress.XtraEditors.GroupControl GetGroupControl()
        {
            DevExpress.XtraEditors.GroupControl result = null;
            if (groupControl == null)
            {
                result = CreateGroupControl();
            }
            else
            {
                result = groupControl;
            }
            groupControl = null;
            return result;
        }

        private static DevExpress.XtraEditors.PanelControl blockPanel = null;
        
        /// <summary>
        /// 创建板块树面板
        /// </summary>
        /// <returns></returns>
        public static DevExpress.XtraEditors.PanelControl CreateBlockPanel()
        {
            if (blockPanel == null)
            {
                PanelControl blockPanel = new PanelControl();
                blockPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                blockPanel.Dock = DockStyle.Fill;
                blockPanel.Location = new Point(0, 335);
                IApp app = ServiceHelper.GetService<IApp>();
                blockPanel.Size = new Size(app.TreeWidth, 378);
                blockPanel.BackColor = CyriTo.EMColor.ControlBackColor;

                DevExpress.XtraEditors.LabelControl labelControl = new DevExpress.XtraEditors.LabelControl();
                labelControl.Location = new Point(26, 2);
                labelControl.Size = new System.Drawing.Size(144, 14);
                labelControl.Text = "双击板块在当前页添加成份";
                blockPanel.Controls.Add(labelControl);
                //输入代码
                DevExpress.XtraEditors.LabelControl labelControlCode
                    = new DevExpress.XtraEditors.LabelControl();
                labelControlCode.Text = "输入代码";
                labelControlCode.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
                // The panel is 378 high here, so the code label sits at y 361 and the text box at
                // y 358; their bottom anchors keep those gaps when the panel resizes.
                labelControlCode.Location = new System.Drawing.Point(5, blockPanel.Height - 17);
                blockPanel.Controls.Add(labelControlCode);

                DevExpress.XtraEditors.TextEdit txtCode = new DevExpress.XtraEditors.TextEdit();
                txtCode.Size = new System.Drawing.Size(215, 20);
                txtCode.Anchor  = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                txtCode.Location = new System.Drawing.Point(60, blockPanel.Height - 20);
                // Typed codes are shown in upper case.
                txtCode.Properties.CharacterCasing = CharacterCasing.Upper;
                blockPanel.Controls.Add(txtCode);


                DevExpress.XtraEditors.CheckEdit checkBox = new DevExpress.XtraEditors.CheckEdit();
                checkBox.Location = new Point(3, -1);
                checkBox.Text = "";
                checkBox.Size = new Size(188, 19);
                blockPanel.Controls.Add(checkBox);
                AnalysisStartService.blockPanel = blockPanel;
                return blockPanel;
            }
            return null;
        }
        /// <summary>
        /// 获取板块树面板
        /// </summary>
        /// <returns></returns>
        public static DevExpress.XtraEditors.PanelControl GetPanelControl()
        {
            DevExpress.XtraEditors.PanelControl result = null;
            if (blockPanel == null)
            {
                result = CreateBlockPanel();
            }
            else
            {
                result = blockPanel;
            }
            blockPanel = null;
            return result;
        }

        /// <summary>
        /// 结果列表
        /// </summary>
        /// <returns></returns>
        public static ResultListControl CreateResultListControl()
        {
            // Unlike the other creators, this keeps no slot and returns a new control on every
            // call.
            return new ResultListControl { Dock = DockStyle.Fill };
        }

        public static EnumIndicatorCategory GetIndexType(string modType)
        {
            // Names match exactly and case-sensitively; any other name, null or "" gives
            // default(EnumIndicatorCategory), the enum's zero value.
            switch (modType)
            {
                case "StockBrowser":
                    return EnumIndicatorCategory.STOCK;
                case "BondBrowser":
                    return EnumIndicatorCategory.BOND;
                case "FundBrowser":
                    return EnumIndicatorCategory.FUND;
                case "FutureBrowser":
                    return EnumIndicatorCategory.FUTURE;
                case "BlockBrowser":
                    return EnumIndicatorCategory.BLOCK;
                case "IndexBrowser":
                    return EnumIndicatorCategory.Index;
                default:
                    return default(EnumIndicatorCategory);
            }

        }

        public static FundSubType GetFundSubType(string subType)
        {
            // Anything not listed, including "" and null, gives None; the match is case-sensitive.
            switch (subType)
            {
                //银行理财
                case "BankFinancial":
                    return FundSubType.BankFinancial;
                //券商理财(大集合)
                case "BrokerageFinancial":
                    return FundSubType.BrokerageFinancial;
                //保险理财
                case "InsuranceFinancial":
                    return FundSubType.InsuranceFinancial;
                //阳光私募
                case "SunshinePrivate":
                    return FundSubType.SunshinePrivate;
                //信托理财
                case "TrustFinancial":
                    return FundSubType.TrustFinancial;
                //普通基金
                default:
                    return FundSubType.None;
            }

        }

        #region 使用IconHelper获取图标

        /// <summary>
        /// Images are cached per name for the life of the process; this class never removes an
        /// entry.
        /// </summary>
        static Dictionary<string, Image> icons = new Dictionary<string, Image>();

        /// <summary>
        /// 获取图标
        /// </summary>
        /// <param name="name"></param>
        /// <param name="location"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        internal static Image GetIcon(string name, Point location, Size size)
        {
            // Every name loads the same "icon2.png", and location and size count only on the first
            // call for a name: GetIcon("a", (0,0), 16x16) followed by GetIcon("a", (16,0), 16x16)
            // returns the first image.
            if (!icons.ContainsKey(name))
            {
                icons[name] = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", location, size);
            }
            return icons[name];
        }
        #endregion
    }
}
