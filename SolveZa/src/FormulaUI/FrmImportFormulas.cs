/*
 * A modal picker that reads every formula from the native formula database, shows them in three
 * tree views, previews the selected formula's source text and hands the chosen formula back
 * through ImportResult. The constructor fills all trees once through InitTree. The "all" tree
 * groups formulas by type only, so formulas sit at depth 1, while the system and user trees group
 * by type and then subtype, so formulas sit at depth 2, and keep only formulas whose flag text
 * contains "[S]" or "[U]". Every handler fetches the formula again by type id and name, so the
 * node Tag values set in InitTree are the contract they share. OK or a double-click on a formula
 * stores the result, sets DialogResult to OK and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using LorreNor;
using DalsaVexDataCore;
using DalsaVexDataIO;


namespace SolveZa.FormulaUI
{
    public partial class FrmImportFormulas : CyriTo.EMBaseForm
    {
        /// <summary>
        /// Only its FormulaDict is read, to supply the type and subtype hierarchy that the trees
        /// are built from.
        /// </summary>
        private DataCenterCore _dc;
        //导入的公式
        private Formula _importResult;
        public FrmImportFormulas()
        {
            InitializeComponent();
            _dc = DataCenterCore.CreateInstance();
            // The all-formulas tab opens first even though it sits second among the tabs; InitTree
            // must follow InitializeComponent because it fills the tree views created there.
            tabControl1.SelectTab(tpageAll);
            InitTree();
        }

        /// <summary>
        /// Set only when a formula is confirmed; after a cancel it keeps its previous value, so
        /// callers should check DialogResult before reading it.
        /// </summary>
        public Formula ImportResult
        {
            get { return _importResult; }
            set { _importResult = value; }
        }

        /// <summary>
        /// Loads the formulas into a list, then builds each tree from the dictionary's types by
        /// testing every formula against every type (and every subtype for the filtered trees).
        /// </summary>
        private void InitTree()
        {
            // Formulas are fetched by index from 0 to count - 1; with a count of zero every type
            // and subtype node is still added, just with no children.
            int formulaCount = DllImportHelper.GetDbFormulaCount();
            List<Formula> formulaArray = new List<Formula>();
            for (int i = 0; i < formulaCount; i++)
            {
                Formula tmpf = new Formula();
                DllImportHelper.GetDbFormula(i, ref tmpf);
                formulaArray.Add(tmpf);
            }
            tvAllFormulas.Nodes.Clear();
            tvSystemFormulas.Nodes.Clear();
            tvUserFormulas.Nodes.Clear();
            FormulaDict formuladict = _dc.FormulaDict;
            foreach (FormulaDict.FormulaType ft in formuladict.FormulaTypes)
            {
                TreeNode tn = new TreeNode();
                tn.Text = ft.Name;
                // Type nodes carry the type id in Tag and formula nodes carry the bare name; the
                // handlers convert the type Tag with Convert.ToInt32 and pass both to
                // GetDbFormulaByName.
                tn.Tag = ft.Id;
                foreach (Formula f in formulaArray)
                {
                    if (f.type == ft.Id)
                    {
                        TreeNode subTn = new TreeNode();
                        // The displayed text joins name and description with a space, while Tag
                        // keeps only the name so the lookup does not depend on the description.
                        subTn.Text = f.name + " " + f.des;
                        subTn.Tag = f.name;
                        tn.Nodes.Add(subTn);
                    }
                }
                tvAllFormulas.Nodes.Add(tn);
            }
            //加载系统公式
            foreach (FormulaDict.FormulaType ft in formuladict.FormulaTypes)
            {
                TreeNode tn = new TreeNode();
                tn.Text = ft.Name;
                tn.Tag = ft.Id;
                foreach (FormulaDict.FormulaSubType fst in ft.SubTypes)
                {
                    TreeNode tnsub = new TreeNode();
                    tnsub.Text = fst.Name;
                    tnsub.Tag = fst.Id;
                    foreach (Formula f in formulaArray)
                    {
                        string flag = Marshal.PtrToStringAnsi(f.flag);
                        // A formula needs a matching type and subtype to appear here; one whose
                        // subtype matches none of its type's subtypes shows only in the all tree,
                        // and one whose flag holds both markers shows in both filtered trees.
                        if (f.type == ft.Id && f.subtype == fst.Id && flag.Contains("[S]"))
                        {
                            TreeNode subTn = new TreeNode();
                            subTn.Text = f.name + " " + f.des;
                            subTn.Tag = f.name;
                            tnsub.Nodes.Add(subTn);
                        }
                    }
                    // Subtype nodes are added even when no formula matched them.
                    tn.Nodes.Add(tnsub);
                }
                tvSystemFormulas.Nodes.Add(tn);
            }
            //装载用户公式
            foreach (FormulaDict.FormulaType ft in formuladict.FormulaTypes)
            {
                TreeNode tn = new TreeNode();
                tn.Text = ft.Name;
                tn.Tag = ft.Id;
                foreach (FormulaDict.FormulaSubType fst in ft.SubTypes)
                {
                    TreeNode tnsub = new TreeNode();
                    tnsub.Text = fst.Name;
                    tnsub.Tag = fst.Id;
                    foreach (Formula f in formulaArray)
                    {
                        string flag = Marshal.PtrToStringAnsi(f.flag);
                        if (f.type == ft.Id && f.subtype == fst.Id && flag.Contains("[U]"))
                        {
                            TreeNode subTn = new TreeNode();
                            subTn.Text = f.name + " " + f.des;
                            subTn.Tag = f.name;
                            tnsub.Nodes.Add(subTn);
                        }
                    }
                    tn.Nodes.Add(tnsub);
                }
                tvUserFormulas.Nodes.Add(tn);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Each tab page holds exactly one tree view as its first control, so this picks the
            // tree on the active tab.
            TreeView tv = (TreeView)(tabControl1.SelectedTab.Controls[0]);
            if (tabControl1.SelectedTab == tpageAll)
            {
                // In the all tree, level 1 is a formula node whose parent is the type node.
                if (tv.SelectedNode != null && tv.SelectedNode.Level == 1)
                {
                    Formula f = new Formula();
                    DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvAllFormulas.SelectedNode.Parent.Tag), tvAllFormulas.SelectedNode.Tag.ToString(), ref f);
                    ImportResult = f;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    MessageBox.Show("请选择一个公式");
                }
            }
            else
            {
                // In the system and user trees, level 2 is a formula node: for example type node,
                // then subtype node, then formula, so Parent.Parent holds the type id.
                if (tv.SelectedNode != null && tv.SelectedNode.Level == 2)
                {
                    Formula f = new Formula();
                    DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tv.SelectedNode.Parent.Parent.Tag), tv.SelectedNode.Tag.ToString(), ref f);
                    ImportResult = f;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    MessageBox.Show("请选择一个公式");
                }
            }
        }

        /// <summary>
        /// Closes without touching ImportResult.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same rule and lookup as OK on the system tab; double-clicks on type or subtype nodes are
        /// ignored here.
        /// </summary>
        private void tvSystemFormulas_DoubleClick(object sender, EventArgs e)
        {
            if (tvSystemFormulas.SelectedNode != null && tvSystemFormulas.SelectedNode.Level == 2)
            {
                Formula f = new Formula();
                DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvSystemFormulas.SelectedNode.Parent.Parent.Tag), tvSystemFormulas.SelectedNode.Tag.ToString(), ref f);
                ImportResult = f;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Same rule and lookup as OK on the all tab, where formulas sit at level 1.
        /// </summary>
        private void tvAllFormulas_DoubleClick(object sender, EventArgs e)
        {
            if (tvAllFormulas.SelectedNode != null && tvAllFormulas.SelectedNode.Level == 1)
            {
                Formula f = new Formula();
                DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvAllFormulas.SelectedNode.Parent.Tag), tvAllFormulas.SelectedNode.Tag.ToString(), ref f);
                ImportResult = f;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Same rule and lookup as OK on the user tab.
        /// </summary>
        private void tvUserFormulas_DoubleClick(object sender, EventArgs e)
        {
            if (tvUserFormulas.SelectedNode != null && tvUserFormulas.SelectedNode.Level == 2)
            {
                Formula f = new Formula();
                DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvUserFormulas.SelectedNode.Parent.Parent.Tag), tvUserFormulas.SelectedNode.Tag.ToString(), ref f);
                ImportResult = f;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// All three trees share txtSource, so switching tabs keeps the last preview until a new
        /// node is selected in the visible tree.
        /// </summary>
        private void tvSystemFormulas_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if(tvSystemFormulas.SelectedNode!=null&&tvSystemFormulas.SelectedNode.Level==2)
            {
                Formula fm = new Formula();
                DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvSystemFormulas.SelectedNode.Parent.Parent.Tag), tvSystemFormulas.SelectedNode.Tag.ToString(), ref fm);
                // The source text comes back as a native pointer and is read as an ANSI string.
                txtSource.Text = Marshal.PtrToStringAnsi(fm.src);
            }
            else
            {
                // Type and subtype nodes clear the preview.
                txtSource.Text = string.Empty;
            }
        }

        /// <summary>
        /// Uses the depth-1 rule of the all tree, with the type id read from the direct parent.
        /// </summary>
        private void tvAllFormulas_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvAllFormulas.SelectedNode != null && tvAllFormulas.SelectedNode.Level == 1)
            {
                Formula fm = new Formula();
                DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvAllFormulas.SelectedNode.Parent.Tag), tvAllFormulas.SelectedNode.Tag.ToString(), ref fm);
                txtSource.Text = Marshal.PtrToStringAnsi(fm.src);
            }
            else
            {
                txtSource.Text = string.Empty;
            }
        }

        /// <summary>
        /// Mirrors the system-tree preview for the user tree, using the depth-2 rule.
        /// </summary>
        private void tvUserFormulas_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvUserFormulas.SelectedNode != null && tvUserFormulas.SelectedNode.Level == 2)
            {
                Formula fm = new Formula();
                DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvUserFormulas.SelectedNode.Parent.Parent.Tag), tvUserFormulas.SelectedNode.Tag.ToString(), ref fm);
                txtSource.Text = Marshal.PtrToStringAnsi(fm.src);
            }
            else
            {
                txtSource.Text = string.Empty;
            }
        }
    }
}
