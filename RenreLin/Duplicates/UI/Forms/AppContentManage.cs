/*
 * Shows a modal tool window that lists the user's template folder on disk as a tree and lets the
 * user create, rename and delete folders, delete files and copy local Office files in. When a
 * template node is passed in, it also downloads that template into a chosen folder. On Load the
 * file pattern is picked from currentTemplateType, the buttons and tree are laid out, and the tree
 * is rebuilt from disk; each edit handler rebuilds it again so it mirrors the file system. Each
 * node carries an object[] tag of name, path and a kind flag (1 folder, 0 file) that the handlers
 * read. The download runs on a thread-pool thread while a progress dialog is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using GalraNix.Helper;
using GalraNix.Const;
using GaldaLix.OfficeTemplate;
using GaldaLix.ComponentUI.Assist;
using System.Threading;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// The form runs in two modes chosen by SelectNode. When it is null, only the folder-management
    /// buttons appear. When it is set, OK, Cancel and a read-only name box are added for saving
    /// that template.
    /// </summary>
    internal class AppContentManage : Form
    {
        /// <summary>
        /// Must be set before the form loads, because BindFormControl reads it to choose the
        /// layout. Its Tag must be an object[] whose slots 0, 2, 4, 6 and 7 hold the name, config
        /// id, image bytes, remote path and remote version used by DownloadFile.
        /// </summary>
        public TreeNode SelectNode = null;
        /// <summary>
        /// Shared scratch reference to the tag of whichever node a handler last read; DownloadFile
        /// also assigns it from the worker thread.
        /// </summary>
        private object[] nodeTag = null;
        private TextBox txtFavorite;
        private TreeNode focuesedNode = null;
        /// <summary>
        /// "Excel" selects the Excel file pattern and dialog filter; any other value, including
        /// null, selects the Word ones.
        /// </summary>
        public String currentTemplateType;
        /// <summary>
        /// Target folder node captured on the UI thread in btnOK_Click, so the worker thread reads
        /// the node chosen at the moment OK was pressed.
        /// </summary>
        private TreeNode localNode;
        private ImageList imageList1;
        private TreeView treeView1;
        private Label label1;
        /// <summary>
        /// Search pattern for BindMyTemplateChildNode; overwritten in Load before the first bind.
        /// </summary>
        private String fileType = "*.xl*";
        private System.ComponentModel.IContainer components = null;

        public AppContentManage()
        {
            InitializeComponent();
        }

        private void AppContentManage_Load(object sender, EventArgs e)
        {
            // This must run before BindTreeList_MyFavorite, since the bind filters files with
            // fileType.
            fileType = (currentTemplateType == "Excel") ? "*.xl*" : "*.do*";
            this.BindFormControl();
            this.BindTreeList_MyFavorite();
        }
         
        private void BindFormControl()
        {
            Size buttonSize = new Size(90, 23);
            int buttonWidthLocation = 313;
            int buttonHeight = 7;
            int btonHeightDiff = 30;
            // Number of 30-pixel rows reserved above the folder buttons and tree. With SelectNode
            // set it is 2: OK at y=7, Cancel at 37, the tree and new-folder button at 67, rename
            // at 97, delete at 127, add-file at 157. Without it, it is 1 and everything moves up
            // one row, so the tree starts at 37.
            int heightDiff = 0;
            if (SelectNode == null)
                heightDiff = 1;
            else
                heightDiff = 2;

            if (SelectNode != null)
            {
                Button btnOK = new Button();
                this.AddControlsInForm(btnOK, "确定", new Point(buttonWidthLocation, buttonHeight), buttonSize);
                btnOK.Click += new EventHandler(btnOK_Click);

                Button btnCancel = new Button();
                this.AddControlsInForm(btnCancel, "取消", new Point(buttonWidthLocation, buttonHeight + btonHeightDiff), buttonSize);
                btnCancel.Click += new EventHandler(btnCancle_Click);
            }
            Button btnAdd = new Button();
            this.AddControlsInForm(btnAdd, "新建文件夹", new Point(buttonWidthLocation, buttonHeight + heightDiff * btonHeightDiff), buttonSize);
            btnAdd.Click += new EventHandler(btnCreateFavorite_Click);

            Button btnReName = new Button();
            this.AddControlsInForm(btnReName, "重命名", new Point(buttonWidthLocation, buttonHeight + (heightDiff + 1) * btonHeightDiff), buttonSize);
            btnReName.Click += new EventHandler(btnReFavoriteName_Click);

            Button btnDel = new Button();
            this.AddControlsInForm(btnDel, "删除", new Point(buttonWidthLocation, buttonHeight + (heightDiff + 2) * btonHeightDiff), buttonSize);
            btnDel.Click += new EventHandler(btnDelFavorite_Click);

            Button btnAddFile = new Button();
            this.AddControlsInForm(btnAddFile, "添加本地文件", new Point(buttonWidthLocation, buttonHeight + (heightDiff + 3) * btonHeightDiff), buttonSize);
            btnAddFile.Click += new EventHandler(btnAddLocalFile_Click);

            Label lbTemplateName = new Label();
            lbTemplateName.AutoSize = true;
            this.AddControlsInForm(lbTemplateName, (SelectNode == null) ? "管理我的收藏夹" : "名 称:  会将此模板添加我的收藏夹", new Point(12, 7));

            if (SelectNode != null)
            {
                nodeTag = SelectNode.Tag as object[];
                txtFavorite = new TextBox();
                // The name box sits on the same row as Cancel (y=37), left of the buttons, and
                // shows slot 0 of the selected template's tag.
                this.AddControlsInForm(txtFavorite, (nodeTag[0].ToString()),
                    new Point(61, buttonHeight + btonHeightDiff), new Size(246, 21));
                txtFavorite.ReadOnly = true;
            }

            treeView1.Location = new Point(61, buttonHeight + heightDiff * btonHeightDiff);
            treeView1.Size = new Size(246, 213);

            // Expand and collapse swap the state icon between index 1 and 0, but only on nodes
            // that have children; empty folders keep index 0.
            treeView1.AfterExpand += new TreeViewEventHandler(treeView1_AfterExpand);
            treeView1.AfterCollapse += new TreeViewEventHandler(treeView1_AfterCollapse);
        }

        void treeView1_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Nodes.Count > 0)
                e.Node.StateImageIndex = 0;
            
        }

        void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Nodes.Count > 0)
                e.Node.StateImageIndex = 1;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            nodeTag = SelectNode.Tag as object[];
            // Continues only when the template has a name, since the name becomes the local file
            // name.
            if (!String.IsNullOrEmpty(nodeTag[0].ToString()))
            {
                if (treeView1.SelectedNode == null)
                {
                    MessageBox.Show("请选择要添加到得目标文件夹");
                    return;
                }

                localNode = treeView1.SelectedNode;
                ThreadDialogWithProcess dlg = new ThreadDialogWithProcess();
                dlg.Text = "正在查询数据……";
                ThreadInfoClass ti = new ThreadInfoClass();
                ti.ShowForm = dlg;
                ti.Params = "123";
                // The work item is queued before ShowDialog so the worker can drive the dialog's
                // progress; this form is closed first so only the progress dialog stays on screen.
                ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadFile), ti);
                this.Close();
                dlg.ShowDialog();
            }
        }

        private void DownloadFile(object parms)
        {
            // Runs on a thread-pool thread. Any exception is logged, and dlg.End is still called
            // in finally so the modal dialog opened in btnOK_Click is released.
            ThreadDialogWithProcess dlg = InitializeThreadForm(parms);
            try
            {
                dlg.SetDisplayText("正在下载……");
                const int TotalStep = 2;
                dlg.StepTo(TotalStep);
                nodeTag = SelectNode.Tag as object[];
                String localPath = ((object[])localNode.Tag)[1].ToString(); //获取本地文件下载目录
                String templateId = nodeTag[2].ToString();     //当前选中的文件配置id
                String templateName = nodeTag[0].ToString();  //选中的文件名称
                String templatePath = nodeTag[6].ToString();  //远程服务器文件路径
                String remoteVersion = nodeTag[7].ToString();  //远程服务器文件版本号
                bool isSuccess = false;
                // The thumbnail is saved whenever slot 4 holds bytes, even if the template file
                // itself already exists locally.
                if (!Convert.IsDBNull(nodeTag[4]))
                    SaveFileImage((Byte[])nodeTag[4], templateName);
                // For example, localPath "D:/T/Reports" and name "a.xlsx" give
                // "D:/T/Reports/a.xlsx". A file already there is kept, and nothing is downloaded
                // when no remote path is known.
                String filepath = localPath + "/" + templateName;
                if (!File.Exists(filepath) && !String.IsNullOrEmpty(templatePath))
                {
                    isSuccess = OfficeTemplateBLL.DownloadFile(templatePath, localPath, templateName);
                    //下载成功，还要更新本地配置文件版本
                    if (isSuccess)
                    {
                        // The local version record changes only after a successful download, so a
                        // failed download leaves the stored version as it was.
                        OfficeTemplateBLL.UpdateLocalVersionConfig(templateId, remoteVersion);
                    }
                }
            }catch(Exception ex){
                LogHelper.Error(ex);
            }
            finally
            {
                if (dlg != null)
                {
                    dlg.End();
                }
            }
        }
       
        private static ThreadDialogWithProcess InitializeThreadForm(Object parms) 
        {
            ThreadInfoClass ti = parms as ThreadInfoClass;
            // Expects the ThreadInfoClass built in btnOK_Click. Its Params must parse as an
            // integer, or int.Parse throws before the dialog is set up.
            ThreadDialogWithProcess dlg = (ThreadDialogWithProcess)ti.ShowForm;
            string sParms = ti.Params.ToString();
            int iRecord = int.Parse(sParms.ToString());
            const int TotalStep = 3;
            dlg.SetupThread(0, TotalStep);
            return dlg;
        }
        
        //保存模板缩略图
        public static void SaveFileImage(Byte[] saveImage, String fileName)
        {
            // The image name is the template name up to its last dot plus ".jpg", so "report.xlsx"
            // becomes "report.jpg". A name with no dot makes LastIndexOf return -1 and Substring
            // throw. FileMode.Create overwrites an existing image.
            String ServerRoot = RuntimeHelper.MapRootPath().Replace('/', '\\') + "\\";
            string newFileFile = FilePathHelper.OfficeUserTemplateImagePath + fileName.Substring(0, fileName.LastIndexOf('.')) + ".jpg";
            FileStream filestream = new FileStream(newFileFile, FileMode.Create, FileAccess.Write);
            filestream.Write(saveImage, 0, saveImage.Length);
            filestream.Close();
        }

        //修改收藏夹名称
        private void btnReFavoriteName_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                TreeNode selectedNode = treeView1.SelectedNode;
                nodeTag = selectedNode.Tag as object[];
                focuesedNode = selectedNode;
                // The root node has no parent, so it cannot be renamed. For other nodes the
                // FloderChange dialog receives the node's path from slot 1.
                if (selectedNode.Parent != null)
                {
                    String filePath = nodeTag[1].ToString();
                    FloderChange floderChange = new FloderChange();
                    floderChange.typeName = "repari";
                    floderChange.sourceName = filePath;
                    floderChange.ShowDialog();
                    // The tree is rebuilt from disk after the dialog closes, so a rename shows up
                    // without tracking which nodes changed.
                    this.BindTreeList_MyFavorite();
                }
                ExpandNode(selectedNode);
            }

        }

        //删除收藏夹
        private void btnDelFavorite_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                if (treeView1.SelectedNode.Parent != null)
                {
                    nodeTag = treeView1.SelectedNode.Tag as object[];
                    // Kind flag "0" marks a file node and anything else a folder, which decides
                    // between a single-file delete and a recursive folder delete.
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
            ExpandNode(treeView1.SelectedNode);
        }

        //删除文件
        private void DeleteFile(string FilePath)
        {
            System.IO.File.Delete(FilePath);
        }
        //删除文件夹以及文件
        private void DeleteDirectoryAndFile(string directoryPath)
        {

            // A missing path does nothing. Otherwise each file is deleted, then each subfolder by
            // recursion, and finally the folder itself with recursive Directory.Delete.
            if (Directory.Exists(directoryPath))
            {
                string[] filePath = Directory.GetFiles(directoryPath);
                string[] directoryPathList = Directory.GetDirectories(directoryPath);
                foreach (string delFilePath in filePath)
                {
                    File.Delete(delFilePath);
                }

                foreach (string delDirectoryPath in directoryPathList)
                {
                    DeleteDirectoryAndFile(delDirectoryPath);
                }
                Directory.Delete(directoryPath, true);
            }
        }

        //新建收藏文件夹
        private void btnCreateFavorite_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                string filePath = string.Empty;
                nodeTag = treeView1.SelectedNode.Tag as object[];
                // A folder node (kind "1", including the root's int 1) is the parent itself. For a
                // file node the last path segment is cut off, so "D:/T/a/b.xlsx" gives "D:/T/a" as
                // the new folder's parent.
                if (string.Equals(nodeTag[2].ToString(), "1"))
                {
                    filePath = nodeTag[1].ToString();
                }
                else
                {

                    string subFilePath = nodeTag[1].ToString().Replace("\\", "/");
                    filePath = subFilePath.Substring(0, subFilePath.LastIndexOf("/"));
                }

                FloderChange floderChange = new FloderChange();
                floderChange.sourceName = filePath;
                floderChange.ShowDialog();
                this.BindTreeList_MyFavorite();
            }
            ExpandNode(treeView1.SelectedNode);
        }

        //添加本地文件
        private void btnAddLocalFile_Click(object sender, EventArgs e)
        {
            // A folder or file must be selected first.
            if (treeView1.SelectedNode == null)
            {
                MessageBox.Show("请选择要添加到得目标文件夹");
                return;
            }
            nodeTag = treeView1.SelectedNode.Tag as object[];
            System.Windows.Forms.OpenFileDialog openFile = new System.Windows.Forms.OpenFileDialog();
            // The dialog filter mirrors fileType, so copied files match the pattern used to list
            // the tree.
            openFile.Filter = currentTemplateType == "Excel" ? "Excel文件|*.xls;*.xlsx" : "Word文件|*.doc;*.docx";
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(openFile.FileName))
                {
                    // When a file node is selected, slot 1 is the file's own path, so the copy
                    // target is built under its folder. An existing file is not overwritten.
                    string targetDir = nodeTag[2].ToString() == "0" ? Path.GetDirectoryName(nodeTag[1].ToString()) : nodeTag[1].ToString();
                    string targetPath = targetDir + "\\" + Path.GetFileName(openFile.FileName);
                    if (File.Exists(targetPath))
                        MessageBox.Show("该文件已存在。");
                    else
                        File.Copy(openFile.FileName, targetPath);
                }
            }
            ExpandNode(treeView1.SelectedNode);
        }

        //取消
        private void btnCancle_Click(object sender, EventArgs e)
        {
            // Cancel disposes the form directly instead of closing it.
            this.Dispose();
        }

        /// <summary>
        /// Nodes[0] always exists here, because the parameterless bind always adds the root node.
        /// </summary>
        private void BindTreeList_MyFavorite(bool isExpandAll)
        {
            this.BindTreeList_MyFavorite();
            if (isExpandAll)
            {
                this.treeView1.ExpandAll();
            }
            else
            {
                treeView1.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// 绑定我的收藏treeview
        /// </summary>
        private void BindTreeList_MyFavorite()
        {
            treeView1.Nodes.Clear();
            treeView1.StateImageList = imageList1;
            // The runtime root is normalised to forward slashes with exactly one trailing slash
            // before the template folder name is joined on.
            String userTemplatePath = Path.Combine(RuntimeHelper.MapRootPath("").
                Replace('\\', '/').TrimEnd('/') + "/", ConstPath.OfficeUserTemplate);
            TreeNode rootNode = new TreeNode("我的模板");
            if (Directory.Exists(userTemplatePath))
            {
                rootNode.Nodes.AddRange(this.BindMyTemplateChildNode(userTemplatePath));
            }
            else
            {
                // A missing folder is created, and the root is then shown with no children.
                Directory.CreateDirectory(userTemplatePath);
            }
            // The root's tag follows the same layout as folder nodes (kind 1), so handlers treat
            // it as a folder. Only its missing parent marks it as the root.
            rootNode.Tag = new object[] { "我的模板", userTemplatePath, 1, 0 };
            rootNode.StateImageIndex = 0;
            rootNode.Expand();
            treeView1.Nodes.Add(rootNode);
        }

        /// <summary>
        /// 展开树节点
        /// </summary>
        /// <param name="node"></param>
        private void ExpandNode(TreeNode node)
        {
            // Walks up through every parent, expanding each, so the node ends up visible.
            if (node != null)
            {
                node.Expand();
                if (node.Parent != null) ExpandNode(node.Parent);
            }
        }

        /// <summary>
        /// 绑定我的收藏子节点
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        private TreeNode[] BindMyTemplateChildNode(string directoryPath)
        {
            List<TreeNode> lstNode = new List<TreeNode>();
            // fileType is "*.xl*" for Excel and "*.do*" otherwise; it is set in Load, so it must
            // be set before the first bind.
            String[] files = Directory.GetFiles(directoryPath, fileType);
            foreach (String filepath in files)
            {
                String replacepath = filepath.Replace("\\", "/");
                String fileName = replacepath.Substring(replacepath.LastIndexOf('/') + 1);
                // Names starting with "~$" are skipped; this applies to files and, below, stops
                // descent into matching folders.
                if (!fileName.StartsWith("~$"))
                {
                    TreeNode childFileNode = new TreeNode(fileName);
                    childFileNode.Tag = new object[] { fileName, replacepath, 0, null };
                    childFileNode.StateImageIndex = 2;
                    lstNode.Add(childFileNode);
                }
            }
            // Files are added before subfolders at each level, and each folder is filled by
            // recursion, so the whole tree is read from disk on every bind.
            String[] subDirectorys = Directory.GetDirectories(directoryPath);
            foreach (String subDirectory in subDirectorys)
            {
                String replaceDirectory = subDirectory.Replace("\\", "/");
                String directoryName = replaceDirectory.Substring(replaceDirectory.LastIndexOf("/") + 1);

                TreeNode childDirectoryNode = new TreeNode(directoryName);
                childDirectoryNode.Tag = new object[] { directoryName, replaceDirectory, 1, null };
                childDirectoryNode.StateImageIndex = 0;
                // A folder named with "~$" is still listed but left empty, because its contents
                // are not read.
                if (!directoryName.StartsWith("~$"))
                {
                    childDirectoryNode.Nodes.AddRange(this.BindMyTemplateChildNode(replaceDirectory));
                }
                lstNode.Add(childDirectoryNode);
            }
            return lstNode.ToArray();
        }

        //将控件加载到主窗体，底层方法
        private void AddControlsInForm(System.Windows.Forms.Control control, string text, Point point)
        {
            // This overload keeps the control's own size, which suits the AutoSize label.
            control.Location = point;
            control.Text = text;
            this.Controls.Add(control);
        }

        //将控件加载到主窗体，底层方法
        private void AddControlsInForm(System.Windows.Forms.Control control, string text, Point point, Size size)
        {
            control.Location = point;
            control.Text = text;
            control.Size = size;
            this.Controls.Add(control);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Win32 key-down and system-key-down message codes.
            int WM_KEYDOWN = 256;
            int WM_SYSKEYDOWN = 260;
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                switch (keyData)
                {
                    case (Keys.Escape):
                        this.Close();
                        break;
                }
            }
            // Returns false even after Escape closes the form, so the key is still passed on for
            // normal handling.
            return false;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the components container that owns imageList1, then lets Form release the
            // rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppContentManage));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "1.ico");
            this.imageList1.Images.SetKeyName(1, "2.ico");
            this.imageList1.Images.SetKeyName(2, "3.ico");
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.White;
            this.treeView1.Location = new System.Drawing.Point(66, 59);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(264, 203);
            this.treeView1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "建立于:";
            // 
            // AppContentManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(427, 304);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.treeView1);
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(440, 331);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(435, 331);
            this.Name = "AppContentManage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "我的收藏";
            this.Load += new System.EventHandler(this.AppContentManage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion        
    }
}
