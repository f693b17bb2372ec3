using System.Windows.Forms;
namespace TalreRo.Controls.Items.Favorites
{
    partial class CollectionReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (Collections != null)
                    this.Collections.Dispose();

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                TalreRo.SpecialCommon.CommonService.Log(ex);
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollectionReport));
            this.Collections = new Add2Favorites();
            this.SuspendLayout();
            // 
            // Collections
            // 
            this.Collections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Collections.Location = new System.Drawing.Point(0, 0);
            this.Collections.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Collections.Name = "Collections";
            this.Collections.Size = new System.Drawing.Size(419, 142);
            this.Collections.TabIndex = 0;
            // 
            // CollectionReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 142);
            this.Controls.Add(this.Collections);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CollectionReport";
            this.Text = "CollectionReport";
            this.ResumeLayout(false);

        }

        #endregion

        public Add2Favorites Collections;

    }
}
