/*
 * A checkable tree of indicators grouped under top-level nodes, where each child row's "Entity"
 * cell holds a Fundindicator. On Load the columns are built from BindingType's public properties.
 * Rows are then read from a local file on a thread-pool thread, and the binding is handed back to
 * the control's thread with BeginInvoke. Check marks come from cached user data when present,
 * otherwise from each indicator's default flag; RevertTree instead always applies the defaults and
 * saves them. The two TryGetSelectedIndicators overloads read the checked nodes back out, either
 * split by image flag or grouped under their parent node's Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using TorroVan.BlockTreeList;
using LanraVel;
using LorreLio.DAL;

namespace LorreLio.PopWindows
{
   /// <summary>
   /// Row payload stored in the tree's "Entity" column: id comes from the STR_PAIXU column, and the
   /// two flags are true only when their source column text is exactly "1".
   /// </summary>
   public  class Fundindicator
    {
        public string id;
        public bool isImg;
        public bool isDefaultCheck;
        public Fundindicator(string id,bool isImg,bool isDefaultCheck)
        {
            this.id = id;                
            this.isImg = isImg;
            this.isDefaultCheck = isDefaultCheck;
        }
    }
    public class IndicatorTree : TreeListBase
    {
        private System.ComponentModel.IContainer components = null;

        public bool TryGetSelectedIndicators(out List<string> nonImgIndexs, out List<string> imgIndexs)
        {
            // Both lists stay null when nothing is checked. Checked nodes whose Entity cell is not
            // a Fundindicator are skipped, and the rest go to imgIndexs or nonImgIndexs by isImg.
            nonImgIndexs = null;
            imgIndexs = null;
            GetCheckedNodesOperation op = new GetCheckedNodesOperation();            
            this.treeList.NodesIterator.DoOperation(op); //TreeListOperation
            if (op.CheckedNodes.Count == 0)
            {
                return false;
            }

            nonImgIndexs = new List<string>();
            imgIndexs = new List<string>();
            Fundindicator entity;            
            foreach (TreeListNode item in op.CheckedNodes)
            {
                entity = item["Entity"] as Fundindicator;       
                if (entity != null)
                {
                    if (entity.isImg)
                        imgIndexs.Add(entity.id);
                    else
                        nonImgIndexs.Add(entity.id);
                }
            }
            return true;
        }
        /// <summary>
        /// Filled from the local cache in DirectBindTree, keyed by top-level node Id, with each
        /// value holding the stored indicator id strings for that group.
        /// </summary>
        SortedList<int, List<string>> _PreviousCheckedNodes;

        /// <summary>
        /// 获得所有选中指标，包括明细指标和子父节点
        /// dicIndexs中所有一级节点的key都会返回
        /// 只是value（明细指标ID字符串列表）有可能是空的,注意判断
        /// </summary>
        /// <param name="dicIndexs">选中过指标时不为空</param>
        /// <returns>是否选中过指标（包括子父节点）</returns>
        public bool TryGetSelectedIndicators(out SortedList<int, List<string>> dicIndexs)
        {
            // Checked nodes carrying a Fundindicator must be direct children of top-level nodes,
            // because only top-level Ids become keys and a missing key makes the indexer throw
            // KeyNotFoundException. For example, roots with Ids 0 and 5 and one checked child with
            // id "103" under root 5 give {0: [], 5: ["103"]}.
            dicIndexs = null;
            GetCheckedNodesOperation op = new GetCheckedNodesOperation();
            this.treeList.NodesIterator.DoOperation(op); //TreeListOperation
            if (op.CheckedNodes.Count == 0)
            {
                return false;
            }

            dicIndexs = new SortedList<int, List<string>>(op.CheckedNodes.Count);
            List<string> list;
            foreach (TreeListNode item in this.treeList.Nodes)
            {
                if (!dicIndexs.TryGetValue(item.Id,out list))
                {
                    list = new List<string>();
                    dicIndexs[item.Id] = list;
                }
            }
            Fundindicator entity;
            TreeListNode parentNode;

            foreach (TreeListNode item in op.CheckedNodes)
            {
                entity = item["Entity"] as Fundindicator;
                parentNode = item.ParentNode;
                if(entity!=null&& parentNode!=null)
                {
                    dicIndexs[parentNode.Id].Add(entity.id);
                }
            }
            return true;
        }

        /// <summary>
        /// 绑定树初始入口函数
        /// </summary>
        public IndicatorTree()
        {
            InitializeComponent();
            // Binding is deferred to Load, so the tree stays empty until the control is loaded.
            this.Load += IndicatorTree_Load;
        }
        void IndicatorTree_Load(object sender, EventArgs e)
        {
            // Columns and key/parent field names must be set before InitTree assigns the data
            // source.
            MappingEntity2Tree();
            InitTree();
        }

        public void InitTree()
        {
            // The delegate's BeginInvoke runs AsyncBindTree on a thread-pool thread and returns at
            // once; the UI work is marshalled back later.
            new MethodInvoker(AsyncBindTree).BeginInvoke(null, null);
        }

        public void RevertTree()
        {
            // Same pattern as InitTree, but the rebind ignores cached check marks, applies the
            // defaults and saves them.
            new MethodInvoker(AsyncRevertTree).BeginInvoke(null, null);
        }

        /// <summary>
        /// 设置树列表数据主表
        /// 为树列表数据对象的各属性添加列
        /// </summary>
        public void MappingEntity2Tree()
        {
            InitProperty();
            InitEvents();
            InitControl();

            this.EmKeyFieldName = "ID";
            this.EmDataMember = "Name";
            this.EmColumnCaption = "指标树";
            this.EmParentFieldName = "ParentID";
            this.EmKeyFieldCategory = "Category";
            InitFilterData();

            // Adds one hidden, read-only, fixed-width column per public BindingType property,
            // named after the property. This is why cells can be read by name, such as
            // item["Entity"].
            Type type = typeof(BindingType);
            System.Reflection.PropertyInfo[] pps = type.GetProperties();
            TreeListColumn column;
            foreach (System.Reflection.PropertyInfo item in pps)
            {
                column = treeList.Columns.Add();
                column.Name = item.Name;
                column.FieldName = item.Name;
                column.Caption = "指标设置";
                column.UnboundType = UnboundColumnType.String;
                column.Visible = false;
                column.OptionsColumn.FixedWidth = true;
                column.OptionsColumn.AllowEdit = false;
                column.OptionsColumn.AllowMove = false;
                column.OptionsColumn.AllowSort = false;
                column.OptionsColumn.AllowSize = false;
                column.OptionsColumn.AllowFocus = true;
            }
            #region 右侧筛选条栏去掉
            // Of the added columns, only "Name" is shown, so BindingType must expose a Name
            // property.
            treeList.Columns["Name"].Width = 270;
            treeList.Columns["Name"].Visible = true;
            // The parent/child hierarchy is built from BindingType's ID and ParentID values.
            treeList.KeyFieldName = "ID";
            treeList.ParentFieldName = "ParentID";
            this.EmIsShowFilterBar = false;
            this.EmIsShowCheckedBox = true;
            treeList.OptionsSelection.MultiSelect = true;
            treeList.OptionsView.ShowCheckBoxes = true;
            treeList.OptionsBehavior.AllowIndeterminateCheckState = true;
            treeList.OptionsBehavior.AllowExpandOnDblClick = true;
            treeList.HorzScrollVisibility = ScrollVisibility.Never;
            #endregion
        }

        private delegate void BindHandel(List<BindingType> source);
        /// <summary>
        /// Runs off the UI thread. When the file gives no rows, nothing is posted and the tree
        /// stays as it was.
        /// </summary>
        private void AsyncBindTree()
        {
            List<BindingType> targetDicConfigur;
            if (TryGetTreeSource(out targetDicConfigur))
            {
                this.BeginInvoke(new BindHandel(DirectBindTree), targetDicConfigur);
            }
        }

        private bool TryGetTreeSource(out List<BindingType> treeSource)
        {
            treeSource = null;
            DataTable dt;
            if (LocalDataRetriver.TryGetTreeDataFromFile(out dt))
            {
                treeSource = Trans2TreeEnties(dt);
            }
            // True only when the file read succeeds and gives at least one row.
            return treeSource != null && treeSource.Count > 0;
        }

        private List<BindingType> Trans2TreeEnties(DataTable dt)
        {
            // A null or empty table gives null, which TryGetTreeSource turns into false.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            var rt = new List<BindingType>(dt.Rows.Count);
            string INT_ID, STR_ENAME, STR_CNAME, STR_PARENTID, STR_PAIXU;
            bool INT_ISPICTURE;
            bool INT_DAFCHECKED;
            Fundindicator item;
            BindingType bdt;

            foreach (DataRow dr in dt.Rows)
            {
                STR_ENAME = dr["STR_ENAME"].ToString();
                STR_CNAME = dr["STR_CNAME"].ToString();
                // The parent id is read from the column named "STR_PARENDT"; a row without any of
                // these columns makes the DataRow indexer throw ArgumentException.
                STR_PARENTID = dr["STR_PARENDT"].ToString();
                INT_ID= "0";
                STR_PAIXU = dr["STR_PAIXU"].ToString();
                // Only the exact text "1" counts as true, so "0", "true" or an empty cell all give
                // false.
                INT_ISPICTURE = dr["INT_ISPICTURE"].ToString() == "1";
                INT_DAFCHECKED = dr["INT_DAFCHECKED"].ToString() == "1";

                item = new Fundindicator(STR_PAIXU, INT_ISPICTURE, INT_DAFCHECKED);
                bdt = new BindingType(STR_ENAME, STR_CNAME, STR_PARENTID, INT_ID , item, INT_ID);
                rt.Add(bdt);
            }

            return rt;
        }

        /// <summary>
        /// 绑定数据树 
        /// </summary>
        /// <param name="data">数据源,绑定数据对象类</param>
        public void DirectBindTree(IEnumerable<BindingType> data)
        {
            // Holds the top-level node being restored, so the error message can include its first
            // cell.
            TreeListNode indNode = null;
            try
            {
                this.treeList.BeginUpdate();
                // The data source is cleared and then reassigned inside BeginUpdate/EndUpdate, and
                // ExpandAll runs afterwards so child nodes exist before check marks are applied.
                this.treeList.DataSource = null;
                this.treeList.DataSource = data;
                this.treeList.EndUpdate();
                this.treeList.ExpandAll();

                // For each top-level node with a non-empty cached list, each stored id is parsed
                // and taken modulo 100 to give a child position. For example, "205" gives 5, which
                // checks the sixth child. A position past the child count only shows a message.
                if (LocalDataRetriver.TryGetUserDataFromCache(out _PreviousCheckedNodes))
                {
                    List<string> ois;
                    foreach (TreeListNode item in this.treeList.Nodes)
                    {
                        if (_PreviousCheckedNodes.TryGetValue(item.Id, out ois) && ois != null && ois.Count > 0)
                        {
                            int index;
                            foreach (string item1 in ois)
                            {
                                
                                // A non-numeric id makes int.Parse throw FormatException, and a
                                // negative id gives a negative index that fails on Nodes; both end
                                // in the catch below.
                                index = int.Parse(item1) % 100;
                                indNode = item;
                                if (index >= item.Nodes.Count)
                                {
                                    MessageBox.Show("index: " + index + "out of the Nodes length:" + item.Nodes.Count);
                                }
                                else
                                {
                                    item.Nodes[index].Checked = true;
                                }
                            }
                        }
                        
                    }
                }
                else
                {
                    // With no cached selection, the indicators' default flags decide the check
                    // marks.
                    SetDefaultCheck();
                }

                SetCheckedNodesOperation op = new SetCheckedNodesOperation();
                this.treeList.NodesIterator.DoOperation(op);
            }
            catch (Exception ex)
            {
                // Every failure during binding or restoring is reported in a message box with the
                // exception text and stack trace, and nothing is rethrown.
                MessageBox.Show(ex.Message + (indNode != null ? indNode[0] : null) + Environment.NewLine+ ex.StackTrace);
            }
        }
        //设置默认指标项的默认状态
        public void DirectBindDefaultTree(IEnumerable<BindingType> data)
        {
            // indNode is never assigned in this method, so an error message here carries no node
            // text.
            TreeListNode indNode = null;
            try
            {
                this.treeList.BeginUpdate();
                this.treeList.DataSource = null;
                this.treeList.DataSource = data;
                this.treeList.EndUpdate();
                this.treeList.ExpandAll();

                SetDefaultCheck();

                SetCheckedNodesOperation op = new SetCheckedNodesOperation();
                this.treeList.NodesIterator.DoOperation(op);

                SortedList<int, List<string>> selected;
                // After the defaults are applied, the selection is saved. This lets later
                // DirectBindTree calls restore the defaults from the cache; when nothing is
                // checked, nothing is saved.
                if (TryGetSelectedIndicators(out selected))
                {
                    //保存用户设置到本地 
                    LocalDataRetriver.SaveUserSlectedData(selected);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + (indNode != null ? indNode[0] : null) + Environment.NewLine + ex.StackTrace);
            }
        }

        private void SetDefaultCheck()
        {
            // Visits only the children of top-level nodes and only sets checks, so deeper nodes
            // and existing check marks are left unchanged.
            foreach (TreeListNode parent in treeList.Nodes)
            {
                foreach (TreeListNode childe in parent.Nodes)
                {
                    object emobj = childe["Entity"]; 
                    
                    Fundindicator entity = emobj as Fundindicator;
                    if (entity != null && entity.isDefaultCheck)
                    {
                        childe.Checked = true;
                    }
                }
            }

        }

        void AsyncRevertTree()
        {
            List<BindingType> targetDicConfigur;
            // Runs on the thread-pool thread started by RevertTree and posts DirectBindDefaultTree
            // back to the control's thread.
            if (TryGetTreeSource(out targetDicConfigur))
            {
                this.BeginInvoke(new BindHandel(DirectBindDefaultTree), targetDicConfigur);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// filterForm1 is inherited from the base tree; it is 22 high at y 443, so it sits flush
        /// with the bottom of the 465-high control.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // filterForm1
            // 
            this.filterForm1.Location = new System.Drawing.Point(0, 443);
            this.filterForm1.Size = new System.Drawing.Size(325, 22);
            this.filterForm1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            // 
            // IndicatorTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "IndicatorTree";
            this.Size = new System.Drawing.Size(325, 465);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
