/*
 * Draws a narrow strip with a filled arrow that points left or right, chosen by DirectionStyle.
 * All drawing goes through PaintText, which both OnPaint and OnPaintBackground call, so the strip
 * is painted on the background pass and again on the paint pass. OnSizeChanged pins the width to
 * 10 pixels and keeps whatever height the layout gives. The arrow geometry is computed from half
 * the width and half the height, so it stays centered for any height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using LorreNor;
namespace SolveZa.Controls
{
	public class CtrlHideArrow : UserControl
	{
        /// <summary>
        /// LEFT, NORMAL and DS_LEFT all equal 0, and RIGHT, REVERSAL and DS_RIGHT all equal 1, so
        /// the switch in PaintText handles the aliases through the DS_ cases; any other integer
        /// cast to this type draws nothing.
        /// </summary>
        public enum DIRECTIONSTYLE
        {
            DS_LEFT = 0 ,
            DS_RIGHT = 1 ,
            // 报价页的叫法
            LEFT = DS_LEFT, RIGHT = DS_RIGHT, NORMAL = DS_LEFT, REVERSAL = DS_RIGHT
        }

        private System.ComponentModel.IContainer components = null;

	
        /// <summary>
        /// Starts as DS_LEFT, since the field's default value is 0.
        /// </summary>
        private DIRECTIONSTYLE _directionStyle;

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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

        public DIRECTIONSTYLE DirectionStyle
        {
            get
            {
                return this._directionStyle;
            }
            set
            {
                _directionStyle = value; 
            }
        }

		public CtrlHideArrow()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Paints the whole control: a background fill, a four-point arrow around the center, then
        /// three one-pixel vertical lines along the edges in the three highlight pens.
        /// </summary>
        private void PaintText(Graphics graphics)
        {
            // 绘制箭头
            Point[] ptArrowPanel = new Point[4]; 
            switch (this.DirectionStyle)
            {
                case DIRECTIONSTYLE.DS_LEFT:
                    {
                        graphics.FillRectangle(
                            QuoteDrawService.BrushHideButtonBackGroundColor,
                            0, 0, this.Width, this.Height);

                        // With Width 10 and Height 20 the points are (3,9), (7,5), (7,14), (3,10):
                        // the tip sits on the left at x 3 and the base on the right at x 7, so the
                        // arrow points left.
                        ptArrowPanel[0].X = this.Width / 2 - 2;
                        ptArrowPanel[0].Y = this.Height / 2 - 1;
                        ptArrowPanel[1].X = this.Width / 2 + 2;
                        ptArrowPanel[1].Y = this.Height / 2 - 5;
                        ptArrowPanel[2].X = this.Width / 2 + 2;
                        ptArrowPanel[2].Y = this.Height / 2 + 4;
                        ptArrowPanel[3].X = this.Width / 2 - 2;
                        ptArrowPanel[3].Y = this.Height / 2;
                        graphics.FillPolygon(QuoteDrawService.BrushColorArrow, ptArrowPanel);

                        // Highlight pens 1 and 2 mark the two leftmost columns and pen 3 marks the
                        // rightmost column; the right-pointing case mirrors this.
                        graphics.DrawLine(
                            QuoteDrawService.PenHideButtonHighLightColor1,
                            0, 0, 0, this.Height);

                        graphics.DrawLine(
                            QuoteDrawService.PenHideButtonHighLightColor2,
                            1, 0, 1, this.Height);
                        graphics.DrawLine(
                            QuoteDrawService.PenHideButtonHighLightColor3,
                            this.Width - 1, 0, this.Width - 1, this.Height);
                    }
                    break;
                case DIRECTIONSTYLE.DS_RIGHT:
                    {
                        graphics.FillRectangle(
                            QuoteDrawService.BrushHideButtonBackGroundColor,
                            0, 0, this.Width, this.Height);
                        // Mirror of the left case about the center column, with the tip at
                        // Width/2+2 and the base at Width/2-2.
                        ptArrowPanel[0].X = this.Width / 2 + 2;
                        ptArrowPanel[0].Y = this.Height / 2 - 1;
                        ptArrowPanel[1].X = this.Width / 2 - 2;
                        ptArrowPanel[1].Y = this.Height / 2 - 5;
                        ptArrowPanel[2].X = this.Width / 2 - 2;
                        ptArrowPanel[2].Y = this.Height / 2 + 4;
                        ptArrowPanel[3].X = this.Width / 2 + 2;
                        ptArrowPanel[3].Y = this.Height / 2;
                        graphics.FillPolygon(QuoteDrawService.BrushColorArrow, ptArrowPanel);

                        graphics.DrawLine(
                            QuoteDrawService.PenHideButtonHighLightColor1,
                            this.Width - 1, 0, this.Width - 1, this.Height);
                        graphics.DrawLine(
                            QuoteDrawService.PenHideButtonHighLightColor2,
                            this.Width - 2, 0, this.Width - 2, this.Height);

                        graphics.DrawLine(
                            QuoteDrawService.PenHideButtonHighLightColor3,
                            0, 0, 0, this.Height);

                    }
                    break;
            }
             

        }


		protected override void OnPaint(PaintEventArgs e)
		{
            PaintText(e.Graphics);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground (e);
			PaintText(e.Graphics);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Size size = this.Size;
            // A zero width is kept as it is instead of being widened to 10.
            if (size.Width == 0)
            {
                return;
            }

            // Assigning Size re-enters this handler; on that pass the width is already 10, so it
            // only assigns the same size again.
            this.Size = new Size(10, this.Size.Height);
            this.Invalidate();
        }


    }
}
