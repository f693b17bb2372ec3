/*
 * Hosts one BlockManageMain control that fills the whole form, and hands out a shared form object
 * through Instance, which creates it on first access. Dispose tears down the hosted control before
 * the designer container and the base form.
 */
using System.Windows.Forms;
using WellaNia.XtraGrid;

namespace TorroVan.BlockDetails
{
    public class EditBlockForm : CyriTo.EMBaseForm
    {
        static EditBlockForm _editBlockForm ;
        private static readonly object obj = new object();
        private System.ComponentModel.IContainer components;
        private BlockManageMain blockManageMain1;

        public EditBlockForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the form exists, and the
        /// inner test stops two threads that both saw null from each creating a form. The setter
        /// assigns without the lock, and setting null lets the next get build a fresh form.
        /// </summary>
        public static EditBlockForm Instance
        {
            get
            {
                if (_editBlockForm == null)
                {
                    lock (obj)
                    {
                        if (_editBlockForm == null)
                        {
                            _editBlockForm = new EditBlockForm();
                        }
                    }
                }
                return _editBlockForm;
            }
            set
            {
                _editBlockForm = value;
            }
        }

        #region 销毁资源

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // This runs whatever the disposing flag is. A failure here is logged and
                // swallowed, so the container and base disposal below still run.
                if (this.blockManageMain1 != null)
                {
                    blockManageMain1.Dispose();
                    blockManageMain1 = null;
                }
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Exception);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.blockManageMain1 = new TorroVan.BlockDetails.BlockManageMain();
            this.SuspendLayout();
            // 
            // blockManageMain1
            // 
            this.blockManageMain1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blockManageMain1.Location = new System.Drawing.Point(0, 0);
            this.blockManageMain1.Name = "blockManageMain1";
            this.blockManageMain1.Size = new System.Drawing.Size(832, 431);
            this.blockManageMain1.TabIndex = 0;

            // 
            // EditBlockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(832, 431);
            this.Controls.Add(this.blockManageMain1);
            this.Name = "EditBlockForm";
            this.Text = "板块编辑";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
