/*
 * Shows a description string in a small form without maximize or minimize buttons. The text is
 * drawn in the Paint handler, wrapped to the current client width. If the wrapped text is taller
 * than the client area, the form first grows to fit. It never shrinks, so a shorter text keeps the
 * larger height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using CyriTo;
using WeltaTia.Entity;
using Console = System.Console;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace WeltaTia.Component
{
    /// <summary>
    /// 指标描述显示窗口
    /// </summary>
    public class ShowNormHelper : EMBaseForm
    {
        public ShowNormHelper(string description)
            : base(false)
        {
            InitializeComponent();

            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.description = description;
            this.Paint += new PaintEventHandler(ShowNormHelper_Paint);
        }

        private void ShowNormHelper_Paint(object sender, PaintEventArgs e)
        {
            // Measuring with the client width as the wrap limit gives the height the wrapped text
            // needs. For example, a 30.2-pixel measure becomes a 31-pixel client height.
            SizeF size = e.Graphics.MeasureString(this.description, Control.DefaultFont, this.ClientSize.Width);
            if (this.ClientSize.Height < size.Height)
            {
                this.ClientSize = new Size(this.ClientSize.Width, (int)Math.Ceiling(size.Height));
            }
            e.Graphics.DrawString(this.description, Control.DefaultFont, Brushes.Black, 
                new RectangleF(0,0,this.ClientSize.Width,this.ClientSize.Height));
        }

        private string description = string.Empty;

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Detaches the Paint handler; any error here is logged and disposal still
                // continues.
                this.Paint -= new PaintEventHandler(ShowNormHelper_Paint);
            }
            catch(Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--",ex.Message+ Environment.NewLine + ex.StackTrace, LanraVel.LogScope.NormalLog);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "指标描述";
        }

        private System.ComponentModel.IContainer components;


    }
}
