/*
 * Lists the resource files in the application's startup folder on the left and shows the entries
 * of the selected file in the resource browser on the right, writing changes to disk straight
 * away. Toolbar and context-menu handlers funnel into create, rename and delete for files and
 * createRight, renameRight and deleteRight for entries, and the entry actions call SaveResource
 * after a change. The field newItem marks a blank item added by create() whose name is still being
 * typed. When that edit ends, listViewFileName_AfterLabelEdit either saves a new file or renames
 * an existing one on disk. Handlers not wired by the designer are attached in MainForm_Load, which
 * then fills the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Resources;

namespace resmaker
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// refresh lists only files with this extension and shows their names without it;
        /// getResourceFilePath appends it again.
        /// </summary>
        public const string EXTENSION = ".resources";
        /// <summary>
        /// refresh searches only the top level of this folder, and getResourceFilePath combines
        /// names with it.
        /// </summary>
        private string resDirectory = Application.StartupPath;
        /// <summary>
        /// Lets MainForm_Shown show its notice only once.
        /// </summary>
        private bool firstShow = true;
        public MainForm()
        {
            InitializeComponent();
            // Gives the browser this form through its MainForm property, which the designer leaves
            // null.
            resourceBrowser.MainForm = this;
            this.Load += new EventHandler(MainForm_Load);
            this.Shown += new EventHandler(MainForm_Shown);
        }
        /// <summary>
        /// Rename needs exactly one selected file and delete needs at least one. Both are disabled
        /// first so state left from an earlier opening does not carry over.
        /// </summary>
        private void cmsFileName_Opening(object sender, CancelEventArgs e)
        {
            tsmiRenameResFile.Enabled = false;
            tsmiDeleteResFile.Enabled = false;
            if (listViewFileName.SelectedItems.Count > 0)
            {
                tsmiDeleteResFile.Enabled = true;
            }
            if (listViewFileName.SelectedItems.Count == 1)
            {
                tsmiRenameResFile.Enabled = true;
            }
        }

        private void tsmiRefresh_Click(object sender, EventArgs e)
        {
            refresh();
        }

        private void tsmiNewResFile_Click(object sender, EventArgs e)
        {
            create();
        }

        private void tsmiRenameResFile_Click(object sender, EventArgs e)
        {
            rename();
        }

        private void tsmiDeleteResFile_Click(object sender, EventArgs e)
        {
            delete();
        }

        private void tsmiAddRight_Click(object sender, EventArgs e)
        {
            createRight();
        }

        private void tsmiRenameRight_Click(object sender, EventArgs e)
        {
            renameRight();
        }

        private void tsmiDeleteRight_Click(object sender, EventArgs e)
        {
            deleteRight();
        }

        private void tsmiRefreshRight_Click(object sender, EventArgs e)
        {
            showright();
        }


        /// <summary>
        /// Handles both a rename and the naming of an item added by create(). The edit is cancelled
        /// for a null, blank or unchanged label, for a name that fails Common.IsValidFileName with
        /// the extension added, and for a name another item already uses. A cancelled new item is
        /// removed from the list. Otherwise an existing file is moved to the new name, or a new
        /// item gets the browser's contents saved under it.
        /// </summary>
        private void listViewFileName_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // For an item from create() this is "", because create sets Text to "".
            string oldName = listViewFileName.Items[e.Item].Text.Trim();
            string newName = e.Label != null ? e.Label.Trim() : "";
            // Label is null when the user cancels the edit.
            if (e.Label == null || newName == "" || oldName == newName)
            {
                e.CancelEdit = true;
            }
            else if (!Common.IsValidFileName(newName + EXTENSION))
            {
                MessageBox.Show("名称不正确!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.CancelEdit = true;
            }
            else
            {
                // Compares with every other item; the edited item is skipped by its index e.Item.
                for (int i = 0; i < listViewFileName.Items.Count; i++)
                {
                    if (i != e.Item && listViewFileName.Items[i].Text == newName)
                    {
                        MessageBox.Show("名称已被使用!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.CancelEdit = true;
                    }
                }
            }
            if (e.CancelEdit)
            {
                if (newItem != null)
                {
                    listViewFileName.Items.Remove(newItem);
                }
            }
            else
            {
                if (newItem == null)
                {
                    try
                    {
                        // Copy comes before delete, so if the copy throws (for example because the
                        // target exists) the old file stays and the edit is cancelled. The browser
                        // is then pointed at the new path so a later SaveResource() writes there.
                        File.Copy(this.getResourceFilePath(oldName), this.getResourceFilePath(newName));
                        File.Delete(this.getResourceFilePath(oldName));
                        resourceBrowser.FileName = this.getResourceFilePath(newName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.CancelEdit = true;
                    }
                }
                else
                {
                    // A new item has no file yet, so this creates one from what the browser holds.
                    SaveResource(newName);
                }
            }
            // Reset in every outcome so that showright loads files normally again.
            newItem = null;
        }
        private void rename()
        {
            if (listViewFileName.SelectedItems.Count == 1)
            {
                listViewFileName.SelectedItems[0].BeginEdit();
            }
        }
        /// <summary>
        /// Set by create() while its blank item waits for a name. showright skips loading while it
        /// is set; AfterLabelEdit and refresh reset it.
        /// </summary>
        ListViewItem newItem;
        /// <summary>
        /// No file is written here; it appears only when the edit ends with a valid name. newItem
        /// is assigned before the selection changes, so the showright call that selection triggers
        /// leaves the browser untouched.
        /// </summary>
        private void create()
        {
            newItem = new ListViewItem();
            newItem.Text = "";
            listViewFileName.Items.Add(newItem);
            listViewFileName.SelectedItems.Clear();
            newItem.Selected = true;
            newItem.BeginEdit();
        }
        private void createRight()
        {
            // After the dialog closes, its CanSave flag decides whether the shown file is
            // rewritten.
            SetResourceForm setResourceForm = new SetResourceForm(this.resourceBrowser, ActionType.Add);
            setResourceForm.Text = "添加资源";
            setResourceForm.ShowDialog();
            if (setResourceForm.CanSave)
            {
                this.SaveResource();
            }
        }
        /// <summary>
        /// Also runs when an entry is double-clicked.
        /// </summary>
        private void renameRight()
        {
            SetResourceForm setResourceForm = new SetResourceForm(this.resourceBrowser, ActionType.Modify);
            setResourceForm.Text = "修改资源";
            setResourceForm.ShowDialog();
            if (setResourceForm.CanSave)
            {
                this.SaveResource();
            }
        }
        private void deleteRight()
        {
            // The selected entries are copied first, because removing items from Items changes
            // SelectedItems while it is being walked.
            List<ListViewItem> items = new List<ListViewItem>();
            for (int i = 0; i < resourceBrowser.SelectedItems.Count; i++)
            {
                items.Add(this.resourceBrowser.SelectedItems[i]);
            }
            for (int i = 0; i < items.Count; i++)
            {
                this.resourceBrowser.Items.Remove(items[i]);
            }
            this.resourceBrowser.SelectedItems.Clear();
            // Writes the removal to disk at once; with no file selected, SaveResource does
            // nothing.
            this.SaveResource();
        }
        /// <summary>
        /// Rebuilds the list from disk and drops any pending new item. It selects the first file,
        /// which raises SelectedIndexChanged and loads that file into the browser. Example: with
        /// a.resources first, the item "a" is shown and selected.
        /// </summary>
        private void refresh()
        {
            listViewFileName.Items.Clear();
            newItem = null;
            string[] files = Directory.GetFiles(resDirectory, "*" + EXTENSION, SearchOption.TopDirectoryOnly);
            for (int i = 0; i < files.Length; i++)
            {
                string file = files[i];
                string name = Path.GetFileNameWithoutExtension(file);
                ListViewItem item = new ListViewItem();
                item.Text = name;
                listViewFileName.Items.Add(item);
                if (i == 0)
                {
                    item.Selected = true;
                }
            }
        }
        /// <summary>
        /// Each file is tried on its own; if a delete throws, its item stays in the list and the
        /// loop goes on with the rest.
        /// </summary>
        private void delete()
        {
            if (listViewFileName.SelectedItems.Count > 0)
            {
                List<ListViewItem> items = new List<ListViewItem>();
                for (int i = 0; i < listViewFileName.SelectedItems.Count; i++)
                {
                    items.Add(listViewFileName.SelectedItems[i]);
                }
                for (int i = 0; i < items.Count; i++)
                {
                    try
                    {
                        string path = this.getResourceFilePath(items[i].Text);
                        File.Delete(path);
                        listViewFileName.Items.Remove(items[i]);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.StackTrace, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Console.WriteLine(e.Message);
                    }
                }
                items.Clear();
                listViewFileName.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Activating an item starts renaming it.
        /// </summary>
        private void listViewFileName_ItemActivate(object sender, EventArgs e)
        {
            rename();
        }
        /// <summary>
        /// With exactly one file selected it is loaded, unless a new item is still unnamed. With
        /// none selected the browser is emptied. With several selected the browser keeps what it
        /// last showed, which is the file SaveResource() then writes.
        /// </summary>
        private void showright()
        {
            if (listViewFileName.SelectedItems.Count == 1)
            {
                if (newItem == null)
                {
                    string path = getResourceFilePath(listViewFileName.SelectedItems[0].Text);
                    resourceBrowser.Load(path);
                }
            }
            else if (listViewFileName.SelectedItems.Count == 0)
            {
                resourceBrowser.RemoveAllItems();
            }
        }
        private void listViewFileName_SelectedIndexChanged(object sender, EventArgs e)
        {
            showright();
        }
        /// <summary>
        /// firstShow turns false after the notice so it is not shown again.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            if (firstShow)
            {
                MessageBox.Show("所有修改均即时生效!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Information);
                firstShow = !firstShow;

            }
        }
        /// <summary>
        /// refresh runs after these handlers are attached, and the first selection it makes already
        /// reaches showright, because the designer wires SelectedIndexChanged.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.listViewFileName.AfterLabelEdit += new LabelEditEventHandler(this.listViewFileName_AfterLabelEdit);
            this.listViewFileName.ItemActivate += new EventHandler(listViewFileName_ItemActivate);
            this.cmsFileName.Opening += new CancelEventHandler(cmsFileName_Opening);
            this.cmsRight.Opening += new CancelEventHandler(cmsRight_Opening);
            this.tsddFile.DropDownOpening += new EventHandler(tsddFile_DropDownOpening);
            this.tsddRes.DropDownOpening += new EventHandler(tsddRes_DropDownOpening);
            refresh();
        }

        /// <summary>
        /// Same rules as cmsRight_Opening: modify needs exactly one entry and delete needs one or
        /// more.
        /// </summary>
        private void tsddRes_DropDownOpening(object sender, EventArgs e)
        {
            ctsmiModifyRight.Enabled = false;
            ctsmiDeleteRight.Enabled = false;
            if (resourceBrowser.SelectedItems.Count == 1)
            {
                ctsmiModifyRight.Enabled = true;
            }
            if (resourceBrowser.SelectedItems.Count > 0)
            {
                ctsmiDeleteRight.Enabled = true;
            }
        }

        /// <summary>
        /// Same rules as cmsFileName_Opening, applied to the toolbar's file menu.
        /// </summary>
        private void tsddFile_DropDownOpening(object sender, EventArgs e)
        {
            ctsmiRenameLeft.Enabled = false;
            ctsmiDeleteLeft.Enabled = false;
            if (listViewFileName.SelectedItems.Count > 0)
            {
                ctsmiDeleteLeft.Enabled = true;
            }
            if (listViewFileName.SelectedItems.Count == 1)
            {
                ctsmiRenameLeft.Enabled = true;
            }
        }
        private void cmsRight_Opening(object sender, CancelEventArgs e)
        {
            tsmiDeleteRight.Enabled = false;
            tsmiRenameRight.Enabled = false;
            if (resourceBrowser.SelectedItems.Count == 1)
            {
                tsmiRenameRight.Enabled = true;
            }
            if (resourceBrowser.SelectedItems.Count > 0)
            {
                tsmiDeleteRight.Enabled = true;
            }
        }
        /// <summary>
        /// Example: "strings" gives resDirectory combined with "strings.resources".
        /// </summary>
        private string getResourceFilePath(string name)
        {
            return Path.Combine(resDirectory, name + EXTENSION);
        }


        /// <summary>
        /// Writes to the file the browser shows (with several files selected, the one shown last) and does
        /// nothing when no file is selected.
        /// </summary>
        public void SaveResource()
        {
            if (listViewFileName.SelectedItems.Count > 0 && resourceBrowser.FileName != null)
            {
                resourceBrowser.Save(resourceBrowser.FileName);
            }
        }
        /// <summary>
        /// Saves the browser's contents under name in resDirectory, whatever the browser's FileName
        /// is. It is used when a new file's name is confirmed.
        /// </summary>
        public void SaveResource(string name)
        {
            string path = this.getResourceFilePath(name);
            resourceBrowser.Save(path);
        }
        /// <summary>
        /// Opens the modify dialog only when exactly one entry is selected.
        /// </summary>
        private void resourceBrowser_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (resourceBrowser.SelectedItems.Count == 1)
            {
                renameRight();
            }
        }
    }
}
