namespace PriroVel
{
    partial class TabControlRe
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnContant = new System.Windows.Forms.Panel();
            this.pnTop = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnCtrl = new System.Windows.Forms.Panel();
            this.right = new System.Windows.Forms.Panel();
            this.left = new System.Windows.Forms.Panel();
            this.set = new System.Windows.Forms.Panel();
            this.pnTop.SuspendLayout();
            this.pnCtrl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnContant
            // 
            this.pnContant.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnContant.Location = new System.Drawing.Point(0, 33);
            this.pnContant.Name = "pnContant";
            this.pnContant.Size = new System.Drawing.Size(392, 266);
            this.pnContant.TabIndex = 1;
            // 
            // pnTop
            // 
            this.pnTop.BackColor = System.Drawing.Color.Transparent;
            this.pnTop.Controls.Add(this.panel1);
            this.pnTop.Controls.Add(this.pnCtrl);
            this.pnTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTop.Location = new System.Drawing.Point(0, 0);
            this.pnTop.Name = "pnTop";
            this.pnTop.Size = new System.Drawing.Size(392, 33);
            this.pnTop.TabIndex = 0;
            this.pnTop.Paint += new System.Windows.Forms.PaintEventHandler(this.pnTop_Paint);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(10, 33);
            this.panel1.TabIndex = 1;
            // 
            // pnCtrl
            // 
            this.pnCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnCtrl.BackColor = System.Drawing.Color.Transparent;
            this.pnCtrl.Controls.Add(this.right);
            this.pnCtrl.Controls.Add(this.left);
            this.pnCtrl.Controls.Add(this.set);
            this.pnCtrl.Location = new System.Drawing.Point(333, 0);
            this.pnCtrl.Name = "pnCtrl";
            this.pnCtrl.Size = new System.Drawing.Size(59, 33);
            this.pnCtrl.TabIndex = 0;
            // 
            // right
            // 
            this.right.BackColor = System.Drawing.Color.Transparent;
            this.right.Location = new System.Drawing.Point(42, 7);
            this.right.Name = "right";
            this.right.Size = new System.Drawing.Size(16, 16);
            this.right.TabIndex = 2;
            this.right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.right_MouseDown);
            this.right.MouseEnter += new System.EventHandler(this.right_MouseEnter);
            this.right.MouseLeave += new System.EventHandler(this.right_MouseLeave);
            this.right.MouseUp += new System.Windows.Forms.MouseEventHandler(this.right_MouseUp);
            // 
            // left
            // 
            this.left.BackColor = System.Drawing.Color.Transparent;
            this.left.Location = new System.Drawing.Point(24, 7);
            this.left.Name = "left";
            this.left.Size = new System.Drawing.Size(16, 16);
            this.left.TabIndex = 1;
            this.left.MouseDown += new System.Windows.Forms.MouseEventHandler(this.left_MouseDown);
            this.left.MouseEnter += new System.EventHandler(this.left_MouseEnter);
            this.left.MouseLeave += new System.EventHandler(this.left_MouseLeave);
            this.left.MouseUp += new System.Windows.Forms.MouseEventHandler(this.left_MouseUp);
            // 
            // set
            // 
            this.set.BackColor = System.Drawing.Color.Transparent;
            this.set.Location = new System.Drawing.Point(6, 7);
            this.set.Name = "set";
            this.set.Size = new System.Drawing.Size(16, 16);
            this.set.TabIndex = 0;
            this.set.MouseDown += new System.Windows.Forms.MouseEventHandler(this.set_MouseDown);
            this.set.MouseEnter += new System.EventHandler(this.set_MouseEnter);
            this.set.MouseLeave += new System.EventHandler(this.set_MouseLeave);
            this.set.MouseUp += new System.Windows.Forms.MouseEventHandler(this.set_MouseUp);
            // 
            // TabControlRe
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnContant);
            this.Controls.Add(this.pnTop);
            this.DoubleBuffered = true;
            this.Name = "TabControlRe";
            this.Size = new System.Drawing.Size(392, 299);
            this.pnTop.ResumeLayout(false);
            this.pnCtrl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Panel pnTop;
        private System.Windows.Forms.Panel pnContant;
        private System.Windows.Forms.Panel pnCtrl;
        private System.Windows.Forms.Panel right;
        private System.Windows.Forms.Panel left;
        private System.Windows.Forms.Panel set;
        private System.Windows.Forms.Panel panel1;
    }
}
