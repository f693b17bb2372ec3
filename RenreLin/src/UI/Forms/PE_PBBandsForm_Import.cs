/*
 * Lets the user pick a text, CSV or Excel file and find the stock codes in it that exist in a
 * security table loaded from the database. A browse click clears the earlier results and starts a
 * worker thread that loads the table, reads every line or cell of the file and sends each value
 * through one filter. The filter strips a suffix, looks the code up, skips codes already found and
 * adds the matches to the static SecuInfoList. The worker then calls back onto the UI thread to
 * fill the preview grid. Upload sets the static IsUpload flag and closes, leaving both static
 * fields set after the form is gone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using LanraVel;
using GaldaLix.OfficeData.DatabaseBLL;
using GalraNix.Helper;
using BrisaTia.Utils;
using System.Text;
using System.Data.OleDb;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 估值分析导入关联设置窗体
    /// </summary>
    public class PE_PBBandsForm_Import : Form
    {
        /// <summary>
        /// Static, so it is shared by every instance and keeps its contents after the form closes.
        /// It gains entries only through FilterSecuCodeFromStr and is emptied only when a different
        /// file is chosen.
        /// </summary>
        public static List<Security> SecuInfoList = new List<Security>();
        /// <summary>
        /// Only the upload button sets this, and nothing in this form sets it back to false.
        /// </summary>
        public static bool IsUpload = false;

        /// <summary>
        /// 可查询的最大股票数量
        /// </summary>
        public int MaxSecuCodeCount=30;

        /// <summary>
        /// 所有可用的证券信息表
        /// </summary>
        private DataTable dtSecuInfos;

        /// <summary>
        /// 导入文件类型
        /// </summary>
        private string[] ArrayFileType = new string[] { "txt", "xls", "xlsx", "csv" };

        /// <summary>
        /// Excel 2003 连接字符串
        /// </summary>
        private string ConnectionStr2003 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source = {0};Extended Properties = 'Excel 8.0;HDR=NO;IMEX=1'";

        /// <summary>
        /// Excel 2007 连接字符串
        /// </summary>
        private string ConnectionStr2007 = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source = {0};Extended Properties=\"Excel 12.0;HDR=NO\"";

        //数据源名称
        private string SourceName = "IND_JPJLNEW";

        /// <summary>
        /// 构造方法
        /// </summary>
        public PE_PBBandsForm_Import()
        {
            // Must run first, because the lines below set the text of labels it creates.
            InitializeComponent();

            this.lblStatue.Text = string.Empty;
            this.lblImportInforamtion.Text = "导入文件格式要求:\n" +
                "1.Excel文件(*.xls、*.xlsx)\n\t" +
                "导入格式要求:第一列必须为要导入的股票代码\n" +
                "------------------------------\n" +
                "2.文本文件(*.csv、*.txt)\n\t"+
                "文件格式要求：第一列需为股票代码";
        }

        #region Event

        /// <summary>
        /// 点击浏览按钮
        /// 选择导入文件
        /// </summary>
        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Excel文件、文本文件|*.txt;*.csv;*.xls;*.xlsx";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Choosing the file already shown does nothing, so the current preview and
                // SecuInfoList stay as they are.
                if (ofd.FileName != this.txtFilePath.Text.Trim())
                {
                    // The filter checks for duplicates against this list, so clearing it here
                    // keeps codes from the previous file from blocking or joining the new results.
                    SecuInfoList.Clear();//每次进来前先清除
                    this.gv_ImportSecus.Rows.Clear();

                    this.txtFilePath.Text = ofd.FileName;
                    this.gv_ImportSecus.Visible = false;
                    this.lblStatue.Visible = true;
                    // Both buttons stay disabled until GridViewRowsAdd runs on the UI thread after
                    // the worker finishes.
                    this.btnUpload.Enabled = false;
                    this.btnOpenFile.Enabled = false;
                    this.lblStatue.Text = "正在筛选文件中的股票代码，请稍候...";
                    // File reading and the database load run off the UI thread. The dialog object
                    // is passed as the thread argument.
                    System.Threading.Thread thread = new System.Threading.Thread(FilePreview);
                    thread.Start(ofd);
                }
            }
        }

        #region 加载证券信息表数据

        /// <summary>
        /// 加载证券在线信息表中的数据
        /// （为后续的过滤做准备）
        /// </summary>
        private DataTable GetSecuInfoData(string SourceName)
        {
            // The returned table must have STR_SECURITYCODE, STR_EMCODE, STR_SNAME and
            // STR_MARKETRELEATION columns, because FilterSecuCodeFromStr filters and reads by
            // those names.
            return IndicatorBLL.GetSecuCodeInfo(SourceName);
        }

        #endregion

        /// <summary>
        /// 文件预览
        /// （加线程）
        /// </summary>
        /// <param name="obj"></param>
        private void FilePreview(object obj)
        {
            //避免每次筛选文件中的数据，都重新读取数据库
            dtSecuInfos = GetSecuInfoData(SourceName);

            // Runs on the worker thread after dtSecuInfos is loaded. The one full file name is
            // passed as both the name and the path.
            OpenFileDialog ofd = (OpenFileDialog)obj;
            FilePreview(ofd.FileName, ofd.FileName);
        }

        /// <summary>
        /// 文件预览
        /// （筛选出符合要求的股票信息）
        /// </summary>
        /// <param name="FileName">文件名称</param>
        /// <param name="FilePath">文件路径</param>
        private void FilePreview(string FileName, string FilePath)
        {
            // Extension comparison ignores case. "DATA.XLSX" yields "xlsx", which matches the
            // entry in ArrayFileType.
            string ends = FileName.Substring(FileName.LastIndexOf('.') + 1).ToLower();
            try
            {
                // An extension outside ArrayFileType reads nothing, so SecuInfoList stays empty
                // and the grid step shows "[无数据]".
                if (DataHelper.IsContains(ArrayFileType, ends))
                {
                    if (ends == "txt")
                    {
                        ReadFromTxT(FilePath);
                    }
                    else if (ends == "csv")
                    {
                        // The header-row checkbox and the separator radio buttons are read when
                        // the preview runs, so they must be set before the file is chosen.
                        ReadFromCSV(FilePath, ck_Title.Checked, GetSplitChar());
                    }
                    else if (ends == "xls")
                    {
                        ReadFromExcel(FilePath, ConnectionStr2003);
                    }
                    else if (ends == "xlsx")
                    {
                        ReadFromExcel(FilePath, ConnectionStr2007);
                    }
                }
            }
            catch (Exception ex)
            {
                // A reader error is logged and reported, but control still falls through to the
                // grid update so the browse button is enabled again.
                LogHelper.Error(ex);
                MessageBox.Show("导入失败");
            }
            try
            {
                // Invoke runs GridViewRowsAdd on the UI thread and waits for it to finish.
                gv_ImportSecus.Invoke(new AddInGridViewRow(GridViewRowsAdd));
            }
            catch (InvalidOperationException)
            {
                // If the form was closed while the worker ran, Invoke throws on a disposed or
                // handle-less grid; that case is swallowed and any other is rethrown.
                if (!gv_ImportSecus.IsDisposed && gv_ImportSecus.IsHandleCreated)
                    throw;
            }
        }

        private delegate void AddInGridViewRow();

        private delegate void delChangeControlEnabled();

        /// <summary>
        /// 将筛选出的证券添加到预览表格
        /// </summary>
        private void GridViewRowsAdd()
        {
            // Runs on the UI thread whether or not any code was found.
            this.btnOpenFile.Enabled = true;
            int totalCount = SecuInfoList.Count;
            if (totalCount > 0)
            {
                this.btnUpload.Enabled = true;
                this.gv_ImportSecus.Visible = true;
                this.lblStatue.Visible = false;
                this.groupBox2.Text = "导入内容预览[总数:" + totalCount + "]";
                // The loop stops at the smaller of the count and the cap. With 45 codes and a cap
                // of 30, rows 0 to 29 are shown while the title still says 45.
                for (int i = 0; i < (totalCount > MaxSecuCodeCount ? MaxSecuCodeCount : totalCount); i++)
                {
                    this.gv_ImportSecus.Rows.Add(
                                                    new object[] { 
                                                    SecuInfoList[i].SecurityCode, 
                                                    SecuInfoList[i].Chinese
                                                                 }
                                                );
                }
                if (SecuInfoList.Count > MaxSecuCodeCount)
                    MessageBox.Show("一次最多可导入[" + MaxSecuCodeCount + "]条数据");
            }
            else
            {
                // With no match, upload stays disabled and the status label replaces the grid.
                this.btnUpload.Enabled = false;
                this.gv_ImportSecus.Visible = false;
                this.lblStatue.Visible = true;
                this.lblStatue.Text = "[无数据]";
            }
        }

        #region 读取文件

        /// <summary>
        /// 从csv中读取证券代码
        /// </summary>
        private void ReadFromCSV(string FilePath, bool HeadYes, char span)
        {
            // CSV files are decoded with the system's default ANSI code page, while TXT files are
            // read as UTF-8.
            StreamReader sr = new StreamReader(FilePath, Encoding.Default);
            try
            {
                int Flag = 0;
                char c = span;
                while (!sr.EndOfStream)
                {
                    string str = sr.ReadLine();
                    string[] StrArray = str.Split(c);
                    // When the header box is checked, Flag skips only the first line. Every field
                    // of every later line, trimmed, is tried as a code.
                    if (HeadYes)
                    {
                        if (Flag == 0)
                        {
                            Flag++;
                            continue;
                        }
                        else
                        {
                            for (int i = 0; i < StrArray.Length; i++)
                            {
                                FilterSecuCodeFromStr(StrArray[i].Trim());
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < StrArray.Length; i++)
                        {
                            FilterSecuCodeFromStr(StrArray[i].Trim());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // Rethrown so FilePreview's handler shows the failure message.
                throw ex;
            }
            finally
            {
                // The finally block closes the reader even when reading throws.
                sr.Close();
                sr.Dispose();
            }
        }

        /// <summary>
        /// 从Excel中读取证券代码
        /// </summary>
        private void ReadFromExcel(string FilePath, string ConnectionStr)
        {
            try
            {
                OleDbConnection conn = new OleDbConnection(string.Format(ConnectionStr, FilePath));
                conn.Open();
                // Only a sheet named Sheet1 is read, and it must exist or the query throws.
                string sql = "SELECT * FROM [Sheet1$]";
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, conn);
                DataSet ds = new DataSet();
                oda.Fill(ds);
                conn.Close();

                // Filled tables are scanned in full; see ReadSecuCodeFromDataTable.
                ReadSecuCodeFromDataSet(ds);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 从TXT中读取证券代码
        /// </summary>
        private void ReadFromTxT(string FilePath)
        {
            // Each whole line is one candidate, with no separator splitting or trimming.
            // "600000,foo" is looked up as that entire string.
            string[] arrAll = File.ReadAllLines(FilePath, Encoding.UTF8);
            for (int i = 0; i < arrAll.Length; i++)
            {
                FilterSecuCodeFromStr(arrAll[i]);
            }
        }

        /// <summary>
        /// 从Excel文件读取数据
        /// </summary>
        private void ReadSecuCodeFromDataSet(DataSet ds)
        {
            // Each table filled from the sheet is scanned cell by cell.
            for (int tb = 0, length = ds.Tables.Count; tb < length; tb++)
            {
                ReadSecuCodeFromDataTable(ds.Tables[tb]);
            }
        }

        /// <summary>
        /// 从Excel的sheet中读取数据
        /// </summary>
        private void ReadSecuCodeFromDataTable(DataTable dt_Tmp)
        {
            for (int i = 0, Count = dt_Tmp.Rows.Count; i < Count; i++)
            {
                DataRow row = dt_Tmp.Rows[i];
                for (int j = 0, Length = row.ItemArray.Length; j < Length; j++)
                {
                    // Every cell in every row is tried, not only the first column, and empty cells
                    // give empty strings that match nothing.
                    FilterSecuCodeFromStr(row.ItemArray[j].ToString());
                }
            }
        }

        /// <summary>
        /// 过滤字符串，
        /// 找出有效的证券代码
        /// </summary>
        private void FilterSecuCodeFromStr(string text)
        {
            // Drops everything from the last dot on. "600000.SH" becomes "600000", and "1.2.3"
            // becomes "1.2".
            string codeTmp = text.IndexOf('.') > -1 ? text.Substring(0, text.LastIndexOf('.')) : text;

            // Single quotes are doubled so the value stays inside the quoted literal of the
            // DataTable.Select filter expression.
            DataRow[] res = dtSecuInfos.Select("STR_SECURITYCODE = '" + codeTmp.Replace("'", "''") + "'");
            // Duplicate check compares the stripped file text against SecurityCode, which is the
            // column the lookup above matches on.
            if (SecuInfoList.FindAll(p => p.SecurityCode == codeTmp).Count > 0)
                return;
            // If several rows match, only the first is used.
            if (res.Length > 0)
            {
                DataRow drTmp = res[0];
                Security sec = new Security();
                sec.EmCode = drTmp["STR_EMCODE"].ToString();
                sec.Chinese = drTmp["STR_SNAME"].ToString();
                sec.MarketRelation = drTmp["STR_MARKETRELEATION"].ToString();
                sec.SecurityCode = drTmp["STR_SECURITYCODE"].ToString();
                SecuInfoList.Add(sec);
            }
        }
        #endregion

        /// <summary>
        /// 判断使用哪种分割符
        /// </summary>
        private char GetSplitChar()
        {
            // Checked in a fixed order. If none is checked, a comma is used.
            if (rbtn_DH.Checked)
                return (',');
            if (rbtn_FH.Checked)
                return ';';
            if (rbtn_KG.Checked)
                return ' ';
            if (rbtn_ZBF.Checked)
                return '\t';
            return ',';
        }

        /// <summary>
        /// 点击关闭
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 点击上传
        /// 将筛选出的股票代码返回
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            // Set before Close so the flag is already true when closing handlers run.
            IsUpload = true;
            Close();
        }

        /// <summary>
        /// esc点击退出
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            int WM_KEYDOWN = 256;
            int WM_SYSKEYDOWN = 260;
            // 256 and 260 are the Windows WM_KEYDOWN and WM_SYSKEYDOWN message codes, so Escape
            // closes the form whether or not Alt is held.
            if (msg.Msg == WM_KEYDOWN | msg.Msg == WM_SYSKEYDOWN)
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        Close();
                        break;
                }
            }
            // Returns false for every key, including Escape, so each key is reported as not
            // handled.
            return false;
        }

        #endregion

        /// <summary>
        /// Frees the designer's component container before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitlalizeComponent

        /// <summary>
        /// 设计器方法
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ck_Title = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbtn_FH = new System.Windows.Forms.RadioButton();
            this.rbtn_ZBF = new System.Windows.Forms.RadioButton();
            this.rbtn_KG = new System.Windows.Forms.RadioButton();
            this.rbtn_DH = new System.Windows.Forms.RadioButton();
            this.lblImportInforamtion = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblStatue = new System.Windows.Forms.Label();
            this.gv_ImportSecus = new System.Windows.Forms.DataGridView();
            this.SecuCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SecuAbbr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv_ImportSecus)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ck_Title);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.lblImportInforamtion);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(206, 375);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "导入文件及说明";
            // 
            // ck_Title
            // 
            this.ck_Title.AutoSize = true;
            this.ck_Title.Checked = true;
            this.ck_Title.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck_Title.Location = new System.Drawing.Point(102, 337);
            this.ck_Title.Name = "ck_Title";
            this.ck_Title.Size = new System.Drawing.Size(96, 16);
            this.ck_Title.TabIndex = 3;
            this.ck_Title.Text = "首行为标题行";
            this.ck_Title.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbtn_FH);
            this.groupBox3.Controls.Add(this.rbtn_ZBF);
            this.groupBox3.Controls.Add(this.rbtn_KG);
            this.groupBox3.Controls.Add(this.rbtn_DH);
            this.groupBox3.Location = new System.Drawing.Point(6, 243);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(194, 87);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "导入格式分隔符选择";
            // 
            // rbtn_FH
            // 
            this.rbtn_FH.AutoSize = true;
            this.rbtn_FH.Location = new System.Drawing.Point(6, 55);
            this.rbtn_FH.Name = "rbtn_FH";
            this.rbtn_FH.Size = new System.Drawing.Size(65, 16);
            this.rbtn_FH.TabIndex = 3;
            this.rbtn_FH.TabStop = true;
            this.rbtn_FH.Text = "分号[;]";
            this.rbtn_FH.UseVisualStyleBackColor = true;
            // 
            // rbtn_ZBF
            // 
            this.rbtn_ZBF.AutoSize = true;
            this.rbtn_ZBF.Location = new System.Drawing.Point(93, 55);
            this.rbtn_ZBF.Name = "rbtn_ZBF";
            this.rbtn_ZBF.Size = new System.Drawing.Size(95, 16);
            this.rbtn_ZBF.TabIndex = 2;
            this.rbtn_ZBF.TabStop = true;
            this.rbtn_ZBF.Text = "制表符[    ]";
            this.rbtn_ZBF.UseVisualStyleBackColor = true;
            // 
            // rbtn_KG
            // 
            this.rbtn_KG.AutoSize = true;
            this.rbtn_KG.Location = new System.Drawing.Point(93, 20);
            this.rbtn_KG.Name = "rbtn_KG";
            this.rbtn_KG.Size = new System.Drawing.Size(77, 16);
            this.rbtn_KG.TabIndex = 1;
            this.rbtn_KG.TabStop = true;
            this.rbtn_KG.Text = "空格符[ ]";
            this.rbtn_KG.UseVisualStyleBackColor = true;
            // 
            // rbtn_DH
            // 
            this.rbtn_DH.AutoSize = true;
            this.rbtn_DH.Checked = true;
            this.rbtn_DH.Location = new System.Drawing.Point(6, 20);
            this.rbtn_DH.Name = "rbtn_DH";
            this.rbtn_DH.Size = new System.Drawing.Size(65, 16);
            this.rbtn_DH.TabIndex = 0;
            this.rbtn_DH.TabStop = true;
            this.rbtn_DH.Text = "逗号[,]";
            this.rbtn_DH.UseVisualStyleBackColor = true;
            // 
            // lblImportInforamtion
            // 
            this.lblImportInforamtion.Location = new System.Drawing.Point(6, 17);
            this.lblImportInforamtion.Name = "lblImportInforamtion";
            this.lblImportInforamtion.Size = new System.Drawing.Size(194, 213);
            this.lblImportInforamtion.TabIndex = 0;
            this.lblImportInforamtion.Text = "*";
            // 
            // txtFilePath
            // 
            this.txtFilePath.BackColor = System.Drawing.Color.White;
            this.txtFilePath.Location = new System.Drawing.Point(226, 16);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.Size = new System.Drawing.Size(173, 21);
            this.txtFilePath.TabIndex = 1;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new System.Drawing.Point(409, 14);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(56, 23);
            this.btnOpenFile.TabIndex = 2;
            this.btnOpenFile.Text = "浏览...";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.Enabled = false;
            this.btnUpload.Location = new System.Drawing.Point(294, 365);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 3;
            this.btnUpload.Text = "上传";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(390, 365);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblStatue);
            this.groupBox2.Controls.Add(this.gv_ImportSecus);
            this.groupBox2.Location = new System.Drawing.Point(226, 55);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(238, 305);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "导入内容预览[总数:0]";
            // 
            // lblStatue
            // 
            this.lblStatue.AutoEllipsis = true;
            this.lblStatue.Location = new System.Drawing.Point(6, 108);
            this.lblStatue.Name = "lblStatue";
            this.lblStatue.Size = new System.Drawing.Size(223, 67);
            this.lblStatue.TabIndex = 7;
            this.lblStatue.Text = "*";
            this.lblStatue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gv_ImportSecus
            // 
            this.gv_ImportSecus.AllowUserToAddRows = false;
            this.gv_ImportSecus.AllowUserToDeleteRows = false;
            this.gv_ImportSecus.AllowUserToResizeColumns = false;
            this.gv_ImportSecus.AllowUserToResizeRows = false;
            this.gv_ImportSecus.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gv_ImportSecus.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gv_ImportSecus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gv_ImportSecus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_ImportSecus.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SecuCode,
            this.SecuAbbr});
            this.gv_ImportSecus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gv_ImportSecus.Location = new System.Drawing.Point(3, 17);
            this.gv_ImportSecus.Name = "gv_ImportSecus";
            this.gv_ImportSecus.ReadOnly = true;
            this.gv_ImportSecus.RowHeadersVisible = false;
            this.gv_ImportSecus.RowTemplate.Height = 23;
            this.gv_ImportSecus.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv_ImportSecus.Size = new System.Drawing.Size(232, 285);
            this.gv_ImportSecus.TabIndex = 0;
            this.gv_ImportSecus.Visible = false;
            // 
            // SecuCode
            // 
            this.SecuCode.DataPropertyName = "SecuCode";
            this.SecuCode.HeaderText = "股票代码";
            this.SecuCode.Name = "SecuCode";
            this.SecuCode.ReadOnly = true;
            // 
            // SecuAbbr
            // 
            this.SecuAbbr.DataPropertyName = "SecuAbbr";
            this.SecuAbbr.HeaderText = "股票简称";
            this.SecuAbbr.Name = "SecuAbbr";
            this.SecuAbbr.ReadOnly = true;
            // 
            // PE_PBBandsForm_Import
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 396);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnOpenFile);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PE_PBBandsForm_Import";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "证券导入";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gv_ImportSecus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Controls created and laid out in InitializeComponent.
        /// </summary>
        private GroupBox groupBox1;
        private TextBox txtFilePath;
        private Button btnOpenFile;
        private Button btnUpload;
        private Button btnClose;
        private Label lblImportInforamtion;
        private GroupBox groupBox2;
        private DataGridView gv_ImportSecus;
        private GroupBox groupBox3;
        private RadioButton rbtn_DH;
        private RadioButton rbtn_FH;
        private RadioButton rbtn_ZBF;
        private RadioButton rbtn_KG;
        private DataGridViewTextBoxColumn SecuCode;
        private DataGridViewTextBoxColumn SecuAbbr;
        private Label lblStatue;
        private CheckBox ck_Title;

        /// <summary>
        /// Holds designer components and is disposed in Dispose when not null.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
