// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A WinForms Button taking colors and font from Appearance; ImageLocation places its image.</summary>
    public class SimpleButton : Button
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        ImageLocation imageLocation = ImageLocation.Default;
        BorderStyles buttonStyle = BorderStyles.Default;
        bool allowFocus = true;

        public SimpleButton()
        {
            UseVisualStyleBackColor = true;
            appearance.Changed += delegate { ApplyAppearance(); };
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public bool AllowHtmlDraw { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        protected override Size DefaultSize { get { return new Size(75, 23); } }

        public BorderStyles ButtonStyle
        {
            get { return buttonStyle; }
            set { buttonStyle = value; FlatStyle = value == BorderStyles.NoBorder || value == BorderStyles.Flat || value == BorderStyles.UltraFlat || value == BorderStyles.HotFlat ? FlatStyle.Flat : FlatStyle.Standard; if (value == BorderStyles.NoBorder) FlatAppearance.BorderSize = 0; }
        }

        /// <summary>False keeps the button from taking focus when clicked.</summary>
        public bool AllowFocus { get { return allowFocus; } set { allowFocus = value; SetStyle(ControlStyles.Selectable, value); } }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                switch (value)
                {
                    case ImageLocation.MiddleLeft: ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText; break;
                    case ImageLocation.MiddleRight: ImageAlign = ContentAlignment.MiddleRight; TextImageRelation = TextImageRelation.TextBeforeImage; break;
                    case ImageLocation.TopCenter: case ImageLocation.AboveText: ImageAlign = ContentAlignment.TopCenter; TextImageRelation = TextImageRelation.ImageAboveText; break;
                    case ImageLocation.BottomCenter: case ImageLocation.BelowText: ImageAlign = ContentAlignment.BottomCenter; TextImageRelation = TextImageRelation.TextAboveImage; break;
                    case ImageLocation.TopLeft: ImageAlign = ContentAlignment.TopLeft; TextImageRelation = TextImageRelation.Overlay; break;
                    case ImageLocation.TopRight: ImageAlign = ContentAlignment.TopRight; TextImageRelation = TextImageRelation.Overlay; break;
                    case ImageLocation.BottomLeft: ImageAlign = ContentAlignment.BottomLeft; TextImageRelation = TextImageRelation.Overlay; break;
                    case ImageLocation.BottomRight: ImageAlign = ContentAlignment.BottomRight; TextImageRelation = TextImageRelation.Overlay; break;
                    default: ImageAlign = ContentAlignment.MiddleCenter; TextImageRelation = string.IsNullOrEmpty(Text) ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText; break;
                }
            }
        }

        void ApplyAppearance()
        {
            if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty) ForeColor = appearance.ForeColor;
            if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty) { ColorHelper.SetBackColor(this, appearance.BackColor); UseVisualStyleBackColor = false; }
            if (appearance.Options.UseFont) Font = appearance.Font;
            if (appearance.Options.UseBorderColor && !appearance.BorderColor.IsEmpty) { FlatStyle = FlatStyle.Flat; FlatAppearance.BorderColor = appearance.BorderColor; }
            if (appearance.Options.UseTextOptions)
            {
                var h = appearance.TextOptions.HAlignment;
                TextAlign = h == HorzAlignment.Near ? ContentAlignment.MiddleLeft : h == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            }
        }

        /// <summary>Mono's Button leaves the caption out when it is less than 8 pixels taller than the caption's line (below 23 pixels for the default font): such captions are drawn unclipped here.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ClientSize.Height - 8 < TextRenderer.MeasureText(Text, Font).Height && !string.IsNullOrEmpty(Text) && Image == null && Type.GetType("Mono.Runtime") != null)
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoClipping | TextFormatFlags.SingleLine);
        }
    }
}
