using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.Controls
{
    partial class CtrlBlockOwner
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            gvItems = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)gvItems).BeginInit();
            SuspendLayout();
            // 
            // gvItems
            // 
            gvItems.AllowUserToAddRows = false;
            gvItems.AllowUserToDeleteRows = false;
            gvItems.AllowUserToResizeRows = false;
            gvItems.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gvItems.BackgroundColor = Color.White;
            gvItems.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvItems.Dock = DockStyle.Fill;
            gvItems.Location = new Point(0, 0);
            gvItems.Name = "gvItems";
            gvItems.ReadOnly = true;
            gvItems.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            gvItems.RowHeadersVisible = false;
            gvItems.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            gvItems.RowTemplate.Height = 20;
            gvItems.ScrollBars = ScrollBars.Vertical;
            gvItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gvItems.TabIndex = 2;
            gvItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gvItems.MultiSelect = false;
            gvItems.ScrollBars = ScrollBars.Both;
            //双击跳转至该板块的详细界面
            gvItems.CellMouseDoubleClick += gvItems_CellMouseDoubleClick;
            gvItems.CellClick += gvItems_CellClick;
            // 
            // CtrlBlockOwner
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gvItems);
            Margin = new Padding(2);
            Name = "CtrlBlockOwner";
            Size = new Size(500, 234);
            ((System.ComponentModel.ISupportInitialize)gvItems).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DataGridView gvItems;
    }
}
