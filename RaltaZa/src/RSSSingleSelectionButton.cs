/*
 * Provides an owner-drawn control that swaps its BackgroundImage on left press, release, enter and
 * leave, and redraws at once straight onto the control. Every paint first runs Adjust, which gives
 * any region still equal to Rectangle.Empty a default and resets the text colour to ForeColor.
 * Draw then layers the background image, a fixed icon and centred text. The mouse handlers skip
 * Adjust: they change only the image and the colour kept in btnCurrentForeColor, then call Draw.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaltaZa
{
	public class RSSSingleSelectionButton : Control
	{
		#region 变量

		/// <summary>
		/// Drawn over the background in every state, inside btnNotChangeImageRegion.
		/// </summary>
		private Image btnNotChangeImage = null;//鼠标进入正常状态

		private Image btnMouseDownImage = null;//鼠标按下按钮图片
		private Image btnMouseUpImage = null;//鼠标移开背景图片
		private Image btnMouseEnterImage = null;//鼠标进入
		private Image btnMouseLeaveImage = null;//鼠标离开
		/// <summary>
		/// Color.Empty means a press keeps the current text colour.
		/// </summary>
		private Color btnMouseDownForeColor = Color.Empty;
		/// <summary>
		/// The colour Draw uses for text, taken from ForeColor on each paint and on release, and
		/// from BtnMouseDownForeColor on press.
		/// </summary>
		private Color btnCurrentForeColor = Color.White;

		#region 位置

		private Rectangle btnNotChangeImageRegion = Rectangle.Empty;//鼠标进入正常状态的图片位置
		
		/// <summary>
		/// An empty value here or in the two region fields around it is filled by Adjust on the
		/// next paint; once set it is not recomputed, so a later resize keeps the old region.
		/// </summary>
		private Rectangle btnBackgroundImageRegion = Rectangle.Empty;//所有背景图片显示的位置
		private Rectangle btnTextRegion = Rectangle.Empty;//文字显示的位置
		#endregion

		private SolidBrush brush;

		private IContainer components;

		private const int WM_LBUTTONDBLCLK = 0x203;
		private const int WM_LBUTTONDOWN = 0x201;
		#endregion

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (brush != null)
				{
					brush.Dispose();
				}
			}
			catch (Exception ex)
			{
				LanraVel.LogWriter.Write("阅读器RSSSingleSelectionButton", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Dev);
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件初始化

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region 构造器
		public RSSSingleSelectionButton()
		{
			InitializeComponent();
			this.MouseDown += new MouseEventHandler(RSSSingleSelectionButton_MouseDown);
			this.MouseUp += new MouseEventHandler(RSSSingleSelectionButton_MouseUp);
			this.MouseEnter += new EventHandler(RSSSingleSelectionButton_MouseEnter);
			this.MouseLeave += new EventHandler(RSSSingleSelectionButton_MouseLeave);
		}
		#endregion

		#region 事件处理

		/// <summary>
		/// Only the left button changes the look, and Draw runs directly instead of waiting for a
		/// paint, so the pressed image shows while the button is held.
		/// </summary>
		private void RSSSingleSelectionButton_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				BackgroundImage = btnMouseDownImage;
				if (BtnMouseDownForeColor != Color.Empty)
				{
					btnCurrentForeColor = BtnMouseDownForeColor;
				}
				
				Draw();
			}
		}

		private void RSSSingleSelectionButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// The text colour goes back to ForeColor whenever ForeColor is set.
				BackgroundImage = BtnMouseUpImage;
				if (ForeColor != Color.Empty)
				{
					btnCurrentForeColor = ForeColor;
				}

				Draw();
			}
		}

		private void RSSSingleSelectionButton_MouseEnter(object sender, EventArgs e)
		{
			// The args are built with MouseButtons.None, so the check below passes on every enter.
			MouseEventArgs mouseEventArgs = new MouseEventArgs(MouseButtons.None,
			                                                   0,
			                                                   PointToClient(Control.MousePosition).X,
			                                                   PointToClient(Control.MousePosition).Y,
			                                                   0);
			if (mouseEventArgs.Button == MouseButtons.None)
			{
				BackgroundImage = btnMouseEnterImage;

				Draw();
			}
		}

		private void RSSSingleSelectionButton_MouseLeave(object sender, EventArgs e)
		{
			 
			// As on enter, the branch runs on every leave and shows the leave image.
			MouseEventArgs mouseEventArgs = new MouseEventArgs(MouseButtons.None,
																	   0,
																	   PointToClient(Control.MousePosition).X,
																	   PointToClient(Control.MousePosition).Y,
																	   0);
			if (mouseEventArgs.Button == MouseButtons.None)
			{
				BackgroundImage = btnMouseLeaveImage;

				Draw();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Adjust runs before Draw so the regions exist when they are drawn into; it also
			// resets the text colour, so a repaint while pressed shows ForeColor text.
			Adjust();
			Draw();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			// Also raises Click, so a double click counts as a click as well.
			OnClick(e);
		}
		#endregion

		#region 属性
		/// <summary>
		/// These properties are hidden from the Properties window and not written by the designer,
		/// so they are set only in code.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image BtnNotChangeImage
		{
			get { return btnNotChangeImage; }
			set { btnNotChangeImage = value; }
		}

		[Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image BtnMouseDownImage
		{
			get
			{
				return btnMouseDownImage;
			}
			set
			{
				btnMouseDownImage = value;
			}
		}

		[Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image BtnMouseUpImage
		{
			get
			{
				return btnMouseUpImage;
			}
			set
			{
				btnMouseUpImage = value;
			}
		}

		[Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image BtnMouseEnterImage
		{
			get
			{
				return btnMouseEnterImage;
			}
			set
			{
				btnMouseEnterImage = value;
			}
		}

		[Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image BtnMouseLeaveImage
		{
			get
			{
				return btnMouseLeaveImage;
			}
			set
			{
				btnMouseLeaveImage = value;
			}
		}

		[Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color BtnMouseDownForeColor
		{
			get
			{
				return btnMouseDownForeColor;
			}
			set
			{
				btnMouseDownForeColor = value;
			}
		}
		#region 位置

		[Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle BtnNotChangeImageRegion
		{
			get { return btnNotChangeImageRegion; }
			set { btnNotChangeImageRegion = value; }
		}

		[Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle BtnBackgroundImageRegion
		{
			get { return btnBackgroundImageRegion; }
			set { btnBackgroundImageRegion = value; }
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle BtnTextRegion
		{
			get { return btnTextRegion; }
			set { btnTextRegion = value; }
		}
		#endregion
		#endregion

		#region 方法
		/// <summary>
		/// Reuses one brush and recolours it, so each caller gets the same object carrying the
		/// latest colour.
		/// </summary>
		private SolidBrush GetBrush(Color color)
		{
			if (brush == null)
			{
				brush = new SolidBrush(color);
			}
			brush.Color = color;
			return brush;
		}

		private void Draw()
		{
			// CreateGraphics paints right away, outside the paint cycle, and the graphics object
			// is released at the end of the block.
			using (Graphics g = CreateGraphics())
			{
				g.Clear(BackColor);
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				if (BackgroundImage != null)
				{
					g.DrawImage(BackgroundImage, btnBackgroundImageRegion);
				}
				if (btnNotChangeImage != null)
				{
					g.DrawImage(btnNotChangeImage, btnNotChangeImageRegion);
				}
				if (!string.IsNullOrEmpty(Text))
				{
					StringFormat textStringFormat = new StringFormat();
					textStringFormat.Alignment = StringAlignment.Center;
					textStringFormat.LineAlignment = StringAlignment.Center;
					// Text is centred both ways, and LineLimit shows only whole lines that fit the
					// text region.
					textStringFormat.FormatFlags = StringFormatFlags.LineLimit;
					g.DrawString(Text, Font, GetBrush(btnCurrentForeColor), BtnTextRegion, textStringFormat);
				}
			}
		}

		private void Adjust()
		{
			if (
				(btnNotChangeImageRegion == Rectangle.Empty) && (btnNotChangeImage != null)
				)
			{
				// For a 100 by 24 control with a 16 by 16 icon, the icon goes to (5, 5, 16, 16),
				// the background to (0, 0, 100, 24) and the text to (16, 2, 84, 24), offset by the
				// icon's width.
				btnNotChangeImageRegion = new Rectangle(new Point(5, 5), btnNotChangeImage.Size);
			}
			if (btnBackgroundImageRegion == Rectangle.Empty)
			{
				btnBackgroundImageRegion = new Rectangle(new Point(0, 0), Size);
			}
			if (btnTextRegion == Rectangle.Empty)
			{
				if (btnNotChangeImage != null)
				{
					btnTextRegion = new Rectangle(new Point(btnNotChangeImage.Width, 2), new Size(Size.Width - btnNotChangeImage.Width, Size.Height));
				}
				else
				{
					// With no icon, the text region has the control's full size, moved down by 2
					// pixels.
					BtnTextRegion = new Rectangle(new Point(0, 2), Size);
				}
			}
			btnCurrentForeColor = ForeColor;
		}
		#endregion

	}
}
