/*
 * Builds a tree of indicator categories and indicators from a loaded DataTable, and answers the
 * loading, text-search and lookup events of its SearchTreeView base. The tree is built once into
 * the static nodeSource and handed to the base through the AsyncGetTreeData handler, so later
 * instances reuse the same nodes. While nodes are built, each one gets a running sequence number
 * in its Tag. When LoadExpress is set, each indicator is also copied into the static
 * dic_IndicatorExress, keyed by that number. GetLikeItems searches that dictionary by pinyin,
 * English or Chinese name and returns weighted matches, and FindNode walks the tree to the node
 * carrying a given sequence number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalraNix.Entity;
using GalraNix.Helper;

namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// 指标树图控件
    /// </summary>
    public class SearchTreeView_Indicator : SearchTreeView
    {

        /// <summary>
        /// 是否加载指标速查信息
        /// </summary>
        private bool loadExpress = false;
        /// <summary>
        /// 是否加载指标速查信息
        /// </summary>
        public bool LoadExpress
        {
            get
            {
                return loadExpress;
            }
            set
            {
                // Only SetNodeTag reads this, while nodes are being built, so changing it after
                // the shared tree exists does not fill dic_IndicatorExress.
                loadExpress = value;
            }
        }
        /// <summary>
        /// 指标数据源
        /// </summary>
        protected static TreeNode[] nodeSource = null;

        /// <summary>
        /// 指标速查信息
        /// </summary>
        public static Dictionary<int, string[]> dic_IndicatorExress = new Dictionary<int, string[]>();

        /// <summary>
        /// 序列编号
        /// </summary>
        private int Index ;

        /// <summary>
        /// 指标英文简称
        /// </summary>
        private string[] EngNamePrefixs = new string[] { "S_", "B_", "F_", "I_" };

        #region 构造


        /// <summary>
        /// 构造
        /// </summary>
        public SearchTreeView_Indicator()
        {
            InitializeComponent();

            // These three handlers connect the base control to this class: tree loading, text
            // search over dic_IndicatorExress, and lookup by sequence number.
            this.AsyncGetTreeData += new EventHandler(SearchTreeView_Indicator_AsyncGetTreeData); 
            this.GetLikeItems += new EventHandler<GaldaLix.ComponentUI.Event.PickupCompletedArgs<ListViewItem>>(SearchTreeView_Indicator_GetLikeItems);
            this.FindNode += new EventHandler<GaldaLix.ComponentUI.Event.FindNodeArgs>(SearchTreeView_Indicator_FindNode);
            this.InstanceTreeView();
        }

        /// <summary>
        ///构造
        /// </summary>
        /// <param name="isShowInputTxT">是否显示输入框</param>
        /// <param name="isShowCheckBox">是否显示复选框</param>
        /// <param name="isLoadIndExpress">是否加载指标速查信息</param>
        public SearchTreeView_Indicator(bool isShowInputTxT, bool isShowCheckBox, bool isLoadIndExpress)
        {
            InitializeComponent();
            this.ShowInputTxT = isShowInputTxT;
            this.CheckBox = isShowCheckBox;
            // Set before the handlers are attached and before InstanceTreeView, since SetNodeTag
            // reads it while the tree is built.
            this.LoadExpress = isLoadIndExpress;
            this.AsyncGetTreeData += new EventHandler(SearchTreeView_Indicator_AsyncGetTreeData);
            this.GetLikeItems += new EventHandler<GaldaLix.ComponentUI.Event.PickupCompletedArgs<ListViewItem>>(SearchTreeView_Indicator_GetLikeItems);
            this.FindNode += new EventHandler<GaldaLix.ComponentUI.Event.FindNodeArgs>(SearchTreeView_Indicator_FindNode);

            this.InstanceTreeView();
        }
        /// <summary>
        /// 查找节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void  SearchTreeView_Indicator_FindNode(object sender, GaldaLix.ComponentUI.Event.FindNodeArgs e)
        {
            
                // Fills the event's TargeNode, which stays null when no node carries e.Index.
                e.TargeNode = this.FindNodeByIndex(e.Index);
        }

        /// <summary>
        /// 请用指标唯一码查找节点
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TreeNode FindNodeByIndex(int index)
        {
            TreeNode targeNode = this.GetNodeByIndex(this.tree.Nodes, index);
            return targeNode;
        }

        /// <summary>
        /// Depth-first search that returns the first node whose Tag slot 4 (the sequence number
        /// from SetNodeTag) equals index, or null. It only descends into nodes whose Tag slot 1 is
        /// 1, meaning categories. Every node must carry the object[] Tag that SetNodeTag writes, or
        /// the cast fails.
        /// </summary>
        public TreeNode GetNodeByIndex(TreeNodeCollection Array_Nodes, int index)
        {
            object[] nodeTag;
            int i = 0;
            int j = Array_Nodes.Count;
            for (; i < j; i++)
            {
                nodeTag = (object[])Array_Nodes[i].Tag;
                // Slot 4 holds a boxed int, compared here through its string form.
                if (calculation.ConvertStrToInt(nodeTag[4].ToString()) == index)
                {
                    return Array_Nodes[i];
                }
                // Categories store the boxed int 1 in slot 1, so its string is "1"; indicator
                // nodes (0) are not searched below.
                if (nodeTag[1].ToString() == "1")
                {
                    TreeNode childNode = GetNodeByIndex(Array_Nodes[i].Nodes, index);
                    // Returns as soon as a subtree finds the node; otherwise the scan goes on with
                    // the next sibling.
                    if (childNode != null) { return childNode; }
                }
            }
            return null;
        }

        void SearchTreeView_Indicator_GetLikeItems(object sender, GaldaLix.ComponentUI.Event.PickupCompletedArgs<System.Windows.Forms.ListViewItem> e)
        {
            // Searches with PickupCalculator.WorkingValue and writes the results into e.Items.
            GetLikeNameSortedList(PickupCalculator.WorkingValue, e);
        }

        /// <summary>
        /// 排序过得并且含有指定内容的项
        /// </summary>
        /// <param name="likeName"></param>
        /// <returns></returns>
        public void GetLikeNameSortedList(string likeName, GaldaLix.ComponentUI.Event.PickupCompletedArgs<System.Windows.Forms.ListViewItem> e)
        {
            int matchIndex;
            string[] strArray;
            string weight;
            Dictionary<int, string[]> srcDict = SearchTreeView_Indicator.dic_IndicatorExress;
            // Fields are chosen from the raw text, before any EM_ prefix is added on the next
            // line.
            int[] fieldIndex = GetFieldIndex(likeName);
            AppendIndEngNamePrefix(ref likeName);
            // Scans every entry in dic_IndicatorExress; slot order is set by GetIndicatorArray.
            foreach (int index in srcDict.Keys)
            {
                // When the caller flags a new pickup mid-scan, the flag is cleared, the scan
                // restarts from the beginning on the same e, and this pass returns.
                if (e.IsRepicup)
                {
                    e.IsRepicup = false;
                    GetLikeNameSortedList(likeName, e);
                    return;
                }
                try
                {
                    if (srcDict.TryGetValue(index, out strArray))
                    {
                        for (int i = 0, j = fieldIndex.Length; i < j; i++)
                        {
                            // Chinese names match anywhere and record the hit position; pinyin and
                            // English names match only at the start, so their position is always
                            // 0.
                            if (fieldIndex[i] == 4 /* 中文名 */)
                            {
                                matchIndex = strArray[fieldIndex[i]].IndexOf(likeName, StringComparison.CurrentCultureIgnoreCase);
                            }
                            else if (strArray[fieldIndex[i]].StartsWith(likeName, StringComparison.CurrentCultureIgnoreCase))
                            {
                                matchIndex = 0;
                            }
                            else
                            {
                                matchIndex = -1;
                            }

                            if (matchIndex > -1)
                            {
                                // Weight is field index, then match position, then a decimal
                                // point, then the sequence number padded to ten digits, e.g.
                                // field 4, position 2, sequence 37 gives "42.0000000037". A
                                // smaller field index sorts first, so
                                // pinyin (2) ranks above English name (3), above Chinese (4).
                                // Within a field an earlier hit ranks higher, and the sequence
                                // number only breaks ties.
                                weight = string.Format("{0}{1}.{2:D10}", fieldIndex[i], matchIndex, index);

                                // temp[0] is the Chinese name and temp[1] the English name, as
                                // joined in GetIndicatorArray.
                                string[] temp = strArray[1].Split('|');
                                ListViewItem item;
                                // An English-name hit shows the English name; pinyin and Chinese
                                // hits show the Chinese name.
                                if (fieldIndex[i] == 3)
                                {
                                    item = new ListViewItem(temp[1]);
                                    item.SubItems.Add(weight).Name = "Weight";
                                    item.SubItems.Add(index.ToString()).Name = "Index";
                                    // Tag carries slots 3 to 7: English name, Chinese name,
                                    // description, parameters and indicator code.
                                    item.Tag = new string[] { strArray[3], strArray[4], strArray[5], strArray[6],strArray[7] };
                                }
                                else
                                {
                                    item = new ListViewItem(temp[0]);
                                    item.SubItems.Add(weight).Name = "Weight";
                                    item.SubItems.Add(index.ToString()).Name = "Index";
                                    item.Tag = new string[] { strArray[3], strArray[4], strArray[5], strArray[6], strArray[7] };
                                }
                                // The numeric weight is the key; e.g. an English hit for sequence
                                // 5 gives 30.0000000005. One indicator can be added twice, once
                                // per matched field, each time under a different key.
                                e.Items.Add(double.Parse(weight), item);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing entry is logged and the scan moves on to the next key.
                    LogHelper.Error(ex);
                }
            }
        }

        /// <summary>
        /// 获取字段索引数组(3：英文名，2：拼音码，4：中文名)
        /// </summary>
        /// <param name="likeName"></param>
        /// <returns></returns>
        private int[] GetFieldIndex(string likeName)
        {
            // Text matched by regex_Chinese searches Chinese names only.
            if (regex_Chinese.IsMatch(likeName))
            {
                return new int[] { 4 };
            }

            // Text containing an underscore or hyphen is matched against English names only.
            if (likeName.IndexOf("_") > -1 || likeName.IndexOf("-") > -1)
            {
                return new int[] { 3 };
            }

            // Otherwise pinyin is tried first, then English; e.g. "zsy" gives {2, 3}.
            return new int[] { 2, 3 };
        }

        /// <summary>
        /// 指标英文名称可能会缺前缀,而造成拼音优先级左右,所以输入二位以上时判断前缀,是指标前缀则拼接EM_,保证相关性优先
        /// </summary>
        /// <param name="likeName"></param>
        private void AppendIndEngNamePrefix(ref string likeName)
        {
            // Text shorter than two characters is left unchanged.
            if (likeName.Length > 1)
            {
                // The first two characters, e.g. "b_" from "b_pe", are compared with S_, B_, F_
                // and I_.
                string prefix = likeName.Substring(0, 2);
                if (this.IsEngNamePrefix(prefix))
                {
                    // The text is also upper-cased, e.g. "b_pe" becomes "EM_B_PE", so the
                    // StartsWith check on English names matches names that begin with EM_ and this
                    // prefix.
                    likeName = "EM_" + likeName.ToUpper();
                }
            }
        }

        /// <summary>
        /// 是否指标重点前缀
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        private bool IsEngNamePrefix(string prefix)
        {
            for (int i = 0, j = EngNamePrefixs.Length; i < j; i++)
            {
                // Case is ignored, so "s_" and "S_" both count.
                if (EngNamePrefixs[i].Equals(prefix, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 异步加载图表数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchTreeView_Indicator_AsyncGetTreeData(object sender, EventArgs e)
        {
            // Hands the shared static array to the base's nodeAll, so every instance receives the
            // same TreeNode objects.
            this.nodeAll = this.GetTreeData();
        }

        /// <summary>
        /// 获取树图数据
        /// </summary>
        /// <returns></returns>
        private TreeNode[] GetTreeData()
        {
            try
            {
                // The load runs only while the static nodeSource is null or empty; later calls and
                // later instances skip it.
                if (SearchTreeView_Indicator.nodeSource == null || SearchTreeView_Indicator.nodeSource.Length == 0)
                {
                    DataTable dtTreeSource = IndicatorDataHelper.LoadIndexTreeData();
                    // ORDERNUM becomes an int column first, so the ORDERNUM ASC sorts below are
                    // numeric whatever type the column had.
                    ModifyDataSource(dtTreeSource);
                    // Roots are rows whose parent code is '0'. Category '109' is left out, and
                    // with it its whole subtree, because children are found only through their
                    // parent.
                    DataRow[] Array_dataRow = dtTreeSource.Select("PCATEGORYCODE = '0' AND CATEGORYCODE <> '109'", " ORDERNUM ASC");

                    SearchTreeView_Indicator.nodeSource = CreateCategoryNodeArray(dtTreeSource, Array_dataRow);
                    dtTreeSource = null;
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged and nodeSource is returned as it stands, which is
                // null if nothing was built.
                LogHelper.Error(ex);
            }
            return SearchTreeView_Indicator.nodeSource;
        }

        /// <summary>
        /// 对指标分类数据源进行修改
        /// </summary>
        /// <param name="dtTreeSource"></param>
        public void ModifyDataSource(DataTable dtTreeSource)
        {
            // Adds an int column, copies each parsable ORDERNUM into it, then swaps it in under
            // the old name.
            dtTreeSource.Columns.Add("ORDER", typeof(int));
            for (int i = 0; i < dtTreeSource.Rows.Count; i++)
            {
                int order = 0;
                // Rows whose value does not parse leave ORDER as DBNull.
                if (dtTreeSource.Rows[i]["ORDERNUM"] != null && int.TryParse(dtTreeSource.Rows[i]["ORDERNUM"].ToString(), out order))
                {
                    dtTreeSource.Rows[i]["ORDER"] = order;
                }
            }

            dtTreeSource.Columns.Remove("ORDERNUM");
            // Renaming keeps the name ORDERNUM, which Select sorts by and SetNodeTag reads.
            dtTreeSource.Columns["ORDER"].ColumnName = "ORDERNUM";
        }
        /// <summary>
        /// 递归创建分类树图节点
        /// </summary>
        /// <param name="dtTreeSource">数据源</param>
        /// <param name="Array_dataRow">子行数组</param>
        /// <returns></returns>
        public TreeNode[] CreateCategoryNodeArray(DataTable dtTreeSource, DataRow[] Array_dataRow)
        {
            DataRow row;
            // One slot per row; if an exception is logged mid-loop, the later slots stay null.
            TreeNode[] childNodes = new TreeNode[Array_dataRow.Length];
            string strFilter = string.Empty;
            TreeNode[] nodes = null;
            try
            {
                int i = 0;
                int j = Array_dataRow.Length;
                for (; i < j; i++)
                {
                    row = Array_dataRow[i];
                    // Children are the rows whose PCATEGORYCODE equals this row's code, quoted as
                    // a string literal.
                    strFilter = string.Format("PCATEGORYCODE = '{0}'", row["CategoryCode"].ToString());
                    DataRow[] childRows = dtTreeSource.Select(strFilter, " ORDERNUM ASC");
                    // Children are built and numbered by SetNodeTag before their parent, so a
                    // parent's sequence number is higher than that of every node beneath it. Rows
                    // with no children end the recursion with an empty array.
                    nodes = CreateCategoryNodeArray(dtTreeSource, childRows);
                    childNodes[i] = new TreeNode(row["CategoryName"].ToString(), nodes);
                    // ISPCODE decides the kind: 1 builds a category Tag, and any other value an
                    // indicator Tag.
                    this.SetNodeTag(childNodes[i], row, int.Parse(row["ISPCODE"].ToString()));
                    //根据isPCode循环创建下级节点
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return childNodes;
        }

        /// <summary>
        /// 创建树图节点
        /// </summary>
        /// <param name="Array_dataRow"></param>
        /// <returns></returns>
        private TreeNode[] CreateIndicatorNodeArray(DataRow[] Array_dataRow)
        {
            DataRow row;
            TreeNode[] childNodes = new TreeNode[Array_dataRow.Length];
            int i = 0;
            int j = Array_dataRow.Length;
            for (; i < j; i++)
            {
                row = Array_dataRow[i];
                childNodes[i] = new TreeNode(row["CATEGORYNAME"].ToString());
                // Always passes 1, so every node built here gets a category Tag read from the same
                // row columns.
                this.SetNodeTag(childNodes[i], row, 1);
            }
            return childNodes;
        }

        /// <summary>
        /// 设置树图节点值
        /// </summary>
        /// <param name="node"></param>
        /// <param name="dr"></param>
        /// <param name="isCategory">0: 指标 1: 指标类目</param>
        private void SetNodeTag(TreeNode node, DataRow dr, int isCategory)
        {
            try
            {
                // The Tag layout for both kinds is [0] display name, [1] 1 for a category or 0 for
                // an indicator, [2] category code, [3] the IndicatorCate or IndicatorFunc, [4]
                // sequence number.
                if (isCategory == 1)
                {
                    IndicatorCate indCategory = new IndicatorCate();

                    indCategory.CategoryCode = dr["CategoryCode"].ToString();
                    indCategory.CategoryName = dr["CategoryName"].ToString();

                    indCategory.PCategoryCode = dr["PCATEGORYCODE"].ToString();
                    indCategory.CategoryDesc = dr["CATEGORYDESC"].ToString();
                    indCategory.OrderNum = calculation.ConvertStrToInt(dr["ORDERNUM"].ToString());
                    // Index grows by one for every node this instance builds, so sequence numbers
                    // start at 1 and do not repeat within one build.
                    this.Index = this.Index + 1;
            
                    node.Tag = new object[] { indCategory.CategoryName, 1, indCategory.CategoryCode, indCategory, this.Index };
                    // Categories are drawn bold and indicators regular, both in SimSun at 9 pt.
                    node.NodeFont = new Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
                }
                else
                {
                    IndicatorFunc indFunc = new IndicatorFunc();

                    indFunc.FuncCode = dr["INDICATORCODE"].ToString();
                    indFunc.FuncEngName = dr["NORVELIX"].ToString();

                    indFunc.CategoryCode = dr["CATEGORYCODE"].ToString();

                    // For indicator rows, the CATEGORYNAME column supplies the Chinese name.
                    indFunc.FuncChiName = dr["CATEGORYNAME"].ToString();
                    indFunc.FuncDESC = dr["INDICATORDESC"].ToString();

                    indFunc.FuncSourceName = dr["DATASOURCEENGNAME"].ToString();
                    indFunc.FuncFileCol = dr["FIELDNAME"].ToString();

                    indFunc.FuncParameter = dr["PARAMETERS"].ToString();
                    indFunc.FuncIndicatorCode = dr["INDICATORCODE"].ToString();

                    indFunc.OrderNum = calculation.ConvertStrToInt(dr["ORDERNUM"].ToString());
                    indFunc.ShowFormat = dr["SHOWFORMAT"].ToString();
                    // An empty DECIMALMARKER is read as 0.
                    indFunc.FuncValueDecimal = calculation.ConvertStrToInt(string.IsNullOrEmpty(dr["DECIMALMARKER"].ToString()) ? "0" : dr["DECIMALMARKER"].ToString());
                    indFunc.FuncPYName = dr["PYNAME"].ToString();
                    indFunc.StaticsFieldName = dr["STATICNAME"] != null ? dr["STATICNAME"].ToString() : string.Empty;
                    //科目编码
                    if (dr["SUBJECT"] != null && !string.IsNullOrEmpty(dr["SUBJECT"].ToString()))
                    {
                        indFunc.FuncItemCode = dr["SUBJECT"].ToString();
                    }
                    this.Index = this.Index + 1;
                    node.Tag = new object[] { indFunc.FuncChiName, 0, indFunc.CategoryCode, indFunc, this.Index };
                    node.NodeFont = new Font("SimSun", 9F, System.Drawing.FontStyle.Regular);

                    // Only indicators go into dic_IndicatorExress, and only when LoadExpress is
                    // set; the key is the Index just assigned.
                    if (this.LoadExpress)
                    {
                        this.AddInExpressDictionary(node, indFunc);
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing column or bad value is logged, and the node may then be left without a
                // Tag.
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 将指定指标加入速查索引
        /// </summary>
        /// <param name="return_Node"></param>
        /// <param name="func"></param>
        private void AddInExpressDictionary(TreeNode return_Node, IndicatorFunc func)
        {
            // Adds the entry, or overwrites it, so a rebuild that reuses sequence numbers replaces
            // earlier entries instead of throwing on a duplicate key.
            string[] toplevelNodeInfo;
            if (!dic_IndicatorExress.TryGetValue(this.Index, out toplevelNodeInfo))
            {
                dic_IndicatorExress.Add(this.Index, GetIndicatorArray(func, return_Node));
            }
            else
            {
                dic_IndicatorExress[this.Index] = GetIndicatorArray(func, return_Node);
            }
        }

        /// <summary>
        /// 获取指标速查信息
        /// </summary>
        /// <param name="func"></param>
        /// <param name="return_Node"></param>
        /// <returns></returns>
        private string[] GetIndicatorArray(IndicatorFunc func, TreeNode return_Node)
        {
            int index = func.OrderNum;
            string.Format("{0}", index);
            // Slot 0 repeats the key and slot 1 joins the Chinese and English names with '|'.
            // Slots 2 to 7 are pinyin, English, Chinese, description, parameters and indicator
            // code, the order GetLikeNameSortedList relies on.
            return new string[] { this.Index.ToString(), string.Format("{0}|{1}", func.FuncChiName, func.FuncEngName), func.FuncPYName, func.FuncEngName, func.FuncChiName, func.FuncDESC, func.FuncParameter,func.FuncIndicatorCode };
        }

        #endregion

        #region Method

        #region Protected
        /// <summary>
        /// 清除资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, if one exists, before the base control's own
            // disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private
        #endregion

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_loading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtlikeName
            // 
            this.txtlikeName.Size = new System.Drawing.Size(175, 21);
            // 
            // SearchTreeView_Indicator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SearchTreeView_Indicator";
            this.Size = new System.Drawing.Size(243, 539);
            this.panel_loading.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }



        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion


    }
}
