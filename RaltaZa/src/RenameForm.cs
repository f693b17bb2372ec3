/*
 * Asks for a new feed name in a borderless dialog: a text box takes the name, and the OK and
 * Cancel buttons set DialogResult and close the form, after which the caller can read
 * newFeedName.Text. Each paint runs Initialize to set the background picture and its region, then
 * Draw renders the picture and a fixed prompt into MyBuffer and copies it to the screen.
 */
using System;
using LorreLio;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaZa
{
	public class RenameForm:CyriTo.EMBaseForm
	{
		#region 变量
		private Rectangle winBackgroundPictureRegion;
		private Image winBackgroundPicture;
		private Pen pen;
		private SolidBrush brush;
		private Size bufferSize;
		private BufferedGraphics myBuffer;
		private readonly ImgHelper imgHelper = new ImgHelper();
		private BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Public so the caller can read the entered name once the dialog returns OK.
		/// </summary>
		public System.Windows.Forms.TextBox newFeedName;
		public RSSButton rssButtonOK;
		public RSSButton rssButtonCancel;
		#endregion

		#region 构造器
		public RenameForm()
		{
			 
			InitializeComponent();
		}
		#endregion

		#region 方法
		/// <summary>
		/// Keeps a single pen and recolours it on each call, like GetBrush; Dispose releases it.
		/// </summary>
		public Pen GetPen(Color color)
		{
			if (pen == null)
			{
				pen = new Pen(color);
			}
			pen.Color = color;
			return pen;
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
				// A size change disposes the old buffer; bufferSize starts at 0 by 0 and myBuffer
				// at null, so the first get always allocates one sized to the form.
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

		#region 事件处理
		private void rssButtonOK_Click(object sender, EventArgs e)
		{
			// The button already carries DialogResult.OK from InitializeComponent; this handler
			// sets the same value and closes the form explicitly.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void rssButtonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Initialize comes first, since Draw reads the picture and region it sets.
			Initialize();
			Draw();
		}

		private void RenameForm_Load(object sender, EventArgs e)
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

		private void Draw()
		{
			BufferedGraphics buffMy = MyBuffer;
			Graphics g = buffMy.Graphics;
			g.Clear(BackColor);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			if (winBackgroundPicture != null)
			{
				g.DrawImage(winBackgroundPicture, winBackgroundPictureRegion);
			}
			// The prompt sits in a 113 by 12 box at (15, 10), just above the text box at y = 25.
			g.DrawString("请输入新的订阅名称", new Font("宋体", 10), GetBrush(Color.Black), new Rectangle(new Point(15, 10), new Size(113, 12)));
			buffMy.Render();
		}

		private void Initialize()
		{
			winBackgroundPicture = imgHelper.WinBackgroundPicture;
			// The form has no border, so the picture is offset to (-2, -2) and enlarged by 2 each
			// way, covering the window up to its right and bottom edges.
			winBackgroundPictureRegion = new Rectangle(new Point(-2, -2), new Size(Size.Width + 2, Size.Height + 2));
		}
		#endregion

		#region 资源处理
		protected override void Dispose(bool disposing)
		{
			// Each resource is checked for null, and any exception is logged rather than thrown,
			// so components and the base form are still disposed.
			try
			{
				if (pen != null)
				{
					pen.Dispose();
				}
				if (brush != null)
				{
					brush.Dispose();
				}
				if (myBuffer != null)
				{
					myBuffer.Dispose();
				}
				if (newFeedName != null)
				{
					newFeedName.Dispose();
				}
				if (rssButtonOK != null)
				{
					rssButtonOK.Dispose();
				}
				if (rssButtonCancel != null)
				{
					rssButtonCancel.Dispose();
				}
			}
			catch (Exception ex)
			{
				LanraVel.LogWriter.Write("阅读器RenameForm", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Dev);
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
			this.newFeedName = new System.Windows.Forms.TextBox();
			this.rssButtonCancel = new RaltaZa.RSSButton();
			this.rssButtonOK = new RaltaZa.RSSButton();
			this.SuspendLayout();
			// 
			// newFeedName
			// 
			this.newFeedName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.newFeedName.Location = new System.Drawing.Point(15, 25);
			this.newFeedName.Name = "newFeedName";
			this.newFeedName.Size = new System.Drawing.Size(235, 21);
			this.newFeedName.TabIndex = 1;
			// 
			// rssButtonCancel
			// 
			this.rssButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.rssButtonCancel.Font = new System.Drawing.Font("宋体", 9F);
			this.rssButtonCancel.Location = new System.Drawing.Point(153, 74);
			this.rssButtonCancel.Name = "rssButtonCancel";
			this.rssButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.rssButtonCancel.TabIndex = 3;
			this.rssButtonCancel.Text = "取消";
			this.rssButtonCancel.Click += new System.EventHandler(this.rssButtonCancel_Click);
			// 
			// rssButtonOK
			// 
			this.rssButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.rssButtonOK.Font = new System.Drawing.Font("宋体", 9F);
			this.rssButtonOK.Location = new System.Drawing.Point(72, 74);
			this.rssButtonOK.Name = "rssButtonOK";
			this.rssButtonOK.Size = new System.Drawing.Size(75, 23);
			this.rssButtonOK.TabIndex = 2;
			this.rssButtonOK.Text = "确定";
			this.rssButtonOK.Click += new System.EventHandler(this.rssButtonOK_Click);
			// 
			// RenameForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(262, 109);
			this.Controls.Add(this.rssButtonCancel);
			this.Controls.Add(this.rssButtonOK);
			this.Controls.Add(this.newFeedName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameForm";
			this.Text = "重命名";
			this.Load += new System.EventHandler(this.RenameForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
