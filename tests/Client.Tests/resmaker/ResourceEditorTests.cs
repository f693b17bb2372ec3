using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using resmaker;
using Xunit;

namespace Client.Tests.resmaker
{
    /// <summary>
    /// MainForm as Program.Main makes it, shown under Xvfb with its folder set to a temp folder. Its
    /// start notice is switched off (firstShow), and the dialogs it opens are answered by a timer.
    /// </summary>
    public class ResourceEditorTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Private).GetValue(owner);
        }

        static MainForm Open(string dir)
        {
            var form = new MainForm();
            typeof(MainForm).GetField("resDirectory", Private).SetValue(form, dir);
            typeof(MainForm).GetField("firstShow", Private).SetValue(form, false);
            form.Show();
            Application.DoEvents();
            return form;
        }

        static string[] Names(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        static string[] Files(string dir)
        {
            return Directory.GetFiles(dir, "*.resources").Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        static Hashtable Read(string path)
        {
            var entries = new Hashtable();
            using (var reader = new ResourceReader(path))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    entries[entry.Key] = entry.Value;
                }
            }
            return entries;
        }

        static void Write(string path, string name, object value)
        {
            using (var writer = new ResourceWriter(path))
            {
                writer.AddResource(name, value);
            }
        }

        /// <summary>Ends the list's label edit as a user does: types text into its edit box and presses key.</summary>
        static void EditLabel(ListView list, string text, Keys key)
        {
            object itemControl = typeof(ListView).GetFields(Private).First(f => f.FieldType.Name == "ItemControl").GetValue(list);
            var box = (TextBox)itemControl.GetType().GetField("edit_text_box", Private).GetValue(itemControl);
            box.Text = text;
            typeof(Control).GetMethod("OnKeyDown", Private).Invoke(box, new object[] { new KeyEventArgs(key) });
            Application.DoEvents();
        }

        /// <summary>
        /// Runs action, which opens modal windows; each newly topmost one is handed to the next step.
        /// Returns the texts of the message boxes met. Anything still open after 10 s is closed.
        /// </summary>
        static List<string> WithDialogs(Action action, params Action<Form>[] steps)
        {
            var messages = new List<string>();
            Form last = null;
            int step = 0, ticks = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top == null || top == last)
                {
                    if (top != null && ++ticks > 200) top.Close();
                    return;
                }
                last = top;
                FieldInfo text = top.GetType().GetField("msgbox_text", Private);
                if (text != null)
                {
                    messages.Add((string)text.GetValue(top));
                }
                if (step < steps.Length)
                {
                    Action<Form> act = steps[step++];
                    top.BeginInvoke(() => act(top));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return messages;
        }

        static void Close(Form box)
        {
            box.Close();
        }

        /// <summary>Fills the entry dialog and presses OK (typeIndex 0 string, 1 image).</summary>
        static Action<Form> Fill(string name, int typeIndex, string value)
        {
            return dialog =>
            {
                Get<TextBox>(dialog, "txtName").Text = name;
                Get<ComboBox>(dialog, "cboType").SelectedIndex = typeIndex;
                Get<TextBox>(dialog, "txtValue").Text = value;
                Get<Button>(dialog, "btnOK").PerformClick();
            };
        }

        [Fact]
        public void ListsTheResourcesFilesOfItsFolderAndShowsTheFirst()
        {
            string dir = TestFiles.NewDir();
            Write(Path.Combine(dir, "strings.resources"), "Title", "资源示例");
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not listed");

            using (MainForm form = Open(dir))
            {
                Assert.Equal(new[] { "strings" }, Names(Get<ListView>(form, "listViewFileName")));
                ListViewItem entry = Get<ResourceBrowser>(form, "resourceBrowser").Items.Cast<ListViewItem>().Single();
                Assert.Equal(new[] { "Title", "System.String", "资源示例" }, entry.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            }
        }

        [Fact]
        public void CreatesRenamesAndDeletesAResourcesFile()
        {
            string dir = TestFiles.NewDir();
            Write(Path.Combine(dir, "a.resources"), "Title", "x");
            using (MainForm form = Open(dir))
            {
                ListView files = Get<ListView>(form, "listViewFileName");

                Get<ToolStripMenuItem>(form, "ctsmiAddLeft").PerformClick();
                EditLabel(files, "b", Keys.Enter);
                Assert.Equal(new[] { "a.resources", "b.resources" }, Files(dir));
                Assert.Empty(Read(Path.Combine(dir, "b.resources")));

                Get<ToolStripMenuItem>(form, "ctsmiRenameLeft").PerformClick();
                EditLabel(files, "c", Keys.Enter);
                Assert.Equal(new[] { "a.resources", "c.resources" }, Files(dir));

                Get<ToolStripMenuItem>(form, "ctsmiDeleteLeft").PerformClick();
                Assert.Equal(new[] { "a.resources" }, Files(dir));
                Assert.Equal(new[] { "a" }, Names(files));
            }
        }

        [Fact]
        public void EntriesAddedModifiedAndDeletedAreWrittenAtOnce()
        {
            string dir = TestFiles.NewDir(), path = Path.Combine(dir, "a.resources"), picture = Path.Combine(dir, "pic.png");
            Write(path, "Title", "x");
            using (var bitmap = new Bitmap(8, 6))
            {
                bitmap.Save(picture);
            }
            using (MainForm form = Open(dir))
            {
                ResourceBrowser browser = Get<ResourceBrowser>(form, "resourceBrowser");

                WithDialogs(() => Get<ToolStripMenuItem>(form, "ctsmiAddRight").PerformClick(), Fill("Greeting", 0, "hello"));
                WithDialogs(() => Get<ToolStripMenuItem>(form, "ctsmiAddRight").PerformClick(), Fill("Logo", 1, picture));
                Hashtable entries = Read(path);
                Assert.Equal("hello", entries["Greeting"]);
                Assert.Equal(new Size(8, 6), ((Bitmap)entries["Logo"]).Size);

                browser.Items[1].Selected = true;
                string shown = null;
                WithDialogs(() => Get<ToolStripMenuItem>(form, "ctsmiModifyRight").PerformClick(),
                    dialog => { shown = Get<TextBox>(dialog, "txtValue").Text; Fill("Greeting", 0, "bye")(dialog); });
                Assert.Equal("hello", shown);
                Assert.Equal("bye", Read(path)["Greeting"]);

                browser.SelectedItems.Clear();
                browser.Items[2].Selected = true;
                Get<ToolStripMenuItem>(form, "ctsmiDeleteRight").PerformClick();
                Assert.Equal(new[] { "Greeting", "Title" }, Read(path).Keys.Cast<string>().OrderBy(k => k));
            }
        }

        [Fact]
        public void RenamingOntoAFileAlreadyOnDiskShowsTheErrorAndKeepsBothFiles()
        {
            string dir = TestFiles.NewDir();
            Write(Path.Combine(dir, "a.resources"), "Title", "x");
            using (MainForm form = Open(dir))
            {
                ListView files = Get<ListView>(form, "listViewFileName");
                Write(Path.Combine(dir, "b.resources"), "Title", "y");
                Get<ToolStripMenuItem>(form, "ctsmiRenameLeft").PerformClick();
                List<string> messages = WithDialogs(() => EditLabel(files, "b", Keys.Enter), Close);
                Assert.Single(messages);
                Assert.Equal(new[] { "a" }, Names(files));
                Assert.Equal("x", Read(Path.Combine(dir, "a.resources"))["Title"]);
                Assert.Equal("y", Read(Path.Combine(dir, "b.resources"))["Title"]);
            }
        }

        [Fact]
        public void AnEntryIsWrittenToTheFileTheBrowserShows()
        {
            string dir = TestFiles.NewDir();
            Write(Path.Combine(dir, "a.resources"), "Title", "x");
            Write(Path.Combine(dir, "b.resources"), "Title", "y");
            using (MainForm form = Open(dir))
            {
                ListView files = Get<ListView>(form, "listViewFileName");
                Get<ToolStripMenuItem>(form, "ctsmiRenameLeft").PerformClick();
                EditLabel(files, "c", Keys.Enter);
                WithDialogs(() => Get<ToolStripMenuItem>(form, "ctsmiAddRight").PerformClick(), Fill("Greeting", 0, "hello"));
                Assert.Equal(2, Files(dir).Length);
                Assert.Equal("hello", Read(Path.Combine(dir, "c.resources"))["Greeting"]);

                // the second file is shown, then c (listed first) is added to the selection: the entry belongs to the shown file.
                string shown = Path.Combine(dir, files.Items[1].Text + ".resources");
                files.SelectedItems.Clear();
                files.Items[1].Selected = true;
                files.Items[0].Selected = true;
                WithDialogs(() => Get<ToolStripMenuItem>(form, "ctsmiAddRight").PerformClick(), Fill("Note", 0, "n"));
                Assert.Equal(new[] { "Note", "Title" }, Read(shown).Keys.Cast<string>().OrderBy(k => k));
                Assert.Equal(new[] { "Greeting", "Title" }, Read(Path.Combine(dir, "c.resources")).Keys.Cast<string>().OrderBy(k => k));
            }
        }

        [Fact]
        public void AnInvalidFileNameIsRefusedWithTheCodesMessage()
        {
            string dir = TestFiles.NewDir();
            Write(Path.Combine(dir, "a.resources"), "Title", "x");
            using (MainForm form = Open(dir))
            {
                ListView files = Get<ListView>(form, "listViewFileName");
                Get<ToolStripMenuItem>(form, "ctsmiRenameLeft").PerformClick();
                List<string> messages = WithDialogs(() => EditLabel(files, "bad:name", Keys.Enter), Close);
                Assert.Equal(new[] { "名称不正确!" }, messages);
                Assert.Equal(new[] { "a" }, Names(files));
                Assert.Equal(new[] { "a.resources" }, Files(dir));
            }
        }

        [Fact]
        public void FileNamesFollowWindowsRules()
        {
            Assert.True(Common.IsValidFileName("资源 1.resources"));
            foreach (string name in new[] { "a:b.resources", "a/b.resources", "a\\b.resources", "a*b.resources", "a\tb.resources", " ", "" })
            {
                Assert.False(Common.IsValidFileName(name), name);
            }
        }

        [Fact]
        public void ANewFileWithNoNameOrATakenNameIsDropped()
        {
            string dir = TestFiles.NewDir();
            Write(Path.Combine(dir, "a.resources"), "Title", "x");
            using (MainForm form = Open(dir))
            {
                ListView files = Get<ListView>(form, "listViewFileName");
                ToolStripMenuItem create = Get<ToolStripMenuItem>(form, "ctsmiAddLeft");

                create.PerformClick();
                EditLabel(files, "b", Keys.Escape);
                Assert.Equal(new[] { "a" }, Names(files));

                create.PerformClick();
                Assert.Equal(new[] { "名称已被使用!" }, WithDialogs(() => EditLabel(files, "a", Keys.Enter), Close));
                Assert.Equal(new[] { "a" }, Names(files));
                Assert.Equal(new[] { "a.resources" }, Files(dir));
                Assert.Equal("x", Read(Path.Combine(dir, "a.resources"))["Title"]);
            }
        }

        [Fact]
        public void TheEntryDialogRefusesATakenNameAndAnUnreadableImage()
        {
            string dir = TestFiles.NewDir(), path = Path.Combine(dir, "a.resources");
            Write(path, "Title", "x");
            using (MainForm form = Open(dir))
            {
                ResourceBrowser browser = Get<ResourceBrowser>(form, "resourceBrowser");
                DateTime written = File.GetLastWriteTimeUtc(path);
                List<string> messages = WithDialogs(() => Get<ToolStripMenuItem>(form, "ctsmiAddRight").PerformClick(),
                    Fill("Title", 0, "y"), Close, Fill("Logo", 1, Path.Combine(dir, "missing.png")), Close, Close);

                Assert.Collection(messages, m => Assert.Equal("名称已被使用!", m), m => Assert.StartsWith("无法读取图片", m));
                Assert.Equal(new[] { "Title" }, Names(browser));
                Assert.Equal(written, File.GetLastWriteTimeUtc(path));
                Assert.Equal("x", Read(path)["Title"]);
            }
        }
    }
}
