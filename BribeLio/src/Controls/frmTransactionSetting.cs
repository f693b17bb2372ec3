/*
 * Builds a filter dialog with one checkbox per ShortLineType value except None, laid out in two
 * columns and each pre-checked from the data center's UserShortLineTypes. The select-all and
 * invert links and the OK button all walk the same _boxs list that the constructor fills. OK reads
 * each checked box's Tag back into a list, replaces the data center's set with it, passes the list
 * to InfoPanelCfgFileIo and closes with DialogResult.OK. Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CyriTo; using DalsaVexDataCore; using LorreNor;
namespace BribeLio.Controls
{
    public class frmTransactionSetting : EMMessageForm
    {

        private global::System.ComponentModel.IContainer components;

        private Panel panel;
        private global::System.Windows.Forms.Button btnOk;
        private global::System.Windows.Forms.Button btnCancel;
        private global::System.Windows.Forms.LinkLabel lblBackChoose;
        private global::System.Windows.Forms.LinkLabel lblAll;
        private DataCenterCore _dc;
        int _currentIdex = 0;
        /// <summary>
        /// Filled once in the constructor and never rebuilt, so a checkbox added to the panel but
        /// not to this list is ignored by select-all, invert and OK.
        /// </summary>
        List<CheckBox> _boxs = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 设计器

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new System.Windows.Forms.Panel();
            this.lblBackChoose = new System.Windows.Forms.LinkLabel();
            this.lblAll = new System.Windows.Forms.LinkLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BackColor = Color.LightGray;
            this.panel.Controls.Add(this.lblBackChoose);
            this.panel.Controls.Add(this.lblAll);
            this.panel.Controls.Add(this.btnOk);
            this.panel.Controls.Add(this.btnCancel);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(216, 215);
            this.panel.TabIndex = 2;
            // 
            // lblBackChoose
            // 
            this.lblBackChoose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBackChoose.AutoSize = true;
            this.lblBackChoose.Location = new System.Drawing.Point(70, 170);
            this.lblBackChoose.Name = "lblBackChoose";
            this.lblBackChoose.Size = new System.Drawing.Size(41, 20);
            this.lblBackChoose.TabIndex = 6;
            this.lblBackChoose.Text = "反选";
            this.lblBackChoose.LinkColor = Color.FromArgb(51, 83, 142);
            this.lblBackChoose.Click += new global::System.EventHandler(this.lblBackChoose_Click);
            // 
            // lblAll
            // 
            this.lblAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAll.AutoSize = true;
            this.lblAll.Location = new System.Drawing.Point(13, 170);
            this.lblAll.Name = "lblAll";
            this.lblAll.Size = new System.Drawing.Size(41, 20);
            this.lblAll.TabIndex = 5;
            this.lblAll.Text = "全选";
            this.lblAll.LinkColor = Color.FromArgb(51, 83, 142);
            this.lblAll.Click += new global::System.EventHandler(this.lblAll_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.AutoSize = true;
            this.btnOk.Location = new System.Drawing.Point(35, 170);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 30);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(129, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // frmTransactionSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
            this.TransparencyKey = Color.FromArgb(100, 100, 100);
            this.BackColor = Color.FromArgb(100, 100, 100);
            this.ClientSize = new System.Drawing.Size(230, 260);
            this.Controls.Add(this.panel);
            this.Name = "frmTransactionSetting";
            this.ShowInTaskbar = false;
            this.Text = "盘口异动信息筛选";
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public frmTransactionSetting()
        {

            InitializeComponent();
            _boxs = new List<CheckBox>();
            // The inherited settings button is hidden on this dialog.
            this.SettingButton.Visible = false;
            // The constructor reads the current types from this instance, and btnOk_Click writes
            // the new types back to the same instance.
            this._dc = DataCenterCore.CreateInstance();

            // middle is half of all enum values with None included, so None counts in the column
            // split. With 9 values, middle is 4 and 8 boxes are made, 4 per column. With 8 values,
            // 7 boxes are made, 4 on the left and 3 on the right.
            Array shotLineNames = Enum.GetValues(typeof(ShortLineType));
            int middle = shotLineNames.Length / 2;
            
            // j counts only the boxes actually made, so skipping None leaves no empty row.
            int j = 0;
            for (int i = 0; i < shotLineNames.Length; i++)
            {
               
                ShortLineType sType=(ShortLineType ) shotLineNames.GetValue(i);
                // None never gets a checkbox, so OK never saves it.
                if (sType == ShortLineType.None)
                    continue;
                CheckBox box;
                if (j < middle)
                {
                    box = new CheckBox();
                    box.Text =
                    EnumUtility.GetShortLineTypeString((ShortLineType)shotLineNames.GetValue(i));

                    // Each box starts from the types currently held by the data center.
                    box.Checked = _dc.UserShortLineTypes.Contains(sType);
                    // Left column at x 22, rows 22 pixels apart starting at y 8: j 0 sits at y 8
                    // and j 3 at y 74.
                    box.Location = new System.Drawing.Point(this.ClientRectangle.X + 22, this.ClientRectangle.Y + 8 + j * 22);
                    box.Size = new Size(80, 22);
                    // The Tag carries the enum value that btnOk_Click reads back.
                    box.Tag = sType;
                    _boxs.Add(box);
                }
                else
                {
                    box = new CheckBox();
                    box.Text =
                    EnumUtility.GetShortLineTypeString((ShortLineType)shotLineNames.GetValue(i));
                    box.Checked = _dc.UserShortLineTypes.Contains(sType);
                    // Subtracting middle restarts the row count at the top of the second column.
                    box.Size = new Size(80, 22);
                    // box.Width is read here, so the Size line must stay above this one. The
                    // second column starts at x 22 + 80 = 102, and with middle 4 the box with j 4
                    // sits at y 8.
                    box.Location = new System.Drawing.Point(this.ClientRectangle.X + 22 + box.Width, this.ClientRectangle.Y + 8 + (j - middle) * 22);
                    box.Tag = sType;
                    _boxs.Add(box);
                }
                j++;
            }
            // All boxes go onto the panel in one call after the loop, alongside the links and
            // buttons from InitializeComponent.
            this.panel.Controls.AddRange(_boxs.ToArray());

            // Hover handlers are wired here, while the Click handlers are wired in
            // InitializeComponent.
            this.lblAll.MouseEnter += new EventHandler(lblAll_MouseEnter);
            this.lblAll.MouseLeave += new EventHandler(lblAll_MouseLeave);
            this.lblBackChoose.MouseEnter += new EventHandler(lblBackChoose_MouseEnter);
            this.lblBackChoose.MouseLeave += new EventHandler(lblBackChoose_MouseLeave);
        }

        #region Methods
        void lblBackChoose_MouseEnter(object sender, EventArgs e)
        {
            // Hover colour. MouseLeave restores the colour set in InitializeComponent.
            this.lblBackChoose.LinkColor = Color.FromArgb(243, 79, 9);
        }


        void lblBackChoose_MouseLeave(object sender, EventArgs e)
        {
            this.lblBackChoose.LinkColor = Color.FromArgb(51, 83, 142);
        }

        void lblAll_MouseEnter(object sender, EventArgs e)
        {
            this.lblAll.LinkColor = Color.FromArgb(243, 79, 9);
        }

        void lblAll_MouseLeave(object sender, EventArgs e)
        {
            this.lblAll.LinkColor = Color.FromArgb(51, 83, 142);
        }



        /// <summary>
        /// Checks every box but saves nothing until OK is pressed.
        /// </summary>
        private void lblAll_Click(object sender, EventArgs e)
        {
            foreach (var box in _boxs)
            {
                box.Checked = true;
            }
        }

        private void lblBackChoose_Click(object sender, EventArgs e)
        {
            foreach (var box in _boxs)
            {
                // Inverts each box on its own rather than setting all boxes to one state.
                box.Checked = !box.Checked;
            }
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Types are collected in checkbox order. When nothing is checked, an empty list is
            // still stored and saved.
            IList<ShortLineType> slts = new List<ShortLineType>();
            foreach (var box in _boxs)
            {
                if (box.Checked)
                {
                    slts.Add((ShortLineType)box.Tag);
                }
            }

            // The in-memory set is replaced first, then the same list is handed to
            // InfoPanelCfgFileIo.
            _dc.UserShortLineTypes = slts;
            InfoPanelCfgFileIo.RestoreUserShortLineTypes(slts);
            // DialogResult is set before Close so a ShowDialog caller can tell OK from Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves the stored types untouched; only OK writes them.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
