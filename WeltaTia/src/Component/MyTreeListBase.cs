/*
 * A tree list that lets the user find indicators by typing pinyin. The constructor sets the filter
 * prompt text and turns off Chinese input. The search override turns the tree's bound list into
 * search entries keyed by each indicator's pinyin name. The after-selection override does nothing.
 */
using System.Collections.Generic;
using QuateMex;
using TorroVan.BlockTreeList;

using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;

using DevExpress.XtraTreeList.Nodes;
using LanraVel;
using WeltaTia.Entity;
using DraviNix;
using DevExpress.Utils;


namespace WeltaTia.Component
{
    public class MyTreeListBase : TreeListBase
    {
        public MyTreeListBase():base()
        {
            this.filterForm1.DefaultNullText = "输入拼音查找指标：";
            this.filterForm1.FilterText = "输入拼音查找指标：";
            this.filterForm1.IsAllowInputChineseCharacter = false;
        }
        /// <summary>
        /// Returns an empty list when the data source is not a List of BindingType. Rows whose
        /// Entity is not an Indicator are skipped, so only indicators can be found.
        /// </summary>
        public override List<TreeListBindData> filterForm1_OnTreeListDataSearched()
        {
            List<TreeListBindData> lstTreeData = new List<TreeListBindData>();
            List<LanraVel.BindingType> tempBindingList = null;
            if (this.treeList.DataSource != null)
            {
                tempBindingList = this.treeList.DataSource as List<LanraVel.BindingType>;
            }
            if (tempBindingList == null)
            {
                return lstTreeData;
            }

            foreach (LanraVel.BindingType temp in tempBindingList)
            {
                TreeListBindData treeData = new TreeListBindData();
                treeData.Id = temp.ID;
                WeltaTia.Entity.Indicator ent = (temp.Entity as WeltaTia.Entity.Indicator);
                if (ent != null)
                {
                    // The search key is the pinyin name, while the shown name comes from the
                    // binding row.
                    treeData.Key = ent.IndicatorPYName;
                    treeData.Name = temp.Name;
                    lstTreeData.Add(treeData);
                }
            }
            return lstTreeData;
        }

        /// <summary>
        /// Does nothing when a node is selected.
        /// </summary>
        public override void TreeListItemAfterSelected(DevExpress.XtraTreeList.TreeList treeList, TreeListNode node)
        {
            
        }
    }
}
