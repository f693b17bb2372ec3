namespace SolveZa.BBS
{
    partial class FrmNewPost
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (this.lblTitle != null)
                this.lblTitle.Dispose();
            if (this.txtTitle != null)
                this.txtTitle.Dispose();
            if (this.lblTipInfo != null)
                this.lblTipInfo.Dispose();
            if (this.label1 != null)
                this.label1.Dispose();
            if (this.txtContent != null)
                this.txtContent.Dispose();
            if (this.label2 != null)
                this.label2.Dispose();
            if (this.txtCode != null)
                this.txtCode.Dispose();
            if (this.btnPost != null)
                this.btnPost.Dispose();
            if (this.btnCancel != null)
                this.btnCancel.Dispose();
            if (this.llblRefreshCode != null)
                this.llblRefreshCode.Dispose();
            if (this.picCode != null)
                this.picCode.Dispose();
            if (this.lblStatus != null)
                this.lblStatus.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.lblTipInfo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnPost = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.llblRefreshCode = new System.Windows.Forms.LinkLabel();
            this.picCode = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picCode)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(43, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "标题：";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(61, 6);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(442, 20);
            this.txtTitle.TabIndex = 1;
            // 
            // lblTipInfo
            // 
            this.lblTipInfo.AutoSize = true;
            this.lblTipInfo.Location = new System.Drawing.Point(12, 38);
            this.lblTipInfo.Name = "lblTipInfo";
            this.lblTipInfo.Size = new System.Drawing.Size(535, 13);
            this.lblTipInfo.TabIndex = 2;
            this.lblTipInfo.Text = "您的发言信息按有关规定都会存档，您需为所发表言论的后果负责，请您遵纪守法并注意语言文明。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(510, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 24);
            this.label1.TabIndex = 3;
            this.label1.Text = "*";
            // 
            // txtContent
            // 
            this.txtContent.Location = new System.Drawing.Point(15, 67);
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtContent.Size = new System.Drawing.Size(512, 127);
            this.txtContent.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 210);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "验证码：";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(74, 210);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(100, 20);
            this.txtCode.TabIndex = 6;
            // 
            // btnPost
            // 
            this.btnPost.Location = new System.Drawing.Point(15, 242);
            this.btnPost.Name = "btnPost";
            this.btnPost.Size = new System.Drawing.Size(75, 23);
            this.btnPost.TabIndex = 7;
            this.btnPost.Text = "发表帖子";
            this.btnPost.UseVisualStyleBackColor = true;
            this.btnPost.Click += new System.EventHandler(this.btnPost_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(112, 242);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "清除重写";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // llblRefreshCode
            // 
            this.llblRefreshCode.AutoSize = true;
            this.llblRefreshCode.Location = new System.Drawing.Point(249, 213);
            this.llblRefreshCode.Name = "llblRefreshCode";
            this.llblRefreshCode.Size = new System.Drawing.Size(91, 13);
            this.llblRefreshCode.TabIndex = 9;
            this.llblRefreshCode.TabStop = true;
            this.llblRefreshCode.Text = "看不清，请点击";
            this.llblRefreshCode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblRefreshCode_LinkClicked);
            // 
            // picCode
            // 
            this.picCode.Location = new System.Drawing.Point(180, 206);
            this.picCode.Name = "picCode";
            this.picCode.Size = new System.Drawing.Size(63, 30);
            this.picCode.TabIndex = 10;
            this.picCode.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(208, 247);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(55, 13);
            this.lblStatus.TabIndex = 11;
            this.lblStatus.Text = "发送中……";
            this.lblStatus.Visible = false;
            // 
            // FrmNewPost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 274);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.picCode);
            this.Controls.Add(this.llblRefreshCode);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPost);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTipInfo);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblTitle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNewPost";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "股吧发表新主题";
            ((System.ComponentModel.ISupportInitialize)(this.picCode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label lblTipInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtContent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Button btnPost;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.LinkLabel llblRefreshCode;
        private System.Windows.Forms.PictureBox picCode;
        private System.Windows.Forms.Label lblStatus;

    }
}
