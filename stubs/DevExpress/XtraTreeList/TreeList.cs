// Stand-in for DevExpress (not available here), written from the first commit's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// A tree with columns, painted by this control: a header row, then one row per shown node, the first visible
    /// column indented by level with expand buttons, check boxes and images. Nodes come from AppendNode (unbound)
    /// or from the DataSource, whose rows are nested by KeyFieldName/ParentFieldName. Mouse and keys expand,
    /// focus, select, check and edit nodes and raise the tree's events.
    /// </summary>
    [ToolboxItem(true)]
    public class TreeList : Control, ISupportInitialize
    {
        const int ButtonWidth = 18, CheckSize = 13, IndicatorWidth = 14;

        readonly TreeListNodes nodes;
        readonly TreeListColumnCollection columns;
        readonly TreeListMultiSelection selection;
        readonly TreeListAppearanceCollection appearance = new TreeListAppearanceCollection();
        readonly TreeListOptionsView optionsView = new TreeListOptionsView();
        readonly TreeListOptionsBehavior optionsBehavior = new TreeListOptionsBehavior();
        readonly TreeListOptionsSelection optionsSelection = new TreeListOptionsSelection();
        readonly TreeListOptionsMenu optionsMenu = new TreeListOptionsMenu();
        readonly TreeListOptionsPrint optionsPrint = new TreeListOptionsPrint();
        readonly UserLookAndFeel lookAndFeel;
        readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        readonly System.Windows.Forms.VScrollBar vScroll = new System.Windows.Forms.VScrollBar();
        readonly System.Windows.Forms.HScrollBar hScroll = new System.Windows.Forms.HScrollBar();
        readonly TreeListNodesIterator nodesIterator;

        TreeListNode focusedNode;
        TreeListColumn focusedColumn;
        int treeLevelWidth = 18, nextId, updateCount, topIndex, leftCoord, columnPanelRowHeight = -1;
        bool layoutValid, dataDirty, suppressListChanged;
        object dataSource, rootValue, stateImageList, selectImageList;
        string dataMember = string.Empty, keyFieldName = string.Empty, parentFieldName = string.Empty;
        IList dataList;
        IBindingList bindingList;
        PropertyDescriptorCollection dataProps;
        Type dataItemType;
        BorderStyles borderStyle = BorderStyles.Default;
        ScrollVisibility horzScrollVisibility = ScrollVisibility.Auto;
        ToolTipController toolTipController;

        // layout of the last paint
        readonly List<TreeListNode> visibleNodes = new List<TreeListNode>();
        readonly List<TreeListColumn> shownColumns = new List<TreeListColumn>();
        readonly List<int> columnLeft = new List<int>(), columnWidth = new List<int>();
        int totalColumnWidth;

        public TreeList()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            nodes = new TreeListNodes(this, null);
            columns = new TreeListColumnCollection(this);
            selection = new TreeListMultiSelection(this);
            nodesIterator = new TreeListNodesIterator(this);
            lookAndFeel = new UserLookAndFeel(this);
            BackColor = SystemColors.Window;
            vScroll.Visible = false; hScroll.Visible = false;
            vScroll.Cursor = hScroll.Cursor = Cursors.Default;
            vScroll.ValueChanged += delegate { if (topIndex != vScroll.Value) { topIndex = vScroll.Value; InvalidateView(); } };
            hScroll.ValueChanged += delegate { LeftCoord = hScroll.Value; };
            Controls.Add(vScroll); Controls.Add(hScroll);
            appearance.Changed += delegate { InvalidateView(); };
            optionsView.Changed += delegate { LayoutChanged(); };
            Size = new Size(200, 200);
        }

        /// <summary>Kept for designer-created code: the argument is ignored.</summary>
        public TreeList(object ignore) : this() { }

        #region events
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterCheckNode;
        public event BeforeExpandEventHandler BeforeExpand;
        public event NodeEventHandler AfterExpand;
        public event BeforeCollapseEventHandler BeforeCollapse;
        public event NodeEventHandler AfterCollapse;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event GetStateImageEventHandler GetStateImage;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
        public event CellValueChangedEventHandler CellValueChanged;
        public event NodeClickEventHandler SelectImageClick;
        public event EventHandler SelectionChanged;
        public event EventHandler LeftCoordChanged;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler HiddenEditor;
        #endregion

        #region properties
        public TreeListNodes Nodes { get { EnsureNodes(); return nodes; } }
        public TreeListColumnCollection Columns { get { return columns; } }
        public TreeListMultiSelection Selection { get { return selection; } }
        public TreeListNodesIterator NodesIterator { get { EnsureNodes(); return nodesIterator; } }
        public TreeListAppearanceCollection Appearance { get { return appearance; } }
        public TreeListOptionsView OptionsView { get { return optionsView; } }
        public TreeListOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public TreeListOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public TreeListOptionsMenu OptionsMenu { get { return optionsMenu; } }
        public TreeListOptionsPrint OptionsPrint { get { return optionsPrint; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }

        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; LayoutChanged(); } }
        public ScrollVisibility HorzScrollVisibility { get { return horzScrollVisibility; } set { horzScrollVisibility = value; LayoutChanged(); } }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public LineStyle TreeLineStyle { get; set; }
        public int CustomizationRowCount { get; set; }
        /// <summary>Indent of each node level in pixels.</summary>
        public int TreeLevelWidth { get { return treeLevelWidth; } set { treeLevelWidth = Math.Max(0, value); LayoutChanged(); } }
        /// <summary>Field whose integer value is a node's select image index (instead of SelectImageIndex).</summary>
        public string ImageIndexFieldName { get; set; }
        /// <summary>Number of all nodes, collapsed ones included.</summary>
        public int AllNodesCount { get { int n = 0; ForEachNode(Nodes, x => n++); return n; } }
        /// <summary>Field whose text a preview row would show (kept; preview rows are not shown).</summary>
        public string PreviewFieldName { get; set; }
        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; if (value != null) value.AddClientControl(this); }
        }

        /// <summary>Images drawn before a node's text by the index GetStateImage gives (ImageList or ImageCollection).</summary>
        public object StateImageList { get { return stateImageList; } set { stateImageList = value; LayoutChanged(); } }
        /// <summary>Images drawn before the state image by SelectImageIndex or ImageIndexFieldName (ImageList or ImageCollection).</summary>
        public object SelectImageList { get { return selectImageList; } set { selectImageList = value; LayoutChanged(); } }

        /// <summary>Height of a node row; by default from the font.</summary>
        int RowHeight { get { return Math.Max(18, Font.Height + 5); } }
        /// <summary>Height of the column header row; by default from the font.</summary>
        public int ColumnPanelRowHeight { get { return columnPanelRowHeight; } set { columnPanelRowHeight = value; LayoutChanged(); } }

        public TreeListState State { get { return editor != null ? TreeListState.Editing : TreeListState.Regular; } }

        /// <summary>Horizontal scroll position in pixels.</summary>
        public int LeftCoord
        {
            get { return leftCoord; }
            set
            {
                int max = Math.Max(0, totalColumnWidth - ViewRect.Width);
                value = Math.Max(0, Math.Min(value, max));
                if (value == leftCoord) return;
                leftCoord = value;
                if (hScroll.Visible && hScroll.Value != value) hScroll.Value = Math.Min(value, hScroll.Maximum);
                CloseEditor();
                InvalidateView();
                var h = LeftCoordChanged; if (h != null) h(this, EventArgs.Empty);
            }
        }

        /// <summary>Index (among the shown rows) of the top row.</summary>
        public int TopVisibleNodeIndex
        {
            get { return topIndex; }
            set { EnsureLayout(); topIndex = ClampTop(value); SyncScrollBars(); InvalidateView(); }
        }
        #endregion

        #region data binding
        /// <summary>A DataTable, DataView, DataSet (with DataMember) or list of objects; null shows the unbound nodes.</summary>
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (value == dataSource && value != null) return;
                bool wasBound = dataSource != null;
                dataSource = value;
                if (value == null && wasBound) { CloseEditor(); ClearAllNodesCore(); nextId = 0; }
                BindData();
            }
        }
        public string DataMember { get { return dataMember; } set { dataMember = value ?? string.Empty; if (dataSource != null) BindData(); } }
        /// <summary>Field holding a row's key; rows point at their parent's key by ParentFieldName.</summary>
        public string KeyFieldName { get { return keyFieldName; } set { keyFieldName = value ?? string.Empty; if (dataSource != null) MarkDataDirty(); } }
        public string ParentFieldName { get { return parentFieldName; } set { parentFieldName = value ?? string.Empty; if (dataSource != null) MarkDataDirty(); } }
        /// <summary>Parent value that marks root rows (rows whose parent is not among the keys are roots too).</summary>
        public object RootValue { get { return rootValue; } set { rootValue = value; if (dataSource != null) MarkDataDirty(); } }

        /// <summary>Rebuilds the nodes from the data source (after its rows changed without notice).</summary>
        public void RefreshDataSource() { if (dataSource != null) BindData(); else LayoutChanged(); }

        /// <summary>The row behind a node: a DataRowView or list object, or what was given to AppendNode.</summary>
        public object GetDataRecordByNode(TreeListNode node) { return node == null ? null : node.Record; }

        void BindData()
        {
            CloseEditor();
            if (bindingList != null) bindingList.ListChanged -= OnListChanged;
            bindingList = null; dataList = null; dataProps = null; dataItemType = null;
            if (dataSource != null)
            {
                dataList = ListBindingHelper.GetList(dataSource, dataMember) as IList;
                if (dataList == null && dataSource is IEnumerable) dataList = new ArrayList(ToList((IEnumerable)dataSource));
                if (dataList != null)
                {
                    dataProps = ListBindingHelper.GetListItemProperties(dataList);
                    dataItemType = ListBindingHelper.GetListItemType(dataList);
                    bindingList = dataList as IBindingList;
                    if (bindingList != null) bindingList.ListChanged += OnListChanged;
                    if (optionsBehavior.AutoPopulateColumns && columns.Count == 0) PopulateColumns();
                }
            }
            dataDirty = true;
            EnsureNodes();
        }

        static ICollection ToList(IEnumerable e) { var l = new ArrayList(); foreach (var o in e) l.Add(o); return l; }

        /// <summary>Creates a shown column for each field of the data source (key and parent fields only on request).</summary>
        void PopulateColumns()
        {
            BeginUpdate();
            try
            {
                foreach (PropertyDescriptor pd in dataProps)
                {
                    if (!optionsBehavior.PopulateServiceColumns && (SameField(pd.Name, keyFieldName) || SameField(pd.Name, parentFieldName))) continue;
                    if (typeof(IList).IsAssignableFrom(pd.PropertyType)) continue;
                    var c = columns.Add();
                    c.FieldName = pd.Name; c.Name = pd.Name; c.Caption = pd.DisplayName;
                    c.Visible = true;
                }
            }
            finally { EndUpdate(); }
        }

        static bool SameField(string a, string b) { return !string.IsNullOrEmpty(a) && string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (suppressListChanged) return;
            if (e.ListChangedType == ListChangedType.ItemChanged) { InvalidateView(); return; }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                dataProps = ListBindingHelper.GetListItemProperties(dataList);
            MarkDataDirty();
        }

        void MarkDataDirty()
        {
            dataDirty = true;
            layoutValid = false;
            InvalidateView();
        }

        /// <summary>Builds the nodes from the data source when it changed since the last build.</summary>
        void EnsureNodes()
        {
            // a source cleared while the tree is locked (BeginUpdate) is mostly followed by the next one: the focus waits for EndUpdate
            if (!dataDirty || (dataSource == null && updateCount > 0)) return;
            dataDirty = false;
            if (dataSource == null) { LayoutChanged(); if (focusedNode != null && nodes.Count == 0) SetFocusedNodeCore(null, true); return; }

            // keep expanded rows and the focused row across the rebuild (by key, else by record)
            var expanded = new HashSet<object>();
            object focusedKey = null;
            ForEachNode(nodes, n => { if (n.Expanded) expanded.Add(StateKey(n)); });
            if (focusedNode != null) focusedKey = StateKey(focusedNode);

            ClearAllNodesCore();
            var keyPd = FindProperty(keyFieldName);
            var parentPd = FindProperty(parentFieldName);
            var created = new List<TreeListNode>();
            var byKey = new Dictionary<string, TreeListNode>();
            if (dataList != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    var node = new TreeListNode(this, i) { Record = dataList[i] };
                    created.Add(node);
                    if (keyPd != null)
                    {
                        string k = KeyText(keyPd.GetValue(node.Record));
                        if (k != null && !byKey.ContainsKey(k)) byKey.Add(k, node);
                    }
                }
            }
            nextId = created.Count;
            string rootText = KeyText(rootValue);
            foreach (var node in created)
            {
                TreeListNode parent = null;
                if (keyPd != null && parentPd != null)
                {
                    string p = KeyText(parentPd.GetValue(node.Record));
                    if (p != null && p != rootText && byKey.TryGetValue(p, out parent) && (parent == node || parent.IsDescendantOf(node) || WouldCycle(node, parent)))
                        parent = null;
                }
                node.parent = parent;
                (parent != null ? parent.Nodes : nodes).InnerList.Add(node);
            }
            foreach (var node in created) if (expanded.Contains(StateKey(node))) node.SetExpandedCore(true);

            TreeListNode newFocus = null;
            if (focusedKey != null) foreach (var node in created) if (Equals(StateKey(node), focusedKey)) { newFocus = node; break; }
            if (newFocus == null && nodes.Count > 0) newFocus = nodes[0];
            layoutValid = false;
            SetFocusedNodeCore(newFocus, true);
            InvalidateView();
        }

        // a parent chain that leads back to the node (rows pointing at each other) makes the node a root
        static bool WouldCycle(TreeListNode node, TreeListNode parent)
        {
            int guard = 0;
            for (var n = parent.parent; n != null && guard < 100000; n = n.parent, guard++) if (n == node) return true;
            return false;
        }

        object StateKey(TreeListNode n)
        {
            // a row its table has just dropped has no values left: it keeps no state; a row of a replaced table is read by its own columns
            var row = n.Record as System.Data.DataRowView;
            object value = null;
            if (row == null) { var pd = RecordProperty(n.Record, keyFieldName); if (pd != null) value = pd.GetValue(n.Record); }
            else if ((row.Row.RowState & (System.Data.DataRowState.Detached | System.Data.DataRowState.Deleted)) == 0 && !string.IsNullOrEmpty(keyFieldName) && row.Row.Table.Columns.Contains(keyFieldName)) value = row.Row[keyFieldName];
            var k = KeyText(value);
            return k ?? n.Record ?? n;
        }

        static string KeyText(object value)
        {
            if (value == null || value is DBNull) return null;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        PropertyDescriptor FindProperty(string field)
        {
            if (string.IsNullOrEmpty(field) || dataProps == null) return null;
            return dataProps.Find(field, true);
        }

        static readonly Dictionary<Type, PropertyDescriptorCollection> typeProps = new Dictionary<Type, PropertyDescriptorCollection>();

        PropertyDescriptor RecordProperty(object record, string field)
        {
            if (record == null || string.IsNullOrEmpty(field)) return null;
            if (dataProps != null && dataList != null && (record is System.Data.DataRowView || ItemTypeMatches(record)))
            {
                var pd = dataProps.Find(field, true);
                if (pd != null) return pd;
            }
            PropertyDescriptorCollection props;
            if (record is ICustomTypeDescriptor) props = TypeDescriptor.GetProperties(record);
            else
            {
                var t = record.GetType();
                lock (typeProps) if (!typeProps.TryGetValue(t, out props)) typeProps[t] = props = TypeDescriptor.GetProperties(t);
            }
            return props.Find(field, true);
        }

        bool ItemTypeMatches(object record) { return dataItemType != null && dataItemType.IsInstanceOfType(record); }
        #endregion

        #region nodes
        /// <summary>
        /// Adds a node under parentNode (null: a root). An object[] gives the cell values by column index; any other
        /// object becomes the node's record (added to the bound list when it is one of its items).
        /// </summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) { return AppendNode(nodeData, parentNode, null); }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            EnsureNodes();
            var node = new TreeListNode(this, nextId++) { Tag = tag };
            var values = nodeData as object[];
            if (values != null)
            {
                for (int i = 0; i < values.Length && i < columns.Count; i++) node.Cells[columns[i]] = values[i];
            }
            else if (nodeData != null)
            {
                node.Record = nodeData;
                AddToBoundList(nodeData);
            }
            node.parent = parentNode;
            (parentNode != null ? parentNode.Nodes : nodes).InnerList.Add(node);
            LayoutChanged();
            if (focusedNode == null && nodes.Count == 1 && parentNode == null) SetFocusedNodeCore(node, true);
            return node;
        }

        void AddToBoundList(object item)
        {
            if (dataList == null || dataList.IsReadOnly || dataList.IsFixedSize || !ItemTypeMatches(item) || dataList.Contains(item)) return;
            suppressListChanged = true;
            try { dataList.Add(item); }
            finally { suppressListChanged = false; }
        }

        /// <summary>Removes a node with its children (and its record from a bound list).</summary>
        public void DeleteNode(TreeListNode node) { DeleteNodeCore(node, true); }

        void DeleteNodeCore(TreeListNode node, bool removeRecords)
        {
            if (node == null || node.TreeList != this) return;
            EnsureNodes();
            var owner = node.Owner;
            if (!owner.InnerList.Contains(node)) return;
            CloseEditor();
            bool focusInside = focusedNode != null && (focusedNode == node || focusedNode.IsDescendantOf(node));
            TreeListNode next = null;
            if (focusInside)
            {
                int i = owner.InnerList.IndexOf(node);
                next = i + 1 < owner.Count ? owner[i + 1] : i > 0 ? owner[i - 1] : node.ParentNode;
            }
            owner.InnerList.Remove(node);
            node.parent = null;
            if (removeRecords) RemoveRecords(node);
            bool selChanged = selection.RemoveBranch(node);
            LayoutChanged();
            if (focusInside) SetFocusedNodeCore(next, true);
            if (selChanged) OnSelectionChanged();
        }

        void RemoveRecords(TreeListNode node)
        {
            if (dataList == null || dataList.IsReadOnly || dataList.IsFixedSize) return;
            suppressListChanged = true;
            try
            {
                ForEachNode(node, n =>
                {
                    if (n.Record == null) return;
                    var rv = n.Record as System.Data.DataRowView;
                    if (rv != null) rv.Row.Delete();
                    else if (dataList.Contains(n.Record)) dataList.Remove(n.Record);
                });
            }
            finally { suppressListChanged = false; }
        }

        /// <summary>Nodes.Clear(): drops the nodes (a bound data source keeps its rows).</summary>
        internal void ClearNodesOf(TreeListNodes collection)
        {
            if (collection == nodes && collection.ParentNode == null)
            {
                CloseEditor();
                bool hadSelection = selection.Count > 0;
                ClearAllNodesCore();
                nextId = 0;
                LayoutChanged();
                SetFocusedNodeCore(null, true);
                if (hadSelection) OnSelectionChanged();
                return;
            }
            foreach (var n in new List<TreeListNode>(collection)) DeleteNodeCore(n, false);
        }

        /// <summary>Drops all nodes; the caller moves the focus (raising FocusedNodeChanged).</summary>
        void ClearAllNodesCore()
        {
            nodes.InnerList.Clear();
            selection.ClearCore();
            topIndex = 0;
            layoutValid = false;
        }

        /// <summary>Loads many unbound nodes with one repaint at the end.</summary>
        public void BeginUnboundLoad() { BeginUpdate(); }
        public void EndUnboundLoad() { EndUpdate(); }

        public TreeListNode FindNodeByID(int nodeID)
        {
            TreeListNode found = null;
            ForEachNode(Nodes, n => { if (found == null && n.Id == nodeID) found = n; });
            return found;
        }

        /// <summary>The first node whose field (a column's field name or a record field) holds the value.</summary>
        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
        {
            string want = KeyText(cellValue);
            TreeListNode found = null;
            ForEachNode(Nodes, n =>
            {
                if (found != null) return;
                var v = GetNodeValue(n, fieldName);
                if (Equals(v, cellValue) || (want != null && want == KeyText(v))) found = n;
            });
            return found;
        }

        /// <summary>The node whose KeyFieldName value equals the key.</summary>
        public TreeListNode FindNodeByKeyID(object keyID) { return FindNodeByFieldValue(keyFieldName, keyID); }

        /// <summary>Index of the node among its parent's children (or among the roots).</summary>
        public int GetNodeIndex(TreeListNode node) { return node == null ? -1 : node.Owner.IndexOf(node); }

        /// <summary>The node on a shown row (index counted over expanded nodes from the top).</summary>
        public TreeListNode GetNodeByVisibleIndex(int visibleIndex)
        {
            EnsureLayout();
            return visibleIndex >= 0 && visibleIndex < visibleNodes.Count ? visibleNodes[visibleIndex] : null;
        }

        internal static void ForEachNode(TreeListNodes list, Action<TreeListNode> action)
        {
            foreach (var n in new List<TreeListNode>(list.InnerList)) ForEachNode(n, action);
        }

        static void ForEachNode(TreeListNode node, Action<TreeListNode> action)
        {
            action(node);
            foreach (var c in new List<TreeListNode>(node.Nodes.InnerList)) ForEachNode(c, action);
        }

        public void ExpandAll() { BeginUpdate(); try { foreach (var n in new List<TreeListNode>(Nodes)) ExpandBranch(n, true); } finally { EndUpdate(); } }
        public void CollapseAll() { BeginUpdate(); try { foreach (var n in new List<TreeListNode>(Nodes)) ExpandBranch(n, false); } finally { EndUpdate(); } }

        internal void ExpandBranch(TreeListNode node, bool expand)
        {
            if (node.HasChildren) node.Expanded = expand;
            foreach (var c in new List<TreeListNode>(node.Nodes)) ExpandBranch(c, expand);
        }

        internal void SetNodeExpanded(TreeListNode node, bool expand)
        {
            if (expand)
            {
                var h = BeforeExpand; if (h != null) h(this, new BeforeExpandEventArgs(node));
                node.SetExpandedCore(true);
                LayoutChanged();
                var a = AfterExpand; if (a != null) a(this, new NodeEventArgs(node));
            }
            else
            {
                var e = new BeforeCollapseEventArgs(node);
                var h = BeforeCollapse; if (h != null) h(this, e);
                if (!e.CanCollapse) return;
                node.SetExpandedCore(false);
                if (focusedNode != null && focusedNode.IsDescendantOf(node)) SetFocusedNodeCore(node, true);
                LayoutChanged();
                var a = AfterCollapse; if (a != null) a(this, new NodeEventArgs(node));
            }
        }
        #endregion

        #region values
        TreeListColumn ResolveColumn(object columnID)
        {
            var c = columnID as TreeListColumn;
            if (c != null) return c;
            if (columnID is int) return columns[(int)columnID];
            var s = columnID as string;
            return s != null ? columns[s] : null;
        }

        internal object GetNodeValue(TreeListNode node, object columnID)
        {
            var col = ResolveColumn(columnID);
            string field = col != null ? col.FieldName : columnID as string;
            var pd = RecordProperty(node.Record, field);
            if (pd != null) return pd.GetValue(node.Record);
            object v;
            if (node.Cells.TryGetValue(col ?? columnID, out v)) return v;
            return null;
        }

        internal void SetNodeValue(TreeListNode node, object columnID, object value)
        {
            var col = ResolveColumn(columnID);
            string field = col != null ? col.FieldName : columnID as string;
            var pd = RecordProperty(node.Record, field);
            if (pd != null && !pd.IsReadOnly)
            {
                object v = value;
                var t = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                if (v != null && !(v is DBNull) && !t.IsInstanceOfType(v) && v is IConvertible && typeof(IConvertible).IsAssignableFrom(t))
                {
                    try { v = Convert.ChangeType(v, t, CultureInfo.CurrentCulture); } catch (Exception) { v = value; }
                }
                if (v is DBNull && !(node.Record is System.Data.DataRowView)) v = null;
                suppressListChanged = true;
                try { pd.SetValue(node.Record, v); }
                finally { suppressListChanged = false; }
            }
            else if (col != null || columnID != null) node.Cells[col ?? columnID] = value;
            InvalidateView();
        }

        internal string GetNodeDisplayText(TreeListNode node, object columnID)
        {
            var col = ResolveColumn(columnID);
            object v = GetNodeValue(node, columnID);
            if (col != null && col.ColumnEdit != null) return col.ColumnEdit.GetDisplayText(v);
            if (v == null || v is DBNull) return string.Empty;
            if (col != null && !col.Format.IsEmpty) return col.Format.GetDisplayText(v);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }
        #endregion

        #region focus and selection
        public TreeListNode FocusedNode
        {
            get { EnsureNodes(); return focusedNode; }
            set { EnsureNodes(); SetFocusedNodeCore(value, true); }
        }

        /// <summary>The column of the focused cell (the first shown column by default).</summary>
        TreeListColumn FocusedColumn
        {
            get { if (focusedColumn == null || !focusedColumn.Visible) { var v = columns.GetVisibleColumns(); return v.Count > 0 ? v[0] : null; } return focusedColumn; }
            set { if (focusedColumn == value) return; CloseEditor(); focusedColumn = value; InvalidateView(); }
        }

        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }

        void SetFocusedNodeCore(TreeListNode node, bool resetSelection)
        {
            if (node != null && node.TreeList != this) return;
            bool selChanged = false;
            if (resetSelection || !optionsSelection.MultiSelect) selChanged = selection.SetOnly(node);
            if (node == focusedNode) { if (selChanged) OnSelectionChanged(); return; }
            CloseEditor();
            var old = focusedNode;
            focusedNode = node;
            if (node != null) MakeNodeVisible(node);
            InvalidateView();
            var h = FocusedNodeChanged; if (h != null) h(this, new FocusedNodeChangedEventArgs(old, node));
            if (selChanged) OnSelectionChanged();
        }

        internal void OnSelectionChanged()
        {
            InvalidateView();
            var h = SelectionChanged; if (h != null) h(this, EventArgs.Empty);
        }

        /// <summary>Scrolls so that the (shown) node's row is in view.</summary>
        public void MakeNodeVisible(TreeListNode node)
        {
            EnsureLayout();
            int i = visibleNodes.IndexOf(node);
            if (i < 0) return;
            int rows = FullRowsInView;
            if (i < topIndex) topIndex = i;
            else if (i >= topIndex + rows) topIndex = i - rows + 1;
            topIndex = ClampTop(topIndex);
            SyncScrollBars();
        }

        public void MoveFirst() { EnsureLayout(); if (visibleNodes.Count > 0) FocusedNode = visibleNodes[0]; }
        public void MoveLastVisible() { EnsureLayout(); if (visibleNodes.Count > 0) FocusedNode = visibleNodes[visibleNodes.Count - 1]; }
        public void MoveNextVisible() { MoveBy(1); }

        void MoveBy(int delta)
        {
            EnsureLayout();
            if (visibleNodes.Count == 0) return;
            int i = focusedNode == null ? -1 : visibleNodes.IndexOf(focusedNode);
            int j = Math.Max(0, Math.Min(visibleNodes.Count - 1, i < 0 ? 0 : i + delta));
            FocusedNode = visibleNodes[j];
        }
        #endregion

        #region update
        public void BeginUpdate() { updateCount++; }

        public void EndUpdate()
        {
            if (updateCount > 0) updateCount--;
            if (updateCount == 0) { EnsureNodes(); LayoutChanged(); }
        }

        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(); }

        /// <summary>The shown rows or columns changed: lay out again before the next paint.</summary>
        internal void LayoutChanged()
        {
            layoutValid = false;
            if (updateCount == 0) InvalidateView();
        }

        internal void InvalidateView() { if (updateCount == 0 && IsHandleCreated) Invalidate(); }

        public override void Refresh() { LayoutChanged(); base.Refresh(); }
        #endregion

        #region check boxes
        /// <summary>What a user's click on a check box does: BeforeCheckNode may change or refuse it, then AfterCheckNode.</summary>
        void ToggleCheck(TreeListNode node)
        {
            var prev = node.CheckState;
            CheckState next;
            if (optionsBehavior.AllowIndeterminateCheckState)
                next = prev == CheckState.Unchecked ? CheckState.Checked : prev == CheckState.Checked ? CheckState.Indeterminate : CheckState.Unchecked;
            else next = prev == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            var e = new CheckNodeEventArgs(node, prev, next);
            var h = BeforeCheckNode; if (h != null) h(this, e);
            if (!e.CanCheck) return;
            node.CheckState = e.State;
            var a = AfterCheckNode; if (a != null) a(this, new NodeEventArgs(node));
        }
        #endregion

        #region layout
        int BorderWidth { get { return borderStyle == BorderStyles.NoBorder ? 0 : 1; } }
        int HeaderHeight { get { return optionsView.ShowColumns ? (columnPanelRowHeight > 0 ? columnPanelRowHeight : RowHeight + 4) : 0; } }
        int IndicatorW { get { return optionsView.ShowIndicator ? IndicatorWidth : 0; } }

        /// <summary>The area of the header and rows (inside the border, indicator and scroll bars).</summary>
        Rectangle ViewRect
        {
            get
            {
                var r = Rectangle.Inflate(ClientRectangle, -BorderWidth, -BorderWidth);
                if (vScroll.Visible) r.Width -= vScroll.Width;
                if (hScroll.Visible) r.Height -= hScroll.Height;
                r.X += IndicatorW; r.Width -= IndicatorW;
                if (r.Width < 0) r.Width = 0;
                if (r.Height < 0) r.Height = 0;
                return r;
            }
        }

        Rectangle RowsRect { get { var r = ViewRect; int h = HeaderHeight; r.Y += h; r.Height = Math.Max(0, r.Height - h); return r; } }
        int FullRowsInView { get { return Math.Max(1, RowsRect.Height / RowHeight); } }

        int ClampTop(int top) { return Math.Max(0, Math.Min(top, visibleNodes.Count - FullRowsInView)); }

        void EnsureLayout()
        {
            EnsureNodes();
            if (layoutValid) return;
            layoutValid = true;
            visibleNodes.Clear();
            var sortColumn = GetSortColumn();
            AddVisible(nodes.InnerList, sortColumn);
            shownColumns.Clear();
            shownColumns.AddRange(columns.GetVisibleColumns());

            var inner = Rectangle.Inflate(ClientRectangle, -BorderWidth, -BorderWidth);
            int wanted = 0;
            foreach (var c in shownColumns) wanted += c.Width;
            bool needV = false, needH = false;
            for (int pass = 0; pass < 2; pass++)
            {
                int h = inner.Height - HeaderHeight - (needH ? hScroll.Height : 0);
                int w = inner.Width - IndicatorW - (needV ? vScroll.Width : 0);
                needV = visibleNodes.Count * RowHeight > h;
                needH = horzScrollVisibility == ScrollVisibility.Always || (horzScrollVisibility != ScrollVisibility.Never && !optionsView.AutoWidth && wanted > w);
            }
            vScroll.Visible = needV; hScroll.Visible = needH;
            if (needV) vScroll.SetBounds(inner.Right - vScroll.Width, inner.Top, vScroll.Width, inner.Height - (needH ? hScroll.Height : 0));
            if (needH) hScroll.SetBounds(inner.Left, inner.Bottom - hScroll.Height, inner.Width - (needV ? vScroll.Width : 0), hScroll.Height);

            // column widths: AutoWidth stretches the columns that are not FixedWidth over the view
            int avail = ViewRect.Width;
            columnLeft.Clear(); columnWidth.Clear();
            var widths = new List<int>();
            foreach (var c in shownColumns) widths.Add(c.Width);
            if (optionsView.AutoWidth && shownColumns.Count > 0 && avail > 0)
            {
                int fixedW = 0, flexW = 0;
                for (int i = 0; i < shownColumns.Count; i++) if (shownColumns[i].OptionsColumn.FixedWidth) fixedW += widths[i]; else flexW += widths[i];
                int rest = avail - fixedW;
                if (flexW > 0 && rest > 0)
                {
                    int used = 0, lastFlex = -1;
                    for (int i = 0; i < shownColumns.Count; i++)
                    {
                        if (shownColumns[i].OptionsColumn.FixedWidth) continue;
                        widths[i] = Math.Max(shownColumns[i].MinWidth, (int)((long)widths[i] * rest / flexW));
                        used += widths[i]; lastFlex = i;
                    }
                    if (lastFlex >= 0) widths[lastFlex] = Math.Max(shownColumns[lastFlex].MinWidth, widths[lastFlex] + rest - used);
                }
            }
            int x = 0;
            foreach (var w in widths) { columnLeft.Add(x); columnWidth.Add(w); x += w; }
            totalColumnWidth = x;
            if (leftCoord > Math.Max(0, totalColumnWidth - avail)) leftCoord = Math.Max(0, totalColumnWidth - avail);
            topIndex = ClampTop(topIndex);
            SyncScrollBars();
        }

        void AddVisible(List<TreeListNode> list, TreeListColumn sortColumn)
        {
            IEnumerable<TreeListNode> ordered = list;
            if (sortColumn != null && list.Count > 1)
            {
                var copy = new List<TreeListNode>(list);
                var keys = new Dictionary<TreeListNode, int>();
                for (int i = 0; i < copy.Count; i++) keys[copy[i]] = i;
                int sign = sortColumn.SortOrder == SortOrder.Descending ? -1 : 1;
                copy.Sort((a, b) =>
                {
                    int c = CompareValues(GetNodeValue(a, sortColumn), GetNodeValue(b, sortColumn)) * sign;
                    return c != 0 ? c : keys[a].CompareTo(keys[b]);
                });
                ordered = copy;
            }
            foreach (var n in ordered)
            {
                if (!n.Visible) continue;
                visibleNodes.Add(n);
                if (n.Expanded) AddVisible(n.Nodes.InnerList, sortColumn);
            }
        }

        static int CompareValues(object a, object b)
        {
            bool an = a == null || a is DBNull, bn = b == null || b is DBNull;
            if (an || bn) return an == bn ? 0 : an ? -1 : 1;
            try { if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b); } catch (ArgumentException) { }
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
        }

        TreeListColumn GetSortColumn()
        {
            foreach (var c in columns) if (c.SortOrder != SortOrder.None) return c;
            return null;
        }

        void SyncScrollBars()
        {
            if (vScroll.Visible)
            {
                int rows = FullRowsInView;
                vScroll.Minimum = 0;
                vScroll.Maximum = Math.Max(0, visibleNodes.Count - 1);
                vScroll.LargeChange = Math.Max(1, rows);
                vScroll.SmallChange = 1;
                vScroll.Enabled = visibleNodes.Count > rows;
                vScroll.Value = Math.Max(0, Math.Min(topIndex, vScroll.Maximum));
            }
            if (hScroll.Visible)
            {
                int w = Math.Max(1, ViewRect.Width);
                hScroll.Minimum = 0;
                hScroll.Maximum = Math.Max(0, totalColumnWidth - 1);
                hScroll.LargeChange = w;
                hScroll.SmallChange = 20;
                hScroll.Enabled = totalColumnWidth > w;
                hScroll.Value = Math.Max(0, Math.Min(leftCoord, hScroll.Maximum));
            }
        }

        protected override void OnResize(EventArgs e) { layoutValid = false; base.OnResize(e); }
        protected override void OnFontChanged(EventArgs e) { LayoutChanged(); base.OnFontChanged(e); }

        /// <summary>Left edge of a shown column: fixed columns keep their place, the others move with LeftCoord.</summary>
        int ColumnX(int i)
        {
            var view = ViewRect;
            var f = shownColumns[i].Fixed;
            if (f == FixedStyle.Left) return view.X + columnLeft[i];
            return view.X + columnLeft[i] - leftCoord;
        }

        /// <summary>Column indexes in painting order: scrolling columns first, fixed ones over them.</summary>
        List<int> PaintOrder()
        {
            var order = new List<int>();
            for (int i = 0; i < shownColumns.Count; i++) if (shownColumns[i].Fixed == FixedStyle.None) order.Add(i);
            for (int i = 0; i < shownColumns.Count; i++) if (shownColumns[i].Fixed != FixedStyle.None) order.Add(i);
            return order;
        }

        /// <summary>The parts of one shown row; the tree column holds button, check box and images before the text.</summary>
        class RowParts
        {
            public Rectangle Row, Button, CheckBox, SelectImage, StateImage;
            public readonly List<Rectangle> Cells = new List<Rectangle>();
            public Rectangle TreeText;
        }

        RowParts GetRowParts(int row)
        {
            var node = visibleNodes[row];
            var rr = RowsRect;
            var p = new RowParts();
            int y = rr.Y + (row - topIndex) * RowHeight;
            p.Row = new Rectangle(rr.X, y, rr.Width, RowHeight);
            for (int i = 0; i < shownColumns.Count; i++)
                p.Cells.Add(new Rectangle(ColumnX(i), y, columnWidth[i], RowHeight));
            if (p.Cells.Count == 0) return p;
            var cell = p.Cells[0];
            int x = cell.X + node.Level * treeLevelWidth;
            p.Button = new Rectangle(x, y, ButtonWidth, RowHeight);
            x += ButtonWidth;
            if (optionsView.ShowCheckBoxes) { p.CheckBox = new Rectangle(x + 2, y + (RowHeight - CheckSize) / 2, CheckSize, CheckSize); x += CheckSize + 4; }
            if (selectImageList != null) { var s = ImageSize(selectImageList); p.SelectImage = new Rectangle(x, y + (RowHeight - s.Height) / 2, s.Width, s.Height); x += s.Width + 2; }
            if (stateImageList != null) { var s = ImageSize(stateImageList); p.StateImage = new Rectangle(x, y + (RowHeight - s.Height) / 2, s.Width, s.Height); x += s.Width + 2; }
            p.TreeText = new Rectangle(x, y, Math.Max(0, cell.Right - x), RowHeight);
            return p;
        }

        static Size ImageSize(object list)
        {
            var il = list as ImageList;
            if (il != null) return il.ImageSize;
            var ic = list as ImageCollection;
            if (ic != null) return ic.ImageSize;
            return new Size(16, 16);
        }

        static Image GetImage(object list, int index)
        {
            if (index < 0) return null;
            var il = list as ImageList;
            if (il != null) return index < il.Images.Count ? il.Images[index] : null;
            var ic = list as ImageCollection;
            if (ic != null) return index < ic.Images.Count ? ic.Images[index] : null;
            return null;
        }

        int RowAt(Point pt)
        {
            var rr = RowsRect;
            if (pt.Y < rr.Y || pt.Y >= rr.Bottom || RowHeight <= 0) return -1;
            int row = topIndex + (pt.Y - rr.Y) / RowHeight;
            return row < visibleNodes.Count ? row : -1;
        }
        #endregion

        #region hit test
        /// <summary>What lies at a point (client coordinates): header, button, check box, image or cell of a node.</summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            EnsureLayout();
            var hi = new TreeListHitInfo();
            var view = ViewRect;
            if (!ClientRectangle.Contains(pt)) return hi;
            if (editor != null && editor.Bounds.Contains(pt)) { hi.HitInfoType = HitInfoType.CellEdit; hi.Node = editNode; hi.Column = editColumn; return hi; }
            if (optionsView.ShowColumns && pt.Y >= view.Y && pt.Y < view.Y + HeaderHeight)
            {
                hi.HitInfoType = HitInfoType.None;
                var order = PaintOrder(); order.Reverse();
                foreach (int i in order)
                {
                    int x = ColumnX(i);
                    if (pt.X >= x && pt.X < x + columnWidth[i] && pt.X >= view.X) { hi.HitInfoType = HitInfoType.Column; hi.Column = shownColumns[i]; break; }
                }
                return hi;
            }
            int row = RowAt(pt);
            if (row < 0) return hi;
            var node = visibleNodes[row];
            hi.Node = node;
            if (pt.X < view.X) { hi.HitInfoType = HitInfoType.Row; return hi; }
            if (pt.X >= view.Right) return hi;
            var parts = GetRowParts(row);
            hi.HitInfoType = HitInfoType.Row;
            var hitOrder = PaintOrder(); hitOrder.Reverse();
            foreach (int i in hitOrder)
            {
                if (!parts.Cells[i].Contains(pt)) continue;
                hi.Column = shownColumns[i];
                hi.HitInfoType = HitInfoType.Cell;
                if (i == 0)
                {
                    if (parts.Button.Contains(pt)) hi.HitInfoType = node.HasChildren ? HitInfoType.Button : HitInfoType.Row;
                    else if (pt.X < parts.Button.X) hi.HitInfoType = HitInfoType.Row;
                    else if (optionsView.ShowCheckBoxes && Rectangle.Inflate(parts.CheckBox, 2, 2).Contains(pt)) hi.HitInfoType = HitInfoType.NodeCheckBox;
                    else if (selectImageList != null && parts.SelectImage.Contains(pt)) hi.HitInfoType = HitInfoType.SelectImage;
                }
                break;
            }
            return hi;
        }
        #endregion

        #region painting
        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            var g = e.Graphics;
            using (var cache = new GraphicsCache(e))
            {
                var empty = appearance.Empty.Options.UseBackColor ? appearance.Empty.BackColor : BackColor;
                g.FillRectangle(cache.GetSolidBrush(empty), ClientRectangle);
                var view = ViewRect;
                var clip = g.Clip;
                g.SetClip(new Rectangle(view.X, view.Y, view.Width, view.Height));
                if (optionsView.ShowColumns) PaintHeader(cache, view);
                var rr = RowsRect;
                g.SetClip(rr);
                int last = Math.Min(visibleNodes.Count - 1, topIndex + rr.Height / Math.Max(1, RowHeight) + 1);
                for (int row = topIndex; row <= last; row++) PaintRow(cache, row);
                g.Clip = clip;
                if (optionsView.ShowIndicator) PaintIndicator(cache, view, last);
                if (vScroll.Visible && hScroll.Visible)
                    g.FillRectangle(SystemBrushes.Control, new Rectangle(vScroll.Left, hScroll.Top, vScroll.Width, hScroll.Height));
                if (BorderWidth > 0) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }

        void PaintHeader(GraphicsCache cache, Rectangle view)
        {
            var g = cache.Graphics;
            var header = new Rectangle(view.X, view.Y, view.Width, HeaderHeight);
            var panel = Merge(DefaultHeader(), appearance.HeaderPanel);
            panel.FillRectangle(cache, header);
            foreach (int i in PaintOrder())
            {
                var c = shownColumns[i];
                var r = new Rectangle(ColumnX(i), view.Y, columnWidth[i], HeaderHeight);
                var a = Merge(panel, c.AppearanceHeader);
                a.FillRectangle(cache, r);
                var text = Rectangle.Inflate(r, -4, 0);
                if (c.SortOrder != SortOrder.None && text.Width > 14)
                {
                    text.Width -= 12;
                    int cx = text.Right + 5, cy = r.Y + r.Height / 2;
                    var tri = c.SortOrder == SortOrder.Ascending
                        ? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
                        : new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
                    g.FillPolygon(cache.GetSolidBrush(a.GetForeColor()), tri);
                }
                using (var f = CellFormat(a)) g.DrawString(c.Caption ?? string.Empty, a.GetFont(), cache.GetSolidBrush(a.GetForeColor()), text, f);
                g.DrawLine(cache.GetPen(SystemColors.ControlDark), r.Right - 1, r.Y + 2, r.Right - 1, r.Bottom - 3);
            }
            g.DrawLine(cache.GetPen(SystemColors.ControlDark), header.X, header.Bottom - 1, header.Right, header.Bottom - 1);
        }

        void PaintIndicator(GraphicsCache cache, Rectangle view, int last)
        {
            var g = cache.Graphics;
            var r = new Rectangle(view.X - IndicatorW, view.Y, IndicatorW, view.Height);
            Merge(DefaultHeader(), appearance.HeaderPanel).FillRectangle(cache, r);
            g.DrawLine(cache.GetPen(SystemColors.ControlDark), r.Right - 1, r.Y, r.Right - 1, r.Bottom);
            int row = focusedNode == null ? -1 : visibleNodes.IndexOf(focusedNode);
            if (row >= topIndex && row <= last)
            {
                int y = RowsRect.Y + (row - topIndex) * RowHeight + RowHeight / 2;
                g.FillPolygon(Brushes.Black, new[] { new Point(r.X + 4, y - 4), new Point(r.X + 4, y + 4), new Point(r.X + 8, y) });
            }
        }

        AppearanceObject DefaultHeader()
        {
            var a = new AppearanceObject();
            a.BackColor = SystemColors.Control; a.ForeColor = SystemColors.ControlText; a.Font = Font;
            return a;
        }

        /// <summary>A copy of the base with the settings that the other appearance uses laid over it.</summary>
        static AppearanceObject Merge(AppearanceObject baseAppearance, AppearanceObject over)
        {
            var a = new AppearanceObject(baseAppearance);
            if (over == null) return a;
            if (over.Options.UseBackColor) { a.BackColor = over.BackColor; a.BackColor2 = over.BackColor2; a.GradientMode = over.GradientMode; }
            if (over.Options.UseForeColor) a.ForeColor = over.ForeColor;
            if (over.Options.UseFont) a.Font = over.Font;
            if (over.Options.UseBorderColor) a.BorderColor = over.BorderColor;
            if (over.Options.UseTextOptions) { a.TextOptions.Assign(over.TextOptions); a.Options.UseTextOptions = true; }
            return a;
        }

        static StringFormat CellFormat(AppearanceObject a)
        {
            var f = a.TextOptions.GetStringFormat();
            f.LineAlignment = StringAlignment.Center;
            return f;
        }

        /// <summary>The look of one cell: row, even/odd, column, selection and focus appearances in that order.</summary>
        AppearanceObject CellAppearance(TreeListNode node, int row, TreeListColumn column)
        {
            var a = new AppearanceObject();
            a.BackColor = BackColor; a.ForeColor = ForeColor.IsEmpty ? SystemColors.WindowText : ForeColor; a.Font = Font;
            a = Merge(a, appearance.Row);
            if (optionsView.EnableAppearanceEvenRow && row % 2 == 1) a = Merge(a, appearance.EvenRow);
            if (optionsView.EnableAppearanceOddRow && row % 2 == 0) a = Merge(a, appearance.OddRow);
            bool focusedRow = node == focusedNode, selected = selection.Contains(node);
            if (focusedRow || selected)
            {
                if (!Focused && !ContainsFocus && !optionsSelection.MultiSelect)
                {
                    if (focusedRow) a = Merge(a, DefaultHideSelection(appearance.HideSelectionRow));
                }
                else if (focusedRow && optionsSelection.EnableAppearanceFocusedRow && (!optionsSelection.InvertSelection || column == FocusedColumn))
                {
                    a = Merge(a, DefaultSelection(appearance.FocusedRow, SystemColors.Highlight, SystemColors.HighlightText));
                    if (optionsSelection.EnableAppearanceFocusedCell && column == FocusedColumn && shownColumns.Count > 1)
                        a = Merge(a, appearance.FocusedCell);
                }
                else if (selected && (optionsSelection.MultiSelect || !focusedRow))
                    a = Merge(a, DefaultSelection(appearance.SelectedRow, ControlPaint.Light(SystemColors.Highlight), SystemColors.HighlightText));
            }
            return a;
        }

        static AppearanceObject DefaultSelection(AppearanceObject given, Color back, Color fore)
        {
            var a = new AppearanceObject();
            a.BackColor = back; a.ForeColor = fore;
            return Merge(a, given);
        }

        static AppearanceObject DefaultHideSelection(AppearanceObject given)
        {
            var a = new AppearanceObject();
            a.BackColor = SystemColors.Control; a.ForeColor = SystemColors.ControlText;
            return Merge(a, given);
        }

        void PaintRow(GraphicsCache cache, int row)
        {
            var g = cache.Graphics;
            var node = visibleNodes[row];
            var parts = GetRowParts(row);
            foreach (int i in PaintOrder())
            {
                var column = shownColumns[i];
                var cell = parts.Cells[i];
                if (cell.Right < RowsRect.X || cell.X > RowsRect.Right) continue;
                var a = CellAppearance(node, row, column);
                var style = NodeCellStyle;
                if (style != null) style(this, new GetCustomNodeCellStyleEventArgs(node, a));
                var draw = CustomDrawNodeCell;
                if (draw != null) draw(this, new CustomDrawNodeCellEventArgs(node, a));
                var textRect = i == 0 ? parts.TreeText : cell;
                a.FillRectangle(cache, cell);
                var content = Rectangle.Inflate(textRect, -2, 0);
                if (column.ColumnEdit != null) column.ColumnEdit.DrawCellValue(cache, content, GetNodeValue(node, column), a);
                else using (var f = CellFormat(a)) g.DrawString(GetNodeDisplayText(node, column), a.GetFont(), cache.GetSolidBrush(a.GetForeColor()), content, f);
                if (i == 0) PaintTreePart(cache, node, row, parts);
                if (optionsView.ShowVertLines)
                    g.DrawLine(cache.GetPen(LineColor(appearance.VertLine)), cell.Right - 1, cell.Y, cell.Right - 1, cell.Bottom - 1);
                if (optionsView.ShowFocusedFrame && node == focusedNode && column == FocusedColumn && (Focused || ContainsFocus) && editor == null)
                    ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(textRect, -1, -1));
            }
            if (optionsView.ShowHorzLines && shownColumns.Count > 0)
            {
                int right = Math.Min(parts.Row.Right, parts.Row.X + totalColumnWidth - leftCoord);
                g.DrawLine(cache.GetPen(LineColor(appearance.HorzLine)), parts.Row.X, parts.Row.Bottom - 1, right - 1, parts.Row.Bottom - 1);
            }
        }

        static Color LineColor(AppearanceObject a) { return a.Options.UseBackColor ? a.BackColor : Color.FromArgb(220, 220, 220); }

        void PaintTreePart(GraphicsCache cache, TreeListNode node, int row, RowParts parts)
        {
            var g = cache.Graphics;
            var b = parts.Button;
            {
                using (var pen = new Pen(LineColor(appearance.TreeLine).IsEmpty ? Color.Gray : (appearance.TreeLine.Options.UseBackColor ? appearance.TreeLine.BackColor : Color.Gray)))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    int cx = b.X + b.Width / 2, cy = b.Y + b.Height / 2;
                    g.DrawLine(pen, cx, cy, b.Right - 2, cy);
                    g.DrawLine(pen, cx, node.PrevNode != null || node.ParentNode != null ? b.Y : cy, cx, node.NextNode != null ? b.Bottom : cy);
                    int x = cx - treeLevelWidth;
                    for (var n = node.ParentNode; n != null; n = n.ParentNode, x -= treeLevelWidth)
                        if (n.NextNode != null) g.DrawLine(pen, x, b.Y, x, b.Bottom);
                }
            }
            if (node.HasChildren)
            {
                var box = new Rectangle(b.X + (b.Width - 9) / 2, b.Y + (b.Height - 9) / 2, 8, 8);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Gray, box);
                int cy = box.Y + 4, cx = box.X + 4;
                g.DrawLine(Pens.Black, box.X + 2, cy, box.Right - 2, cy);
                if (!node.Expanded) g.DrawLine(Pens.Black, cx, box.Y + 2, cx, box.Bottom - 2);
            }
            if (optionsView.ShowCheckBoxes)
            {
                var ce = new CustomDrawNodeCheckBoxEventArgs(node);
                var h = CustomDrawNodeCheckBox; if (h != null) h(this, ce);
                if (!ce.Handled) PaintCheckBox(g, parts.CheckBox, node.CheckState);
            }
            if (selectImageList != null)
            {
                var img = GetImage(selectImageList, ImageIndexOf(node));
                if (img != null) g.DrawImage(img, parts.SelectImage);
            }
            if (stateImageList != null)
            {
                var e = new GetStateImageEventArgs(node, -1);
                var h = GetStateImage; if (h != null) h(this, e);
                var img = GetImage(stateImageList, e.NodeImageIndex);
                if (img != null) g.DrawImage(img, parts.StateImage);
            }
        }

        int ImageIndexOf(TreeListNode node)
        {
            if (string.IsNullOrEmpty(ImageIndexFieldName)) return node.SelectImageIndex;
            int i;
            var v = GetNodeValue(node, ImageIndexFieldName);
            return v != null && int.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), out i) ? i : node.SelectImageIndex;
        }

        static void PaintCheckBox(Graphics g, Rectangle r, CheckState state)
        {
            g.FillRectangle(Brushes.White, r);
            g.DrawRectangle(Pens.DimGray, r.X, r.Y, r.Width - 1, r.Height - 1);
            if (state == CheckState.Checked)
            {
                using (var pen = new Pen(Color.Black, 2))
                    g.DrawLines(pen, new[] { new Point(r.X + 3, r.Y + r.Height / 2), new Point(r.X + r.Width / 2 - 1, r.Bottom - 4), new Point(r.Right - 3, r.Y + 3) });
            }
            else if (state == CheckState.Indeterminate)
                g.FillRectangle(Brushes.DimGray, Rectangle.Inflate(r, -3, -3));
        }
        #endregion

        #region mouse and keys
        TreeListNode mouseDownNode;
        TreeListColumn mouseDownColumn;
        bool mouseDownOnFocusedCell;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused && CanFocus) Focus();
            var hi = CalcHitInfo(e.Location);
            mouseDownNode = null; mouseDownOnFocusedCell = false;
            if (e.Button == MouseButtons.Left && hi.HitInfoType != HitInfoType.CellEdit)
            {
                CloseEditor();
                var node = hi.Node;
                switch (hi.HitInfoType)
                {
                    case HitInfoType.Button:
                        node.Expanded = !node.Expanded;
                        break;
                    case HitInfoType.NodeCheckBox:
                        FocusByMouse(node, null);
                        ToggleCheck(node);
                        break;
                    case HitInfoType.Column:
                        if (e.Clicks == 1 && hi.Column.OptionsColumn.AllowSort)
                        {
                            var order = hi.Column.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                            foreach (var c in columns) if (c != hi.Column) c.SortOrder = SortOrder.None;
                            hi.Column.SortOrder = order;
                            LayoutChanged();
                        }
                        break;
                    case HitInfoType.Cell:
                    case HitInfoType.Row:
                    case HitInfoType.SelectImage:
                        mouseDownOnFocusedCell = e.Clicks == 1 && node == focusedNode && hi.Column != null && hi.Column == FocusedColumn && ModifierKeys == Keys.None;
                        FocusByMouse(node, hi.Column);
                        mouseDownNode = node; mouseDownColumn = hi.Column;
                        if (mouseDownOnFocusedCell && !optionsBehavior.ShowEditorOnMouseUp) { mouseDownOnFocusedCell = false; ShowEditor(); }
                        if (hi.HitInfoType == HitInfoType.SelectImage) { var h = SelectImageClick; if (h != null) h(this, new NodeClickEventArgs(node)); }
                        break;
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>Focuses a clicked node; with MultiSelect, Ctrl adds/removes it and Shift selects the range.</summary>
        void FocusByMouse(TreeListNode node, TreeListColumn column)
        {
            if (column != null && column != focusedColumn) { focusedColumn = column; InvalidateView(); }
            if (!optionsSelection.MultiSelect || (ModifierKeys & (Keys.Control | Keys.Shift)) == 0) { SetFocusedNodeCore(node, true); return; }
            if ((ModifierKeys & Keys.Shift) != 0 && focusedNode != null)
            {
                int a = visibleNodes.IndexOf(focusedNode), b = visibleNodes.IndexOf(node);
                if (a >= 0 && b >= 0)
                {
                    var range = visibleNodes.GetRange(Math.Min(a, b), Math.Abs(a - b) + 1);
                    selection.SetRange(range);
                }
                SetFocusedNodeCore(node, false);
                OnSelectionChanged();
                return;
            }
            if (selection.Contains(node) && node != focusedNode) selection.Remove(node);
            else selection.Add(node);
            SetFocusedNodeCore(node, false);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && mouseDownOnFocusedCell && mouseDownNode == focusedNode)
            {
                var hi = CalcHitInfo(e.Location);
                if (hi.Node == mouseDownNode && hi.Column == mouseDownColumn && hi.HitInfoType == HitInfoType.Cell) ShowEditor();
            }
            mouseDownOnFocusedCell = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left || !optionsBehavior.AllowExpandOnDblClick) return;
            var hi = CalcHitInfo(e.Location);
            if (hi.Node != null && hi.Node.HasChildren && (hi.HitInfoType == HitInfoType.Cell || hi.HitInfoType == HitInfoType.Row
                || hi.HitInfoType == HitInfoType.SelectImage))
                hi.Node.Expanded = !hi.Node.Expanded;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            EnsureLayout();
            int top = ClampTop(topIndex - Math.Sign(e.Delta) * 3);
            if (top != topIndex) { CloseEditor(); topIndex = top; SyncScrollBars(); InvalidateView(); }
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); InvalidateView(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); InvalidateView(); }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            EnsureLayout();
            var node = focusedNode;
            int rows = FullRowsInView;
            switch (e.KeyCode)
            {
                case Keys.Up: MoveBy(-1); break;
                case Keys.Down: MoveBy(1); break;
                case Keys.PageUp: MoveBy(-rows); break;
                case Keys.PageDown: MoveBy(rows); break;
                case Keys.Home: MoveFirst(); break;
                case Keys.End: MoveLastVisible(); break;
                case Keys.Left:
                    if (node == null) break;
                    if (node.Expanded) node.Expanded = false;
                    else if (node.ParentNode != null) FocusedNode = node.ParentNode;
                    break;
                case Keys.Right:
                    if (node == null || !node.HasChildren) break;
                    if (!node.Expanded) node.Expanded = true;
                    else if (node.Nodes.Count > 0) FocusedNode = node.Nodes[0];
                    break;
                case Keys.Add: if (node != null && node.HasChildren) node.Expanded = true; break;
                case Keys.Subtract: if (node != null) node.Expanded = false; break;
                case Keys.Space: if (node != null && optionsView.ShowCheckBoxes) ToggleCheck(node); break;
                case Keys.F2: case Keys.Enter: ShowEditor(); break;
                default: return;
            }
            e.Handled = true;
        }
        #endregion

        #region editing
        Control editor;
        TreeListNode editNode;
        TreeListColumn editColumn;
        object editOldValue;
        bool closingEditor;

        /// <summary>Opens an editor on the focused cell when the tree, column and cell can be edited.</summary>
        public void ShowEditor()
        {
            EnsureLayout();
            var node = focusedNode;
            var column = FocusedColumn;
            if (node == null || column == null || !optionsBehavior.Editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly) return;
            CloseEditor();
            var showing = ShowingEditor;
            if (showing != null) { var ce = new CancelEventArgs(); showing(this, ce); if (ce.Cancel) return; }
            MakeNodeVisible(node);
            int row = visibleNodes.IndexOf(node), col = shownColumns.IndexOf(column);
            if (row < 0 || col < 0) return;
            var parts = GetRowParts(row);
            var bounds = Rectangle.Intersect(col == 0 ? parts.TreeText : parts.Cells[col], RowsRect);
            if (bounds.Width <= 4 || bounds.Height <= 4) return;
            editNode = node; editColumn = column;
            editOldValue = GetNodeValue(node, column);
            Control c;
            if (column.ColumnEdit != null)
            {
                var be = column.ColumnEdit.CreateEditor();
                be.InplaceMode = true;
                be.EditValue = editOldValue;
                c = be;
            }
            else
            {
                var tb = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None, Font = Font };
                tb.Text = editOldValue == null || editOldValue is DBNull ? string.Empty : Convert.ToString(editOldValue, CultureInfo.CurrentCulture);
                c = tb;
            }
            c.Bounds = bounds;
            c.KeyDown += OnEditorKeyDown;
            c.Leave += delegate { if (!closingEditor) CloseEditor(); };
            editor = c;
            Controls.Add(c);
            c.Focus();
            var t = c as TextBox; if (t != null && optionsBehavior.AutoSelectAllInEditor) t.SelectAll();
            InvalidateView();
        }

        void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { e.Handled = true; CloseEditor(); Focus(); }
            else if (e.KeyCode == Keys.Escape) { e.Handled = true; HideEditor(); Focus(); }
        }

        /// <summary>Writes the editor's value to the cell (raising CellValueChanged when it changed).</summary>
        void PostEditor()
        {
            if (editor == null) return;
            object value;
            var be = editor as BaseEdit;
            if (be != null) value = be.EditValue;
            else
            {
                string text = editor.Text;
                value = text;
                if (editOldValue != null && !(editOldValue is DBNull) && !(editOldValue is string) && editOldValue is IConvertible)
                {
                    try { value = string.IsNullOrEmpty(text) ? null : Convert.ChangeType(text, editOldValue.GetType(), CultureInfo.CurrentCulture); }
                    catch (Exception) { return; }
                }
            }
            if (Equals(value, editOldValue) || (value is string && editOldValue != null && (string)value == Convert.ToString(editOldValue, CultureInfo.CurrentCulture))) return;
            try { SetNodeValue(editNode, editColumn, value); }
            catch (Exception) { return; }
            editOldValue = value;
            var h = CellValueChanged; if (h != null) h(this, new CellValueChangedEventArgs(editNode, editColumn, value));
        }

        /// <summary>Posts and closes the editor.</summary>
        public void CloseEditor()
        {
            if (editor == null || closingEditor) return;
            PostEditor();
            HideEditor();
        }

        /// <summary>Closes the editor without posting its value.</summary>
        void HideEditor()
        {
            if (editor == null || closingEditor) return;
            closingEditor = true;
            try
            {
                var c = editor;
                editor = null; editNode = null; editColumn = null;
                Controls.Remove(c);
                c.Dispose();
            }
            finally { closingEditor = false; }
            InvalidateView();
            var h = HiddenEditor; if (h != null) h(this, EventArgs.Empty);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (bindingList != null) bindingList.ListChanged -= OnListChanged;
                bindingList = null;
                CloseEditor();
            }
            base.Dispose(disposing);
        }
    }
}
