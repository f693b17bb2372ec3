/*
 * A DevExpress user control that shows saved term-structure templates as a tree and keeps them in
 * one JSON file under the user's BondData folder. The constructor builds the tree and loads the
 * file. After that, the in-memory module list is the tree's data source, and every save, delete or
 * modify rewrites the whole file from that list. Clicks record the node under the mouse and raise
 * events for the host to handle. Each instance adds itself to UserModuleService.UserModuleTrees
 * when created, removes itself when disposed, and calls UserModuleService.RefreshUserModuleTrees
 * after each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using LanraVel;
using CyriTo;
using DevExpress.XtraTreeList;
using TorroVan.BlockTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Data;
using DevExpress.XtraTreeList.Data;
using System.IO;
using TorroVan.Utils;

namespace RenmeDor
{
    public class UserModuleTree : XtraUserControl 
    {
        private TorroVan.BlockTreeList.TreeListBase _myTreeList = new TorroVan.BlockTreeList.TreeListBase();
        /// <summary>
        /// Holds the templates read from the file. The tree binds to this list, and the save,
        /// delete and modify paths change it in place before writing it back out.
        /// </summary>
        private List<TermStructureModule> _modules = new List<TermStructureModule>();
        private string dirPath = Path.Combine(Authentication.UserInfoDir, "BondData" + "\\");
        public const string TEMPLATE_FILE = "TeMpLaTe.edb";
        /// <summary>
        /// Ends with a backslash because paths are built by plain concatenation: BASE_PATH +
        /// TEMPLATE_FILE gives the user info directory, then BondData, then TeMpLaTe.edb.
        /// </summary>
        public static string BASE_PATH = Path.Combine(CyriTo.Authentication.UserInfoDir, "BondData" + "\\");
        private IContainer components;
        private TreeListColumn treeListColumnName;
        private TreeListColumn treeListColumnId;
        /// <summary>
        /// Set by left clicks and double clicks, cleared on delete, and exposed through CurrentNode
        /// so event handlers know which template was hit.
        /// </summary>
        private TreeListNode _currentNode = null;

        public delegate void ShowListMenuEventHandler();
        ShowListMenuEventHandler showRightMenuEvent;
        /// <summary>
        /// Raised on a single right click. The add and remove accessors lock on the control so that
        /// subscriptions made at the same time do not drop each other.
        /// </summary>
        public event ShowListMenuEventHandler ShowListMenuEvent
        {
            add
            {
                lock (this)
                {
                    showRightMenuEvent += value;
                }
            }


            remove
            {
                lock (this)
                {
                    showRightMenuEvent -= value;
                }
            }

        }


        ShowListMenuEventHandler showSelectModuleEvent;
        /// <summary>
        /// Raised on a double click, but only when the double click lands on a node.
        /// </summary>
        public event ShowListMenuEventHandler ShowSelectModuleEvent
        {
            add
            {
                lock (this)
                {
                    showSelectModuleEvent += value;
                }
            }


            remove
            {
                lock (this)
                {
                    showSelectModuleEvent -= value;
                }
            }

        }


        /// <summary>
        /// The tree must be built and added before RefreshData, because RefreshData binds data to
        /// _myTreeList.treeList.
        /// </summary>
        public UserModuleTree()
        {
            InitializeComponent();
            //树
            InitTreeList(_myTreeList);
            this.Controls.Add(_myTreeList);
            // 保存模板 uses Modules before the 我的模板 tab is first shown (Load), so the saved list is read now.
            RefreshData();

            // Registering here is paired with the removal in Dispose.
            UserModuleService.UserModuleTrees.Add(this);
        }

        public IApp App { get { return ServiceHelper.GetService<IApp>(); } }

        public List<TermStructureModule> Modules
        {
            get { return _modules; }
            set { _modules = value; }
        }


        #region 设置TreeList
        /// <summary>
        /// 设置TreeList
        /// </summary>
        private void InitTreeList(TorroVan.BlockTreeList.TreeListBase treeListBase)
        {
            //列
            treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            treeListColumnName.Caption = "name";
            treeListColumnName.FieldName = "Name";
            treeListColumnName.Name = "treeListColumnName";
            treeListColumnName.Visible = true;
            treeListColumnName.VisibleIndex = 0;

            treeListColumnId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            treeListColumnId.Caption = "treeListColumn2";
            treeListColumnId.FieldName = "Id";
            treeListColumnId.Name = "treeListColumnId";

            treeListBase.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            treeListBase.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
                this.treeListColumnName});
            treeListBase.Dock = System.Windows.Forms.DockStyle.Fill;
            // The tree is built from Id and PId fields. A module whose PId equals the RootValue of
            // a single space becomes a root node, and any other module nests under the module
            // whose Id matches its PId.
            treeListBase.treeList.KeyFieldName = "Id";
            treeListBase.Location = new System.Drawing.Point(0, 0);
            treeListBase.Name = "MyTreeList";
            treeListBase.treeList.OptionsBehavior.Editable = false;
            treeListBase.treeList.OptionsView.ShowColumns = false;
            treeListBase.treeList.OptionsView.ShowHorzLines = false;
            treeListBase.treeList.OptionsView.ShowIndentAsRowStyle = true;
            treeListBase.treeList.OptionsView.ShowIndicator = false;
            treeListBase.treeList.OptionsView.ShowVertLines = false;
            treeListBase.treeList.ParentFieldName = "PId";
            treeListBase.treeList.PreviewFieldName = "Name";
            treeListBase.treeList.RootValue = " ";
            treeListBase.Size = new System.Drawing.Size(244, 589);
            treeListBase.TabIndex = 0;

            treeListBase.treeList.MouseDoubleClick += treeList_MouseDoubleClick;
            treeListBase.treeList.MouseClick += treeList_MouseClick;
        }

        private void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // CalcHitInfo maps the client mouse position to a node. It returns no node on empty
            // space, which clears _currentNode and suppresses the event.
            TreeListHitInfo hit = _myTreeList.treeList.CalcHitInfo(new Point(e.X, e.Y));
            _currentNode = hit.Node;

            if (_currentNode == null)
            {
                return;
            }
            if (showSelectModuleEvent != null)
            {
                showSelectModuleEvent();
            }

        }

        private void treeList_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click raises the menu event without changing _currentNode, so the menu acts
            // on whichever node was last left-clicked or double-clicked.
            if (e.Clicks == 1 && e.Button == MouseButtons.Right)
            {
                if (showRightMenuEvent != null)
                {
                    showRightMenuEvent();
                }
            }

            if (e.Clicks > 0 && e.Button == MouseButtons.Left)
            {
                TreeListHitInfo hit = _myTreeList.treeList.CalcHitInfo(new Point(e.X, e.Y));
                _currentNode = hit.Node;
            }
            
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// 加载数据
        /// </summary>
        public void RefreshData()
        {
            string path = BASE_PATH + TEMPLATE_FILE;

            string jsontext = LocalJsonHelper.Instance.LoadLocalFileToJson(path);
            // If the text does not deserialize to a list, an empty list is used instead, so Count,
            // Add and RemoveAt still work later.
            _modules = JSONHelper.DeserializeObject<List<TermStructureModule>>(jsontext);
            if (_modules == null) _modules = new List<TermStructureModule>();
            if (_modules.Count == 0)
            {
                _myTreeList.treeList.DataSource = null;
            }
            else
            {
                _myTreeList.treeList.DataSource = _modules;
            }

            _myTreeList.treeList.RefreshDataSource();
            // Whichever branch ran above, this final assignment leaves the tree bound to the same
            // list instance that the other methods change.
            _myTreeList.treeList.DataSource = _modules;
        }

        #endregion

        #region 删除
        /// <summary>
        /// 删除节点
        /// </summary>
        public void DeleteModule(string name)
        {
            // Matches by name and removes only the first match, so duplicate names keep their
            // later entries. When nothing matches, the file is still rewritten and the success
            // message still shows.
            for (int i = 0; i < _modules.Count; i++)
            {
                if (_modules[i].Name == name)
                {
                    _modules.RemoveAt(i);
                    break;
                }
            }
            SaveIntoFile();
            App.ShowMessageBox("系统提示", "删除成功!", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.None);

            this._currentNode = null;

            UserModuleService.RefreshUserModuleTrees();
        }

        #endregion

        #region 保存
        /// <summary>
        /// 保存文件
        /// </summary>
        public void SaveModule(TermStructureModule module)
        {
            // New and existing templates are told apart by Id. When the Id is already present,
            // nothing is added and the list is written as it stands, so a different object with
            // the same Id is not stored.
            bool isNew = true;
            foreach (var m in _modules)
            {
                if (m.Id == module.Id)
                {
                    isNew = false;
                    break;
                }
            }
            if (isNew)
            {
                _modules.Add(module);
            }
            SaveIntoFile();
            App.ShowMessageBox("系统提示", "保存成功!", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.None);
            UserModuleService.RefreshUserModuleTrees();
        }

        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        public void ModifyModule()
        {
            // Assumes the caller has already edited objects inside Modules. This call only
            // persists them, confirms, and triggers the refresh.
            SaveIntoFile();
            App.ShowMessageBox("系统提示", "修改成功!", CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.None);
            UserModuleService.RefreshUserModuleTrees();
        }

        #endregion

        /// <summary>
        /// The file is read again each time the control loads, and the first root node becomes
        /// current, so a right-click menu has a target without a prior left click.
        /// </summary>
        private void UserModuleTree_Load(object sender, EventArgs e)
        {
            RefreshData();
            if (_myTreeList.treeList.Nodes.Count > 0)
            {
                _currentNode = _myTreeList.treeList.Nodes[0];
            }
        }

        /// <summary>
        /// Serializes the entire list and overwrites the template file, so the file always mirrors
        /// the in-memory list after each change.
        /// </summary>
        private void SaveIntoFile()
        {
            string path = BASE_PATH + TEMPLATE_FILE;
            string text = JSONHelper.SerializeObject(_modules);
            LocalJsonHelper.Instance.SaveJsonToLocal(text, path);
        }
        public TreeListNode CurrentNode
        {
            get { return _currentNode; }
            set { _currentNode = value; }
        }



        /// <summary>
        /// Releases the tree, clears the module list and unregisters from the service. Any
        /// exception thrown along the way is logged with its stack trace instead of propagating.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_myTreeList != null)
                {
                    _myTreeList.Dispose();
                    _myTreeList = null;
                }

                if (_modules != null)
                {
                    _modules.Clear();
                    _modules = null;
                }

                if (UserModuleService.UserModuleTrees.Contains(this))
                {
                    UserModuleService.UserModuleTrees.Remove(this);
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// Sets font-based scaling and wires the Load handler that reloads the data and selects the
        /// first node.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserModuleTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserModuleTree";
            this.Load += new System.EventHandler(this.UserModuleTree_Load);
            this.ResumeLayout(false);
        }
    }
}
