using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace resmaker
{
    /// <summary>
    /// Shows the entries of one .resources file: name, type and value in three columns, with the
    /// value itself kept in each item's Tag so that Save writes it back unchanged.
    /// </summary>
    public class ResourceBrowser : ListView
    {
        public ResourceBrowser()
        {
            this.Columns.Add("名称", 160);
            this.Columns.Add("类型", 160);
            this.Columns.Add("值", 200);
        }

        /// <summary>
        /// The form that owns the file list; an in-place rename is saved through it.
        /// </summary>
        public MainForm MainForm { get; set; }

        /// <summary>
        /// The file last loaded or saved, or null.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// True while the items differ from the file last loaded or saved.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Replaces the items with the entries of the .resources file at path.
        /// </summary>
        public void Load(string path)
        {
            this.BeginUpdate();
            try
            {
                this.Items.Clear();
                using (ResourceReader reader = new ResourceReader(path))
                {
                    IDictionaryEnumerator entry = reader.GetEnumerator();
                    while (entry.MoveNext())
                    {
                        ListViewItem item = new ListViewItem();
                        SetItem(item, (string)entry.Key, entry.Value);
                        this.Items.Add(item);
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
            this.FileName = path;
            this.IsDirty = false;
        }

        /// <summary>
        /// Writes every item, name and value, to path, replacing the file.
        /// </summary>
        public void Save(string path)
        {
            using (ResourceWriter writer = new ResourceWriter(path))
            {
                foreach (ListViewItem item in this.Items)
                {
                    writer.AddResource(item.Text, item.Tag);
                }
                writer.Generate();
            }
            this.FileName = path;
            this.IsDirty = false;
        }

        public void RemoveAllItems()
        {
            this.Items.Clear();
            this.FileName = null;
            this.IsDirty = false;
        }

        /// <summary>
        /// Fills item with an entry: its name, the value's type, a readable form of the value, and
        /// the value in Tag.
        /// </summary>
        public void SetItem(ListViewItem item, string name, object value)
        {
            item.Text = name;
            while (item.SubItems.Count < 3)
            {
                item.SubItems.Add("");
            }
            item.SubItems[1].Text = value == null ? "" : value.GetType().FullName;
            Image image = value as Image;
            item.SubItems[2].Text = image != null ? image.Width + "x" + image.Height : Convert.ToString(value);
            item.Tag = value;
        }

        /// <summary>
        /// The index of the item named name, or -1.
        /// </summary>
        public int IndexOfName(string name)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].Text == name)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// An entry renamed in place is saved at once, like every other change.
        /// </summary>
        protected override void OnAfterLabelEdit(LabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            if (e.CancelEdit || e.Label == null || e.Label == this.Items[e.Item].Text)
            {
                return;
            }
            if (e.Label.Trim() == "")
            {
                e.CancelEdit = true;
            }
            else if (IndexOfName(e.Label) >= 0)
            {
                MessageBox.Show("名称已被使用!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.CancelEdit = true;
            }
            else
            {
                // The list applies the label only after this event, and the file is written now.
                this.Items[e.Item].Text = e.Label;
                this.IsDirty = true;
                if (this.MainForm != null)
                {
                    this.MainForm.SaveResource();
                }
            }
        }
    }
}
