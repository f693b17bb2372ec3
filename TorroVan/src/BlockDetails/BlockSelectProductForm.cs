/*
 * Hosts one BlockSelectProduct control that fills a fixed-size dialog, with the maximize and
 * minimize boxes hidden and the dialog centred on its parent. The form forwards the control's
 * sector data table through its own property. The control is created in InitializeComponent and
 * released in Dispose, where a failure while disposing it is logged rather than thrown.
 */
namespace TorroVan.BlockDetails
{
    using CyriTo;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class BlockSelectProductForm : EMBaseForm
    {
        private BlockSelectProduct blockSelectProduct;
        private IContainer components = null;

        public BlockSelectProductForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The child control is disposed before the components container and the base form. The
            // field is nulled after a successful Dispose, so a second Dispose call skips it.
            if (this.blockSelectProduct != null)
            {
                try
                {
                    this.blockSelectProduct.Dispose();
                    this.blockSelectProduct = null;
                }
                catch (Exception exception)
                {
                    LanraVel.LogWriter.Write("板块管理", "销毁资源发生错误：" + exception.Message + "\r\n" + exception.StackTrace, LanraVel.LogScope.emError);
                }
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.blockSelectProduct = new BlockSelectProduct();
            base.SuspendLayout();
            this.blockSelectProduct.Dock = DockStyle.Fill;
            base.ClientSize = new Size(0x28a, 340);
            base.Controls.Add(this.blockSelectProduct);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "BlockSelectProductForm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "切换产品";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Reads and writes go straight to the child control, so the property only works between
        /// the constructor's InitializeComponent call and Dispose clearing the field.
        /// </summary>
        public DataTable CurrentSectorData
        {
            get
            {
                return this.BlockSelectProduct.CurrentSectorData;
            }
            set
            {
                this.BlockSelectProduct.CurrentSectorData = value;
            }
        }

        public BlockSelectProduct BlockSelectProduct
        {
            get
            {
                return this.blockSelectProduct;
            }
        }
    }
}
