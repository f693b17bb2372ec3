/*
 * A small fixed-size window that hosts one CtrlTransactionSingleShow filling its client area. It
 * opens a settings dialog from the settings button and forwards an active flag to the hosted
 * control.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using CyriTo;
using SolveZa.Controls;
using LorreNor;

namespace BribeLio.Controls
{
    public class frmTransaction : EMMessageForm
    {
        public frmTransaction()
        {
            InitializeComponent();
            this.SettingButton.Click += new FormItemClickEventHandle(SettingButton_Click);
            try
            {
                _show = new CtrlTransactionSingleShow();
                _show.IsInstanceCreated = true;
                _show.Dock = DockStyle.Fill;
                this.Controls.Add(_show);
            }
            catch (Exception ex)
            {
                // If creating the hosted control fails, the error is only logged and _show stays
                // null, which IsActive allows for.
                LogUtilities.LogMessage(ex.Message);
            }
        }

        private IContainer components;
        private CtrlTransactionSingleShow _show;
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
            this.SuspendLayout();
            //
            // frmTransaction
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(216, 252);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTransaction";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "盘口异动";
            this.ResumeLayout(false);
        }

        #region 设置
        private void SettingButton_Click(object sender, EventArgs e)
        {
            frmTransactionSetting FrmSetting = new frmTransactionSetting();
            // Only an OK result refreshes the hosted control; cancelling or closing the dialog
            // leaves it unchanged.
            if (FrmSetting.ShowDialog() == DialogResult.OK)
            {
                this._show.RefreshUI();
            }
        }
        #endregion

        public bool IsActive
        {
            // Reads false when no hosted control exists.
            get { return (_show != null) && _show.Active; }
            set
            {
                // With no hosted control, the assigned value is dropped.
                if (_show != null)
                {
                    _show.Active = value;
                }
            }
        }
    }
}
