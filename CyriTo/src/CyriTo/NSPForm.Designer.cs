namespace CyriTo
{
    partial class NSPForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.view = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.AllowUserToAddRows = false;
            this.view.AllowUserToDeleteRows = false;
            this.view.AllowUserToResizeColumns = false;
            this.view.AllowUserToResizeRows = false;
            this.view.BackgroundColor = System.Drawing.Color.White;
            this.view.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.view.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.view.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", FOwCommon.PToPx(9f), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(84, 84, 84);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(255, 79, 3);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.view.DefaultCellStyle = dataGridViewCellStyle1;
            this.view.GridColor = System.Drawing.Color.Black;
            this.view.Location = new System.Drawing.Point(20, 42);
            this.view.MultiSelect = false;
            this.view.Name = "view";
            this.view.ReadOnly = true;
            this.view.RowHeadersVisible = false;
            this.view.RowTemplate.Height = 23;
            this.view.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.view.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.view.Size = new System.Drawing.Size(360, 142);
            this.view.TabIndex = 0;

            // 
            // kDrawingBoard
            // 
            this.kDrawingBoard = new KDrawingBoard();
            this.kDrawingBoard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kDrawingBoard.Location = new System.Drawing.Point(0, 0);
            this.kDrawingBoard.Margin = new System.Windows.Forms.Padding(0);
            this.kDrawingBoard.Name = "kDrawingBoard";
            this.kDrawingBoard.Size = new System.Drawing.Size(400, 235);
            this.kDrawingBoard.TabIndex = 1;
            // 
            // NSPForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 235);
            this.Controls.Add(this.view);
            this.Controls.Add(this.kDrawingBoard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NSPForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NSPForm";
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private KDrawingBoard kDrawingBoard;
        private System.Windows.Forms.DataGridView view;
        private KChangeImageButton closeButton;
        private KLabel log;
        private KLabel title;
        private KLinkButton kLink;
        private KChangeImageButton confirm;
        private KRectangle kRect;
    }
}
