/*
 * Shows indicator categories and indicators as a tree and offers quick picking of indicators by
 * typed text. On the first load, it reads a table of rows and makes its order column numeric. It
 * then builds TreeNodes recursively from the rows under parent code '0' and gives each node a
 * running number and a five-slot Tag array. The resulting array is kept in the static nodeSource
 * and handed to every instance. When LoadExpress is set, each indicator is also stored under its
 * number in the static dic_IndicatorExress as an eight-string array. Typed text is matched against
 * chosen slots of those arrays, each hit is added with a numeric weight, and a number can be
 * resolved back to its tree node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GalraNix.Entity;
using GalraNix.Helper;
using System.Data;
using CyriTo;
using GaldaLix.ComponentUI.Event;

namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// Tag layout of every node built here: slot 0 is the display name, slot 1 is 1 for a category
    /// or 0 for an indicator, slot 2 is the category code, slot 3 is the IndicatorCate or
    /// IndicatorFunc entity, and slot 4 is the node number. GetNodeByIndex and
    /// FillExpressDictionary read slots 1, 3 and 4.
    /// </summary>
    public class SearchTreeView_Indicator : SearchTreeView
    {
        /// <summary>
        /// When true, building or reusing the tree also fills dic_IndicatorExress, which is the
        /// source GetLikeNameSortedList searches. When false, that dictionary is left as it is.
        /// </summary>
        private bool loadExpress;
        /// <summary>
        /// 是否快速拾取
        /// </summary>
        public bool LoadExpress
        {
            get { return loadExpress; }
            set { loadExpress = value; }
        }
        /// <summary>
        /// 枚举指标英文名中代表枚举种类的字段
        /// </summary>
        private string[] EngNamePrefixs = new string[] { "S_", "B_", "F_", "I_" };
        /// <summary>
        /// 指标数据源
        /// </summary>
        protected static TreeNode[] nodeSource;
        /// <summary>
        /// 指标集合IndicatorExress变量的下标
        /// </summary>
        private int Index;
        /// <summary>
        /// 指标名LIST快速拾取列表
        /// </summary>
        public static Dictionary<int, string[]> dic_IndicatorExress = new Dictionary<int,string[]>();

        /// <summary>
        /// Designer container. InitializeComponent creates nothing in it, so it stays null and
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// LoadExpress stays false here, so this instance never fills the quick-pick dictionary
        /// itself.
        /// </summary>
        public SearchTreeView_Indicator()
        {
            InitializeComponent();
            AsyncGetTreeData += new EventHandler(SearchTreeView_Indicator_AsyncGetTreeData);
            GetLikeItems += new EventHandler<PickupCompletedArgs<ListViewItem>>(SearchTreeView_Indicator_GetLikeItems);
            FindNode += new EventHandler<FindNodeArgs>(SearchTreeView_Indicator_FindNode);
            InstanceTreeView();
        }

        public SearchTreeView_Indicator(bool isShowInputTxT, bool isShowCheckBox, bool isLoadIndExpress)
        {
            InitializeComponent();
            // The flags are set before the handlers are attached and InstanceTreeView is called,
            // so any tree load started from then on sees the caller's LoadExpress.
            ShowInputTxT = isShowInputTxT;
            CheckBox = isShowCheckBox;
            LoadExpress = isLoadIndExpress;
            AsyncGetTreeData += new EventHandler(SearchTreeView_Indicator_AsyncGetTreeData);
            GetLikeItems += new EventHandler<PickupCompletedArgs<ListViewItem>>(SearchTreeView_Indicator_GetLikeItems);
            FindNode += new EventHandler<FindNodeArgs>(SearchTreeView_Indicator_FindNode);
            InstanceTreeView();
        }

        void SearchTreeView_Indicator_FindNode(object sender, FindNodeArgs e)
        {
                // TargeNode is null when no node in the shown tree carries the requested number.
                e.TargeNode = FindNodeByIndex(e.Index);
        }

        /// <summary>
        /// 通过指标的索引值查找树节点
        /// </summary>
        /// <param name="index">索引值</param>
        /// <returns>返回指标对应的树节点</returns>
        public TreeNode FindNodeByIndex(int index)
        {
            // Searches the nodes currently in the tree control, not nodeSource, so only nodes
            // already placed in the control can be found.
            return GetNodeByIndex(tree.Nodes, index);
        }
        /// <summary>
        /// 遍历方式找到树节点
        /// </summary>
        /// <param name="Array_Nodes">当前正在遍历的数组的树节点</param>
        /// <param name="index">索引值</param>
        /// <returns>返回指标对应的树节点</returns>
        public TreeNode GetNodeByIndex(TreeNodeCollection Array_Nodes, int index)
        {
            // Depth-first: each node's own number in slot 4 is checked before its children, and
            // only category nodes (slot 1 equal to 1) are descended into. Every node's Tag must be
            // the five-slot array set by SetNodeTag, or the cast or the index lookup throws.
            foreach (TreeNode node in Array_Nodes)
            {
                object[] dataArray = (object[])node.Tag;
                if (calculation.ConvertStrToInt(dataArray[4].ToString()) == index)
                {
                    return node;
                }
                if (dataArray[1].ToString() == "1")
                {
                    TreeNode dest = GetNodeByIndex(node.Nodes, index);
                    if (dest != null)
                        return dest;
                }
            }
            return null;
        }

        void SearchTreeView_Indicator_GetLikeItems(object sender, PickupCompletedArgs<ListViewItem> e)
        {
            GetLikeNameSortedList(PickupCalculator.WorkingValue, e);
        }
        /// <summary>
        /// 获取指标名称的快速索引列表
        /// </summary>
        /// <param name="likeName">要索引的内容</param>
        /// <param name="e">返回的列表</param>
        public void GetLikeNameSortedList(string likeName, PickupCompletedArgs<ListViewItem> e)
        {
            int find;
            string[] info;
            string Totalvalue;
            // The dictionary is static and shared by all instances. It is empty, and nothing
            // matches, until an instance with LoadExpress set has filled it.
            Dictionary<int, string[]> temp = dic_IndicatorExress;
            // Fields are chosen from the text as typed, before the EM_ prefix is added. For
            // "s_open", the underscore selects slot 3 alone, and the search then looks for English
            // names starting with "EM_S_OPEN".
            int[] fieldIndexArray = GetFieldIndex(likeName);//优化了指标索引算法
            AppendIndEngNamePrefix(ref likeName);//支持枚举指标拾取
            foreach (int key in temp.Keys)
            {
                // On a restart, the flag is cleared and the whole search runs again with the
                // current text. If a prefix was already added, that text begins with EM_, and "EM"
                // is not in the prefix list, so the prefix is not added twice.
                if (e.IsRepicup)//索引被中断，从新索引
                {
                    e.IsRepicup = false;
                    GetLikeNameSortedList(likeName, e);
                    return;
                }
                // A failure on one entry is logged and the loop continues with the next key.
                try
                {
                    if (temp.TryGetValue(key, out info))
                    {
                        for (int i = 0, length = fieldIndexArray.Length; i < length; i++)
                        {
                            // Chinese input may hit anywhere in the Chinese name, and that
                            // position goes into the weight. Pinyin and English names match only
                            // from their start, so their position is always 0.
                            if (fieldIndexArray[i] == 4)//包含中文
                            {
                                find = info[fieldIndexArray[i]].IndexOf(likeName, StringComparison.CurrentCultureIgnoreCase);
                            }
                            else
                            {
                                if (info[fieldIndexArray[i]].StartsWith(likeName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    find = 0;
                                }
                                else
                                {
                                    find = -1;
                                }
                            }
                            if (find > -1)
                            {
                                // The weight is field position, match position, a dot, then the
                                // indicator index padded to ten digits. For example, a pinyin hit
                                // (field 2) at 0 for indicator 37 gives "20.0000000037"; a Chinese
                                // hit (field 4) at position 3 gives 43.0000000037.
                                Totalvalue = fieldIndexArray[i].ToString() + find + "." + key.ToString("D10");
                                string[] name = info[1].Split('|');//分解中英文名称
                                // An English-name hit shows the English part of "Chinese|English",
                                // while pinyin and Chinese hits show the Chinese part. Text
                                // matching both slot 2 and slot 3 of one entry adds two items,
                                // weighted 20.x and 30.x.
                                if (fieldIndexArray[i] == 3)//如果用户输入的是英文名的不分，则返回英文名
                                {
                                    ListViewItem Item = new ListViewItem(name[1]);
                                    Item.SubItems.Add(Totalvalue).Name = "Weight";//添加排序，并建立查找对象索引在向控件中添加“权重”列
                                    Item.SubItems.Add(key.ToString()).Name = "Index";//向列表对象中添加指标的索引值
                                    // Carries the English name, Chinese name, description,
                                    // parameters and indicator code, which are dictionary slots 3
                                    // to 7.
                                    Item.Tag = new string[] { info[3], info[4], info[5], info[6], info[7] };
                                    // Read as a number, a pinyin hit (20.…) is below any English
                                    // hit (30.…), which is below any Chinese hit (40.… and up,
                                    // rising with match position). The ten-digit number in the
                                    // fraction separates hits with the same field and position.
                                    e.Items.Add(double.Parse(Totalvalue), Item);
                                }
                                else
                                {
                                    ListViewItem Item = new ListViewItem(name[0]);
                                    Item.SubItems.Add(Totalvalue).Name = "Weight";//添加排序，并建立查找对象索引在向控件中添加“权重”列
                                    Item.SubItems.Add(key.ToString()).Name = "Index";//向列表对象中添加指标的索引值
                                    Item.Tag = new string[] { info[3], info[4], info[5], info[6], info[7] };
                                    e.Items.Add(double.Parse(Totalvalue), Item);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                }
            }
        }
        /// <summary>
        /// 获取所查询的字段的下标数组
        /// </summary>
        /// <param name="likeName">查询的内容</param>
        /// <returns>字段的下标数组</returns>
        private int[] GetFieldIndex(string likeName)
        {
            // Chinese is checked first, so mixed text containing Chinese searches only the Chinese
            // name. Text with _ or - searches only the English name. Anything else searches both
            // pinyin and English name.
            if (regex_Chinese.IsMatch(likeName))//包含中文关键字
            {
                int[] returnValue = new int[1];
                returnValue[0] = (4);
                return returnValue;
            }
            else if (likeName.IndexOf("_") > -1 || likeName.IndexOf("-") > -1)//包含下划线
            {
                int[] returnValue = new int[1];
                returnValue[0] = (3);
                return returnValue;
            }
            else //返回2和3
            {
                int[] returnValue = new int[2];
                returnValue[0] = 2;
                returnValue[1] = 3;
                return returnValue;
            }
        }
        /// <summary>
        /// 输入以枚举种类字段开头时，补全枚举指标英文名的前缀
        /// </summary>
        /// <param name="likeName">查询的内容</param>
        private void AppendIndEngNamePrefix(ref string likeName)
        {
            // Text shorter than two characters is left unchanged. A prefix match on the first two
            // characters, in any case, upper-cases the whole text and prepends EM_, so "b_flag"
            // becomes "EM_B_FLAG".
            if (likeName.Length > 1)
            {
                string prefix = likeName.Substring(0, 2);
                if (IsEngNamePrefix(prefix))
                    likeName = "EM_" + likeName.ToUpper();
            }
        }
        /// <summary>
        /// 判断是否为枚举种类字段
        /// </summary>
        /// <param name="prefix">前缀</param>
        /// <returns>是否为枚举种类字段</returns>
        private bool IsEngNamePrefix(string prefix)
        {
            for (int i = 0, length = EngNamePrefixs.Length; i < length; i++)
            {
                if (EngNamePrefixs[i].Equals(prefix, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        void SearchTreeView_Indicator_AsyncGetTreeData(object sender, EventArgs e)
        {
            // Stores the shared static node array in the base's nodeAll, so every instance
            // receives the same array.
            nodeAll = GetTreeData();
        }
        /// <summary>
        /// 得到树数据
        /// </summary>
        /// <returns>树数据</returns>
        private TreeNode[] GetTreeData()
        {
            try
            {
                // Only the first call, while nodeSource is empty, reads the table. Each later
                // call, from any instance, reuses the shared array and at most fills the
                // dictionary.
                if (nodeSource == null || nodeSource.Length == 0)
                {
                    DataTable dtTreeSource = IndicatorDataHelper.LoadIndexTreeData();
                    ModifyDataSource(dtTreeSource);
                    // Roots are the rows with parent code '0', with category code '109' excluded.
                    // ModifyDataSource must run first so that ORDERNUM sorts as an integer.
                    nodeSource = CreateCategoryNodeArray(dtTreeSource, dtTreeSource.Select("PCATEGORYCODE = '0' AND CATEGORYCODE <> '109'", " ORDERNUM ASC"));
                    dtTreeSource = null;
                }
                else if (LoadExpress && dic_IndicatorExress.Count == 0)
                {
                    FillExpressDictionary(nodeSource);
                }
            }
            catch (Exception ex)
            {
                // After a logged failure, whatever nodeSource holds, possibly null, is returned.
                LogHelper.Error(ex);
            }
            return nodeSource;
        }

        /// <summary>
        /// 把树菜单的排序字段转换为int类型，以便排序
        /// </summary>
        /// <param name="dtTreeSource">树数据</param>
        public void ModifyDataSource(DataTable dtTreeSource)
        {
            // ORDERNUM is copied into a new integer column that then takes its name, so sorting is
            // numeric. Text order puts "10" before "2", while integer order puts 2 before 10.
            // Values that do not parse stay DBNull in the new column.
            dtTreeSource.Columns.Add("ORDER", typeof(int));
            for (int i = 0; i < dtTreeSource.Rows.Count; i++)
            {
                int value = 0;
                if (dtTreeSource.Rows[i]["ORDERNUM"] != null && int.TryParse(dtTreeSource.Rows[i]["ORDERNUM"].ToString(), out value))
                    dtTreeSource.Rows[i]["ORDER"] = value;
            }
            dtTreeSource.Columns.Remove("ORDERNUM");
            dtTreeSource.Columns["ORDER"].ColumnName = "ORDERNUM";
        }

        /// <summary>
        /// 创建树
        /// </summary>
        /// <param name="dtTreeSource"></param>
        /// <param name="Array_dataRow"></param>
        /// <returns></returns>
        public TreeNode[] CreateCategoryNodeArray(DataTable dtTreeSource, DataRow[] Array_dataRow)
        {
            DataRow dr;
            // Builds one node per given row, in row order. A row's children are the rows whose
            // PCATEGORYCODE equals its CategoryCode, and they are built first by recursion. A row
            // with no children gets an empty child array.
            TreeNode[] return_Node = new TreeNode[Array_dataRow.Length];
            string strFilter = string.Empty;
            TreeNode[] nodes = null;
            try
            {
                for (int j = 0, length = Array_dataRow.Length; j < length; j++)
                {
                    dr = Array_dataRow[j];
                    // Single quotes are doubled so that a code containing one still forms a valid
                    // filter expression.
                    strFilter = string.Format("PCATEGORYCODE = '{0}'", dr["CategoryCode"].ToString().Replace("'", "''"));
                    DataRow[] childRows = dtTreeSource.Select(strFilter, " ORDERNUM ASC");
                    nodes = CreateCategoryNodeArray(dtTreeSource, childRows);
                    return_Node[j] = new TreeNode(dr["CategoryName"].ToString(), nodes);
                    // Children are tagged inside the recursive call before their parent, so
                    // numbering is post-order. For example, a root category holding two indicators
                    // gives the indicators 1 and 2 and the category 3.
                    SetNodeTag(return_Node[j], dr, Convert.ToInt32(dr["ISPCODE"].ToString()));
                }
            }
            catch (Exception ex)
            {
                // If a row throws, that slot and all later slots of the returned array stay null.
                // FillExpressDictionary skips null nodes.
                LogHelper.Error(ex);
            }
            return return_Node;
        }

        /// <summary>
        /// 赋值节点
        /// </summary>
        /// <param name="node">要赋值的节点</param>
        /// <param name="dr">数据行</param>
        /// <param name="isCategory">等于1时为分类，其他值为指标</param>
        private void SetNodeTag(TreeNode node, DataRow dr, int isCategory)
        {
            try
            {
                if (isCategory == 1)//如果是分类类型
                {
                    IndicatorCate indCate = new IndicatorCate();
                    indCate.CategoryCode = dr["CategoryCode"].ToString();
                    indCate.CategoryName = dr["CategoryName"].ToString();
                    indCate.PCategoryCode = dr["PCATEGORYCODE"].ToString();
                    indCate.CategoryDesc = dr["CATEGORYDESC"].ToString();
                    indCate.OrderNum = calculation.ConvertStrToInt(dr["ORDERNUM"].ToString());//当用户传入的排序字段为空时，将默认值为0
                    // Index is incremented before it is stored, so the first node an instance
                    // numbers gets 1. For indicators, the same value becomes the dictionary key.
                    Index++;
                    node.Tag = new object[] { indCate.CategoryName, 1, indCate.CategoryCode, indCate, Index };
                    node.NodeFont = new System.Drawing.Font("SimSun", 9.0F, System.Drawing.FontStyle.Bold);
                }
                else
                {
                    IndicatorFunc indFunc = new IndicatorFunc();
                    /*对IndicatorFunc进行赋值操作，并设置特殊样式*/
                    indFunc.FuncCode=dr["INDICATORCODE"].ToString();
                    indFunc.FuncEngName=dr["NORVELIX"].ToString();
                    indFunc.CategoryCode = dr["CATEGORYCODE"].ToString();
                    // The Chinese name comes from the row's CATEGORYNAME column, the same value
                    // CreateCategoryNodeArray uses as the node text.
                    indFunc.FuncChiName = dr["CATEGORYNAME"].ToString();
                    indFunc.FuncDESC = dr["INDICATORDESC"].ToString();
                    indFunc.FuncSourceName = dr["DATASOURCEENGNAME"].ToString();
                    indFunc.FuncFileCol = dr["FIELDNAME"].ToString();
                    indFunc.FuncParameter = dr["PARAMETERS"].ToString();
                    indFunc.FuncIndicatorCode = dr["INDICATORCODE"].ToString();
                    indFunc.OrderNum = calculation.ConvertStrToInt(dr["ORDERNUM"].ToString());//当用户传入的排序字段为空时，将默认值为0
                    indFunc.ShowFormat = dr["SHOWFORMAT"].ToString();
                    indFunc.FuncValueDecimal=calculation.ConvertStrToInt(string.IsNullOrEmpty(dr["DECIMALMARKER"].ToString())?"0":dr["DECIMALMARKER"].ToString());
                    indFunc.FuncPYName=dr["PYNAME"].ToString();//添加拼音全称
                    indFunc.StaticsFieldName = dr["STATICNAME"] != null ? dr["STATICNAME"].ToString() : string.Empty;
                    // FuncItemCode is assigned only when SUBJECT has text; otherwise it keeps its
                    // initial value.
                    if (dr["SUBJECT"]!=null && !string.IsNullOrEmpty(dr["SUBJECT"].ToString())) indFunc.FuncItemCode = dr["SUBJECT"].ToString();
                    Index++;
                    node.Tag = new object[] { indFunc.FuncChiName, 0, indFunc.CategoryCode, indFunc, Index };
                    node.NodeFont = new System.Drawing.Font("SimSun", 9.0F, System.Drawing.FontStyle.Regular);
                    // The dictionary is filled here while the instance that builds the shared tree
                    // has LoadExpress set; a later instance with LoadExpress set fills it from
                    // nodeSource when it is still empty.
                    if (LoadExpress)
                    {
                        AddInExpressDictionary(node, indFunc);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 将指标添加到指标集合IndicatorExress变量，该变量将作为指标拾取时在的下拉列表里拾取指标的数据源
        /// </summary>
        /// <param name="return_Node">树节点</param>
        private void AddInExpressDictionary(TreeNode return_Node, IndicatorFunc func)
        {
            string[] value;
            // Keyed by the current Index, so Index must already hold this node's number. An
            // existing key is overwritten, which avoids the exception that Add throws on a
            // duplicate.
            if (!dic_IndicatorExress.TryGetValue(Index, out value))
                dic_IndicatorExress.Add(Index, GetIndicatorArray(func, return_Node));
            else
                dic_IndicatorExress[Index] = GetIndicatorArray(func, return_Node);
        }

        private void FillExpressDictionary(System.Collections.IEnumerable nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Nodes without the array Tag are skipped and categories are walked into. Each
                // indicator's saved number is copied back into Index, so the key and slot 0 of its
                // entry match the node.
                object[] dataArray = node == null ? null : node.Tag as object[];
                if (dataArray == null)
                    continue;
                if (dataArray[1].ToString() == "1")
                    FillExpressDictionary(node.Nodes);
                else
                {
                    Index = calculation.ConvertStrToInt(dataArray[4].ToString());
                    AddInExpressDictionary(node, (IndicatorFunc)dataArray[3]);
                }
            }
        }

        /// <summary>
        /// 得到指标数组
        /// </summary>
        /// <param name="func">实体对象</param>
        /// <param name="node">树节点</param>
        /// <returns>指标数组</returns>
        private string[] GetIndicatorArray(IndicatorFunc func, TreeNode return_Node)
        {
            // GetLikeNameSortedList relies on this slot order: 0 number, 1 "Chinese|English", 2
            // pinyin, 3 English, 4 Chinese, 5 description, 6 parameters, 7 indicator code.
            return new string[] {Index.ToString(),string.Format("{0}|{1}", func.FuncChiName, func.FuncEngName),func.FuncPYName,func.FuncEngName,func.FuncChiName,func.FuncDESC,func.FuncParameter,func.FuncIndicatorCode};
        }
        #region 关闭窗体时释放内存
        /// <summary>
        /// 释放所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only when disposing from code; the base then releases its own
            // resources either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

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
        #endregion
        #endregion
    }
}
