namespace WellaNia.XtraMessageBox
{
    partial class EMMessageBoxDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private const int CP_DROPSHADOW = 0x20000;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CP_DROPSHADOW;
                return cp;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EMMessageBoxDialog));
            this.pnlBody = new System.Windows.Forms.Panel();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.pnlNavigate = new System.Windows.Forms.Panel();
            this.lnkMore = new System.Windows.Forms.LinkLabel();
            this.lnkCopy = new System.Windows.Forms.LinkLabel();
            this.lnkSave = new System.Windows.Forms.LinkLabel();
            this.btnThree = new System.Windows.Forms.Button();
            this.btnTwo = new System.Windows.Forms.Button();
            this.btnOne = new System.Windows.Forms.Button();
            this.pnlUI = new System.Windows.Forms.Panel();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lnkHelp = new System.Windows.Forms.LinkLabel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.sfdSaveMessage = new System.Windows.Forms.SaveFileDialog();
            this.tipHover = new System.Windows.Forms.ToolTip(this.components);
            this.pnlBody.SuspendLayout();
            this.pnlNavigate.SuspendLayout();
            this.pnlUI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = System.Drawing.Color.White;
            this.pnlBody.Controls.Add(this.txtMessage);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 64);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(532, 137);
            this.pnlBody.TabIndex = 7;
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessage.BackColor = System.Drawing.Color.White;
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMessage.Location = new System.Drawing.Point(27, 6);
            this.txtMessage.Margin = new System.Windows.Forms.Padding(18, 3, 18, 3);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Size = new System.Drawing.Size(478, 122);
            this.txtMessage.TabIndex = 0;
            this.txtMessage.TabStop = false;
            this.txtMessage.Text = "Message";
            // 
            // pnlNavigate
            // 
            this.pnlNavigate.BackColor = System.Drawing.SystemColors.Control;
            this.pnlNavigate.Controls.Add(this.lnkMore);
            this.pnlNavigate.Controls.Add(this.lnkCopy);
            this.pnlNavigate.Controls.Add(this.lnkSave);
            this.pnlNavigate.Controls.Add(this.btnThree);
            this.pnlNavigate.Controls.Add(this.btnTwo);
            this.pnlNavigate.Controls.Add(this.btnOne);
            this.pnlNavigate.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlNavigate.Location = new System.Drawing.Point(0, 201);
            this.pnlNavigate.Name = "pnlNavigate";
            this.pnlNavigate.Size = new System.Drawing.Size(532, 59);
            this.pnlNavigate.TabIndex = 6;
            // 
            // lnkMore
            // 
            this.lnkMore.ImageKey = "NextPageHS_grey.png";
            this.lnkMore.Location = new System.Drawing.Point(77, 18);
            this.lnkMore.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.lnkMore.Name = "lnkMore";
            this.lnkMore.Size = new System.Drawing.Size(16, 23);
            this.lnkMore.TabIndex = 5;
            this.tipHover.SetToolTip(this.lnkMore, "More information");
            // 
            // lnkCopy
            // 
            this.lnkCopy.ImageKey = "CopyHS_grey.png";
            this.lnkCopy.Location = new System.Drawing.Point(52, 18);
            this.lnkCopy.Name = "lnkCopy";
            this.lnkCopy.Size = new System.Drawing.Size(16, 23);
            this.lnkCopy.TabIndex = 4;
            this.tipHover.SetToolTip(this.lnkCopy, "Copy message to clipboard");
            // 
            // lnkSave
            // 
            this.lnkSave.ImageKey = "saveHS_grey.png";
            this.lnkSave.Location = new System.Drawing.Point(30, 18);
            this.lnkSave.Margin = new System.Windows.Forms.Padding(21, 0, 3, 0);
            this.lnkSave.Name = "lnkSave";
            this.lnkSave.Size = new System.Drawing.Size(16, 23);
            this.lnkSave.TabIndex = 3;
            this.tipHover.SetToolTip(this.lnkSave, "Save message to file");
            // 
            // btnThree
            // 
            this.btnThree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnThree.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnThree.Location = new System.Drawing.Point(268, 18);
            this.btnThree.Margin = new System.Windows.Forms.Padding(3, 3, 3, 18);
            this.btnThree.Name = "btnThree";
            this.btnThree.Size = new System.Drawing.Size(75, 23);
            this.btnThree.TabIndex = 2;
            this.btnThree.Text = "Three";
            this.btnThree.UseVisualStyleBackColor = true;
            this.btnThree.Click += new System.EventHandler(this.btnThree_Click);
            // 
            // btnTwo
            // 
            this.btnTwo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTwo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTwo.Location = new System.Drawing.Point(349, 18);
            this.btnTwo.Margin = new System.Windows.Forms.Padding(3, 3, 3, 18);
            this.btnTwo.Name = "btnTwo";
            this.btnTwo.Size = new System.Drawing.Size(75, 23);
            this.btnTwo.TabIndex = 0;
            this.btnTwo.Text = "Two";
            this.btnTwo.UseVisualStyleBackColor = true;
            this.btnTwo.Click += new System.EventHandler(this.btnTwo_Click);
            // 
            // btnOne
            // 
            this.btnOne.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOne.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOne.Location = new System.Drawing.Point(430, 18);
            this.btnOne.Margin = new System.Windows.Forms.Padding(3, 3, 18, 18);
            this.btnOne.Name = "btnOne";
            this.btnOne.Size = new System.Drawing.Size(75, 23);
            this.btnOne.TabIndex = 1;
            this.btnOne.Text = "One";
            this.btnOne.UseVisualStyleBackColor = true;
            this.btnOne.Click += new System.EventHandler(this.btnOne_Click);
            // 
            // pnlUI
            // 
            this.pnlUI.BackColor = System.Drawing.Color.White;
            this.pnlUI.Controls.Add(this.picIcon);
            this.pnlUI.Controls.Add(this.lnkHelp);
            this.pnlUI.Controls.Add(this.lblTitle);
            this.pnlUI.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUI.Location = new System.Drawing.Point(0, 0);
            this.pnlUI.Name = "pnlUI";
            this.pnlUI.Size = new System.Drawing.Size(532, 64);
            this.pnlUI.TabIndex = 5;
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(27, 18);
            this.picIcon.Margin = new System.Windows.Forms.Padding(18, 18, 3, 3);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(36, 36);
            this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picIcon.TabIndex = 6;
            this.picIcon.TabStop = false;
            // 
            // lnkHelp
            // 
            this.lnkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkHelp.Enabled = false;
            this.lnkHelp.Location = new System.Drawing.Point(505, 0);
            this.lnkHelp.Name = "lnkHelp";
            this.lnkHelp.Size = new System.Drawing.Size(27, 28);
            this.lnkHelp.TabIndex = 2;
            this.lnkHelp.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.lblTitle.Location = new System.Drawing.Point(74, 18);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(8, 18, 18, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(431, 36);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Caption";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sfdSaveMessage
            // 
            this.sfdSaveMessage.DefaultExt = "txt";
            this.sfdSaveMessage.Filter = "Text files|*.txt|HTML files|*.htm|All files|*.*";
            this.sfdSaveMessage.SupportMultiDottedExtensions = true;
            this.sfdSaveMessage.Title = "Save message";
            // 
            // InternalMessageBoxDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 260);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlNavigate);
            this.Controls.Add(this.pnlUI);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InternalMessageBoxDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnlBody.ResumeLayout(false);
            this.pnlBody.PerformLayout();
            this.pnlNavigate.ResumeLayout(false);
            this.pnlUI.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Panel pnlNavigate;
        private System.Windows.Forms.Button btnThree;
        private System.Windows.Forms.Button btnTwo;
        private System.Windows.Forms.Button btnOne;
        private System.Windows.Forms.Panel pnlUI;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.LinkLabel lnkHelp;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.LinkLabel lnkCopy;
        private System.Windows.Forms.LinkLabel lnkSave;
        private System.Windows.Forms.SaveFileDialog sfdSaveMessage;
        private System.Windows.Forms.LinkLabel lnkMore;
        private System.Windows.Forms.ToolTip tipHover;
        #endregion
    }
}
