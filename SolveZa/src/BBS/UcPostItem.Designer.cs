using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.BBS
{
    partial class UcPostItem
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (btnAgainst != null)
                btnAgainst.Dispose();
            if (btnNoWord != null)
                btnNoWord.Dispose();
            if (btnVote != null)
                btnVote.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        public int Index { get; set; }

        private Button btnAgainst;

        private Button btnNoWord;

        private Button btnVote;

        private string _floor;

        private void InitializeComponent()
        {
            this.btnAgainst = new System.Windows.Forms.Button();
            this.btnNoWord = new System.Windows.Forms.Button();
            this.btnVote = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnAgainst
            // 
            this.btnAgainst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAgainst.AutoSize = true;
            this.btnAgainst.Location = new System.Drawing.Point(518, 123);
            this.btnAgainst.Margin = new System.Windows.Forms.Padding(2);
            this.btnAgainst.Name = "btnAgainst";
            this.btnAgainst.Size = new System.Drawing.Size(51, 22);
            this.btnAgainst.TabIndex = 9;
            this.btnAgainst.Text = "我反对";
            this.btnAgainst.UseVisualStyleBackColor = true;
            this.btnAgainst.Click += new System.EventHandler(this.BtnAgainstClick);
            // 
            // btnNoWord
            // 
            this.btnNoWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNoWord.AutoSize = true;
            this.btnNoWord.Location = new System.Drawing.Point(464, 123);
            this.btnNoWord.Margin = new System.Windows.Forms.Padding(2);
            this.btnNoWord.Name = "btnNoWord";
            this.btnNoWord.Size = new System.Drawing.Size(51, 22);
            this.btnNoWord.TabIndex = 8;
            this.btnNoWord.Text = "不好说";
            this.btnNoWord.UseVisualStyleBackColor = true;
            this.btnNoWord.Click += new System.EventHandler(this.BtnNoWordClick);
            // 
            // btnVote
            // 
            this.btnVote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVote.AutoSize = true;
            this.btnVote.Location = new System.Drawing.Point(410, 123);
            this.btnVote.Margin = new System.Windows.Forms.Padding(2);
            this.btnVote.Name = "btnVote";
            this.btnVote.Size = new System.Drawing.Size(51, 22);
            this.btnVote.TabIndex = 7;
            this.btnVote.Text = "我支持";
            this.btnVote.UseVisualStyleBackColor = true;
            this.btnVote.Click += new System.EventHandler(this.BtnVoteClick);
            // 
            // UcPostItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnAgainst);
            this.Controls.Add(this.btnNoWord);
            this.Controls.Add(this.btnVote);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UcPostItem";
            this.Size = new System.Drawing.Size(601, 150);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
