/*
 * Hosts a ranking control that fills the view. On each load, a numeric "type" parameter, if
 * present, becomes the view's Code and is passed to the control. The fixed title is then set
 * before the base load runs.
 */
using SolveZa.Base;
using System;
using System.Collections;
using System.Windows.Forms;

namespace AlnoRa
{
    public class QuoteReportZHView : QuoteBaseView
    {
        private SolveZa.Controls.CtrlRankShow ctrlRankShow1;

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            // The ranking control is disposed here before the container's components.
            if (ctrlRankShow1 != null)
                ctrlRankShow1.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ctrlRankShow1 = new SolveZa.Controls.CtrlRankShow();
            this.SuspendLayout();
            // 
            // ctrlRankShow1
            // 
            this.ctrlRankShow1.Active = false;
            this.ctrlRankShow1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlRankShow1.Location = new System.Drawing.Point(0, 0);
            this.ctrlRankShow1.Name = "ctrlRankShow1";
            this.ctrlRankShow1.Size = new System.Drawing.Size(637, 428);
            this.ctrlRankShow1.TabIndex = 0;
            // 
            // QuoteReportZHView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctrlRankShow1);
            this.Name = "QuoteReportZHView";
            this.Size = new System.Drawing.Size(637, 428);
            this.ResumeLayout(false);
        }

        public QuoteReportZHView()
        {
            // The ranking control is created with Active set to false, and the constructor does
            // not activate it.
            InitializeComponent();


        }

        /// <summary>
        /// When "type" is present it replaces Code and is passed on to the ranking control. When it
        /// is absent the previous Code stays. Convert.ToInt32 throws on non-numeric text.
        /// </summary>
        public override void OnViewLoadIn(Hashtable parameters)
        {
            if (parameters.ContainsKey("type"))
            {
                this.Code = Convert.ToInt32(parameters["type"]);
                // Code is assigned first, so the control receives the converted number.
                ctrlRankShow1.SetCode(this.Code, false);
            }
            // The title is set on every load, whether or not "type" was given.
            SetPageTitle();
            base.OnViewLoadIn(parameters);
        }

        /// <summary>
        /// The title is fixed. If no container is attached, nothing is set.
        /// </summary>
        protected override void SetPageTitle()
        {
            string title = "综合排名";

            if (AppControlBase != null)
            {
                AppControlBase.SetPageTitle(GetControlBaseHandle(), title);
            }
        }
    }
}
