/*
 * Modal prompt shown before a template is opened. It asks whether to append or replace the
 * template and whether to remember that choice. The constructor loads the icon and builds three
 * image buttons on a KDrawingBoard that fills the bottom panel. Each button handler fills the
 * public IsSaveConfig and Action fields and then sets DialogResult, which closes a dialog shown
 * with ShowDialog. The caller reads both fields after it returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.PopupWindow
{
    public partial class BeforeOpenTemplateWindow : EMDialogForm
    {
        /// <summary>
        /// Read by the caller after the dialog closes; whichever button is clicked overwrites both
        /// fields.
        /// </summary>
        public Boolean IsSaveConfig = false;
        public BeforeOpenTemplateAction Action = BeforeOpenTemplateAction.Na;

        private KChangeImageButton btnSaveConfig;
        private KChangeImageButton btnNoSaveConfig;
        private KChangeImageButton btnCancel;
        
        public BeforeOpenTemplateWindow()
        {
            InitializeComponent();
            this.SetOpenTempImg();
            this.InitButtons();
        }

        private void SetOpenTempImg()
        {
            this.pictureBox1.Image = CommonHelper.GetImage("OpenTemp.png", new Point(0, 0), new Size(55, 55));
        }
        private void InitButtons()
        {
            btnSaveConfig = new KChangeImageButton();
            btnNoSaveConfig = new KChangeImageButton();
            btnCancel = new KChangeImageButton();
            // The designer's board is never added to any container, so a new one replaces it here
            // and is placed in panelButtom below.
            kDrawingBoard = new KDrawingBoard();
            Size a = new System.Drawing.Size(88, 24);
            // msgbtn.png holds three 88 by 24 states stacked vertically: normal at y 0, hover at
            // 24 and pressed at 48. All three buttons share these images.
            Image img = CommonHelper.GetImage("msgbtn.png", new Point(0, 0), a);
            Image img2 = CommonHelper.GetImage("msgbtn.png", new Point(0, 24), a);
            Image img3 = CommonHelper.GetImage("msgbtn.png", new Point(0, 48), a);
            this.btnSaveConfig.BackgroundImage = img;
            this.btnSaveConfig.MouseEnterImage = img2;
            this.btnSaveConfig.MouseClickImage = img3;
            // Buttons are 75 wide with 16 pixels between them, at x 74, 165 and 256 inside the
            // board.
            this.btnSaveConfig.Rectangle = new System.Drawing.Rectangle(74, 6, 75, 23);
            this.btnSaveConfig.Text = "我要记住";
            this.btnSaveConfig.Click += new ObjectMouseEventHandle(this.btnSaveConfig_Click);
          
            this.btnNoSaveConfig.BackgroundImage = img;
            this.btnNoSaveConfig.MouseEnterImage = img2;
            this.btnNoSaveConfig.MouseClickImage = img3;
            this.btnNoSaveConfig.Rectangle = new System.Drawing.Rectangle(165, 6, 75, 23);
            this.btnNoSaveConfig.Text = "暂不记住";
            this.btnNoSaveConfig.Click += new ObjectMouseEventHandle(this.btnNoSaveConfig_Click);
        

            this.btnCancel.BackgroundImage = img;
            this.btnCancel.MouseEnterImage = img2;
            this.btnCancel.MouseClickImage = img3;
            this.btnCancel.Rectangle = new System.Drawing.Rectangle(256, 6, 75, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click +=  new ObjectMouseEventHandle(this.btnCancel_Click);
        

            this.panelButtom.Controls.Add(this.kDrawingBoard);
            
            this.kDrawingBoard.Dock = DockStyle.Fill;
            this.kDrawingBoard.BackColor = Color.FromArgb(195, 195, 195);
            this.kDrawingBoard.AddControl(btnSaveConfig);
            this.kDrawingBoard.AddControl(btnNoSaveConfig);
            this.kDrawingBoard.AddControl(btnCancel);
            this.kDrawingBoard.BringToFront();
            this.btnSaveConfig.BringToFront();
            this.btnNoSaveConfig.BringToFront();
            this.btnCancel.BringToFront();
            // Draw runs last, after every button has been added.
            this.kDrawingBoard.Draw();
        }

        /// <summary>
        /// 保存按钮-点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnSaveConfig_Click(Object sender, ObjectMouseEventArgs e)
        {
            this.IsSaveConfig = true;
            // SelectedIndex is cast straight to the enum, so radio items 0 and 1 become
            // BeforeOpenTemplateAction values 0 and 1. The initial EditValue of 0 preselects the
            // first item.
            this.Action = (BeforeOpenTemplateAction)this.rgAction.SelectedIndex;
            this.DialogResult = DialogResult.OK;
        }

        public void btnNoSaveConfig_Click(Object sender, ObjectMouseEventArgs e)
        {
            // Same as the save button, except the choice is not to be remembered.
            this.IsSaveConfig = false;
            this.Action = (BeforeOpenTemplateAction)this.rgAction.SelectedIndex;
            this.DialogResult = DialogResult.OK;
        }

        public void btnCancel_Click(Object sender, ObjectMouseEventArgs e)
        {
            this.IsSaveConfig = false;
            // Cancel reports Na and DialogResult.Cancel whatever the radio selection is.
            this.Action = BeforeOpenTemplateAction.Na;
            this.DialogResult = DialogResult.Cancel;
        }


    }
}
