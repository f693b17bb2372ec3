/*
 * Hosts an IndexManager control that fills a fixed-size window and ties the window's closing to
 * saving an indicator being edited. The constructor lays out the control and then hooks the
 * Shell's FormClosing handler. If an edit is unsaved, the user is asked, and a failed save cancels
 * the close and sets cancelClose. Dispose reads that flag and returns early while it is set.
 * OpenIndexManager passes the indicator category and the codes already in use to the manager.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuateMex.Control;
using QuateMex.Util;
using QuateMex.Window;
using CyriTo;

namespace QuateMex
{
	public class IndexMainForm : EMBaseForm
	{
		private System.ComponentModel.IContainer components;

		private QuateMex.Control.IndexManager indexManager;
		private bool cancelClose = false;      //关闭时判断是否保存指标的标志（true:定义新的指标，并且保存时选择取消 false:其他情况）

		private bool hasChanged = false;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				//与启动器通讯目前是同步直接调用,因此如果没有取消 不释放资源
				if (cancelClose)
				{
					// This early return also skips disposing components and the base form, not
					// only the manager.
					return;
				}

				if (indexManager != null)
				{
					indexManager.Dispose();
					indexManager = null;
				}
			}
			catch
			{ }
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

            //
            // indexManager
            //
            this.indexManager = new QuateMex.Control.IndexManager();
			this.indexManager.IndexMainForm = this;
            this.indexManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indexManager.BringToFront();
			//
			// IndexMainForm
			//
			this.Shell.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1008, 622);
			this.Controls.Add(this.indexManager);
			this.Name = "IndexMainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "指标管理";
			this.MaximumSize = this.MinimumSize = this.ClientSize;
			this.ResumeLayout(false);

		}
		#endregion
		public IndexMainForm()
			: base(false)
		{
			InitializeComponent();
            this.Shell.FormClosing += new FormClosingEventHandler(IndexMainForm_FormClosing);

        }

        void IndexMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //进入指标定义界面 没有保存 退出时询问是否需要保存
            if (!WinParameterSetUp.NewCreateIndexSaved)
            {
                // Only an OK result triggers the save; any other answer lets the close continue
                // without saving.
                if(indexManager.App.ShowMessageBox("系统提示", "当前指标的编辑还未保存，是否保存?", MessageBoxButtonType.YesNo,
                    MessageBoxFormType.HandleWarning)==System.Windows.Forms.DialogResult.OK)
                {
                    // A failed save keeps the window open, and cancelClose makes a following
                    // Dispose call return without releasing anything.
                    if (!indexManager.SaveCustomerIndex()) //保存失败 不关闭指标管理界面
                    {
                        e.Cancel = true;
                        cancelClose = true;
                        return;
                    }
                }
            }
            // This is reset on every path that lets the close go ahead, so a close cancelled
            // earlier no longer blocks Dispose.
            cancelClose = false;
            e.Cancel = false;
        }

        /// <summary>
        /// 打开指标管理的界面
        /// </summary>
        public void OpenIndexManager(EnumIndicatorCategory indexType, List<string> SelectedIndicatorCodes)
        {
            indexManager.IndexType = indexType;
            indexManager.OcupiedIndicatorCodes = SelectedIndicatorCodes;
        }

        /// <summary>
        /// A plain flag; nothing in this class reads or sets it.
        /// </summary>
        public bool HasChanged
        {
            get { return hasChanged; }
            set { hasChanged = value; }
        }
    }
}
