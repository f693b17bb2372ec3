using System;
using System.Drawing;
using System.Windows.Forms;

namespace resmaker
{
    /// <summary>
    /// Adds an entry to a ResourceBrowser, or changes its selected entry: a string typed in, or an
    /// image read from a file. CanSave tells the caller whether the browser was changed.
    /// </summary>
    public partial class SetResourceForm : Form
    {
        private const int TYPE_STRING = 0;
        private const int TYPE_IMAGE = 1;
        private ResourceBrowser resourceBrowser;
        /// <summary>
        /// The entry being modified; null when adding.
        /// </summary>
        private ListViewItem item;

        public SetResourceForm(ResourceBrowser resourceBrowser, ActionType actionType)
        {
            InitializeComponent();
            this.resourceBrowser = resourceBrowser;
            cboType.SelectedIndex = TYPE_STRING;
            if (actionType == ActionType.Modify && resourceBrowser.SelectedItems.Count > 0)
            {
                item = resourceBrowser.SelectedItems[0];
                txtName.Text = item.Text;
                if (item.Tag is Image)
                {
                    // An empty path keeps the current image.
                    cboType.SelectedIndex = TYPE_IMAGE;
                }
                else
                {
                    txtValue.Text = Convert.ToString(item.Tag);
                }
            }
        }

        /// <summary>
        /// True once OK has put a valid entry into the browser.
        /// </summary>
        public bool CanSave { get; private set; }

        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool image = cboType.SelectedIndex == TYPE_IMAGE;
            lblValue.Text = image ? "图片文件:" : "值:";
            btnBrowse.Enabled = image;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "图片|*.bmp;*.png;*.jpg;*.jpeg;*.gif;*.ico|所有文件|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtValue.Text = dialog.FileName;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("请输入名称!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int index = resourceBrowser.IndexOfName(name);
            if (index >= 0 && (item == null || index != item.Index))
            {
                MessageBox.Show("名称已被使用!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            object value;
            if (cboType.SelectedIndex == TYPE_STRING)
            {
                value = txtValue.Text;
            }
            else if (txtValue.Text.Trim() == "" && item != null && item.Tag is Image)
            {
                value = item.Tag;
            }
            else
            {
                try
                {
                    // A copy, so that the file is not held open while the entry lives.
                    using (Image image = Image.FromFile(txtValue.Text.Trim()))
                    {
                        value = new Bitmap(image);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("无法读取图片: " + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            if (item == null)
            {
                item = new ListViewItem();
                resourceBrowser.Items.Add(item);
            }
            resourceBrowser.SetItem(item, name, value);
            resourceBrowser.IsDirty = true;
            CanSave = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
