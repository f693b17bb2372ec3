/*
 * Builds a dropdown editor whose popup holds a tree instead of a list. The constructor runs the
 * designer setup and hides the text box, so a value is picked only through the popup. InitCommon
 * then places the tree in a popup container, binds that container to the editor and sets the
 * tree's key, parent, display and category field names. SetTreeImagesList loads four 16x16 state
 * images and hooks GetStateImage, which marks nodes whose category is "1" with the second image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DraviNix;
using LanraVel;
using TalreRo.BaseControls.Items;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using TalreRo.SpecialCommon;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using TalreRo.Utrol;
using WellaNia.XtraEditors;

namespace TalreRo.Controls.Items.Favorites
{
    public class ItemsCombobox : SCItemControl
    {
        private System.ComponentModel.IContainer components = null;

        public PopupContainerEdit cbInfo;

        public SpecialTreeList Tree = new SpecialTreeList();

        public EMPopupContainerControl pop = new EMPopupContainerControl();

        public ItemsCombobox()
        {
            InitializeComponent();

            // The designer sets the Standard style, so overriding it here afterwards makes the
            // text part read-only and leaves the tree popup as the only way to choose a value.
            this.cbInfo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

            this.InitCommon();
        }

        public override void InitCommon()
        {

            Tree.Name = "Tree";
            Tree.Location = new System.Drawing.Point(0, 0);
            Tree.Dock = DockStyle.Fill;
            // The popup takes the control's width at construction time, which is 184 from the
            // designer size. It is not updated here on later resizing, and PopupFormMinSize below
            // keeps it at least 140 wide.
            pop.Width = this.Width;

            this.cbInfo.Height = 100;
            pop.Controls.Add(Tree);
            cbInfo.Properties.PopupControl = pop;
            this.cbInfo.Properties.PopupFormMinSize = new System.Drawing.Size(140, 0);
            cbInfo.Properties.PopupSizeable = false;
            cbInfo.Properties.ShowPopupCloseButton = false;
            Tree.InitProperty();
            Tree.InitEvents();
            Tree.InitControl();
            Tree.EmKeyFieldName = "ID";
            Tree.EmDataMember = "Name";
            Tree.EmParentFieldName = "ParentID";
            Tree.EmKeyFieldCategory = "Category";
            SetTreeImagesList();
        }

        /// <summary>
        /// 给树绑定图片
        /// </summary>
        private void SetTreeImagesList()
        {
            try
            {
                System.Windows.Forms.ImageList myimages = new System.Windows.Forms.ImageList();
                myimages.ColorDepth = ColorDepth.Depth32Bit;
                myimages.ImageSize = new Size(16, 16);
                myimages.Images.Add(GetImage(0));
                myimages.Images.Add(GetImage(16));
                myimages.Images.Add(GetImage(32));
                myimages.Images.Add(GetImage(48));
                // An exception from GetImage is caught below and logged. The tree is then left
                // without state images instead of the constructor failing.
                Tree.treeList.GetStateImage += treeList_GetStateImage;
                Tree.treeList.StateImageList = myimages;
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        private void treeList_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            BindingType t = Tree.treeList.GetDataRecordByNode(e.Node) as BindingType;
            var entity = t.Entity;
            // Only category "1" changes the index, to 1, which is the image taken at x = 16. Other
            // nodes keep the index the event arrives with.
            if (t.Category == "1")
            {
                e.NodeImageIndex = 1;
            }
        }

        private System.Drawing.Image GetImage(int x)
        {
            // The x offsets 0, 16, 32 and 48 step across TreeState.png in 16-pixel slots along its
            // top row, one slot for each image list index from 0 to 3.
            return ClientCallBack.GetInstance().UIService.GetImage("TreeState.png", new System.Drawing.Point(x, 0), new System.Drawing.Size(16, 16));
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // cbInfo is disposed whether or not disposing is true. Any exception in this
                // method is logged and not rethrown.
                if (this.cbInfo != null)
                    this.cbInfo.Dispose();

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cbInfo = new DevExpress.XtraEditors.PopupContainerEdit();
            this.cbInfo.Properties.BeginInit();
            this.SuspendLayout();
            // 
            // cbInfo
            // 
            this.cbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbInfo.Location = new System.Drawing.Point(0, 0);
            this.cbInfo.Margin = new System.Windows.Forms.Padding(0);
            this.cbInfo.Name = "cbInfo";
            // 
            // cbInfo.Properties
            // 
            this.cbInfo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbInfo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cbInfo.Size = new System.Drawing.Size(184, 20);
            this.cbInfo.TabIndex = 1;
            // 
            // ItemsCombobox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbInfo);
            this.Name = "ItemsCombobox";
            this.Size = new System.Drawing.Size(184, 22);
            this.cbInfo.Properties.EndInit();
            this.ResumeLayout(false);
        }  
        #endregion
    }
}
