/*
 * Hosts a DrawToolsBox control filling a topmost tool window with no taskbar entry, icon, minimize
 * or maximize button; the constructor replaces the designer size with 118 by 435.
 */
namespace SolveZa.KLineDrawTools
{
    public partial class DrawToolsBoxForm : CyriTo.EMDialogForm
    {
        public DrawToolsBox stbox;
        public DrawToolsBoxForm()
        {
            InitializeComponent();
            this.Text = "画线工具";
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.TopMost = true;
            this.Size = new System.Drawing.Size(118, 435);
            stbox = new DrawToolsBox();
            stbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(stbox);
        }
    }
}
