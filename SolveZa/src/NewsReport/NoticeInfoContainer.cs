/*
 * Splits the announcement report into two list panels side by side, each built with its own title
 * and info type, and passes size changes, data requests and disposal on to both.
 */
using System.Drawing;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.NewsReport
{
    /// <summary>
    /// 资讯报表 ，公告
    /// </summary>
    internal class NoticeInfoContainer : QuoteControlBase
    {
        private InfoListContainer _left;

        private InfoListContainer _right;


        public NoticeInfoContainer()
        {
            this._left = new InfoListContainer("最新公告", InfoMineOrg.PublicInfo);
            this._right = new InfoListContainer("定期报告", InfoMineOrg.CompanyYaRePort);

            this.Charts.Add(this._left);
            this.Charts.Add(this._right);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            // The left panel takes half the width minus one, leaving a one-pixel gap; with width
            // 801 it gets 399 and the right panel starts at X + 400 with width 400.
            this._left.ClientRectangle = new Rectangle(
                    this.ClientRectangle.X, this.ClientRectangle.Y,
                    this.ClientRectangle.Width / 2 - 1, this.ClientRectangle.Height);

            this._right.ClientRectangle = new Rectangle(
                    this.ClientRectangle.X + this.ClientRectangle.Width / 2, this.ClientRectangle.Y,
                    this.ClientRectangle.Width / 2, this.ClientRectangle.Height);
        }

        public override void RequestData()
        {
            // The null checks let RequestData run after Dispose has nulled the panels.
            if (this._left != null)
                this._left.RequestData();
            if (this._right != null)
                this._right.RequestData();
        }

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
