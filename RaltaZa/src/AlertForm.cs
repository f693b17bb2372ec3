/*
 * Shows a small modal notice by painting a background picture and the AlertMessage text into a
 * double buffer, while its two buttons end the dialog with OK or Cancel. Each paint runs
 * Initialize to refresh the picture and its region, then Draw, which takes from MyBuffer a buffer
 * matching the form's current size.
 */
using System;
using LorreLio;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaZa
{
	public class AlertForm:CyriTo.EMBaseForm
	{
		#region 变量

		/// <summary>
		/// Set by the caller before the form is shown; a null or empty value draws no text.
		/// </summary>
		public string AlertMessage;
		private Image winBackgroundPicture;
		private Rectangle winBackgroundPictureRegion;
		private SolidBrush brush;
		private Size bufferSize;
		private BufferedGraphics myBuffer;
		private readonly ImgHelper imgHelper = new ImgHelper();
		private BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;

		private System.ComponentModel.IContainer components = null;

		private RSSButton rssButtonOK;
		private RSSButton rssButtonCancel;
		#endregion

		#region 构造器
		public AlertForm()
		{
			 
			InitializeComponent();
		}
		#endregion

		#region 事件处理
		/// <summary>
		/// Both buttons get the same image set, and the leave image is the normal one, so a button
		/// returns to its resting look when the pointer moves off.
		/// </summary>
		private void AlertForm_Load(object sender, EventArgs e)
		{
			rssButtonOK.BackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
			rssButtonOK.BtnMouseDownBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
			rssButtonOK.BtnMouseHoverBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
			rssButtonOK.BtnMouseLeaveBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];

			rssButtonCancel.BackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
			rssButtonCancel.BtnMouseDownBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
			rssButtonCancel.BtnMouseHoverBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
			rssButtonCancel.BtnMouseLeaveBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
		}

		private void rssButtonOK_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a form shown with ShowDialog closes it and hands this value
			// back to the caller.
			DialogResult = DialogResult.OK;
		}

		private void rssButtonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Initialize runs first because Draw reads the picture and region it sets; recomputing
			// them on each paint keeps the region in step with a resized form.
			Initialize();
			Draw();
		}

		#endregion

		#region 方法

		private void Draw()
		{
			BufferedGraphics buffMy = MyBuffer;
			Graphics g = buffMy.Graphics;
			g.Clear(BackColor);
			if (winBackgroundPicture != null)
			{
				g.DrawImage(winBackgroundPicture, winBackgroundPictureRegion);
			}
			if (!string.IsNullOrEmpty(AlertMessage))
			{
				// The message is laid out in a 230 by 12 box at (15, 15), about one line of
				// 9-point text; whatever does not fit is clipped.
				g.DrawString(AlertMessage, new Font("宋体", 9), GetBrush(Color.Black), new Rectangle(new Point(15, 15), new Size(230, 12)));
			}
			buffMy.Render();
		}

		private void Initialize()
		{
			winBackgroundPicture = imgHelper.WinBackgroundPicture;
			// The region starts at (-2, -2) and is 2 pixels larger each way, so for a form 265
			// wide the picture spans x = -2 to 265.
			winBackgroundPictureRegion = new Rectangle(new Point(-2, -2), new Size(Size.Width + 2, Size.Height + 2));
		}

		public SolidBrush GetBrush(Color color)
		{
			if (brush == null)
			{
				brush = new SolidBrush(color);
			}
			brush.Color = color;
			return brush;
		}

		#endregion

		#region 属性
		public BufferedGraphics MyBuffer
		{
			get
			{
				// A size change disposes the old buffer so a new one of the current size is
				// allocated below; bufferSize starts at 0 by 0, so the first get also allocates.
				if (bufferSize != Size)
				{
					if (myBuffer != null)
					{
						myBuffer.Dispose();
						myBuffer = null;
					}
				}
				bufferSize = Size;
				if (myBuffer == null)
				{
					myBuffer = currentContext.Allocate(CreateGraphics(),
						new Rectangle(0, 0, bufferSize.Width, bufferSize.Height));
				}
				return myBuffer;
			}
		}
		#endregion

		#region 资源处理
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (brush != null)
				{
					brush.Dispose();
				}
				if (myBuffer != null)
				{
					myBuffer.Dispose();
				}
			}
			catch (Exception ex)
			{
				LanraVel.LogWriter.Write("阅读器AlertForm", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Dev);
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region 组件初始化

		private void InitializeComponent()
		{
			this.rssButtonCancel = new RaltaZa.RSSButton();
			this.rssButtonOK = new RaltaZa.RSSButton();
			this.SuspendLayout();
			// 
			// rssButtonCancel
			// 
			this.rssButtonCancel.Location = new System.Drawing.Point(144, 59);
			this.rssButtonCancel.Name = "rssButtonCancel";
			this.rssButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.rssButtonCancel.TabIndex = 2;
			this.rssButtonCancel.Text = "取消";
			this.rssButtonCancel.Click += new System.EventHandler(this.rssButtonCancel_Click);
			// 
			// rssButtonOK
			// 
			this.rssButtonOK.Location = new System.Drawing.Point(30, 59);
			this.rssButtonOK.Name = "rssButtonOK";
			this.rssButtonOK.Size = new System.Drawing.Size(75, 23);
			this.rssButtonOK.TabIndex = 1;
			this.rssButtonOK.Text = "确定";
			this.rssButtonOK.Click += new System.EventHandler(this.rssButtonOK_Click);
			// 
			// AlertForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(249, 98);
			this.Controls.Add(this.rssButtonCancel);
			this.Controls.Add(this.rssButtonOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Load += new System.EventHandler(this.AlertForm_Load);
			this.Name = "AlertForm";
			this.Text = "提醒";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
