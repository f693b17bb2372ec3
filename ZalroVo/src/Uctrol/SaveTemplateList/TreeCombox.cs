/*
 * Drop-down control that shows a TreeListBase inside the popup of a DevExpress PopupContainerEdit.
 * The constructor first creates the edit in InitializeComponent and hides its text box. InitCommon
 * then places the tree in the popup container, links the container to the edit, sets the tree's
 * key, parent, display and category field names, and installs the state images. The GetStateImage
 * handler reads each node's record as a LanraVel.BindingType and gives nodes whose Category is "0"
 * the second image.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using TorroVan.BlockTreeList;
using WellaNia.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVo.Uctrol.SaveTemplateList
{
    /// <summary>
    /// 类介绍：用来显示模板树状结构的下拉列表
    /// </summary>
    public class TreeCombox : EMUserControl
    {
        //树
        public TreeListBase Tree = new TreeListBase();
        //弹出层
        public EMPopupContainerControl pop = new EMPopupContainerControl();

        /// <summary>
        /// 类介绍：构造函数
        /// </summary>
       public TreeCombox()
        {
            // This call must come first, because cbInfo is created here and both the next
            // statement and InitCommon use it.
            this.InitializeComponent();

           //隐藏PopupContainerEdit的文本编辑框
            ((RepositoryItemButtonEdit)cbInfo.Properties).TextEditStyle = TextEditStyles.HideTextEditor;
            // Widths are copied from the control once, so pop and cbInfo start at the 203 pixels
            // set in InitializeComponent. Nothing here updates pop afterwards.
            this.InitCommon();
        }

        /// <summary>
        /// 类介绍：初始化Tree的属性
        /// </summary>
        public  void InitCommon()
        {
            //设置树的Name
            Tree.Name = "Tree";

            //设置树的初始位置
            Tree.Location = new Point(0, 0);

            //设置树填满整个容器
            Tree.Dock = DockStyle.Fill;

            //设置弹出层的宽度
            pop.Width = base.Width;

            //设置PopupContainerEdit的宽度
            cbInfo.Width = base.Width;
            cbInfo.Height = 100;

            //将树添加到弹出层中
            pop.Controls.Add(Tree);

            //将弹出层和PopupContainerEdit相关联
            cbInfo.Properties.PopupControl = pop;

            //设置下拉层的最小宽度
            cbInfo.Properties.PopupFormMinSize = new Size(140,0);

            //设置下拉层的大小不可调整
            cbInfo.Properties.PopupSizeable = false;

            // With PopupSizeable set to false as well, the popup shows neither a resize grip nor a
            // close button.
            cbInfo.Properties.ShowPopupCloseButton = false;

            //调树中的默认属性
            Tree.InitProperty();

            //调TreeListBase中的事件
            Tree.InitEvents();

            //调TreeListBase中需要初始化的事件
            Tree.InitControl();

            //除了id和parentID被设置，还需要设置下面下属性
            Tree.EmKeyFieldName = "ID";
            Tree.EmDataMember = "Name";
            Tree.EmParentFieldName = "ParentID";
            // The Category field is also what treeList_GetStateImage reads to choose a node's
            // image.
            Tree.EmKeyFieldCategory = "Category";

            // Runs after Tree.InitControl, because it hooks Tree.treeList and sets its state image
            // list.
            SetTreeImagesList();
        }

        #region 修改树的行前图片
        /// <summary>
        /// 类介绍：设置树的图片资源
        /// </summary>
        private void SetTreeImagesList()
        {
            // Loads four 16x16 tiles from "TreeState.png" at x offsets 0, 16, 32 and 48, so tile
            // index n comes from x = 16·n. A failure is logged and rethrown, so construction fails
            // too.
            try
            {
                ImageList imageList = new ImageList();
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                imageList.ImageSize = new Size(16, 16);
                imageList.Images.Add(GetImage(0));
                imageList.Images.Add(GetImage(16));
                imageList.Images.Add(GetImage(32));
                imageList.Images.Add(GetImage(48));
                Tree.treeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(treeList_GetStateImage);
                Tree.treeList.StateImageList = imageList;
            }
            catch (System.Exception ex)
            {
                Utility.Logger.Write(ex);
                throw;
            }
        }

        /// <summary>
        /// 类介绍：图片设置逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            //获取node所代表的bindingType对象
            var dataItem = Tree.treeList.GetDataRecordByNode(e.Node) as LanraVel.BindingType;

            //当Category为0时，表示这个节点是部门
            if (dataItem.Category == "0")//0部门 1办事人员
            {
                // Index 1 is the tile taken at x = 16. Nodes of any other Category keep the image
                // index the event arrived with.
                e.NodeImageIndex = 1;
            }
        }

        /// <summary>
        /// 类介绍：获取树节点图片
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private Image GetImage(int x)
        {
            // Cuts a 16x16 region with its top-left corner at (x, 0) out of the shared image,
            // through the client's UI service.
            return DraviNix.ClientCallBack.GetInstance().UIService.GetImage("TreeState.png", new Point(x, 0), new Size(16, 16));
        }
        #endregion

        #region 组合控件代码
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // cbInfo is disposed whenever it exists, before the designer components and the base
            // control.
            if (cbInfo != null)
            {
                //删除下拉框
                this.cbInfo.Dispose();
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            
        }
        

        /// <summary>
        /// The container for the designer variables.
        /// </summary>
        private IContainer components;

        public PopupContainerEdit cbInfo;
       
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbInfo = new DevExpress.XtraEditors.PopupContainerEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInfo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbInfo
            // 
            this.cbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbInfo.Location = new System.Drawing.Point(0, 0);
            this.cbInfo.Margin = new System.Windows.Forms.Padding(0);
            this.cbInfo.Name = "cbInfo";
            this.cbInfo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbInfo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cbInfo.Size = new System.Drawing.Size(203, 20);
            this.cbInfo.TabIndex = 1;
            // 
            // ItemsCombobox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbInfo);
            this.Name = "ItemsCombobox";
            this.Size = new System.Drawing.Size(203, 22);
            ((System.ComponentModel.ISupportInitialize)(this.cbInfo.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
