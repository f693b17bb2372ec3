/*
 * Shows three side-by-side buttons that work as a selector between China, global and industry
 * data. Clicking a button highlights it with a white background, orange text and a bold font. The
 * other two are reset to a grey background, black text and a regular font. On Load,
 * ButtonShowChange applies that highlight to whichever button matches TreeType, so TreeType must
 * be set before the control loads to get the right starting look. Whenever the control resizes,
 * the buttons are laid out again in equal thirds of its width.
 */
namespace ZalroVo.Uctrol
{
    using DevExpress.XtraEditors;
    using ZalroVo.Model.Enum;
    using ZalroVo.Utility;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class MacroCatelog : XtraUserControl
    {
        /// <summary>
        /// Public, so a host can attach its own Click handlers alongside the styling handlers wired
        /// in InitializeComponent.
        /// </summary>
        public SimpleButton btnChina;
        public SimpleButton btnGlobal;
        public SimpleButton btnIndustry;
        private IContainer components;
        /// <summary>
        /// Only read by ButtonShowChange. Clicking a button restyles it but does not change this
        /// value.
        /// </summary>
        private MacroDataType treeType;

        public MacroCatelog()
        {
            this.InitializeComponent();
            this.Load += new EventHandler(this.MacroCatelog_Load);
        }

        private void Active(SimpleButton btn)
        {
            btn.Appearance.BackColor = Color.White;
            btn.Appearance.ForeColor = Color.FromArgb(0xff, 0x80, 0);
        }

        /// <summary>
        /// Builds a new Font for every button, keeping each one's family and size and changing only
        /// the style. A type outside the three cases leaves all fonts as they are.
        /// </summary>
        private void Bold(MacroDataType type)
        {
            switch (type)
            {
                case MacroDataType.China:
                    this.btnChina.Appearance.Font = new Font(this.btnChina.Appearance.Font.FontFamily, this.btnChina.Appearance.Font.Size, FontStyle.Bold);
                    this.btnGlobal.Appearance.Font = new Font(this.btnGlobal.Appearance.Font.FontFamily, this.btnGlobal.Appearance.Font.Size, FontStyle.Regular);
                    this.btnIndustry.Appearance.Font = new Font(this.btnIndustry.Appearance.Font.FontFamily, this.btnIndustry.Appearance.Font.Size, FontStyle.Regular);
                    break;

                case MacroDataType.Global:
                    this.btnChina.Appearance.Font = new Font(this.btnChina.Appearance.Font.FontFamily, this.btnChina.Appearance.Font.Size, FontStyle.Regular);
                    this.btnGlobal.Appearance.Font = new Font(this.btnGlobal.Appearance.Font.FontFamily, this.btnGlobal.Appearance.Font.Size, FontStyle.Bold);
                    this.btnIndustry.Appearance.Font = new Font(this.btnIndustry.Appearance.Font.FontFamily, this.btnIndustry.Appearance.Font.Size, FontStyle.Regular);
                    break;

                case MacroDataType.Industry:
                    this.btnChina.Appearance.Font = new Font(this.btnChina.Appearance.Font.FontFamily, this.btnChina.Appearance.Font.Size, FontStyle.Regular);
                    this.btnGlobal.Appearance.Font = new Font(this.btnGlobal.Appearance.Font.FontFamily, this.btnGlobal.Appearance.Font.Size, FontStyle.Regular);
                    this.btnIndustry.Appearance.Font = new Font(this.btnIndustry.Appearance.Font.FontFamily, this.btnIndustry.Appearance.Font.Size, FontStyle.Bold);
                    break;
            }
        }

        /// <summary>
        /// Highlights China and resets the other two. The three click handlers differ only in which
        /// button gets Active and which type goes to Bold.
        /// </summary>
        private void BtnChinaClick(object sender, EventArgs e)
        {
            this.Active(this.btnChina);
            this.DeActive(this.btnGlobal);
            this.DeActive(this.btnIndustry);
            this.Bold(MacroDataType.China);
        }

        private void BtnGlobalClick(object sender, EventArgs e)
        {
            this.DeActive(this.btnChina);
            this.Active(this.btnGlobal);
            this.DeActive(this.btnIndustry);
            this.Bold(MacroDataType.Global);
        }

        private void BtnIndustryClick(object sender, EventArgs e)
        {
            this.DeActive(this.btnChina);
            this.DeActive(this.btnGlobal);
            this.Active(this.btnIndustry);
            this.Bold(MacroDataType.Industry);
        }

        /// <summary>
        /// Calls the matching click handler with null arguments, which is harmless because the
        /// handlers ignore them. Any other TreeType value changes nothing.
        /// </summary>
        public void ButtonShowChange()
        {
            switch (this.TreeType)
            {
                case MacroDataType.China:
                    this.BtnChinaClick(null, null);
                    break;

                case MacroDataType.Global:
                    this.BtnGlobalClick(null, null);
                    break;

                case MacroDataType.Industry:
                    this.BtnIndustryClick(null, null);
                    break;
            }
        }

        /// <summary>
        /// The grey matches the starting background set in InitializeComponent. The text becomes
        /// black rather than the starting SystemColors.ActiveCaptionText.
        /// </summary>
        private void DeActive(SimpleButton btn)
        {
            btn.Appearance.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            btn.Appearance.ForeColor = Color.Black;
        }

        /// <summary>
        /// Disposes the three buttons whatever disposing is, and the components container only when
        /// disposing is true. Any exception is logged through Logger.Write and not rethrown, so the
        /// calls after the failing one are skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.btnChina != null)
                {
                    this.btnChina.Dispose();
                }
                if (this.btnGlobal != null)
                {
                    this.btnGlobal.Dispose();
                }
                if (this.btnIndustry != null)
                {
                    this.btnIndustry.Dispose();
                }
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                Logger.Write(exception);
            }
        }

        /// <summary>
        /// The starting positions leave the buttons overlapping, since each is 110 wide.
        /// MacroCatelogSizeChanged, subscribed here, recomputes the layout whenever the size
        /// changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnChina = new SimpleButton();
            this.btnGlobal = new SimpleButton();
            this.btnIndustry = new SimpleButton();
            base.SuspendLayout();
            this.btnChina.AllowFocus = false;
            this.btnChina.Appearance.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.btnChina.Appearance.BackColor2 = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.btnChina.Appearance.BorderColor = Color.FromArgb(0xbf, 0xbf, 0xbf);
            this.btnChina.Appearance.ForeColor = SystemColors.ActiveCaptionText;
            this.btnChina.Appearance.Options.UseBackColor = true;
            this.btnChina.Appearance.Options.UseBorderColor = true;
            this.btnChina.Appearance.Options.UseForeColor = true;
            this.btnChina.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnChina.Location = new Point(0, 0);
            this.btnChina.Name = "btnChina";
            this.btnChina.Size = new Size(110, 0x19);
            this.btnChina.TabIndex = 2;
            this.btnChina.Text = "中国宏观数据";
            this.btnChina.Click += new EventHandler(this.BtnChinaClick);
            this.btnGlobal.AllowFocus = false;
            this.btnGlobal.Appearance.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.btnGlobal.Appearance.BackColor2 = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.btnGlobal.Appearance.BorderColor = Color.FromArgb(0xbf, 0xbf, 0xbf);
            this.btnGlobal.Appearance.ForeColor = SystemColors.ActiveCaptionText;
            this.btnGlobal.Appearance.Options.UseBackColor = true;
            this.btnGlobal.Appearance.Options.UseBorderColor = true;
            this.btnGlobal.Appearance.Options.UseForeColor = true;
            this.btnGlobal.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnGlobal.Location = new Point(0x5d, 0);
            this.btnGlobal.Name = "btnGlobal";
            this.btnGlobal.Size = new Size(110, 0x19);
            this.btnGlobal.TabIndex = 1;
            this.btnGlobal.Text = "全球宏观数据";
            this.btnGlobal.Click += new EventHandler(this.BtnGlobalClick);
            this.btnIndustry.AllowFocus = false;
            this.btnIndustry.Appearance.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.btnIndustry.Appearance.BackColor2 = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.btnIndustry.Appearance.BorderColor = Color.FromArgb(0xbf, 0xbf, 0xbf);
            this.btnIndustry.Appearance.ForeColor = SystemColors.ActiveCaptionText;
            this.btnIndustry.Appearance.Options.UseBackColor = true;
            this.btnIndustry.Appearance.Options.UseBorderColor = true;
            this.btnIndustry.Appearance.Options.UseForeColor = true;
            this.btnIndustry.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnIndustry.Location = new Point(0xba, 0);
            this.btnIndustry.Name = "btnIndustry";
            this.btnIndustry.Size = new Size(110, 0x19);
            this.btnIndustry.TabIndex = 0;
            this.btnIndustry.Text = "行业经济数据";
            this.btnIndustry.Click += new EventHandler(this.BtnIndustryClick);
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.btnIndustry);
            base.Controls.Add(this.btnGlobal);
            base.Controls.Add(this.btnChina);
            base.Name = "MacroCatelog";
            base.Size = new Size(330, 0x19);
            base.SizeChanged += new EventHandler(this.MacroCatelogSizeChanged);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Runs after TreeType has been set by the host, so the starting highlight follows it.
        /// </summary>
        private void MacroCatelog_Load(object sender, EventArgs e)
        {
            this.ButtonShowChange();
        }

        /// <summary>
        /// Uses integer division. At width 330 each button is 110 wide, placed at 0, 110 and 220.
        /// At width 100 each is 33 wide, placed at 0, 33 and 66, which leaves the rightmost pixel
        /// uncovered.
        /// </summary>
        private void MacroCatelogSizeChanged(object sender, EventArgs e)
        {
            this.btnChina.Width = base.Width / 3;
            this.btnGlobal.Location = new Point(base.Width / 3, 0);
            this.btnGlobal.Width = base.Width / 3;
            this.btnIndustry.Location = new Point((base.Width * 2) / 3, 0);
            this.btnIndustry.Width = base.Width / 3;
        }

        /// <summary>
        /// Setting this after Load does not restyle the buttons until ButtonShowChange is called
        /// again.
        /// </summary>
        public MacroDataType TreeType
        {
            get
            {
                return this.treeType;
            }
            set
            {
                this.treeType = value;
            }
        }
    }
}
