/*
 * Lists the user's local template folder as a tree, where the user can add folders, rename them,
 * delete folders or files, and copy in local Excel or Word files. If the caller sets SelectNode
 * before showing the form, it can also download that template into a folder the user picks. On
 * load, the file pattern is chosen from currentTemplateType, the buttons are built in code, and
 * the tree is built from disk. Each action that changes the disk rebuilds the whole tree through
 * BindTreeList_MyFavorite. Tree node Tags are object[] with the name at [0], the '/'-separated
 * path at [1] and the kind at [2] (1 folder, 0 file).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GaldaLix.ComponentUI.Assist;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 我的收藏夹管理
    /// </summary>
    public partial class AppContentManage : Form
    {
        /// <summary>
        /// Set by the caller before the form loads; when it is non-null, OK/Cancel and the name box
        /// are added. DownloadFile reads its object[] Tag as name [0], type [2], image bytes or
        /// DBNull [4], URL [6] and version [7].
        /// </summary>
        public TreeNode SelectNode;
        /// <summary>
        /// Scratch slot holding the Tag of whichever node the last handler read; every handler
        /// reassigns it, and so does DownloadFile on the pool thread.
        /// </summary>
        private object[] nodeTag;
        private TextBox txtFavorite;
        private TreeNode focuesedNode;
        public string currentTemplateType;
        /// <summary>
        /// Target tree node captured in btnOK_Click so that DownloadFile, running on a pool thread
        /// after the form closes, knows where to save.
        /// </summary>
        private TreeNode localNode;

        public AppContentManage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only a placeholder; AppContentManage_Load always replaces it before the tree is built.
        /// </summary>
        private string fileType = "*.xl*";

        private void AppContentManage_Load(object sender, EventArgs e)
        {
            // Any type other than "Excel", including null, lists Word-style "*.do*" files. This
            // must be set before the tree is bound, because BindMyTemplateChildNode filters by it.
            fileType = this.currentTemplateType == "Excel" ? "*.xl*" : "*.do*";

            this.BindFormControl();
            this.BindTreeList_MyFavorite();
        }

        /// <summary>
        /// 添加Form控件
        /// </summary>
        private void BindFormControl()
        {
            Size btnSize = new Size(90, 23);
            int rightPoint = 313;
            int topPoint = 7;
            int topPointBetween = 30;
            // Adding OK/Cancel pushes the other buttons one row down. With SelectNode null,
            // lineNumber is 1: create sits at y 37, rename 67, delete 97, add-file 127, and the
            // tree at 37. With SelectNode set, lineNumber is 2: OK at 7, Cancel at 37, the name
            // box at 37, create at 67 and so on, and the tree at 67.
            int lineNumber = SelectNode == null ? 1 : 2;
            if (SelectNode != null)
            {
                //确定按钮
                Button btnOK = new Button();
                AddControlsInForm(btnOK, "确定", new Point(rightPoint, topPoint), btnSize);
                btnOK.Click += new EventHandler(this.btnOK_Click);
                //取消按钮
                Button btncancle = new Button();
                AddControlsInForm(btncancle, "取消", new Point(rightPoint, topPoint + topPointBetween), btnSize);
                btncancle.Click += new EventHandler(this.btnCancle_Click);
            }
            //新建文件夹
            Button btnCreateFavorite = new Button();
            AddControlsInForm(btnCreateFavorite, "新建文件夹", new Point(rightPoint, topPoint + lineNumber * topPointBetween), btnSize);
            btnCreateFavorite.Click += new EventHandler(this.btnCreateFavorite_Click);
            //重命名
            Button btnReFavoriteName = new Button();
            AddControlsInForm(btnReFavoriteName, "重命名", new Point(rightPoint, topPoint + (lineNumber + 1) * topPointBetween), btnSize);
            btnReFavoriteName.Click += new EventHandler(this.btnReFavoriteName_Click);
            //删除收藏目录
            Button btnDelFavorite = new Button();
            AddControlsInForm(btnDelFavorite, "删除", new Point(rightPoint, topPoint + (lineNumber + 2) * topPointBetween), btnSize);
            btnDelFavorite.Click += new EventHandler(this.btnDelFavorite_Click);
            //添加文件
            Button btnAddLocalFile = new Button();
            AddControlsInForm(btnAddLocalFile, "添加本地文件", new Point(rightPoint, topPoint + (lineNumber + 3) * topPointBetween), btnSize);
            btnAddLocalFile.Click += new EventHandler(this.btnAddLocalFile_Click);
            //显示Lable
            Label lblname = new Label();
            lblname.AutoSize = true;
            // The three-argument overload leaves the size alone, so AutoSize set just above
            // decides the label's width.
            AddControlsInForm(lblname, SelectNode == null ? "管理我的收藏夹" : "名 称:  会将此模板添加我的收藏夹", new Point(12, 7));

            if (SelectNode != null)
            {
                nodeTag = SelectNode.Tag as object[];
                txtFavorite = new TextBox();
                // Shows the template name from Tag[0], read-only, so the user sees what will be
                // added.
                AddControlsInForm(txtFavorite, nodeTag[0].ToString(), new Point(61, topPoint + topPointBetween), new Size(246, 21));
                txtFavorite.ReadOnly = true;
            }
            //显示树
            treeView1.Location = new Point(61, topPoint + lineNumber * topPointBetween);
            treeView1.Size = new Size(246, 213);
            // BindFormControl runs once per load, so each expand/collapse handler is attached only
            // once.
            treeView1.AfterExpand += new TreeViewEventHandler(this.treeView1_AfterExpand);
            treeView1.AfterCollapse += new TreeViewEventHandler(this.treeView1_AfterCollapse);
        }

        /// <summary>
        /// Only nodes with children get a state image change; index 0 is the collapsed-folder image
        /// that BindMyTemplateChildNode also assigns to folders.
        /// </summary>
        private void treeView1_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Nodes.Count > 0)
            {
                e.Node.StateImageIndex = 0;
            }
        }

        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Nodes.Count > 0)
            {
                e.Node.StateImageIndex = 1;
            }
        }

        /// <summary>
        /// 添加到我的收藏夹
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A template with an empty name does nothing here, and the form stays open.
            nodeTag = this.SelectNode.Tag as object[];

            if (!string.IsNullOrEmpty(nodeTag[0].ToString()))
            {
                if (this.treeView1.SelectedNode == null)
                {
                    MessageBox.Show("请选择要添加到得目标文件夹");
                    return;
                }

                // The selection is copied into a field because the worker reads it after this form
                // has closed.
                this.localNode = this.treeView1.SelectedNode;

                ThreadDialogWithProcess thread = new ThreadDialogWithProcess();
                thread.Text = "正在查询数据……";
                ThreadInfoClass threadInfo = new ThreadInfoClass();
                threadInfo.ShowForm = thread;
                // InitializeThreadForm parses Params with int.Parse, so it must hold an integer
                // string.
                threadInfo.Params = "123";

                // The download is queued first and the progress dialog is then shown modally;
                // DownloadFile calls End on that dialog in its finally block.
                ThreadPool.QueueUserWorkItem(
                    new WaitCallback(this.DownloadFile),
                    threadInfo);

                this.Close();

                thread.ShowDialog();
            }
        }

        private void DownloadFile(object parms)
        {
            ThreadDialogWithProcess dialog = InitializeThreadForm(parms);
            try
            {
                dialog.SetDisplayText("正在下载……");
                dialog.StepTo(2);

                nodeTag = this.SelectNode.Tag as object[];
                object[] localTag = (object[])this.localNode.Tag;
                string localParentPath = localTag[1].ToString().Replace("\\", "/");
                // A file node is replaced by its containing folder, e.g. "C:/root/A/x.xls" becomes
                // "C:/root/A". The kind is compared as text because Tags store boxed ints, whose
                // ToString gives "1" or "0".
                if (localTag[2].ToString() != "1")
                {
                    localParentPath = localParentPath.Substring(0, localParentPath.LastIndexOf("/"));
                }
                string tempType = nodeTag[2].ToString();
                string fileName = nodeTag[0].ToString();
                string fileUrl = nodeTag[6].ToString();
                string newVersion = nodeTag[7].ToString();
                bool bo = false;

                // The preview image is written only when the column is not DBNull.
                if (!Convert.IsDBNull(nodeTag[4]))//图片HxdImageData
                {
                    SaveFileImage((byte[])nodeTag[4], fileName);
                }

                string filePath = localParentPath + "/" + fileName;

                // The file is downloaded only if no file of that name is already in the folder and
                // a URL exists. The local version record is updated only when the download reports
                // success.
                if (!File.Exists(filePath) && !string.IsNullOrEmpty(fileUrl))
                {
                    bo = GaldaLix.OfficeTemplate.OfficeTemplateBLL.DownloadFile(fileUrl, localParentPath, fileName);
                    if (bo)
                    {
                        GaldaLix.OfficeTemplate.OfficeTemplateBLL.UpdateLocalVersionConfig(tempType, newVersion);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, and finally still ends the progress dialog so the
                // modal wait closes.
                GalraNix.Helper.LogHelper.Error(ex);
            }
            finally
            {
                if (dialog != null)
                {
                    dialog.End();
                }
            }                        
        }


        /// <summary>
        /// Unwraps the queued ThreadInfoClass and sets the dialog's progress range to 0..3;
        /// DownloadFile then steps it to 2.
        /// </summary>
        private static ThreadDialogWithProcess InitializeThreadForm(object parms)
        {
            ThreadInfoClass threadInfo = parms as ThreadInfoClass;
            ThreadDialogWithProcess thread = (ThreadDialogWithProcess)threadInfo.ShowForm;
            string count = threadInfo.Params.ToString();
            int count1 = int.Parse(count.ToString());
            int max = 3;
            thread.SetupThread(0, max);
            return thread;
        }

        /// <summary>
        /// Writes the bytes as a .jpg named after the template without its extension, so
        /// "report.xlsx" gives "report.jpg" under OfficeUserTemplateImagePath. FileMode.Create
        /// overwrites an older image, and a name with no '.' makes Substring throw.
        /// </summary>
        public static void SaveFileImage(byte[] saveImage, string fileName)
        {
            string path = GalraNix.Helper.RuntimeHelper.MapRootPath().Replace('/', '\\') + "\\";

            string saveImagePath = GalraNix.Helper.FilePathHelper.OfficeUserTemplateImagePath
                + fileName.Substring(0, fileName.LastIndexOf('.')) + ".jpg";
            FileStream fsSaveImage = new FileStream(saveImagePath, FileMode.Create, FileAccess.Write);
            fsSaveImage.Write(saveImage, 0, saveImage.Length);
            fsSaveImage.Close();
        }

        /// <summary>
        /// 重命名文件夹
        /// </summary>
        private void btnReFavoriteName_Click(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode != null)
            {
                TreeNode selectNode = this.treeView1.SelectedNode;
                nodeTag = selectNode.Tag as object[];
                focuesedNode = selectNode;


                // The root has no parent and cannot be renamed. For other nodes, FloderChange gets
                // the full path, and the tree is rebuilt afterwards to show the new name.
                if (selectNode.Parent != null)
                {
                    string soureceName = nodeTag[1].ToString();
                    new FloderChange() { typeName = "repari", sourceName = soureceName }.ShowDialog();

                    this.BindTreeList_MyFavorite();
                }

                ExpandNode(selectNode);
            }
        }



        /// <summary>
        /// 删除节点
        /// </summary>
        private void btnDelFavorite_Click(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode != null)
            {
                // The root cannot be deleted.
                if (this.treeView1.SelectedNode.Parent != null)
                {
                    nodeTag = this.treeView1.SelectedNode.Tag as object[];
                    // Kind "0" is a single file; any other kind is treated as a folder and removed
                    // with everything under it.
                    if (nodeTag[2].ToString() == "0")
                    {
                        if (MessageBox.Show("确认删除该文件吗?", "确认", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            this.DeleteFile(nodeTag[1].ToString());
                            this.BindTreeList_MyFavorite();
                        }
                    }
                    else
                    {
                        if (MessageBox.Show("确认删除该文件夹及所有文件吗?", "确认", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            this.DeleteDirectoryAndFile(nodeTag[1].ToString());
                            this.BindTreeList_MyFavorite();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("根目录不能删除。");
                }
            }
            ExpandNode(this.treeView1.SelectedNode);
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="FilePath">FilePath</param>
        private void DeleteFile(string FilePath)
        {
            File.Delete(FilePath);
        }

        /// <summary>
        /// 删除目录及文件
        /// </summary>
        private void DeleteDirectoryAndFile(string directoryPath)
        {
            // A missing folder is ignored. Otherwise files are deleted first, then each subfolder
            // by recursion, and last the folder itself.
            if (Directory.Exists(directoryPath))
            {
                string[] entries = Directory.GetFiles(directoryPath);
                string[] direts = Directory.GetDirectories(directoryPath);
                foreach (string aEntry in entries)
                {
                    File.Delete(aEntry);
                }
                foreach (string aDir in direts)
                {
                    DeleteDirectoryAndFile(aDir);
                }

                Directory.Delete(directoryPath, true);
            }
        }

        /// <summary>
        /// 新建文件夹
        /// </summary>
        private void btnCreateFavorite_Click(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode != null)
            {
                string sourceName = string.Empty;
                nodeTag = this.treeView1.SelectedNode.Tag as object[];
                // If a folder is selected, the new folder goes inside it. If a file is selected,
                // it goes next to the file, e.g. "C:/root/A/x.xls" gives "C:/root/A".
                if (string.Equals(nodeTag[2].ToString(), "1"))
                {
                    sourceName = nodeTag[1].ToString();
                }
                else
                {
                    string parentPath = nodeTag[1].ToString().Replace("\\", "/");
                    sourceName = parentPath.Substring(0, parentPath.LastIndexOf("/"));
                }

                new FloderChange() { sourceName = sourceName }.ShowDialog();

                this.BindTreeList_MyFavorite();
            }

            ExpandNode(this.treeView1.SelectedNode);
        }

        private void btnAddLocalFile_Click(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode == null)
            {
                MessageBox.Show("请选择要添加到得目标文件夹");
                return;
            }
            nodeTag = this.treeView1.SelectedNode.Tag as object[];

            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Only .xls/.xlsx or .doc/.docx can be picked, and a file whose name already exists
            // in the target folder is not copied.
            openFileDialog.Filter = this.currentTemplateType == "Excel"
                ? "Excel文件|*.xls;*.xlsx" : "Word文件|*.doc;*.docx";
            if (openFileDialog.ShowDialog() == DialogResult.OK
                && File.Exists(openFileDialog.FileName))
            {
                // Same folder rule as for new folders: a folder node is the target itself, and a
                // file node gives its directory through Path.GetDirectoryName.
                string targetPath = nodeTag[2].ToString() == "1"
                    ? nodeTag[1].ToString() : Path.GetDirectoryName(nodeTag[1].ToString());
                string targetFile = targetPath + "\\" + Path.GetFileName(openFileDialog.FileName);
                if (File.Exists(targetFile))
                {
                    MessageBox.Show("该文件已存在");
                }
                else
                {
                    // File.Copy without overwrite; the existence check above makes a duplicate
                    // name show a message instead.
                    File.Copy(openFileDialog.FileName, targetFile);
                }
            }

            ExpandNode(this.treeView1.SelectedNode);
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            // Cancel disposes the form directly rather than closing it.
            this.Dispose();
        }

        /// <summary>
        /// 绑定我的收藏夹TreeView
        /// </summary>
        private void BindTreeList_MyFavorite(Boolean isExpandAll)
        {
            this.BindTreeList_MyFavorite();
            if (isExpandAll)
            {
                this.treeView1.ExpandAll();
            }
            else
            {
                this.treeView1.Nodes[0].Expand();
            }
        }

        private void BindTreeList_MyFavorite()
        {
            this.treeView1.Nodes.Clear();
            treeView1.StateImageList = this.imageList1;

            string ourootpath = string.Empty;
            // The root path is normalised to '/' separators with exactly one trailing '/' before
            // the template folder name is combined onto it.
            ourootpath = GalraNix.Helper.RuntimeHelper.MapRootPath("").Replace('\\', '/').TrimEnd('/') + "/";
            string officeUserTemplate = Path.Combine(
                ourootpath, GalraNix.Const.ConstPath.OfficeUserTemplate);

            #region 新版

            TreeNode mytemplate = new TreeNode("我的模板");
            // If the template folder is missing it is created, and the root is left with no
            // children this time.
            if (Directory.Exists(officeUserTemplate))
            {
                mytemplate.Nodes.AddRange(BindMyTemplateChildNode(officeUserTemplate));
            }
            else
            {
                Directory.CreateDirectory(officeUserTemplate);
            }
            // Root Tag kind 1 makes the root act as a folder target for create, add-file and
            // download. Its fourth slot is 0, whereas children have null there.
            mytemplate.Tag = new object[] { "我的模板", officeUserTemplate, 1, 0 };
            mytemplate.StateImageIndex = 0;
            mytemplate.Expand();
            this.treeView1.Nodes.Add(mytemplate);

            #endregion
        }

        /// <summary>
        /// ExpandNode
        /// </summary>
        /// <param name="node">node</param>
        private void ExpandNode(TreeNode node)
        {
            // Walks up from the node, expanding each ancestor so that the node becomes visible. A
            // null node is ignored.
            if (node != null)
            {
                node.Expand();
                if (node.Parent != null)
                {
                    this.ExpandNode(node.Parent);
                }
            }
        }

        /// <summary>
        /// 绑定本地文件子节点
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        private TreeNode[] BindMyTemplateChildNode(string directoryPath)
        {
            // Builds one level of nodes: matching files first, then subfolders, each subfolder
            // filled by recursion. Paths are stored with '/' separators.
            List<TreeNode> nodes = new List<TreeNode>();

            //文件
            TreeNode childNode;
            string fileAllName, fileName;
            // The search pattern is the fileType chosen on load, so only Excel-like or Word-like
            // names appear.
            string[] childFiles = Directory.GetFiles(directoryPath, this.fileType);
            foreach (string fileEntry in childFiles)
            {
                fileAllName = fileEntry.Replace("\\", "/");
                fileName = fileAllName.Substring(fileAllName.LastIndexOf("/") + 1);
                if (!fileName.StartsWith("~$"))//过滤Excel打开着时产生临时文件
                {
                    childNode = new TreeNode(fileName);
                    childNode.Tag = new object[] { fileName, fileAllName, 0, null };
                    childNode.StateImageIndex = 2;
                    nodes.Add(childNode);
                }
            }

            //文件夹
            string[] myTemplateDirs = Directory.GetDirectories(directoryPath);
            foreach (string aDir in myTemplateDirs)
            {
                fileAllName = aDir.Replace("\\", "/");
                fileName = fileAllName.Substring(fileAllName.LastIndexOf("/") + 1);

                childNode = new TreeNode(fileName);
                childNode.Tag = new object[] { fileName, fileAllName, 1, null };
                childNode.StateImageIndex = 0;
                // Folders whose name starts with "~$" are still listed, but their contents are not
                // read.
                if (!fileName.StartsWith("~$"))//过滤Excel打开着时产生临时文件
                {
                    childNode.Nodes.AddRange(BindMyTemplateChildNode(fileAllName));
                }
                nodes.Add(childNode);
            }

            return nodes.ToArray();
        }

        /// <summary>
        /// 添加控件到窗体
        /// </summary>
        private void AddControlsInForm(Control control, string text, Point point)
        {
            control.Location = point;
            control.Text = text;
            this.Controls.Add(control);
        }

        /// <summary>
        /// Same as the overload above, but also sets an explicit size; used for buttons, the name
        /// box and the tree.
        /// </summary>
        private void AddControlsInForm(Control control, string text, Point point, Size size)
        {
            control.Location = point;
            control.Text = text;
            control.Size = size;
            this.Controls.Add(control);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const int WM_KEYDOWN = 0x0100;
            const int WM_SYSKEYDOWN = 0x0104;

            // Escape on a key-down or system-key-down closes the form. Returning false still lets
            // the key go through normal processing.
            if (msg.Msg == WM_KEYDOWN | msg.Msg == WM_SYSKEYDOWN)
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        this.Close(); break;
                }
            }
            return false;
        }
    }
}
