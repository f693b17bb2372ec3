/*
 * Presents the formulas stored in the formula database as three trees (all, system-flagged,
 * user-flagged) and lets the user create, edit, delete, export, import or pick them. InitTree
 * reads every formula through DllImportHelper and groups it under the type and subtype lists of
 * the shared DataCenterCore dictionary; it runs again after each create, delete or import. Button
 * and double-click handlers map the selected tree node back to a type Id and formula name, then
 * reload the full record with GetDbFormulaByName. A picked formula reaches the caller through the
 * OnTransportFormula event, and one lazily built Scintilla editor is handed to every
 * FrmFormulaEditor this form opens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

using LorreNor;
using ScintillaNET;
using DalsaVexDataCore;
using DalsaVexDataIO;

using CyriTo;

namespace SolveZa.FormulaUI
{
    public partial class FrmFormulaList : EMBaseForm
    {

        /// <summary>
        /// Signature of the callback that receives the formula the user picks with OK or a
        /// double-click.
        /// </summary>
        public delegate void TransportFormula(Formula f);

        /// <summary>
        /// Explicit accessors keep the handlers in the private _transportFormula field, so the
        /// handlers here can test that field for null before raising it.
        /// </summary>
        public event TransportFormula OnTransportFormula
        {
            add { _transportFormula += value; }
            remove { _transportFormula -= value; }
        }

        /// <summary>
        /// Shared data center supplying the formula type tree and the function dictionary used for
        /// call tips.
        /// </summary>
        private DataCenterCore _dc;
        /// <summary>
        /// Backing field for FormulaScintilla; it stays null until the property getter first runs
        /// or a caller assigns an editor.
        /// </summary>
        private Scintilla _formulaScintilla;
        private TransportFormula _transportFormula;

        /// <summary>
        /// Lazily creates the editor on first read, so every FrmFormulaEditor opened from this form
        /// gets the same control and its settings. A caller may assign its own editor, which is
        /// then reused instead.
        /// </summary>
        public Scintilla FormulaScintilla
        {
            get
            {
                if (_formulaScintilla == null)
                {
                    _formulaScintilla = CreateScintilla();
                }
                return _formulaScintilla;
            }
            set { _formulaScintilla = value; }
        }

        public FrmFormulaList()
        {
            // Must run before the following lines, because they use the controls it creates.
            InitializeComponent();
            _dc = DataCenterCore.CreateInstance();
            btnSetting.Visible = false;
            // Opens on the all-formulas tab. The new, edit and delete handlers look up formula
            // nodes at depth 1 on this tab and depth 2 on the other two.
            tabControl1.SelectTab(tpageAll);
            InitTree();
        }

        /// <summary>
        /// Rebuilds all three trees from scratch. Type nodes carry the type Id in Tag and subtype
        /// nodes the subtype Id, while formula nodes carry the formula name and show name plus
        /// description. A formula whose type is not in FormulaTypes appears in no tree.
        /// </summary>
        private void InitTree()
        {
            // Reads every formula once by index, so the three passes below filter one list instead
            // of querying the database per node.
            int count = DllImportHelper.GetDbFormulaCount();
            List<Formula> formulaList = new List<Formula>();
            for (int i = 0; i < count; i++)
            {
                Formula fla = new Formula();
                DllImportHelper.GetDbFormula(i, ref fla);
                formulaList.Add(fla);
            }
            // Clearing first keeps repeated calls, after each create, delete or import, from
            // stacking duplicate nodes.
            tvAllFormulas.Nodes.Clear();
            tvSystemFormulas.Nodes.Clear();
            tvUserFormulas.Nodes.Clear();
            FormulaDict fd = _dc.FormulaDict;
            // All tab: two levels, type then formula. Subtype and flag are ignored, so every
            // formula whose type matches appears here, even one flagged as neither system nor
            // user.
            foreach (FormulaDict.FormulaType type in fd.FormulaTypes)
            {
                TreeNode typeNode = new TreeNode();
                typeNode.Text = type.Name;
                typeNode.Tag = type.Id;
                foreach (Formula formula in formulaList)
                {
                    if (formula.type == type.Id)
                    {
                        TreeNode formulaNode = new TreeNode();
                        formulaNode.Text = formula.name + " " + formula.des;
                        formulaNode.Tag = formula.name;
                        typeNode.Nodes.Add(formulaNode);
                    }
                }
                tvAllFormulas.Nodes.Add(typeNode);
            }

            // System tab: three levels, type, subtype, formula. Only formulas whose flag text
            // contains "[S]" are kept. Subtype nodes are added even when no formula matches, so
            // empty branches still show.
            foreach (FormulaDict.FormulaType type in fd.FormulaTypes)
            {
                TreeNode typeNode = new TreeNode();
                typeNode.Text = type.Name;
                typeNode.Tag = type.Id;
                foreach(FormulaDict.FormulaSubType subType in type.SubTypes)
                {
                    TreeNode subTypeNode = new TreeNode();
                    subTypeNode.Text = subType.Name;
                    subTypeNode.Tag = subType.Id;
                    foreach (Formula formula in formulaList)
                    {
                        // The flag is an unmanaged ANSI string pointer on the Formula struct and
                        // is turned into a managed string before the substring test.
                        string flag = Marshal.PtrToStringAnsi(formula.flag);
                        if (formula.type == type.Id && formula.subtype==subType.Id && flag.Contains("[S]"))
                        {
                            TreeNode formulaNode = new TreeNode();
                            formulaNode.Text = formula.name + " " + formula.des;
                            formulaNode.Tag = formula.name;
                            subTypeNode.Nodes.Add(formulaNode);
                        }
                    }
                    typeNode.Nodes.Add(subTypeNode);
                }
                tvSystemFormulas.Nodes.Add(typeNode);
            }

            // User tab: same three-level layout as the system tab, keeping formulas whose flag
            // contains "[U]".
            foreach (FormulaDict.FormulaType type in fd.FormulaTypes)
            {
                TreeNode typeNode = new TreeNode();
                typeNode.Text = type.Name;
                typeNode.Tag = type.Id;
                foreach (FormulaDict.FormulaSubType subType in type.SubTypes)
                {
                    TreeNode subTypeNode = new TreeNode();
                    subTypeNode.Text = subType.Name;
                    subTypeNode.Tag = subType.Id;
                    foreach (Formula formula in formulaList)
                    {
                        string flag = Marshal.PtrToStringAnsi(formula.flag);
                        if (formula.type == type.Id && formula.subtype == subType.Id && flag.Contains("[U]"))
                        {
                            TreeNode formulaNode = new TreeNode();
                            formulaNode.Text = formula.name + " " + formula.des;
                            formulaNode.Tag = formula.name;
                            subTypeNode.Nodes.Add(formulaNode);
                        }
                    }
                    typeNode.Nodes.Add(subTypeNode);
                }
                tvUserFormulas.Nodes.Add(typeNode);
            }
        }

        /// <summary>
        /// Works out which formula type the new formula should get from the current selection,
        /// opens the editor with a cleared text, and rebuilds the trees if the editor returns OK.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            FormulaDict.FormulaType ftype = new FormulaDict.FormulaType();
            // Each tab page holds one TreeView as its first control, which is what this cast
            // relies on.
            TreeView tvFormulas = (TreeView)tabControl1.SelectedTab.Controls[0];
            if (tvFormulas.SelectedNode == null)
            {
                // With nothing selected the first dictionary type is used. This needs FormulaTypes
                // to be non-empty.
                ftype = _dc.FormulaDict.FormulaTypes[0];
            }
            else
            {
                if (tabControl1.SelectedTab == tpageAll)
                {
                    // On the all tab a depth-0 node is itself a type node; any deeper node is a
                    // formula whose parent holds the type Id.
                    if (tvFormulas.SelectedNode.Level == 0)
                    {
                        ftype = _dc.FormulaDict.FormulaTypes.FindLast(
                            delegate(FormulaDict.FormulaType b) { return (b.Id == Convert.ToInt32(Convert.ToInt32(tvFormulas.SelectedNode.Tag))); });
                    }
                    else
                    {
                        ftype = _dc.FormulaDict.FormulaTypes.FindLast(
                            delegate(FormulaDict.FormulaType b) { return (b.Id == Convert.ToInt32(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Tag))); });
                    }
                }
                else
                {
                    // On the system and user tabs the type Id sits at depth 0, one level up from a
                    // subtype node, or two levels up from a formula node. For example, selecting a
                    // formula at depth 2 reads SelectedNode.Parent.Parent.Tag.
                    if (tvFormulas.SelectedNode.Level == 0)
                    {
                        ftype = _dc.FormulaDict.FormulaTypes.FindLast(
                            delegate(FormulaDict.FormulaType b) { return (b.Id == Convert.ToInt32(Convert.ToInt32(tvFormulas.SelectedNode.Tag))); });
                    }
                    else if (tvFormulas.SelectedNode.Level == 1)
                    {
                        ftype = _dc.FormulaDict.FormulaTypes.FindLast(
                            delegate(FormulaDict.FormulaType b) { return (b.Id == Convert.ToInt32(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Tag))); });
                    }
                    else
                    {
                        ftype = _dc.FormulaDict.FormulaTypes.FindLast(
                            delegate(FormulaDict.FormulaType b) { return (b.Id == Convert.ToInt32(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Parent.Tag))); });
                    }
                }
            }

            FrmFormulaEditor feditor = new FrmFormulaEditor();
            // Clears the shared editor so text from an earlier edit does not carry into the new
            // formula.
            FormulaScintilla.Text = String.Empty;
            feditor.SetScintilla(this.FormulaScintilla);
            feditor.SetFormulaType(ftype);
            if (feditor.ShowDialog() == DialogResult.OK)
            {
                InitTree();
            }
            feditor.Dispose();
        }

        /// <summary>
        /// Opens the selected formula in the editor after an optional password check. It needs a
        /// formula node selected: depth 1 on the all tab, depth 2 elsewhere. Otherwise it shows a
        /// prompt and stops.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            TreeView tvFormulas = (TreeView)tabControl1.SelectedTab.Controls[0];
            Formula temp = new Formula();
            FormulaDict.FormulaType ftype = new FormulaDict.FormulaType();
            if (tabControl1.SelectedTab == tpageAll)
            {
                if (tvFormulas.SelectedNode != null && tvFormulas.SelectedNode.Level == 1)
                {
                    // The lookup key is the parent type Id plus the formula name kept in the node
                    // Tag. The full record, including password and source pointers, is filled into
                    // temp.
                    DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Tag), tvFormulas.SelectedNode.Tag.ToString(),ref temp);
                    ftype = _dc.FormulaDict.FormulaTypes.FindLast(
                            delegate(FormulaDict.FormulaType b) { return (b.Id == Convert.ToInt32(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Tag))); });
                }
                else
                {
                    MessageBox.Show("请选择一个公式");
                    return;
                }
            }
            else
            {
                if (tvFormulas.SelectedNode != null && tvFormulas.SelectedNode.Level == 2)
                {
                    DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Parent.Tag), tvFormulas.SelectedNode.Tag.ToString(), ref temp);
                    ftype = _dc.FormulaDict.FormulaTypes.FindLast(
                            delegate(FormulaDict.FormulaType b) { return (b.Id == Convert.ToInt32(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Parent.Tag))); });
                }
                else
                {
                    MessageBox.Show("请选择一个公式");
                    return;
                }
            }
            // A non-empty stored password must be confirmed in FrmCheckPassword before the editor
            // opens. Cancelling or failing that dialog ends the handler with nothing opened.
            string checkpwd = Marshal.PtrToStringAnsi(temp.password);
            if (!string.IsNullOrEmpty(checkpwd))
            {
                FrmCheckPassword fcpwd = new FrmCheckPassword();
                fcpwd.SecretText = checkpwd;
                if(fcpwd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            FrmFormulaEditor feditor = new FrmFormulaEditor();
            feditor.SetScintilla(this.FormulaScintilla);
            feditor.SetFormulaType(ftype);
            // Unlike btnNew, the editor is not cleared here; SetFormula supplies the existing
            // record to edit.
            feditor.SetFormula(temp);
            feditor.ShowDialog();
            feditor.Dispose();
        }

        /// <summary>
        /// Deletes the selected formula by its fid, then rebuilds the trees. It reloads the record
        /// first so the "[S]" flag can be checked, and formulas flagged as system are refused with
        /// a message.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tpageAll)
            {
                TreeView tvFormulas = (TreeView)tabControl1.SelectedTab.Controls[0];
                if (tvFormulas.SelectedNode != null && tvFormulas.SelectedNode.Level == 1)
                {
                    Formula temp = new Formula();
                    DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Tag), tvFormulas.SelectedNode.Tag.ToString(), ref temp);
                    string flag = Marshal.PtrToStringAnsi(temp.flag);
                    if (flag.Contains("[S]"))
                    {
                        MessageBox.Show("系统公式不允许删除");
                        return;
                    }
                    DllImportHelper.DeleteFormulaFromDB(temp.fid);
                    InitTree();
                }
                else
                {
                    MessageBox.Show("请选择一个公式");
                }
            }
            else
            {
                // System and user tabs place formulas one level deeper, so the type Id comes from
                // the grandparent node.
                TreeView tvFormulas = (TreeView)tabControl1.SelectedTab.Controls[0];
                if (tvFormulas.SelectedNode != null && tvFormulas.SelectedNode.Level == 2)
                {
                    Formula fla = new Formula();
                    DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Parent.Tag), tvFormulas.SelectedNode.Tag.ToString(), ref fla);
                    string flag = Marshal.PtrToStringAnsi(fla.flag);
                    if (flag.Contains("[S]"))
                    {
                        MessageBox.Show("系统公式不允许删除");
                        return;
                    }
                    // Deletion goes by database id rather than by name, so the reload above is
                    // required to obtain fid.
                    DllImportHelper.DeleteFormulaFromDB(fla.fid);
                    InitTree();
                }
                else
                {
                    MessageBox.Show("请选择一个公式");
                }
            }
        }

        /// <summary>
        /// Raises OnTransportFormula with the selected formula when a formula node is selected and
        /// a handler is attached. The form then closes in every case, even when a type or subtype
        /// node was selected and nothing was sent.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            TreeView tvFormulas = (TreeView)tabControl1.SelectedTab.Controls[0];
            if (tvFormulas.SelectedNode != null)
            {
                Formula f = new Formula();
                if (tabControl1.SelectedTab == tpageAll)
                {
                    if (tvFormulas.SelectedNode.Level == 1)
                    {
                        DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Tag), tvFormulas.SelectedNode.Tag.ToString(), ref f);
                        if (_transportFormula != null)
                        {
                            _transportFormula(f);
                        }
                    }
                }
                else
                {
                    if (tvFormulas.SelectedNode.Level == 2)
                    {
                        DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Parent.Tag), tvFormulas.SelectedNode.Tag.ToString(), ref f);
                        if (_transportFormula != null)
                        {
                            _transportFormula(f);
                        }
                    }
                }
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes the selected formula to a .fml file. The compound condition allows only formula
        /// nodes: depth 1 on the all tab, depth 2 on the others. Any other selection falls through
        /// to the prompt after the if block.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            TreeView tvFormulas = (TreeView)tabControl1.SelectedTab.Controls[0];
            if (tvFormulas.SelectedNode != null)
            {
                if ( (tabControl1.SelectedTab==tpageAll && tvFormulas.SelectedNode.Level==1) ||
                     (tabControl1.SelectedTab!=tpageAll && tvFormulas.SelectedNode.Level ==2) )
                {
                    Formula f = new Formula();
                    if (tabControl1.SelectedTab == tpageAll)
                    {
                        DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Tag), tvFormulas.SelectedNode.Tag.ToString(), ref f);
                    }
                    else
                    {
                        DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvFormulas.SelectedNode.Parent.Parent.Tag), tvFormulas.SelectedNode.Tag.ToString(), ref f);
                    }
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.AddExtension = true;
                    sfd.DefaultExt = "fml";
                    sfd.Filter = "公式文件(*.fml)|";
                    // The formula name is offered as the default file name, and AddExtension with
                    // DefaultExt adds ".fml" when the user types none.
                    sfd.FileName = f.name;
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        DllImportHelper.ExportFormula(ref f, sfd.FileName, string.Empty);
                    }
                    // Returning here skips the trailing prompt, whether or not the save dialog was
                    // confirmed.
                    return;
                }
            }
            MessageBox.Show("请选择一个公式");
        }

        /// <summary>
        /// Imports a .fml file chosen by the user. On success the trees are rebuilt; on failure the
        /// text left in err_info is shown.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog opd = new OpenFileDialog();
            opd.AddExtension = true;
            opd.DefaultExt = "fml";
            opd.Filter = "公式文件(*.fml)|";
            if (opd.ShowDialog() == DialogResult.OK)
            {
                // err_info starts as a 1024-character string decoded from a 1024-byte buffer
                // before it is passed by reference to ImportFormula, which can replace it with
                // error text.
                byte[] buff = new byte[1024];
                string err_info = System.Text.Encoding.Default.GetString(buff);
                if (!DllImportHelper.ImportFormula(opd.FileName, ref err_info))
                {
                    MessageBox.Show(err_info);
                }
                else
                {
                    InitTree();
                }
            }
        }

        /// <summary>
        /// Convenience overload that always saves as a new record.
        /// </summary>
        private void SaveFormula(SerializeFormula temp, Formula f)
        {
            SaveFormula(temp, f, false);
        }

        /// <summary>
        /// Copies a SerializeFormula into the interop Formula struct and saves it, rebuilding the
        /// trees if the save reports success. When overload is true the source fid is kept so an
        /// existing record is targeted; otherwise fid is set to -1. Any exception is logged and not
        /// rethrown.
        /// </summary>
        private void SaveFormula(SerializeFormula temp, Formula f, bool overload)
        {
            try
            {
                if (overload)
                {
                    f.fid = temp.fid;
                }
                else
                {
                    f.fid = -1;
                }
                f.des = temp.des;
                f.drawtype = temp.drawtype;
                // String fields are placed in unmanaged ANSI memory because the Formula struct
                // holds them as pointers for the native call.
                f.flag = Marshal.StringToHGlobalAnsi(temp.flag);
                f.help = Marshal.StringToHGlobalAnsi(temp.help);
                f.name = temp.name;
                f.paracount = temp.paracount;
                // Parameters are first copied into a managed array of structs, then marshalled one
                // by one into a single block. With paracount 3 the block is three times the size
                // of FormulaPara.
                FormulaPara[] para = new FormulaPara[temp.paracount];
                for (int i = 0; i < temp.paracount; i++)
                {
                    para[i].name = temp.para[i].name;
                    para[i].maxvalue = temp.para[i].maxvalue;
                    para[i].minvalue = temp.para[i].minvalue;
                    para[i].defvalue = temp.para[i].defvalue;
                    para[i].step = temp.para[i].step;
                    para[i].uservalue = temp.para[i].uservalue;
                }
                int paraSize = Marshal.SizeOf(typeof(FormulaPara));
                IntPtr pt = Marshal.AllocHGlobal(paraSize * temp.paracount);
                for (int i = 0; i < temp.paracount; i++)
                {
                    // Each struct goes to base + i * paraSize. The 64-bit arithmetic keeps the
                    // offset from overflowing an int on large address spaces. False means no old
                    // contents are freed at the target.
                    Marshal.StructureToPtr(para[i], new IntPtr(pt.ToInt64() + (long)i * paraSize), false);
                }
                f.para = pt;
                f.paramtip = Marshal.StringToHGlobalAnsi(temp.paramtip);
                f.password = Marshal.StringToHGlobalAnsi(temp.password);
                f.src = Marshal.StringToHGlobalAnsi(temp.src);
                f.subtype = temp.subtype;
                f.type = temp.type;
                f.ynum = temp.ynum;
                // The y and y2 values are copied only when their counts are positive. With a count
                // of 0 the field keeps whatever f already held.
                if (f.ynum > 0)
                {
                    f.y = temp.y;
                }
                f.y2num = temp.y2num;
                if (f.y2num > 0)
                {
                    f.y2 = temp.y2;
                }
                if (DllImportHelper.SaveFormulaToDB(ref f))
                {
                    InitTree();
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Double-clicking a formula node at depth 2 sends it to the subscriber without closing the
        /// form. The depth test ignores type and subtype nodes, and nothing is loaded when no
        /// handler is attached.
        /// </summary>
        private void tvSystemFormulas_DoubleClick(object sender, EventArgs e)
        {
            if (tvSystemFormulas.SelectedNode != null && tvSystemFormulas.SelectedNode.Level == 2 && _transportFormula!=null)
            {
                Formula f = new Formula();
                DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvSystemFormulas.SelectedNode.Parent.Parent.Tag), tvSystemFormulas.SelectedNode.Tag.ToString(), ref f);
                _transportFormula(f);
            }
        }

        /// <summary>
        /// All-tab version of the double-click pick, where formula nodes sit at depth 1 under their
        /// type node.
        /// </summary>
        private void tvAllFormulas_DoubleClick(object sender, EventArgs e)
        {
            if (tvAllFormulas.SelectedNode != null && tvAllFormulas.SelectedNode.Level == 1 && _transportFormula != null)
            {
                Formula f = new Formula();
                DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvAllFormulas.SelectedNode.Parent.Tag), tvAllFormulas.SelectedNode.Tag.ToString(), ref f);
                _transportFormula(f);
            }
        }

        /// <summary>
        /// User-tab version, matching the system-tab handler with formulas at depth 2.
        /// </summary>
        private void tvUserFormulas_DoubleClick(object sender, EventArgs e)
        {
            if (tvUserFormulas.SelectedNode != null && tvUserFormulas.SelectedNode.Level == 2 && _transportFormula != null)
            {
                Formula f = new Formula();
                DllImportHelper.GetDbFormulaByName(Convert.ToInt32(tvUserFormulas.SelectedNode.Parent.Parent.Tag), tvUserFormulas.SelectedNode.Tag.ToString(), ref f);
                _transportFormula(f);
            }
        }



        /// <summary>
        /// Builds the formula editor: cpp lexing with a custom configuration file, case-insensitive
        /// autocomplete, a call-tip and completion handler on typed characters, and Alt+Right to
        /// open the completion list.
        /// </summary>
        private Scintilla CreateScintilla()
        {
            Scintilla scintillaNet = new Scintilla();

            // The configuration file is taken from the program's configuration directory and
            // presumably supplies the autocomplete list sorted just below.
            scintillaNet.ConfigurationManager.CustomLocation = PathUtilities.CfgPath+"formulaui.xml";
            scintillaNet.ConfigurationManager.Language="cpp";
            scintillaNet.AutoComplete.AutoHide = true;
            scintillaNet.AutoComplete.CancelAtStart = true;
            scintillaNet.AutoComplete.AutomaticLengthEntered = true;
            scintillaNet.AutoComplete.DropRestOfWord = true;
            scintillaNet.AutoComplete.IsCaseSensitive = false;
            scintillaNet.AutoComplete.SingleLineAccept = false;
            scintillaNet.AutoComplete.List.Sort();
            scintillaNet.CharAdded += new EventHandler<CharAddedEventArgs>(scintilla_CharAdded);

            scintillaNet.PreviewKeyDown += new PreviewKeyDownEventHandler(ScintillaPreviewKeyDown);

            scintillaNet.Dock = DockStyle.Fill;
            scintillaNet.Scrolling.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            scintillaNet.BringToFront();

            // Margin 0 is hidden, leaving margin 1, 20 pixels wide, for line numbers.
            scintillaNet.Margins.Margin0.Width = 0;
            scintillaNet.Margins.Margin0.Type = MarginType.Symbol;
            scintillaNet.Margins.Margin1.Width = 20;
            scintillaNet.Margins.Margin1.Type = MarginType.Number;
            scintillaNet.Margins.FoldMarginColor = scintillaNet.BackColor;
            scintillaNet.IsBraceMatching = true;

            // Uses the system ANSI code page, matching the ANSI strings the formula source travels
            // in.
            scintillaNet.Encoding = Encoding.Default;
            // Style 32 is Scintilla's default style. Its font and size must be set before
            // StyleClearAll, which copies the default style onto every other style.
            scintillaNet.NativeInterface.StyleSetFont(32, "宋体");
            scintillaNet.NativeInterface.StyleSetSize(32, 12);
            
            // Colours are assigned after the clear because StyleClearAll would otherwise reset
            // them to the default style.
            scintillaNet.NativeInterface.StyleClearAll();
            scintillaNet.NativeInterface.StyleSetFore(1, ColorToInt(Color.FromArgb(80, 240, 60)));
            scintillaNet.NativeInterface.StyleSetFore(2, ColorToInt(Color.FromArgb(80, 240, 60)));
            scintillaNet.NativeInterface.StyleSetFore(3, ColorToInt(Color.FromArgb(80, 240, 60)));
            scintillaNet.NativeInterface.StyleSetFore(4, ColorToInt(Color.FromArgb(255, 0, 255)));
            scintillaNet.NativeInterface.StyleSetFore(5, ColorToInt(Color.FromArgb(128, 0, 0)));
            scintillaNet.NativeInterface.StyleSetFore(16, ColorToInt(Color.FromArgb(255, 128, 0)));
            scintillaNet.NativeInterface.StyleSetFore(10, ColorToInt(Color.FromArgb(255, 0, 255)));
            
            return scintillaNet;
        }

        /// <summary>
        /// On '(' it shows a call tip for a known function; for any other character it offers
        /// completions for the word being typed.
        /// </summary>
        private void scintilla_CharAdded(object sender, CharAddedEventArgs e)
        {
            Scintilla scintillaNet = sender as Scintilla;
            if (scintillaNet == null)
            {
                return;
            }
            switch (e.Ch)
            {
                case '(':
                    // We've entered a function, so show the call tip
                    string word = scintillaNet.GetWordFromPosition(scintillaNet.CurrentPos - 1);
                    if (word.Length < 2)
                    {
                        return;
                    }
                    // Dictionary keys are matched in upper case, so typing "avg(" and "AVG(" find
                    // the same entry.
                    if (_dc.FormulaFunctionsDictionary.ContainsKey(word.ToUpper()))
                    {
                        // Usage holds alternative forms separated by '#'. For "F(a)#F(a,b)" the
                        // tip reads the description, then "F(a)" and "F(a,b)" on separate lines.
                        string[] usages = _dc.FormulaFunctionsDictionary[word.ToUpper()].Usage.Split('#');
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < usages.Length; i++)
                        {
                            sb.Append(usages[i]);
                            sb.Append("\r\n");
                        }
                        scintillaNet.CallTip.Message = _dc.FormulaFunctionsDictionary[word.ToUpper()].Description+"\r\n" + sb;
                        scintillaNet.CallTip.BackColor = Color.White;
                        scintillaNet.CallTip.Show();
                    }
                    break;
                default:
                    {
                        // The word is read at the caret and one position before it. Both must be
                        // equal and at least two characters long, so completions appear only while
                        // the caret ends or sits inside a word such as "ab", not after a single
                        // letter.
                        var tmp = scintillaNet.GetWordFromPosition(scintillaNet.CurrentPos);
                        string word2 = scintillaNet.GetWordFromPosition(scintillaNet.CurrentPos - 1);
                        if (string.IsNullOrEmpty(tmp) || tmp.Length < 2 || !tmp.Equals(word2))
                        {
                            return;
                        }
                        // Filters the configured autocomplete list by case-insensitive prefix. For
                        // "ma" an entry "MAX" would match. The list is shown only when something
                        // matched.
                        var fullList = scintillaNet.AutoComplete.List.FindAll(txt =>
                        {
                            if (txt.StartsWith(tmp, StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                            return false;
                        });
                        if (fullList.Count > 0)
                            scintillaNet.AutoComplete.ShowUserList(-1, fullList);
                    }
                    break;
            }
        }


        /// <summary>
        /// Shows the same call tip as the '(' case, for the word at the caret position, when that
        /// word is a known function.
        /// </summary>
        private void ScintillaMouseHover(object sender, EventArgs e)
        {
            Scintilla scintillaNet = sender as Scintilla;
            if (scintillaNet == null)
            {
                return;
            }
            string word = scintillaNet.GetWordFromPosition(scintillaNet.CurrentPos);
            if (_dc.FormulaFunctionsDictionary.ContainsKey(word.ToUpper()))
            {
                string[] usages = _dc.FormulaFunctionsDictionary[word.ToUpper()].Usage.Split('#');
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < usages.Length; i++)
                {
                    sb.Append(usages[i]);
                    sb.Append("\r\n");
                }
                scintillaNet.CallTip.Message = _dc.FormulaFunctionsDictionary[word.ToUpper()].Description + "\r\n" + sb;
                scintillaNet.CallTip.BackColor = Color.White;
                scintillaNet.CallTip.Show();
            }
        }

        /// <summary>
        /// Handles inserted text: null and line breaks are ignored, "(" shows the function call
        /// tip, and other text shows completions for the word at the insert position.
        /// </summary>
        private void ScintillaTextInserted(object sender,TextModifiedEventArgs e)
        {
            Scintilla scintillaNet = sender as Scintilla;
            if (scintillaNet == null)
            {
                return;
            }
            switch (e.Text)
            {
                case null:
                case "\r\n":
                    break;
                case "(":
                    string word = scintillaNet.GetWordFromPosition(e.Position);
                    if (word.Length < 2)
                    {
                        return;
                    }
                    if (_dc.FormulaFunctionsDictionary.ContainsKey(word.ToUpper()))
                    {
                        string[] usages = _dc.FormulaFunctionsDictionary[word.ToUpper()].Usage.Split('#');
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < usages.Length; i++)
                        {
                            sb.Append(usages[i]);
                            sb.Append("\r\n");
                        }
                        scintillaNet.CallTip.Message = _dc.FormulaFunctionsDictionary[word.ToUpper()].Description + "\r\n" + sb;
                        scintillaNet.CallTip.BackColor = Color.White;
                        scintillaNet.CallTip.Show();
                    }
                    break;
                default:
                    {
                        // Unlike the CharAdded path there is no minimum word length here, and the
                        // list is shown even when no entry matched.
                        var tmp = scintillaNet.GetWordFromPosition(e.Position);
                        if (string.IsNullOrEmpty(tmp))
                        {
                            return;
                        }
                        var fullList = scintillaNet.AutoComplete.List.FindAll(txt =>
                        {
                            if (txt.StartsWith(tmp, StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                            return false;
                        });
                        scintillaNet.AutoComplete.ShowUserList(-1, fullList); 
                    }
                    break;
            }
        }


        /// <summary>
        /// Alt+Right opens the full autocomplete list on demand, without typing a prefix.
        /// </summary>
        private void ScintillaPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Alt && e.KeyCode == Keys.Right)
            {
                Scintilla scintillaNet = sender as Scintilla;
                if (scintillaNet != null)
                {
                    scintillaNet.AutoComplete.Show();
                }
            }
        }

        /// <summary>
        /// Packs a colour into Scintilla's 0x00BBGGRR integer, red in the low byte. For (80, 240,
        /// 60): 80 + 240*256 + 60*65536 = 3993680.
        /// </summary>
        private int ColorToInt(Color c)
        {
            return c.R + (c.G << 8) + (c.B << 16);
        }
    }
}
