using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DalsaVexDataCore;
using DalsaVexDataIO;
using LorreNor;
using ScintillaNET;
using SolveZa.FormulaUI;
using Xunit;

namespace Client.Tests.SolveZa
{
    /// <summary>The formula manager lists the formula library by the shipped classification.</summary>
    [Collection("WinForms")]
    public class FormulaManagerTests
    {
        public FormulaManagerTests()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
        }

        [Fact]
        public void FormulaListShowsTheSystemFormulasUnderTheirTypeAndSubtype()
        {
            using (FrmFormulaList list = new FrmFormulaList())
            {
                TreeView all = (TreeView)list.Controls.Find("tvAllFormulas", true).Single();
                TreeNode technique = all.Nodes.Cast<TreeNode>().Single(n => n.Text == "技术指标");
                Assert.Contains(technique.Nodes.Cast<TreeNode>(), n => (string)n.Tag == "MACD");

                // System formulas ([S]) sit under their subtype; the user tree has none of them.
                TreeView system = (TreeView)list.Controls.Find("tvSystemFormulas", true).Single();
                TreeNode common = system.Nodes.Cast<TreeNode>().Single(n => n.Text == "技术指标").Nodes[0];
                Assert.Equal(new[] { "MA", "VOL", "MACD", "KDJ" }, common.Nodes.Cast<TreeNode>().Select(n => (string)n.Tag).Take(4));
                TreeView user = (TreeView)list.Controls.Find("tvUserFormulas", true).Single();
                Assert.DoesNotContain(user.Nodes.Cast<TreeNode>().SelectMany(t => t.Nodes.Cast<TreeNode>()).SelectMany(s => s.Nodes.Cast<TreeNode>()), n => (string)n.Tag == "MA");
            }
        }

        [Fact]
        public void FormulaListLeftToTheFinalizer_DestroysNoControlOnItsThread()
        {
            // A shown list that nobody disposes is finalized later: Dispose(false) on the finalizer's thread.
            using (FrmFormulaList list = new FrmFormulaList())
            {
                list.Show();
                Application.DoEvents();
                MethodInfo dispose = typeof(FrmFormulaList).GetMethod("Dispose", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
                System.Exception error = null;
                System.Threading.Thread finalizer = new System.Threading.Thread(() =>
                {
                    try { dispose.Invoke(list, new object[] { false }); }
                    catch (System.Exception e) { error = e; }
                });
                finalizer.Start();
                finalizer.Join();
                Assert.Null(error);
                Assert.False(Field<Button>(list, "btnOk").IsDisposed);
            }
        }

        [Fact]
        public void FormulaEditorLeftToTheFinalizer_DestroysNoControlOnItsThread()
        {
            // 新建/修改 show the editor, holding the list's shared source editor, as a dialog; closed and not disposed,
            // it is finalized later: Dispose(false) on the finalizer's thread.
            using (FrmFormulaList list = new FrmFormulaList())
            {
                FrmFormulaEditor editor = new FrmFormulaEditor();
                editor.SetScintilla(list.FormulaScintilla);
                editor.Shown += delegate { editor.Close(); };
                editor.ShowDialog();
                MethodInfo dispose = typeof(FrmFormulaEditor).GetMethod("Dispose", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
                System.Exception error = null;
                System.Threading.Thread finalizer = new System.Threading.Thread(() =>
                {
                    try { dispose.Invoke(editor, new object[] { false }); }
                    catch (System.Exception e) { error = e; }
                });
                finalizer.Start();
                finalizer.Join();
                Assert.Null(error);
                Assert.False(Field<Button>(editor, "btnOk").IsDisposed);
                // The list disposes the closed editor; the shared source editor goes on to its next editor.
                editor.Dispose();
                Assert.False(list.FormulaScintilla.IsDisposed);
            }
        }

        [Fact]
        public void PasswordFormulaStaysProtectedThroughExportAndImport()
        {
            // The editor saves a protected user formula (password and source encrypted).
            using (FrmFormulaEditor editor = new FrmFormulaEditor())
            {
                editor.SetScintilla(new Scintilla { Text = "X:MA(CLOSE,3);" });
                editor.SetFormulaType(DataCenterCore.CreateInstance().FormulaDict.FormulaTypes.Single(t => t.Id == 1));
                Field<TextBox>(editor, "txtFormulaName").Text = "PWD1";
                Field<CheckBox>(editor, "cbSecrect").Checked = true;
                Field<TextBox>(editor, "txtPassword").Text = "abc";
                Field<ComboBox>(editor, "cbbCategory").SelectedIndex = 0;
                typeof(FrmFormulaEditor).GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, null });
                Assert.Equal(DialogResult.OK, editor.DialogResult);
            }
            Formula saved = new Formula();
            Assert.True(DllImportHelper.GetDbFormulaByName(1, "PWD1", ref saved));
            string file = Path.Combine(TestFiles.NewDir(), "PWD1.fml");
            Assert.True(DllImportHelper.ExportFormula(ref saved, file, string.Empty));
            Assert.DoesNotContain("MA(CLOSE", File.ReadAllText(file));
            Assert.True(DllImportHelper.DeleteFormulaFromDB(saved.fid));
            string err = string.Empty;
            Assert.True(DllImportHelper.ImportFormula(file, ref err));

            Formula imported = new Formula();
            Assert.True(DllImportHelper.GetDbFormulaByName(1, "PWD1", ref imported));
            FrmCheckPassword check = new FrmCheckPassword { SecretText = Marshal.PtrToStringAnsi(imported.password) };
            Assert.False(check.CheckPassword("abd"));
            Assert.True(check.CheckPassword("abc"));
            using (FrmFormulaEditor editor = new FrmFormulaEditor())
            {
                Scintilla source = new Scintilla();
                editor.SetScintilla(source);
                editor.SetFormulaType(DataCenterCore.CreateInstance().FormulaDict.FormulaTypes.Single(t => t.Id == 1));
                editor.SetFormula(imported);
                Assert.Equal("X:MA(CLOSE,3);", source.Text);
            }
            // Drawn as an indicator, the protected formula gives its output line.
            FmFormulaOutput output = new FmFormulaOutput();
            DllImportHelper.ExecuteFormula(1, "PWD1", 101, KLineCycle.CycleDay, IsDivideRightType.Non, ref output);
            Assert.Equal(1, output.nOutputCount);
            DllImportHelper.FreeFormulaOutput(ref output);
            DllImportHelper.DeleteFormulaFromDB(imported.fid);
        }

        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
    }
}
