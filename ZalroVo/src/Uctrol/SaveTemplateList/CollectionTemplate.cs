/*
 * Dialog that saves the caller's indicator list as a user template; the caller must fill
 * UserTemplateObject and IndicatorList before it loads. The tree offers only entries whose
 * Category is "0", and the user picks one and types a name. On Add, a matching name under the same
 * parent overwrites that entry's file; otherwise a new entry with a fresh numbered .edb file is
 * inserted, the whole list is written to the config file, the indicators are serialized, and
 * TemplateDIR records the new path. Closing or cancelling clears and drops UserTemplateObject.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using LanraVel;
using System.Collections.Generic;
using ZalroVo.Entity;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.SaveTemplateList
{
	/// <summary>
	/// 添加到收藏夹
	/// 实现模板收藏功能
	/// </summary>
	public class CollectionTemplate : CyriTo.EMBaseForm
	{
		private System.ComponentModel.IContainer components;
        public Add2Favorites Collections;

		/// <summary>
		/// 自定义默认指标模板对象集合
		/// </summary>
		public List<MacroIndicator> IndicatorList;
        public string TemplateDIR;
        /// <summary>
        /// 模板对象集合
        /// </summary>
        public List<BindingType> UserTemplateObject;

        /// <summary>
        /// Collections is disposed whatever the disposing flag is, while components is disposed
        /// only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (Collections != null)
            {
                Collections.Dispose();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollectionTemplate));
            Collections = new Add2Favorites();
            this.SuspendLayout();
            Collections.Dock = System.Windows.Forms.DockStyle.Fill;
            Collections.Location = new System.Drawing.Point(0, 0);
            Collections.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            Collections.Name = "Collections";
            Collections.Size = new System.Drawing.Size(336, 137);
            Collections.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 137);
            this.Controls.Add(Collections);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CollectionReport";
            this.Text = "CollectionReport";
            this.ResumeLayout(false);
        }

		public CollectionTemplate()
		{
			// Handlers are attached after InitializeComponent because Collections and its child
			// controls exist only once it has run.
			InitializeComponent();
            ((Form)Shell).Closed+=Shell_Closed;
            Collections.button2.Click+=BtnAdd_Click;
            Collections.button3.Click += BtnCancelClick;
            Collections.textBox1.TextChanged+=TextBox1TextChanged;
            Collections.itemsCombobox1.Load+=CollectionReportLoad;
            // The handler named for mouse-down is attached to MouseUp; it copies the clicked row
            // into BtSelected and closes the dropdown.
            Collections.itemsCombobox1.Tree.treeList.MouseUp += TreeListMouseDown;
            Collections.itemsCombobox1.Tree.treeList.BeforeCollapse += treeList_BeforeCollapse;
		}

        void treeList_BeforeCollapse(object sender, DevExpress.XtraTreeList.BeforeCollapseEventArgs e)
        {
            // Every collapse is refused, so the tree that BindToTree expands fully stays expanded.
            e.CanCollapse = false;
        }

        void Shell_Closed(object sender, EventArgs e)
        {
            // Only the Clear is guarded by the null check; the null assignment always runs.
            // Clearing empties the list object the caller assigned, since the field holds that
            // same reference.
            if (UserTemplateObject != null) UserTemplateObject.Clear();UserTemplateObject = null;
        }

        /// <summary>
        /// 输入框中文字变化的事件
        /// </summary>
        void TextBox1TextChanged(object sender, EventArgs e)
        {
            // Empty text disables Add and hides the warning before the character check runs.
            if (string.IsNullOrEmpty(Collections.textBox1.Text))
            {
                Collections.button2.Enabled = false;
                Collections.SpecilCharWarning = false;
                return;
            }
            // Any of these separator characters anywhere in the name, typed or pasted, disables
            // saving and shows the warning.
            if(Collections.textBox1.Text.IndexOfAny("&|,:#$".ToCharArray()) >= 0)
            {
                Collections.SpecilCharWarning = true;
                Collections.button2.Enabled = false;
                return;
            }
            // Reached only for non-empty text that contains none of the listed characters.
            Collections.SpecilCharWarning = false;
            Collections.button2.Enabled = true;
        }
        
        /// <summary>
        /// 增加到自定义指标/模板,
        /// 默认指标集合, 原始描述不能修改
        /// </summary>
        public BindingType BtSelected = new LanraVel.BindingType();
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // The target parent is the focused tree node; with no record behind it nothing is
            // saved and the dialog stays open.
            DevExpress.XtraTreeList.Nodes.TreeListNode tln = Collections.itemsCombobox1.Tree.treeList.FocusedNode;
            BindingType bt = Collections.itemsCombobox1.Tree.treeList.GetDataRecordByNode(tln) as BindingType;
            if (bt == null)return;
            
            // A match needs the same trimmed name, a ParentID equal to the chosen node's ID, and a
            // non-null Entity holding the file path; e.g. "Sales" under node A does not match
            // "Sales" under node B.
            foreach(BindingType item1 in UserTemplateObject)
            {
                if (Collections.textBox1.Text.Trim()==item1.Name && item1.ParentID == bt.ID && item1.Entity != null)
                {
                    string tempStr = $"已经存在名为:{Environment.NewLine}['{Collections.textBox1.Text.Trim()}']{Environment.NewLine}的模板, 是否覆盖到原模板?";
                    DialogResult dr = CustomEMMessageBox.Show(tempStr, CyriTo.MessageBoxButtonType.YesNo, CyriTo.MessageBoxFormType.Warning);
                    if (dr == DialogResult.Cancel) return;
                    // Overwriting rewrites only the existing entry's file from IndicatorList; the
                    // list and config file stay unchanged and TemplateDIR is not set.
                    CsmDefineFloder.SerializeMacroIndicator(IndicatorList, item1.Entity.ToString());
                    this.Close(); return;
                }
            }
            
            // The sort number and the file name are both derived from the full list; the file name
            // is stored on CsmDefineFloder.EdbFileName before the path is built from it.
            string sortNum = DAL.TemplateRetriver.GetSortNum(UserTemplateObject);
            CsmDefineFloder.EdbFileName = GetEdbFileName(UserTemplateObject);
            string filePath = CsmDefineFloder.TempletePath.UserTempleteObjPath + "\\" + CsmDefineFloder.EdbFileName;
            BindingType bindingType = new LanraVel.BindingType(sortNum, Collections.textBox1.Text, bt.ID, "1", filePath, "1");
            TemplateDIR = filePath;
            // The insert position is computed from the chosen node and the list, and it happens
            // before serialization, so the config file keeps the list's order.
            UserTemplateObject.Insert(CsmDefineFloder.GetIndex(bt, UserTemplateObject, true), bindingType);
            // Writes the whole list, now including the new entry, replacing the config file's
            // previous contents.
            System.IO.File.WriteAllText(CsmDefineFloder.TempletePath.UserTempleteConfigPath, DAL.TemplateRetriver.Serialize(UserTemplateObject));
            CsmDefineFloder.SerializeMacroIndicator(IndicatorList, filePath);
            this.Close();

        }

        /// <summary>
        /// 得到edb文件名
        /// </summary>
        string GetEdbFileName(List<BindingType> userTemplateObject)
        {
            // Collects the numeric stem of each existing template file; entries with no Entity are
            // skipped.
            List<int> list = new List<int>();
            foreach (var item in userTemplateObject)
            {
                if (item.Entity != null)
                {
                    // The file name's number is the part after the last backslash or slash and before the
                    // first dot, e.g. "...\\12.edb" or ".../12.edb" gives 12.
                    int indexOf = item.Entity.ToString().LastIndexOfAny(new[] { '\\', '/' });
                    string str = item.Entity.ToString().Substring(indexOf + 1);
                    string[] strArr = str.Split('.');
                    // int.Parse throws FormatException for a non-numeric stem such as "abc.edb",
                    // and that exception leaves BtnAdd_Click with nothing saved yet.
                    int value = int.Parse(strArr[0]);
                    list.Add(value);
                }
            }
            // The new number comes from DAL.TemplateRetriver.SortNum over the collected numbers,
            // with ".edb" appended to form the file name.
            return DAL.TemplateRetriver.SortNum(list) + ".edb";
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            // Same cleanup as on close, then the dialog closes without saving.
            if (UserTemplateObject != null) UserTemplateObject.Clear(); UserTemplateObject = null;
            this.Close();
        }
        
        /// <summary>
        /// 窗口展示最初数据
        /// </summary>
        public void CollectionReportLoad(object sender, EventArgs e)
        {
            // A null UserTemplateObject throws here, outside the try below, so the caller must set
            // it before the form loads.
            List<BindingType> list = new List<BindingType>();
            foreach (BindingType item in UserTemplateObject)
            {
                if (item.Category == "0") list.Add(item);
            }
            // Binding errors are logged and swallowed, leaving the tree in whatever state it
            // reached.
            try
            {
                BindToTree(list);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }
        
        private void BindToTree(List<BindingType> bts)
        {
            try
            {
                Collections.itemsCombobox1.Tree.treeList.BeginUnboundLoad();
                Collections.itemsCombobox1.Tree.treeList.Nodes.Clear();
                Collections.itemsCombobox1.Tree.treeList.Columns.Clear();

                // One hidden column per public property of BindingType, named after that property,
                // so FieldName binding maps each column to it; only Name is made visible
                // afterwards.
                Type type = typeof(BindingType);
                foreach (System.Reflection.PropertyInfo propertyInfo in type.GetProperties())
                {
                    string name = propertyInfo.PropertyType.FullName;
                    DevExpress.XtraTreeList.Columns.TreeListColumn tlc = Collections.itemsCombobox1.Tree.treeList.Columns.Add();
                    tlc.Name = propertyInfo.Name;
                    tlc.FieldName = propertyInfo.Name;
                    tlc.Caption = propertyInfo.Name;
                    // The column's unbound type is picked by SwitchDataColumnType from the
                    // property type's full name, e.g. "System.String".
                    tlc.UnboundType = Collections.itemsCombobox1.Tree.SwitchDataColumnType(name);
                    tlc.Visible = false;
                    tlc.OptionsColumn.AllowEdit = true;
                }
                Collections.itemsCombobox1.Tree.treeList.Columns["Name"].Visible = true;
                // ID and ParentID turn the flat list into a hierarchy: each entry is shown under
                // the entry whose ID equals its ParentID.
                Collections.itemsCombobox1.Tree.treeList.KeyFieldName = "ID";
                Collections.itemsCombobox1.Tree.treeList.ParentFieldName = "ParentID";
                Collections.itemsCombobox1.Tree.treeList.BeginUpdate();
                Collections.itemsCombobox1.Tree.treeList.DataSource = null;
                Collections.itemsCombobox1.Tree.treeList.DataSource = bts;
                Collections.itemsCombobox1.Tree.treeList.EndUpdate();
            }
            finally
            {
                // Runs even when binding fails; focusing Nodes[0] throws if the tree has no nodes,
                // so at least one Category "0" entry is needed.
                Collections.itemsCombobox1.Tree.treeList.EndUnboundLoad();
                Collections.itemsCombobox1.Tree.treeList.FocusedNode = Collections.itemsCombobox1.Tree.treeList.Nodes[0];
                // The combo shows the focused node's Name, so the initial target is visible before
                // the user picks one.
                Collections.itemsCombobox1.cbInfo.EditValue = Collections.itemsCombobox1.Tree.treeList.FocusedNode.GetValue("Name").ToString();
                Collections.itemsCombobox1.Tree.treeList.ExpandAll();
            }
        }

        /// <summary>
        /// 树节点鼠标按下事件
        /// </summary>
        private void TreeListMouseDown(object sender, MouseEventArgs e)
        {
            Collections.itemsCombobox1.Tree.treeList.Focus();
            // Focus is taken for any button, but only a left click on a node changes the
            // selection.
            if (e.Button != MouseButtons.Left) return;
            DevExpress.XtraTreeList.TreeListHitInfo info = Collections.itemsCombobox1.Tree.treeList.CalcHitInfo(e.Location);
            if (info.Node == null) return;
            // Values are read by column position as created in BindToTree, taken here as ID, Name,
            // ParentID, Category, Entity and CategoryCode for positions 0 to 5.
            string value = info.Node.GetValue(1) as string;
            BtSelected = new BindingType();
            BtSelected.ID = info.Node.GetValue(0) as string;
            BtSelected.Name = value;
            BtSelected.ParentID = info.Node.GetValue(2) as string;
            BtSelected.Category = info.Node.GetValue(3) as string;
            BtSelected.Entity = info.Node.GetValue(4);
            BtSelected.CategoryCode = info.Node.GetValue(5) as string;
            // The picked name is shown in the combo and the popup closes; the tree's focused node,
            // which BtnAdd_Click reads, is left as the click set it.
            Collections.itemsCombobox1.cbInfo.Text = value;
            Collections.itemsCombobox1.cbInfo.ClosePopup();
        }
    }
}
