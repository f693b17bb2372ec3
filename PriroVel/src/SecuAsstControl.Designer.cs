namespace PriroVel
{
    partial class SecuAsstControl
    {
        protected override void Dispose(bool disposing)
        {
            try
            {
                ClearGDI();
            }
            catch (System.Exception exc)
            {
                LanraVel.LogWriter.Write("键盘精灵", "销毁资源发生错误：" + exc.Message + "\r\n" + exc.StackTrace, LanraVel.LogScope.LOCAL);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnTop = new System.Windows.Forms.Panel();
            this.PicSetting = new System.Windows.Forms.PictureBox();
            this.pnContent = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicSetting)).BeginInit();
            this.SuspendLayout();
            // 
            // pnTop
            // 
            this.pnTop.BackgroundImage = PriroVel.Common.Const.ImageIconPictureTitle;
            this.pnTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnTop.Controls.Add(this.PicSetting);
            this.pnTop.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnTop.Location = new System.Drawing.Point(1, 1);
            this.pnTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnTop.Name = "pnTop";
            this.pnTop.Size = new System.Drawing.Size(284, 17);
            this.pnTop.TabIndex = 0;
            this.pnTop.Paint += new System.Windows.Forms.PaintEventHandler(this.pnTop_Paint);
            // 
            // PicSetting
            // 
            this.PicSetting.Image = PriroVel.Common.Const.ImageIconPictureSetting0;
            this.PicSetting.BackColor = System.Drawing.Color.Transparent;
            this.PicSetting.Location = new System.Drawing.Point(266, 1);
            this.PicSetting.Margin = new System.Windows.Forms.Padding(0);
            this.PicSetting.Name = "PicSetting";
            this.PicSetting.Size = new System.Drawing.Size(16, 14);
            this.PicSetting.TabIndex = 0;
            this.PicSetting.TabStop = false;
            this.PicSetting.Click += new System.EventHandler(this.PicSetting_Click);
            this.PicSetting.MouseLeave += new System.EventHandler(this.PicSetting_MouseLeave);
            this.PicSetting.MouseHover += new System.EventHandler(this.PicSetting_MouseHover);
            // 
            // pnContent
            // 
            this.pnContent.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnContent.Location = new System.Drawing.Point(0, 18);
            this.pnContent.Margin = new System.Windows.Forms.Padding(0);
            this.pnContent.Name = "pnContent";
            this.pnContent.Size = new System.Drawing.Size(286, 251);
            this.pnContent.TabIndex = 1;
            this.pnContent.Paint += new System.Windows.Forms.PaintEventHandler(this.pnContent_Paint);
            this.pnContent.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnContent_MouseClick);
            this.pnContent.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnContent_MouseDoubleClick);
            // 
            // SecuAsstControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnContent);
            this.Controls.Add(this.pnTop);
            this.DoubleBuffered = true;
            this.BackgroundImage = PriroVel.Common.Const.ImageIconPictureContent;
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SecuAsstControl";
            this.Size = new System.Drawing.Size(286, 270);
            this.pnTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PicSetting)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Drawing.Font FTitle = new System.Drawing.Font("SimSun", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        private System.Drawing.Color CTitle = System.Drawing.Color.FromArgb(43, 43, 43);
        private System.Drawing.Font FNormal = new System.Drawing.Font("SimSun", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        private System.Drawing.Font FNormalChar = new System.Drawing.Font("SimSun", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        private System.Drawing.Color CMatch = System.Drawing.Color.FromArgb(255, 51, 0);
        private System.Drawing.Color CNormal = System.Drawing.Color.FromArgb(0, 0, 0);
        private System.Drawing.Color CSelect = System.Drawing.Color.FromArgb(249, 107, 39);
        private System.Drawing.Color CMatchSelect = System.Drawing.Color.FromArgb(43, 43, 43);
        private System.Drawing.Color CStringSelect = System.Drawing.Color.White;

        private float VerticalStartPosition = 6.0f;
        private float HorizontalStartPosition = 10.0f;
        private float HorizontalSeparateInterval = 15.0f;

        private int _height = 25;
        private int _width = 284;
        private bool _isEnable = true;
        private System.Collections.Generic.List<PriroVel.Data.SecuAsstDrawData> _seclist = new System.Collections.Generic.List<PriroVel.Data.SecuAsstDrawData>();
        private System.Drawing.Point _movePoint = System.Drawing.Point.Empty;
        private int _oldSelectIndex = -1;
        private static volatile object drawLock = new object();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnTop;
        private System.Windows.Forms.Panel pnContent;
        private System.Windows.Forms.PictureBox PicSetting;
        private System.Windows.Forms.ToolTip toolTip1;

        private System.Windows.Forms.MouseEventHandler mouseClickSelect;
        public event System.Windows.Forms.MouseEventHandler MouseClickSelect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { mouseClickSelect = (System.Windows.Forms.MouseEventHandler)System.Delegate.Combine(mouseClickSelect, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { mouseClickSelect = (System.Windows.Forms.MouseEventHandler)System.Delegate.Remove(mouseClickSelect, value); }
        }

        private System.Windows.Forms.MouseEventHandler mouseDoubleClickSelect;
        public event System.Windows.Forms.MouseEventHandler MouseDoubleClickSelect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { mouseDoubleClickSelect = (System.Windows.Forms.MouseEventHandler)System.Delegate.Combine(mouseDoubleClickSelect, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { mouseDoubleClickSelect = (System.Windows.Forms.MouseEventHandler)System.Delegate.Remove(mouseDoubleClickSelect, value); }
        }

        private System.EventHandler settingClick;
        public event System.EventHandler SettingClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { settingClick = (System.EventHandler)System.Delegate.Combine(settingClick, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { settingClick = (System.EventHandler)System.Delegate.Remove(settingClick, value); }
        }

        public System.Collections.Generic.List<PriroVel.Data.SecuAsstDrawData> Seclist
        {
            get { return _seclist; }
            set { _seclist = value; }
        }

        public int SelectedIndex
        {
            get { return _oldSelectIndex; }
            set { _oldSelectIndex = value; }
        }

        public System.Drawing.Pen GetPen(System.Drawing.Color color , int width, System.Drawing.Drawing2D.DashStyle dashStyle)
        {
            if (pen == null)
            {
                pen = new System.Drawing.Pen(color);
            }
            pen.Color = color;
            pen.Width = width;
            pen.DashStyle = dashStyle;
            return pen;
        }

        public System.Drawing.SolidBrush GetBrush(System.Drawing.Color color)
        {
            if (brush == null)
            {
                brush = new System.Drawing.SolidBrush(color);
            }
            else
            {
                brush.Color = color;
            }
            return brush;
        }

        public void ClearGDI()
        {
            if (brush != null)
            {
                brush.Dispose();
                brush = null;
            }
            if (pen != null)
            {
                pen.Dispose();
                pen = null;
            }
            if (gp != null)
            {
                gp.Dispose();
                gp = null;
            }
        }
    }
}
