/*
 * Shows a block of text in a fixed-border form with no minimize or maximize buttons, painting the
 * text onto a panel that fills the window; the form grows taller when the wrapped text needs more
 * room.
 */
using System.Drawing;

using System.Windows.Forms;


using CyriTo;

namespace IxreBex.Form
{
    public class ShowDescription : CyriTo.EMBaseForm
    {
        private System.ComponentModel.IContainer components;
        private string description = string.Empty;

        public ShowDescription(string description)
            : base(false)
        {
            InitializeComponent();
            this.description = description;

            // Docked to fill and brought to the front so it covers anything else on the form; its
            // Paint handler draws the text.
            Panel panel = new Panel();
            this.Controls.Add(panel);
            panel.Dock = DockStyle.Fill;
            panel.BringToFront();
            panel.Paint += new PaintEventHandler(panel_Paint);

            Graphics graph = this.CreateGraphics();
            // Measures with a 200-pixel wrap width. For a 300 px form, text measuring 340 px sets
            // Height to 340, while shorter text leaves the height unchanged.
            SizeF size = graph.MeasureString(description, Control.DefaultFont, 200);

            this.MaximizeBox = false;
            this.MinimizeBox = false;

            if (size.Height > this.Height)
            {
                this.Height = (int)size.Height;
            }
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            graph.Dispose();
        }

        public ShowDescription(string description, string title)
            : this(description)
        {
            // Runs after the chained constructor, so the title replaces the default text set in
            // InitializeComponent.
            this.Text = title;
        }

        private void panel_Paint(object sender, PaintEventArgs e)
        {
            using (Brush brush = new SolidBrush(Color.Black))
            {
                // Draws into the form's full width and height, so the wrap width here differs from
                // the 200 used when measuring.
                RectangleF rect = new RectangleF(0, 0, this.Width, this.Height);
                e.Graphics.DrawString(description, Control.DefaultFont, brush, rect);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ShowDescription";
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
