/*
 * Shows two research-report lists side by side, company reports on the left and industry reports
 * on the right, and registers both as child charts. A size change splits the width between them.
 * Data requests and disposal are passed on to each list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;

namespace SolveZa.NewsReport
{
    internal class ReportInfoContainer : QuoteControlBase
    {
        private InfoListContainer _left;
        private InfoListContainer _right;

        public ReportInfoContainer()
        {
            this._left = new InfoListContainer("公司研报", InfoMineOrg.CompanyReport);
            this._right = new InfoListContainer("行业研报", InfoMineOrg.IndustryReport);
            Charts.Add(this._left);
            Charts.Add(this._right);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The left list is one pixel narrower than the offset where the right list starts,
            // which leaves a 1 px gap. For width 201 the left list spans 99 px and the right list
            // starts at 100 with width 100.
            this._left.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width / 2 - 1, ClientRectangle.Height);
            this._right.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width / 2, ClientRectangle.Y , ClientRectangle.Width / 2, ClientRectangle.Height);
        }

        public override void RequestData()
        {
            if (this._left != null)
            {
                this._left.RequestData();
            }
            if (this._right != null)
            {
                this._right.RequestData();
            }
        }

        /// <summary>
        /// Each child is disposed once and then nulled, so a later RequestData call skips it.
        /// </summary>
        public override void Dispose()
        {
            if (this._left != null)
            {
                this._left.Dispose();
                this._left = null;
            }
            if (this._right != null)
            {
                this._right.Dispose();
                this._right = null;
            }
            base.Dispose();
        }
    }
}
