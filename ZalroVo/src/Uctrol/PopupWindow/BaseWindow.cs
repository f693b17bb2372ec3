/*
 * Builds a fixed-size dialog form with a grey strip along the bottom that holds three image
 * buttons painted on a KDrawingBoard. Each button's click sets the form's DialogResult: Confirm
 * gives OK, Option gives Cancel and Cancel gives Abort, so the caller of ShowDialog can tell which
 * button was pressed. The constructor must run InitializeComponent before EmButtonStyle, because
 * the bottom panel the buttons go into is created there.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.PopupWindow
{
    public class BaseWindow : EMBaseForm
    {
        private KChangeImageButton btnConfirm;
        private KChangeImageButton btnCancel;
        private KChangeImageButton btnOption;
        private KDrawingBoard kDrawingBoard;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelButtom;
        public BaseWindow()
        {
            InitializeComponent();
            // This must follow InitializeComponent, since it adds the drawing board to
            // panelButtom, which is still null until then.
            EmButtonStyle();
        }

        private void EmButtonStyle()
        {
            btnConfirm = new KChangeImageButton();
            btnOption = new KChangeImageButton();
            btnCancel = new KChangeImageButton();
            kDrawingBoard = new KDrawingBoard();

            Size buttionSize = new Size(88, 24);

            // The three button states are consecutive 24-pixel-high slices stacked in one image:
            // normal at y 0, hover at y 24 and pressed at y 48. All three buttons share the same
            // Image instances.
            Image backImage = CommonHelper.GetImage("msgbtn.png", new Point(0, 0), buttionSize);
            Image mouseEnterImage = CommonHelper.GetImage("msgbtn.png", new Point(0, 24), buttionSize);
            Image mouseClickImage = CommonHelper.GetImage("msgbtn.png", new Point(0, 48), buttionSize);

            btnConfirm.BackgroundImage = backImage;
            btnConfirm.MouseEnterImage = mouseEnterImage;
            btnConfirm.MouseClickImage = mouseClickImage;
            // Positions are relative to the drawing board, which fills the 35-pixel-high bottom
            // panel. The buttons start 91 pixels apart, at x 74, 165 and 256.
            btnConfirm.Rectangle = new Rectangle(74, 6, 75, 23);
            btnConfirm.Text = "确定";
            btnConfirm.Click += btnSaveConfig_Click;

            btnCancel.BackgroundImage = backImage;
            btnCancel.MouseEnterImage = mouseEnterImage;
            btnCancel.MouseClickImage = mouseClickImage;
            btnCancel.Rectangle = new Rectangle(165, 6, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.Click += btnCancel_Click;

            btnOption.BackgroundImage = backImage;
            btnOption.MouseEnterImage = mouseEnterImage;
            btnOption.MouseClickImage = mouseClickImage;
            btnOption.Rectangle = new Rectangle(256, 6, 75, 23);
            btnOption.Text = "选项";
            // The Option button is wired to the handler that returns DialogResult.Cancel. The
            // Cancel button's handler returns Abort instead.
            btnOption.Click += btnNoSaveConfig_Click;

            panelButtom.Controls.Add(kDrawingBoard);
            kDrawingBoard.Dock = DockStyle.Fill;
            kDrawingBoard.BackColor = Color.FromArgb(195, 195, 195);
            kDrawingBoard.AddControl(btnConfirm);
            kDrawingBoard.AddControl(btnOption);
            kDrawingBoard.AddControl(btnCancel);
            kDrawingBoard.BringToFront();
            btnConfirm.BringToFront();
            btnOption.BringToFront();
            btnCancel.BringToFront();
            // Draw is called only after all three buttons are added and brought to front.
            kDrawingBoard.Draw();
        }

        public void btnSaveConfig_Click(object sender, ObjectMouseEventArgs e)
        {
            // Setting DialogResult to any value other than None closes a form shown with
            // ShowDialog and returns that value.
            DialogResult = DialogResult.OK;
        }
        public void btnNoSaveConfig_Click(object sender, ObjectMouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        public void btnCancel_Click(object sender, ObjectMouseEventArgs e)
        {
            DialogResult = DialogResult.Abort;
        }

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
            this.panelButtom = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelButtom
            // 
            this.panelButtom.BackColor = System.Drawing.Color.FromArgb(195, 195, 195);
            this.panelButtom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtom.Location = new System.Drawing.Point(0, 197);
            this.panelButtom.Margin = new System.Windows.Forms.Padding(0);
            this.panelButtom.Name = "panelButtom";
            this.panelButtom.Size = new System.Drawing.Size(404, 35);
            this.panelButtom.TabIndex = 1;
            // 
            // BaseWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.ClientSize = new System.Drawing.Size(404, 232);
            this.Controls.Add(this.panelButtom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "弹窗基类";
            this.Text = "弹窗基类";
            this.ResumeLayout(false);
            this.PerformLayout();

        }




    }
}
