using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LanraVel;
using TalreRo.Data;
using TalreRo.SpecialCommon;
using TalreRo.Utrol;

namespace TalreRo.Controls.Items.Favorites
{
    /// <summary>
    /// 收藏夹管理: the favourites tree with 重命名 (rename the chosen entry) and 删除 (remove it, a folder with
    /// everything under it); the root folder "100" stays. Every change is written to the favourites file at once.
    /// </summary>
    public class FavoritsManager : CyriTo.EMBaseForm
    {
        private readonly CommonContant _commonContant;
        private readonly LoadSpecialData _loadSpecialData;
        private readonly SpecialTreeList _tree = new SpecialTreeList();
        private readonly TextEdit _name = new TextEdit();
        private readonly SimpleButton _rename = new SimpleButton();
        private readonly SimpleButton _delete = new SimpleButton();
        private readonly SimpleButton _close = new SimpleButton();

        public FavoritsManager(CommonContant commonContant, LoadSpecialData loadSpecialData)
        {
            _commonContant = commonContant;
            _loadSpecialData = loadSpecialData;
            Text = "收藏夹管理";
            Size = new Size(420, 480);
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 70 };
            _name.SetBounds(10, 8, 390, 24);
            _rename.Text = "重命名";
            _rename.SetBounds(10, 38, 80, 25);
            _delete.Text = "删除";
            _delete.SetBounds(100, 38, 80, 25);
            _close.Text = "关闭";
            _close.SetBounds(320, 38, 80, 25);
            bottom.Controls.AddRange(new Control[] { _name, _rename, _delete, _close });
            _tree.Dock = DockStyle.Fill;
            _tree.InitProperty();
            _tree.InitEvents();
            _tree.InitControl();
            _tree.EmKeyFieldName = "ID";
            _tree.EmDataMember = "Name";
            _tree.EmParentFieldName = "ParentID";
            _tree.EmKeyFieldCategory = "Category";
            Controls.Add(_tree);
            Controls.Add(bottom);
            _tree.treeList.FocusedNodeChanged += (s, e) => { BindingType bt = Selected; _name.Text = bt == null ? "" : bt.Name; };
            _rename.Click += (s, e) => Rename(Selected, _name.Text);
            _delete.Click += (s, e) => Delete(Selected);
            _close.Click += (s, e) => Close();
            Load += (s, e) => Reload();
        }

        private BindingType Selected
        {
            get { return _tree.treeList.FocusedNode == null ? null : _tree.treeList.GetDataRecordByNode(_tree.treeList.FocusedNode) as BindingType; }
        }

        private void Reload()
        {
            CommonContant.FavoritesBussiness.InitGetObject();
            _commonContant.FavFlags.Clear();
            _commonContant.FavFlags.AddRange(CommonContant.FavoritesBussiness.BindingTypes);
            _tree.EmListDataSource = new List<BindingType>(CommonContant.FavoritesBussiness.BindingTypes);
            _tree.IndexTreeListBind();
            _tree.treeList.ExpandAll();
        }

        /// <summary>
        /// Gives the entry a new (non-empty) name.
        /// </summary>
        public void Rename(BindingType bt, string name)
        {
            if (bt == null || string.IsNullOrEmpty(name = (name ?? "").Trim())) return;
            BindingType stored = CommonContant.FavoritesBussiness.BindingTypes.FirstOrDefault(b => b.ID == bt.ID);
            if (stored == null) return;
            stored.Name = name;
            Save();
        }

        /// <summary>
        /// Removes the entry and, for a folder, everything under it; the root folder "100" is kept.
        /// </summary>
        public void Delete(BindingType bt)
        {
            if (bt == null || bt.ID == "100") return;
            List<BindingType> all = CommonContant.FavoritesBussiness.BindingTypes;
            var gone = new HashSet<string> { bt.ID };
            bool added = true;
            while (added)
            {
                added = false;
                foreach (BindingType b in all)
                    if (b.ParentID != null && gone.Contains(b.ParentID) && gone.Add(b.ID)) added = true;
            }
            all.RemoveAll(b => gone.Contains(b.ID));
            Save();
        }

        private void Save()
        {
            System.IO.File.WriteAllText(CommonContant.FavoritesDir, FavoritesBussiness.Serialize(CommonContant.FavoritesBussiness.BindingTypes));
            Reload();
        }
    }
}
