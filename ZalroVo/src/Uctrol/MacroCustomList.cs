using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ZalroVo.BLL;
using ZalroVo.DAL;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol
{
    /// <summary>
    /// 自定义指标树（我的指标）：目录与指标存于用户目录的 CustomInfo.xml（CustomRetriver）
    /// </summary>
    public class MacroCustomList : MacroIndustryList
    {
        public MacroDataType TreeType
        {
            get { return _currTreeType; }
            set { _currTreeType = value; }
        }

        /// <summary>
        /// 读取自定义目录并绑定（替代主目录的缓存绑定）
        /// </summary>
        public new void AsyncInitialBindTree()
        {
            RefreshBindTree();
        }

        public void RefreshBindTree()
        {
            CustomRetriver.InitGetObject();
            List<DetailBindingType> data = CustomRetriver.DetailBindingTypes ?? CustomRetriver.GetDefaults();
            treeList.BeginUnboundLoad();
            try
            {
                if (treeList.Columns.Count == 0)
                {
                    treeList.KeyFieldName = "ID";
                    treeList.ParentFieldName = "ParentID";
                    TreeListColumn column = treeList.Columns.AddField("Name");
                    column.Caption = "我的指标";
                    column.Visible = true;
                    column.VisibleIndex = 0;
                    column.OptionsColumn.AllowEdit = false;
                }
                DataSource = data;
                treeList.DataSource = null;
                treeList.DataSource = data;
                treeList.ExpandAll();
            }
            finally
            {
                treeList.EndUnboundLoad();
            }
        }

        /// <summary>
        /// 主界面选中的指标加入当前目录（未选目录时加入最后一个目录）
        /// </summary>
        public void AddIndicatorsFormMainView(List<MacroIndicator> indicators)
        {
            List<DetailBindingType> data = DataSource ?? CustomRetriver.DetailBindingTypes;
            if (data == null || indicators == null || indicators.Count == 0) return;
            DetailBindingType folder = FocusedFolder(data) ?? data.LastOrDefault(x => x.Entity == null);
            if (folder != null && CustomTreeListHandle.DoCustomOperation(folder, indicators, data))
            {
                Save(data);
            }
        }

        /// <summary>
        /// 在当前目录下新建目录
        /// </summary>
        public void barBtnAppendNode_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<DetailBindingType> data = DataSource;
            if (data == null) return;
            DetailBindingType parent = FocusedFolder(data);
            data.Add(new DetailBindingType { ID = CustomRetriver.GetSortNum(data), ParentID = parent == null ? "0" : parent.ID, Name = "新建目录", Category = "1" });
            Save(data);
        }

        /// <summary>
        /// 删除选中节点及其下级
        /// </summary>
        public void barBtnDeleteNode_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<DetailBindingType> data = DataSource;
            TreeListNode node = treeList.FocusedNode;
            if (data == null || node == null) return;
            DetailBindingType selected = treeList.GetDataRecordByNode(node) as DetailBindingType;
            if (selected == null) return;
            foreach (DetailBindingType item in CustomRetriver.Getposterity(selected, data)) data.Remove(item);
            data.Remove(selected);
            Save(data);
        }

        /// <summary>
        /// 选中的指标送到数据表格（isExtract 为 true 时同时提取数据）
        /// </summary>
        public void AddIndicators2Grid(bool isExtract)
        {
            List<MacroIndicator> selected = new List<MacroIndicator>();
            foreach (TreeListNode node in treeList.Selection)
            {
                DetailBindingType bt = treeList.GetDataRecordByNode(node) as DetailBindingType;
                MacroIndicator mi = bt == null ? null : bt.Entity as MacroIndicator;
                if (mi != null) selected.Add(mi.Clone() as MacroIndicator);
            }
            if (selected.Count == 0) return;
            if (Indicator2Grid != null) Indicator2Grid(selected);
            if (isExtract && ExtratIndicatorsData != null) ExtratIndicatorsData();
        }

        private DetailBindingType FocusedFolder(List<DetailBindingType> data)
        {
            TreeListNode node = treeList.FocusedNode;
            DetailBindingType bt = node == null ? null : treeList.GetDataRecordByNode(node) as DetailBindingType;
            if (bt != null && bt.Entity != null) bt = data.FirstOrDefault(x => x.ID == bt.ParentID);
            return bt;
        }

        private void Save(List<DetailBindingType> data)
        {
            CustomRetriver.DetailBindingTypes = data;
            File.WriteAllText(CsmDefineFloder.CustomInfoPath, CustomRetriver.Serialize(data));
            RefreshBindTree();
        }
    }
}
